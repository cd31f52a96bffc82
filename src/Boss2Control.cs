/*
 * Runs the second boss from its entry to its death. It slides down into view, then patrols
 * sideways while its wings fly to anchor points, and then its sprites are replaced by a Spine
 * skeleton whose shot animation changes once health falls to 30 percent. Stats come from LoadJson
 * slot 13 in Start, and each hit lowers both the raw heath and indexHealth, a 0–100 percentage
 * that drives the health bar and every phase check. On arrival it switches off the global
 * Constants flags and the player's fire flags, and it turns them back on when the entry move ends.
 * Bullet patterns 1 to 3 are started and stopped through UbhShowcaseCtrl.
 */
using UnityEngine;
using Spine.Unity;
using System.Collections;

public class Boss2Control : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it refers to the most recently started boss of this type.
    /// </summary>
    public static Boss2Control instance;
    //Public prefab
    public GameObject body;
    public GameObject wing1;
    public GameObject wing2;
    public GameObject gun1;
    public GameObject gun2;
    public GameObject spineBoss;
    public GameObject tongggle1;
    public GameObject tongggle2;
    public GameObject heathBar;
    public GameObject laser;
    [SpineAnimation]
    public string changeAnim;
    [SpineAnimation]
    public string shot1Anim;
    [SpineAnimation]
    public string shot2Anim;
    SkeletonAnimation skeletonAnimation;
    public GameObject warningBanner;

    //Private prefab
    private int heath;
    private int atk;
    private int def;
    private int eng;
    private int score;
    private int gold;
    /// <summary>
    /// Only FixedUpdate reads it, to decide whether the periodic laser reactivation runs; nothing
    /// in this class sets it.
    /// </summary>
    public bool isFire;
    /// <summary>
    /// counter and counter2 are one-shot latches. Each is 0 until the wing tween or the 30 percent
    /// phase has run, then 1.
    /// </summary>
    private int counter;
    private int counter2;
    bool firstMove;
    bool isChange;

    Vector3 posMoveFirst;
    /// <summary>
    /// Patrol step per frame. It starts at 0.01 to the left and becomes 0.02 the first time the
    /// boss crosses x = ±2.5.
    /// </summary>
    Vector3 movement = Vector3.left * 0.01f;
    Vector3 movement2 = Vector3.up * 0.004f;

    float time;
    float fireRate = 5;
    float duration = 3f;
    /// <summary>
    /// Health as a percentage, 100 at Start. At 30 or less the second phase starts; at 0 or less
    /// the death sequence runs.
    /// </summary>
    float indexHealth;
    /// <summary>
    /// False during the entry descent, so OnTriggerEnter2D ignores bullets until the boss is in
    /// place.
    /// </summary>
    bool allowCollis;
    WaitForSeconds waitStayDmg;
    /// <summary>
    /// One lock shared by every OnTriggerStay2D damage source. It is set when a tick lands and
    /// cleared by StayDamage after 0.2 s, so overlapping beams together deal at most one tick per
    /// interval.
    /// </summary>
    bool onStayDmg;
    /// <summary>
    /// Bar percent per raw hit point, 100 / heath. For example, heath 5000 gives 0.02, so a
    /// 30-point hit moves the bar by 0.6.
    /// </summary>
    float dmg;

    //Progress bar
    ProgressBar.ProgressBarBehaviour hpBarProcess;

    private void Awake()
    {
        waitStayDmg = new WaitForSeconds(0.2f);
        Constants.delayBossAtt = 6;
        Constants.countBoss++;
        skeletonAnimation = spineBoss.GetComponent<SkeletonAnimation>();
    }

    /// <summary>
    /// Paired with OnDisable so that WaveManager.countEnemy counts the boss while it is active;
    /// deactivating it on death releases the count.
    /// </summary>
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
    void Start()
    {
        instance = this;
        indexHealth = 100;
        heath = LoadJson.instance.healthList[13];
        score = LoadJson.instance.scoreList[13];
        atk = LoadJson.instance.attackList[13];
        def = LoadJson.instance.defendList[13];
        gold = Random.Range(40, 80);
        dmg = 100f / heath;
        warningBanner.SetActive(true);
        MyPlaneController.instance.fireRocket = false;
        // Hides the support plane of the current plane type; the array index is the plane value
        // minus one.
        GamePlayEventListener.instance.supportPlane[(int)Constants.currentPlane - 1].SetActive(false);
        Constants.isMoveMap = false;
        firstMove = false;
        MyPlaneController.instance.isFire = false;
        hpBarProcess = heathBar.GetComponent<ProgressBar.ProgressBarBehaviour>();
        UpdateHP();
        // Entry step of 0.014 units down per frame, applied in Update until y reaches 2.2.
        posMoveFirst.Set(0, -0.014f, 0);
    }

    void Update()
    {
        if (!Constants.isGamePaused)
        {
            // The entry move is per frame, with no deltaTime. At y ≤ 2.2 control is handed back:
            // firing resumes globally and for the player, the map scrolls again, sound 9 plays and
            // pattern 1 starts.
            if (!firstMove)
            {
                transform.position += posMoveFirst;
                if (transform.position.y <= 2.2f)
                {
                    firstMove = true;
                    Constants.isFire = true;
                    Constants.isMoveMap = true;
                    MyPlaneController.instance.isFire = true;
                    SoundController.instance.StopAllSound();
                    SoundController.instance.PlaySound(9);
                    UbhShowcaseCtrl.instance.ShotUbh(1);
                    allowCollis = true;
                }
            }
            if (Constants.isFire)
            {
                // Patrol pauses while either wing is still tweening to its anchor.
                if (!LeanTween.isTweening(wing1) && !LeanTween.isTweening(wing2))
                {
                    if (gameObject.transform.position.x > 2.5f)
                    {
                        movement = Vector3.left * 0.02f;
                    }
                    else if (gameObject.transform.position.x < -2.5f)
                    {
                        movement = Vector3.right * 0.02f;
                    }
                    transform.Translate(movement);
                }

            }
            // On the first frame with firing on, the wings ease to the tongggle anchors over 2 s,
            // and HideSprite swaps in the skeleton once that tween has had time to finish.
            if (Constants.isFire && counter == 0)
            {
                LeanTween.move(wing1, tongggle1.transform.position, 2).setEase(LeanTweenType.easeInOutBack);
                LeanTween.move(wing2, tongggle2.transform.position, 2).setEase(LeanTweenType.easeInOutBack);
                StartCoroutine(HideSprite());
                counter = 1;
            }
            // Runs once, through counter2: 20 coins, an explosion at each wing, then the change
            // animation.
            if (indexHealth <= 30 && counter2 == 0)
            {
                for (int i = 0; i < 20; i++)
                {
                    CoinEffControl goldTemp = GameManager.Instance.goldPool.New();
                    goldTemp.SetInfo(transform.position);
                }
                ExplosionControl explosion1 = GameManager.Instance.explosionFix2Pool.New();
                explosion1.SetInfo(wing1.transform.position);
                ExplosionControl explosion2 = GameManager.Instance.explosionFix2Pool.New();
                explosion2.SetInfo(wing2.transform.position);
                counter2 = 1;
                StartCoroutine(WaitChangeAnim());
            }
            // Deactivating the object ends Update, so this block runs once. Gold was rolled in
            // Start as 40 to 79, because the int Random.Range excludes its upper bound.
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
                UbhShowcaseCtrl.instance.StopUbhShot(1);
                UbhShowcaseCtrl.instance.StopUbhShot(2);
                UbhShowcaseCtrl.instance.StopUbhShot(3);
                gameObject.SetActive(false);
            }
            // Reapplies the shot animation every frame, except while WaitChangeAnim plays the
            // change animation, which isChange keeps from being overwritten.
            if (spineBoss.activeInHierarchy && !isChange)
            {
                ActiveAnimShot();
            }
            // PingPong of Time.time / 3 rises from 0 to 1 over 3 s and falls back. Emission is
            // below 0.3 for the first and last 0.9 s of each 6 s cycle, so the laser is on for 1.8
            // s of every 6 while firing is on.
            float emission = Mathf.PingPong(Time.time / duration, 1.0f);
            if (emission < 0.3f && Constants.isFire)
            {
                laser.SetActive(true);
            }
            else
            {
                laser.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Plays the change animation once and holds Constants.isFire off for 0.5 s, which also stops
    /// the patrol and the laser for that time.
    /// </summary>
    IEnumerator WaitChangeAnim()
    {
        isChange = true;
        skeletonAnimation.loop = false;
        skeletonAnimation.AnimationName = changeAnim;
        Constants.isFire = false;
        yield return new WaitForSeconds(0.5f);
        Constants.isFire = true;
        isChange = false;
    }

    public void ActiveAnimShot()
    {
        // Uses the same 30 percent threshold as the second-phase trigger in Update.
        if (indexHealth <= 30)
        {
            skeletonAnimation.AnimationName = shot2Anim;
        }
        else
        {
            skeletonAnimation.AnimationName = shot1Anim;
        }
        skeletonAnimation.loop = true;
    }

    /// <summary>
    /// Waits out the 2 s wing tween, then hides the body, wing and gun sprites and shows the Spine
    /// skeleton, fetching its SkeletonAnimation after activation.
    /// </summary>
    IEnumerator HideSprite()
    {
        yield return new WaitForSeconds(2f);
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        wing1.GetComponent<SpriteRenderer>().enabled = false;
        wing2.GetComponent<SpriteRenderer>().enabled = false;
        gun1.GetComponent<SpriteRenderer>().enabled = false;
        gun2.GetComponent<SpriteRenderer>().enabled = false;
        spineBoss.SetActive(true);
        skeletonAnimation = spineBoss.GetComponent<SkeletonAnimation>();
    }


    /// <summary>
    /// Does not check isGamePaused. Every fireRate (5) seconds, if isFire is set and the laser is
    /// off, it turns the laser on; the timer resets only then.
    /// </summary>
    void FixedUpdate()
    {
        time += Time.fixedDeltaTime;
        if (time >= fireRate && isFire)
        {
            if (!laser.activeInHierarchy)
            {
                laser.SetActive(true);
                time = 0;
            }
        }


    }

    void UpdateHP()
    {
        hpBarProcess.Value = indexHealth;
    }

    /// <summary>
    /// For danta, damage is 30 if defence equals the player's attack, 20 if defence is higher, and
    /// otherwise attack minus defence. For example, attack 50 against defence 40 deals 10, scaled
    /// by dmg for the bar.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (allowCollis)
        {
            if (other.CompareTag("danta"))
            {
                SoundController.instance.PlaySoundEff();
                ExplosionControl explosion = GameManager.Instance.explosionE01Pool.New();
                explosion.SetInfo(other.transform.position);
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
                other.gameObject.SetActive(false);
                UpdateHP();
            }
            if (other.CompareTag("danta2"))
            {
                SoundController.instance.PlaySoundEff();
                ExplosionControl explosion = GameManager.Instance.explosionE01Pool.New();
                explosion.SetInfo(other.transform.position);
                // Support-plane bullets deal a quarter of Constants.dmgSupport, whatever the
                // defence.
                heath -= Constants.dmgSupport / 4;
                indexHealth -= (Constants.dmgSupport / 4) * dmg;
                other.gameObject.SetActive(false);
                UpdateHP();
            }

            // Rockets and dan5 deal the flat Constants.dmgRocket, and the explosion appears at the
            // boss rather than at the projectile.
            if (other.CompareTag("rocket") || other.CompareTag("dan5"))
            {
                SoundController.instance.PlaySoundEff();
                heath -= Constants.dmgRocket;
                indexHealth -= Constants.dmgRocket * dmg;
                ExplosionControl explosion = GameManager.Instance.explosionFix2Pool.New();
                explosion.SetInfo(transform.position);
                other.gameObject.SetActive(false);
                UpdateHP();
            }
        }
    }

    /// <summary>
    /// Unlike OnTriggerEnter2D, stay damage is not gated by allowCollis.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("dan3"))
        {
            if (!onStayDmg)
            {
                StartCoroutine(StayDamage(100));
                onStayDmg = true;
            }
        }

        // bullet9 follows the danta rules at a larger scale: 100, 70, or twice attack minus
        // defence. StayDamage(0) then only adds the explosion, the bar update and the 0.2 s lock.
        if (other.gameObject.CompareTag("bullet9"))
        {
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
    /// Applies dmge to both health values, spawns an explosion at the boss and refreshes the bar,
    /// then releases onStayDmg after the cached 0.2 s wait.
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
}
