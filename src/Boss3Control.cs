/*
 * Runs the third boss through its phases, keyed on the shared counter Constants.boss3State, which
 * each Boss3Wing raises when it dies. The boss descends into place, swaps its sprites for a Spine
 * skeleton, and after a 2 s build animation turns on firing, the small wings and bullet pattern 4.
 * Until the counter reaches 3, direct hits on the body deal no damage. At 3 the boss rises and
 * plays the expand animation, then wanders left and right through WaitMove with no end while its
 * twin lasers pulse. Stats come from LoadJson slot 14, and indexHealth is the 0–100 bar value.
 */
using UnityEngine;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
public class Boss3Control : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, before any Start call runs.
    /// </summary>
    public static Boss3Control instance;
    [SpineAnimation]
    public string buildAnim;
    [SpineAnimation]
    public string Shot1;
    [SpineAnimation]
    public string Shot2;
    [SpineAnimation]
    public string Shot3;
    public SkeletonAnimation skeletonAnim;
    public GameObject spineBoss;
    public GameObject wing1;
    public GameObject wing2;
    public GameObject wingSmall1;
    public GameObject wingSmall2;
    public GameObject fire;
    public GameObject laser1;
    public GameObject laser2;
    public GameObject heathBar;
    int counter;
    /// <summary>
    /// Request flag. Update starts WaitMove when it is true and clears it, and WaitMove sets it
    /// again at its end, which makes the wander loop.
    /// </summary>
    public bool isMove;
    bool isExpand;
    public GameObject warningBanner;
    public bool isFire;

    Vector3 movement = Vector3.left * 0.02f;
    float time;
    float fireRate = 2f;
    /// <summary>
    /// Health as a percentage, counting down from 100; the indexHealth &lt;= 0 death check reads
    /// it.
    /// </summary>
    float indexHealth;
    int heath;
    int atk;              	//Công 
    int def;              	//Thủ
    int eng;             //Bảo đáp
    int score;          //Điểm    
    int gold;
    bool firstMove;
    bool secondMove;

    Vector3 posMoveFirst;
    Vector3 posMoveSecond;
    Vector3 newPosMove;
    bool onStayDmg;
    /// <summary>
    /// 100 / heath, the bar percent per raw hit point.
    /// </summary>
    float dmg;
    SpriteRenderer wing1Sprite;
    SpriteRenderer wing2Sprite;
    SpriteRenderer mainSprite;
    //Progress bar
    ProgressBar.ProgressBarBehaviour hpBarProcess;
    WaitForSeconds waitStayDmg;
    private void Awake()
    {
        instance = this;
        waitStayDmg = new WaitForSeconds(0.2f);
        Constants.delayBossAtt = 9;
        Constants.countBoss++;
        wing1Sprite = wing1.GetComponent<SpriteRenderer>();
        wing2Sprite = wing2.GetComponent<SpriteRenderer>();
        mainSprite = gameObject.GetComponent<SpriteRenderer>();
        hpBarProcess = heathBar.GetComponent<ProgressBar.ProgressBarBehaviour>();
    }

    void Start()
    {
        skeletonAnim = spineBoss.GetComponent<SkeletonAnimation>();
        isMove = false;
        indexHealth = 100;
        heath = LoadJson.instance.healthList[14];
        score = LoadJson.instance.scoreList[14];
        atk = LoadJson.instance.attackList[14];
        def = LoadJson.instance.defendList[14];
        // Gold is 70 to 99, because the int Random.Range excludes 100.
        gold = Random.Range(70, 100);
        dmg = 100f / heath;
        warningBanner.SetActive(true);
        firstMove = false;
        secondMove = false;
        MyPlaneController.instance.fireRocket = false;
        GamePlayEventListener.instance.supportPlane[(int)Constants.currentPlane - 1].SetActive(false);
        Constants.isMoveMap = false;
        UpdateHP();
        MyPlaneController.instance.isFire = false;
        // posMoveFirst drives the entry descent; posMoveSecond drives the faster 0.028-per-frame
        // drop after the state change.
        posMoveFirst.Set(0, -0.014f, 0);
        posMoveSecond.Set(0, -0.028f, 0);
    }

    /// <summary>
    /// Plays anim1 unless it is empty, then after time seconds switches to anim2 and opens the
    /// fight. If boss3State has already reached 4 by then, secondMove is set so the drop still
    /// runs.
    /// </summary>
    IEnumerator ChangeAnim(string anim1, string anim2, float time)
    {
        if (anim1 != string.Empty)
        {
            skeletonAnim.AnimationName = anim1;
        }
        yield return new WaitForSeconds(time);
        skeletonAnim.AnimationName = anim2;
        Constants.isFire = true;
        if (Constants.boss3State == 4)
        {
            secondMove = true;
        }
        wingSmall1.SetActive(true);
        wingSmall2.SetActive(true);
        Constants.isMoveMap = true;
        UbhShowcaseCtrl.instance.ShotUbh(4);
        MyPlaneController.instance.isFire = true;
        SoundController.instance.StopAllSound();
        SoundController.instance.PlaySound(9);
    }

    void OnEnable()
    {
        if (WaveManager.instance != null)
        {
            WaveManager.instance.countEnemy++;
        }
    }
    void OnDisable()
    {
        if (WaveManager.instance != null)
        {
            WaveManager.instance.countEnemy--;
        }
    }

    void Update()
    {
        if (!Constants.isGamePaused)
        {
            // Descends 0.014 per frame until y ≤ 1.8. Then the sprites are hidden, the skeleton is
            // shown, and ChangeAnim plays buildAnim for 2 s before Shot1.
            if (!firstMove)
            {
                transform.position += posMoveFirst;
                if (transform.position.y <= 1.8f)
                {
                    firstMove = true;
                    wing1Sprite.enabled = false;
                    wing2Sprite.enabled = false;
                    mainSprite.enabled = false;
                    spineBoss.SetActive(true);
                    StartCoroutine(ChangeAnim(buildAnim, Shot1, 2f));
                }
            }

            // Runs once, because raising boss3State to 4 prevents re-entry on the next frame.
            // Firing stops, a 1 s tween lifts the boss 5 units, and ExpandWing takes over the
            // timing.
            if (Constants.boss3State == 3)
            {
                Constants.isFire = false;
                Vector3 newPos = new Vector3(0, transform.position.y + 5, 0);
                LeanTween.move(gameObject, newPos, 1);

                StartCoroutine(ExpandWing());
                secondMove = true;
                Constants.boss3State++;

            }

            // Steps down 0.028 per frame while y is 0 or more; ExpandWing clears secondMove after
            // 4 s.
            if (secondMove)
            {
                if (transform.position.y >= 0)
                {
                    transform.position += posMoveSecond;
                }
            }

            // Clearing isMove right after starting WaitMove keeps the wander coroutines from
            // piling up.
            if (isMove)
            {
                StartCoroutine(WaitMove());
                isMove = false;
            }

            if (Constants.boss3State == 4)
            {
                // The cycle lasts 8 s. Emission is below 0.3 for the first and last 1.2 s of each
                // cycle, so both lasers show for 2.4 s of every 8 while firing is on.
                float emission = Mathf.PingPong(Time.time / 4, 1.0f);
                if (emission < 0.3f && Constants.isFire)
                {
                    laser1.SetActive(true);
                    laser2.SetActive(true);
                }
                else
                {
                    laser1.SetActive(false);
                    laser2.SetActive(false);
                }
            }

            // Runs once, since deactivation stops Update. Only pattern 4 is stopped here; each
            // wing stops its own pattern.
            if (indexHealth <= 0)
            {
                CamiAni.instance.StartShake();
                Constants.totalHit.Value++;
                for (int i = 0; i < gold; i++)
                {
                    CoinEffControl goldTemp = GameManager.Instance.goldPool.New();
                    goldTemp.SetInfo(transform.position);
                }
                ExplosionControl explosionTemp = GameManager.Instance.explosionBossPool.New();
                explosionTemp.SetInfo(transform.position);
                Constants.countBoss--;
                UbhShowcaseCtrl.instance.StopUbhShot(4);
                gameObject.SetActive(false);
            }

        }
    }

    /// <summary>
    /// Picks a first side at random (1 means negative x) and tweens there over 3 s, then to a new
    /// random point on the other side. The x distance is 1 to 3.2 and y is 1 to 2.5. The next
    /// round's first side is random again.
    /// </summary>
    IEnumerator WaitMove()
    {
        int random = Random.Range(0, 2);
        if (random == 1)
        {
            newPosMove.Set(-Random.Range(1, 3.2f), Random.Range(1, 2.5f), 0);
            LeanTween.move(gameObject, newPosMove, 3);
            random = 2;
        }
        else
        {
            newPosMove.Set(Random.Range(1, 3.2f), Random.Range(1, 2.5f), 0);
            LeanTween.move(gameObject, newPosMove, 3);
            random = 1;
        }
        yield return new WaitForSeconds(3f);
        if (random == 1)
        {
            newPosMove.Set(-Random.Range(1, 3.2f), Random.Range(1, 2.5f), 0);
            LeanTween.move(gameObject, newPosMove, 3);
            random = 2;
        }
        else
        {
            newPosMove.Set(Random.Range(1, 3.2f), Random.Range(1, 2.5f), 0);
            LeanTween.move(gameObject, newPosMove, 3);
            random = 1;
        }
        yield return new WaitForSeconds(3f);
        isMove = true;
    }

    void UpdateHP()
    {
        hpBarProcess.Value = indexHealth;
    }


    /// <summary>
    /// Hits count only while Constants.isFire is on. Before boss3State reaches 3 they still explode
    /// and are consumed but deal no damage. For danta, damage is 30 on equal defence, 20 when
    /// defence is higher, and otherwise attack minus defence.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (Constants.isFire)
        {
            if (other.CompareTag("danta"))
            {
                SoundController.instance.PlaySoundEff();
                ExplosionControl explosion = GameManager.Instance.explosionE01Pool.New();
                explosion.SetInfo(other.transform.position);

                if (Constants.boss3State >= 3)
                {
                    if (def == MyPlaneController.instance.att)
                    {
                        heath -= 30;
                        indexHealth -= 30 * dmg;
                    }
                    else if (def > MyPlaneController.instance.att)
                    {
                        heath -= 20;
                        indexHealth -= 20 * dmg;
                    }
                    else if (def < MyPlaneController.instance.att)
                    {
                        heath -= (MyPlaneController.instance.att - def);
                        indexHealth -= (MyPlaneController.instance.att - def) * dmg;
                    }
                }
                other.gameObject.SetActive(false);
                UpdateHP();
            }

            if (other.CompareTag("danta2"))
            {
                SoundController.instance.PlaySoundEff();
                ExplosionControl explosion = GameManager.Instance.explosionE01Pool.New();
                explosion.SetInfo(other.transform.position);
                if (Constants.boss3State >= 3)
                {
                    heath -= Constants.dmgSupport / 4;
                    indexHealth -= (Constants.dmgSupport / 4) * dmg;
                }
                other.gameObject.SetActive(false);
                UpdateHP();
            }

            if (other.CompareTag("dan5"))
            {
                SoundController.instance.PlaySoundEff();
                if (Constants.boss3State >= 3)
                {
                    heath -= Constants.dmgRocket;
                    indexHealth -= Constants.dmgRocket * dmg;
                }
                ExplosionControl explosion = GameManager.Instance.explosionFix2Pool.New();
                explosion.SetInfo(transform.position);
                other.gameObject.SetActive(false);
                UpdateHP();
            }
        }
    }

    /// <summary>
    /// Stay damage has no boss3State check, so dan3, bullet9 and danta26 hurt the body in every
    /// phase, one tick per 0.2 s through the shared onStayDmg lock.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("dan3"))
        {//dạn xị xũng
            if (!onStayDmg)
            {
                ExplosionControl explosion = GameManager.Instance.explosionE01Pool.New();
                explosion.SetInfo(other.transform.position);
                StartCoroutine(StayDamage(100));
                onStayDmg = true;
            }
        }

        // Same defence rules as danta at a larger scale: 100, 70, or twice attack minus defence.
        if (other.gameObject.CompareTag("bullet9"))
        {//dạn roll
            if (!onStayDmg)
            {
                if (def == MyPlaneController.instance.att)
                {
                    heath -= 100;
                    indexHealth -= 100 * dmg;
                }
                else if (def > MyPlaneController.instance.att)
                {
                    heath -= 70;
                    indexHealth -= 70 * dmg;
                }
                else if (def < MyPlaneController.instance.att)
                {
                    heath -= (MyPlaneController.instance.att - def) * 2;
                    indexHealth -= ((MyPlaneController.instance.att - def) * 2) * dmg;
                }
                StartCoroutine(StayDamage(0));
                onStayDmg = true;
            }
        }

        if (other.gameObject.CompareTag("danta26"))
        {
            {
                if (!onStayDmg)
                {
                    heath -= 30;
                    indexHealth -= 30 * dmg;
                    StartCoroutine(StayDamage(0));
                    onStayDmg = true;
                }
            }
        }
    }

    /// <summary>
    /// Applies dmge, spawns an explosion, refreshes the bar, and frees the lock after 0.2 s.
    /// </summary>
    IEnumerator StayDamage(int dmge)
    {
        heath -= dmge;
        ExplosionControl explosion = GameManager.Instance.explosionE01Pool.New();
        explosion.SetInfo(transform.position);
        indexHealth -= dmge * dmg;
        UpdateHP();
        yield return waitStayDmg;
        onStayDmg = false;
    }

    /// <summary>
    /// Shot3 plays at once, the player's guns stop after 1 s, and 3 s later the drop ends, the
    /// wander starts and both sides may fire again.
    /// </summary>
    IEnumerator ExpandWing()
    {
        skeletonAnim.AnimationName = Shot3;
        yield return new WaitForSeconds(1f);
        MyPlaneController.instance.isFire = false;
        yield return new WaitForSeconds(3f);
        secondMove = false;
        isExpand = true;

        isMove = true;
        Constants.isFire = true;
        MyPlaneController.instance.isFire = true;

    }
}
