/*
 * Runs a boss fight in stages driven by the shared Constants.boss4State. Start reads stats from
 * LoadJson index 15 and sets waypoints. Update slides the boss down until y reaches 2, and then
 * the ChangeAnim coroutine shows the left wing and turns on Constants.isFire. Each time a
 * Boss4Wing dies it raises boss4State by one. At stage 2 the boss tweens to a new spot and shows
 * the right wing. At stage 3 its own collider and health bar come on, trigger callbacks subtract
 * health, and Update deactivates the boss once health or the bar percentage reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss4Control : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. Boss4Wing reads instance.def, so the wings use this body's defence in their
    /// damage formula.
    /// </summary>
    public static Boss4Control instance;
    public GameObject leftWing;
    public GameObject rightWing;
    public BoxCollider2D boxCollis;
    [Spine.Unity.SpineAnimation]
    public string buildAnim;
    [Spine.Unity.SpineAnimation]
    public string shot1Anim;
    [Spine.Unity.SpineAnimation]
    public string shot2Anim;
    [Spine.Unity.SpineAnimation]
    public string shot3Anim;
    Spine.Unity.SkeletonAnimation skeletonAnim;
    public GameObject main;
    public GameObject heathBar;
    private float fireRate = 2f;
    private float fireRate2 = 4f;
    public bool isFire;
    /// <summary>
    /// Remaining health as a percentage counting down from 100, fed to the health bar. Each hit
    /// lowers it by the damage times dmg.
    /// </summary>
    private float indexHealth;
    /// <summary>
    /// Raw health points. The death check in Update fires when either this or indexHealth reaches
    /// zero or less.
    /// </summary>
    private int heath;
    private int atk;
    public int def;
    private int eng;
    private int score;
    private int gold;
    public GameObject warningBanner;
    private Vector3 pos1, pos2, pos3, pos4;
    /// <summary>
    /// Zero until health first drops to 50 or less, then set to 2 so the shake and explosion happen
    /// only once.
    /// </summary>
    private int count;
    private void Awake()
    {
        instance = this;
    }
    private void OnEnable()
    {
        // Counted as a live enemy while enabled. OnDisable undoes this, including when the boss
        // deactivates itself on death.
        if (WaveManager.instance != null)
        {
            WaveManager.instance.countEnemy++;
        }
    }
    private void OnDisable()
    {
        if (WaveManager.instance != null)
        {
            WaveManager.instance.countEnemy--;
        }
    }
    void Start()
    {
        // The body takes no trigger hits until Update re-enables this collider in stage 3.
        boxCollis.enabled = false;
        waitStayDmg = new WaitForSeconds(0.2f);
        warningBanner.SetActive(true);
        Constants.boss4State = 1;
        Constants.countBoss++;
        indexHealth = 100;
        // Level1 ends with 3000 health and unscaled defence. Other levels use ten times the listed
        // health and defence, so a listed 500 health becomes 5000.
        heath = LoadJson.instance.healthList[15];
        if (Constants.currentLevel == Constants.Level.Level1)
        {
            heath = 3000;
        }
        def = LoadJson.instance.defendList[15];
        score = LoadJson.instance.scoreList[15];
        atk = LoadJson.instance.attackList[15];
        if (Constants.currentLevel != Constants.Level.Level1)
        {
            heath = LoadJson.instance.healthList[15] * 10;
            def = LoadJson.instance.defendList[15] * 10;
        }
        if (Constants.currentLevel != Constants.Level.Level1)
        {
            gold = Random.Range(100, 150);
        }
        else
        {
            gold = 50;
        }
        // Percent of the bar per health point. With 3000 health dmg is about 0.0333, so a 30-point
        // hit removes 1 percent.
        dmg = 100f / heath;
        pos1 = this.transform.position;
        pos2.Set(0, (this.transform.position.y) + 2, this.transform.position.z);
        pos3.Set(-4.2f, (this.transform.position.y) - 6.3f, this.transform.position.z);
        pos4.Set(0, (this.transform.position.y) - 6, this.transform.position.z);
        firstMove = false;
        Constants.isMoveMap = false;
        MyPlaneController.instance.fireRocket = false;
        // Outside Level1 the support plane for the current plane type is hidden, and player fire
        // stays off until ChangeAnim turns it back on.
        if (Constants.currentLevel != Constants.Level.Level1)
        {
            GamePlayEventListener.instance.supportPlane[(int)Constants.currentPlane - 1].SetActive(false);
            MyPlaneController.instance.isFire = false;
        }
        skeletonAnim = main.GetComponent<Spine.Unity.SkeletonAnimation>();
        hpBarProcess = heathBar.GetComponent<ProgressBar.ProgressBarBehaviour>();
        posMove.Set(0, -0.014f, 0);

    }

    /// <summary>
    /// Plays the build animation, then after three seconds shows the left wing, sets
    /// Constants.isFire (which enables the death checks here and in Boss4Wing) and restarts the
    /// music.
    /// </summary>
    IEnumerator ChangeAnim()
    {


        skeletonAnim.AnimationName = buildAnim;
        yield return new WaitForSeconds(3);
        if (Constants.currentLevel == Constants.Level.Level1)
        {
            MyPlaneController.instance.isFire = true;
        }
        leftWing.SetActive(true);
        Constants.isFire = true;
        Constants.isMoveMap = true;
        MyPlaneController.instance.isFire = true;
        SoundController.instance.StopAllSound();
        SoundController.instance.PlaySound(9);
    }

    private bool firstMove;
    private float time;
    private float time2;
    private bool isMove;
    private bool isMove2;
    private float dmg;
    private bool onStayDmg;
    private WaitForSeconds waitStayDmg;
    private ProgressBar.ProgressBarBehaviour hpBarProcess;
    private Vector3 posMove;
    void Update()
    {
        if (!Constants.isGamePaused)
        {

            if (!firstMove)
            {
                // Entry descent. Once y is 2 or less, the body is shown, the intro starts, pattern
                // 8 fires and firstMove stops further descent.
                this.transform.position += posMove;
                if (this.transform.position.y <= 2)
                {
                    main.SetActive(true);
                    StartCoroutine(ChangeAnim());
                    UbhShowcaseCtrl.instance.ShotUbh(8);
                    firstMove = true;
                }
            }
            // Waiting for any running tween to end keeps the stage-2 move from starting mid-tween.
            // isMove makes it run once.
            if (Constants.boss4State == 2 && !LeanTween.isTweening(this.gameObject))
            {
                if (!isMove)
                {
                    LeanTween.move(this.gameObject, pos2, 2);
                    StartCoroutine(MoveBoss(pos3));
                    UbhShowcaseCtrl.instance.StopUbhShot(8);
                    UbhShowcaseCtrl.instance.ShotUbh(9);
                    isMove = true;
                    rightWing.SetActive(true);
                }

            }
            if (Constants.boss4State == 3 && !LeanTween.isTweening(this.gameObject))
            {

                boxCollis.enabled = true;
                if (!isMove2)
                {
                    LeanTween.move(this.gameObject, pos2, 2);
                    StartCoroutine(MoveBoss(pos4));
                    heathBar.SetActive(true);
                    UbhShowcaseCtrl.instance.StopUbhShot(9);
                    UbhShowcaseCtrl.instance.ShotUbh(7);
                    isMove2 = true;

                }
            }
            if (Constants.isFire)
            {
                if (heath <= 50 && count == 0)
                {
                    count = 2;
                    CamiAni.instance.StartShake();
                    ExplosionControl expo = GameManager.Instance.explosionFix2Pool.New();
                    expo.SetInfo(this.transform.position);
                }
               
                

                // Death: shakes the camera, spawns gold coins, plays the boss explosion, stops
                // pattern 7 and deactivates, which lowers the enemy count through OnDisable.
                if (indexHealth <= 0 || heath <= 0)
                {
                    CamiAni.instance.StartShake();
                    Constants.totalHit.Value++;
                    for (int i = 0; i < gold; i++)
                    {
                        CoinEffControl gold = GameManager.Instance.goldPool.New();
                        gold.SetInfo(transform.position);
                    }
                    ExplosionControl expo = GameManager.Instance.explosionBossPool.New();
                    expo.SetInfo(this.transform.position);
                    Constants.countBoss--;

                    UbhShowcaseCtrl.instance.StopUbhShot(7);
                    if (Constants.currentLevel == Constants.Level.Level1)
                    {
                        TutorialManager.instance.isDone = true;
                    }
                    this.gameObject.SetActive(false);
                }
            }
        }
    }
    IEnumerator MoveBoss(Vector3 pos)
    {
        yield return new WaitForSeconds(2);
        LeanTween.move(this.gameObject, pos, 2);
    }
    /// <summary>
    /// The bar is only written from stage 3, when it is shown.
    /// </summary>
    void UpdateHP()
    {
        if (Constants.boss4State >= 3)
        {

            hpBarProcess.Value = indexHealth;
        }

    }
    /// <summary>
    /// A normal shot does 30 when defence equals the player's attack and 20 when defence is higher;
    /// otherwise it does attack minus defence. For example, attack 120 against defence 80 removes
    /// 40 health and 40 times dmg from the percentage.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("danta"))
        {
            SoundController.instance.PlaySoundEff();
            ExplosionControl expo = GameManager.Instance.explosionE01Pool.New();
            expo.SetInfo(other.transform.position);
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
                heath -= MyPlaneController.instance.att - def;
                indexHealth -= (MyPlaneController.instance.att - def) * dmg;
            }

            other.gameObject.SetActive(false);
            UpdateHP();
        }
        if (other.CompareTag("danta2"))
        {
            SoundController.instance.PlaySoundEff();
            ExplosionControl expo = GameManager.Instance.explosionE01Pool.New();
            expo.SetInfo(other.transform.position);
            // Integer division: a support damage of 10 gives 2 damage.
            heath -= Constants.dmgSupport / 4;
            indexHealth -= (Constants.dmgSupport / 4) * dmg;
            other.gameObject.SetActive(false);
            UpdateHP();
        }
        if (other.CompareTag("dan5"))
        {
            SoundController.instance.PlaySoundEff();
            ExplosionControl expo = GameManager.Instance.explosionFix2Pool.New();
            expo.SetInfo(transform.position);
            // Rocket hits deal Constants.dmgRocket and place the explosion at the boss, not at the
            // rocket.
            heath -= Constants.dmgRocket;
            indexHealth -= Constants.dmgRocket * dmg;
            other.gameObject.SetActive(false);
            UpdateHP();
        }
    }
    /// <summary>
    /// The shared onStayDmg flag lets only one continuous source deal damage per 0.2-second window.
    /// The first matching tag in a call blocks the rest.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("dan3") && !onStayDmg)
        {

            StartCoroutine(StayDamage(100));
            onStayDmg = true;
        }
        if (other.CompareTag("bullet9") && !onStayDmg)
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
                // When attack is above defence, this beam does double the gap, so attack 120
                // against defence 80 removes 80.
                heath -= (MyPlaneController.instance.att - def)*2;
                indexHealth -= ((MyPlaneController.instance.att - def) *2) * dmg;
            }
            // Damage is already applied above, so StayDamage(0) only adds the explosion, the bar
            // update and the cooldown.
            StartCoroutine(StayDamage(0));
            onStayDmg = true;
        }
        if (other.gameObject.CompareTag("danta26")&&!onStayDmg)
        {
            heath -= 30;
            indexHealth -= 30 * dmg;
            StartCoroutine(StayDamage(0));
            onStayDmg = true;
        }
    }

    /// <summary>
    /// Runs at once up to the yield, so damage lands in the same frame. The cached 0.2-second wait
    /// then clears the cooldown flag.
    /// </summary>
    IEnumerator StayDamage(int dmge)
    {
        heath -= dmge;
        ExplosionControl explosion = GameManager.Instance.explosionE01Pool.New();
        explosion.SetInfo(this.transform.position);
        indexHealth -= dmge * dmg;
        UpdateHP();
        yield return waitStayDmg;
        onStayDmg = false;

    }
}
