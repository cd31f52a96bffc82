/*
 * Runs one of the third boss's side wings as a separate target with its own 0–100 health bar. On
 * start it may tween outward to x = ±1.9, and it starts bullet pattern 5 (id 1) or 6 (other ids).
 * When its health runs out it drops 30 coins, explodes, stops its pattern and raises
 * Constants.boss3State, the counter that Boss3Control waits on to reach 3. Damage is fixed amounts
 * of the bar, not derived from attack and defence.
 */
using UnityEngine;
using System.Collections;
public class Boss3Wing : MonoBehaviour
{
    public GameObject heathbar;
    public GameObject fire1;
    public int id;
    float time;
    float fireRate = 2;
    float fireRate2 = 1.5f;
    float time2;
    bool onStayDmg;
    ProgressBar.ProgressBarBehaviour hpBarProcess;
    /// <summary>
    /// Health in bar percent. At 0.5 per danta hit, a full wing needs 200 of them.
    /// </summary>
    float heath = 100;
    WaitForSeconds waitStayDmg;

    void Start()
    {
        waitStayDmg = new WaitForSeconds(0.2f);
        // Moves only if no tween is already running and firing is on. The side follows the sign of
        // x, with a 0.2 lift.
        if (!LeanTween.isTweening(gameObject))
        {
            if (Constants.isFire)
            {

                if (transform.position.x < 0)
                {
                    Vector3 newPos = new Vector3(-1.9f, transform.position.y + 0.2f, transform.position.z);
                    LeanTween.move(gameObject, newPos, 1);
                }
                else
                {
                    Vector3 newPos = new Vector3(1.9f, transform.position.y + 0.2f, transform.position.z);
                    LeanTween.move(gameObject, newPos, 1);
                }
            }
        }
        hpBarProcess = heathbar.GetComponent<ProgressBar.ProgressBarBehaviour>();
        if (id == 1)
        {
            UbhShowcaseCtrl.instance.ShotUbh(5);
        }
        else
        {
            UbhShowcaseCtrl.instance.ShotUbh(6);
        }
    }

    void Update()
    {

        // Checked every frame, but deactivation stops Update, so each wing raises the counter only
        // once.
        if (heath <= 0)
        {
            for (int i = 0; i < 30; i++)
            {
                CoinEffControl goldTemp = GameManager.Instance.goldPool.New();
                goldTemp.SetInfo(transform.position);
            }
            CamiAni.instance.StartShake();
            ExplosionControl explosionTemp = GameManager.Instance.explosionBossPool.New();
            explosionTemp.SetInfo(transform.position);
            Constants.boss3State++;
            if (id == 1)
            {
                UbhShowcaseCtrl.instance.StopUbhShot(5);
            }
            else
            {
                UbhShowcaseCtrl.instance.StopUbhShot(6);
            }
            gameObject.SetActive(false);
        }
    }

    void UpdateHP()
    {
        hpBarProcess.Value = heath;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Hits count only while Constants.isFire is on: danta takes 0.5, danta2 takes 0.3 and dan5
        // takes 3.
        if (Constants.isFire)
        {
            if (other.CompareTag("danta"))
            {
                SoundController.instance.PlaySoundEff();
                ExplosionControl explosion = GameManager.Instance.explosionE01Pool.New();
                explosion.SetInfo(other.transform.position);
                heath -= 0.5f;
                other.gameObject.SetActive(false);
                UpdateHP();
            }

            if (other.CompareTag("danta2"))
            {
                SoundController.instance.PlaySoundEff();
                ExplosionControl explosion = GameManager.Instance.explosionE01Pool.New();
                explosion.SetInfo(other.transform.position);
                heath -= 0.3f;
                other.gameObject.SetActive(false);
                UpdateHP();
            }

            if (other.CompareTag("dan5"))
            {
                SoundController.instance.PlaySoundEff();
                heath -= 3f;
                ExplosionControl explosion = GameManager.Instance.explosionFix2Pool.New();
                explosion.SetInfo(transform.position);
                other.gameObject.SetActive(false);
                UpdateHP();

            }
        }
    }

    /// <summary>
    /// Beam ticks share the onStayDmg lock. dan3 and bullet9 take 2 per tick. danta26 takes 1 and
    /// calls StayDamage(0) only for the explosion, the bar update and the lock. At one tick per 0.2
    /// s, a continuous bullet9 beam takes about 10 points a second.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("dan3"))
        {//dạn xị xũng
            if (!onStayDmg)
            {
                StartCoroutine(StayDamage(2));
                onStayDmg = true;
            }
        }

        if (other.gameObject.CompareTag("bullet9"))
        {//dạn roll
            if (!onStayDmg)
            {
                StartCoroutine(StayDamage(2));
                onStayDmg = true;
            }
        }


        if (other.gameObject.CompareTag("danta26"))
        {
            {
                if (!onStayDmg)
                {
                    heath -= 1;
                    StartCoroutine(StayDamage(0));
                    onStayDmg = true;
                }
            }
        }

    }

    /// <summary>
    /// The 0.2 s wait is created in Start, and onStayDmg is released only after it.
    /// </summary>
    IEnumerator StayDamage(int dmg)
    {
        heath -= dmg;
        ExplosionControl explosion = GameManager.Instance.explosionE01Pool.New();
        explosion.SetInfo(transform.position);
        UpdateHP();
        yield return waitStayDmg;
        onStayDmg = false;
    }
}
