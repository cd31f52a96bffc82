/*
 * Tracks the health of one boss wing and advances the boss stage when it dies. Hits use the body's
 * def from Boss4Control.instance, and a health bar is scaled to the remaining fraction. Once
 * Constants.isFire is on, Update turns zero health into coins, a shake, an explosion and a raised
 * Constants.boss4State, then deactivates the wing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss4Wing : MonoBehaviour
{

    public GameObject gun1;
    public GameObject gun2;
    public GameObject fire1;
    public GameObject fire2;
    private float fireRate = 3f;
    private float fireRate2 = 1.5f;
    /// <summary>
    /// Default outside Level1. Start lowers it to 3000 on Level1 and saves the starting value in
    /// totalHealth for the bar ratio.
    /// </summary>
    private float heath = 300000;
    public bool isFire;
    private bool onStayDmg;
    private float totalHealth;
    public Transform hpBar;
    private Vector3 scaleHpBar;
    private WaitForSeconds waitStayDmg;
    // Start is called before the first frame update
    void Start()
    {
        if (Constants.currentLevel == Constants.Level.Level1)
        {
            heath = 3000;
        }
        totalHealth = heath;
        waitStayDmg = new WaitForSeconds(0.2f);
     }

    void Update()
    {
        if (Constants.isFire && !Constants.isGamePaused)
        {
            if (heath <= 0)
            {
                // A wing gives no coins on Level1. Other levels spawn 30.
                if (Constants.currentLevel != Constants.Level.Level1)
                {
                    for (int j = 0; j < 30; j++)
                    {
                        CoinEffControl gold = GameManager.Instance.goldPool.New();
                        gold.SetInfo(transform.position);
                    }
                }
                CamiAni.instance.StartShake();
                // Raising the shared stage is what moves Boss4Control into its next phase. The
                // wing deactivates right after, so this runs once.
                Constants.boss4State++;
                ExplosionControl expo = GameManager.Instance.explosionBossPool.New();
                expo.SetInfo(this.transform.position);
                this.gameObject.SetActive(false);
            }
        }
    }
    private void SetHPBar()
    {
        // The bar width is the remaining fraction: 150000 of 300000 scales x to 0.5; overkill shows 0.
        scaleHpBar.Set((heath > 0 ? heath : 0)/totalHealth, 1,1);
        hpBar.localScale = scaleHpBar;
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("danta"))
        {
            SoundController.instance.PlaySoundEff();
            ExplosionControl expo = GameManager.Instance.explosionE01Pool.New();
            expo.SetInfo(other.transform.position);
            // Same formula as the body, against the body's defence: 30 when equal, 20 when defence
            // is higher, else attack minus defence.
            if (Boss4Control.instance.def == MyPlaneController.instance.att)
            {
                heath -= 30;
            }
            else if (Boss4Control.instance.def > MyPlaneController.instance.att)
            {
                heath -= 20;
            }
            else if (Boss4Control.instance.def < MyPlaneController.instance.att)
            {
                heath -= MyPlaneController.instance.att - Boss4Control.instance.def;
            }
            other.gameObject.SetActive(false);
        }
        // Support shots only show an effect here and do no damage to a wing.
        if (other.CompareTag("danta2"))
        {
            SoundController.instance.PlaySoundEff();
            ExplosionControl expo = GameManager.Instance.explosionE01Pool.New();
            expo.SetInfo(other.transform.position);
            other.gameObject.SetActive(false);
        }
        if (other.CompareTag("dan5"))
        {
            SoundController.instance.PlaySoundEff();
            heath -= 50;
            ExplosionControl expo = GameManager.Instance.explosionFix2Pool.New();
            expo.SetInfo(transform.position);
            other.gameObject.SetActive(false);
            
        }
        // Runs after every trigger entry, including tags that did no damage.
        SetHPBar();
    }
    /// <summary>
    /// onStayDmg limits continuous sources to one hit per 0.2 seconds: 50 for dan3, and 30 for
    /// bullet9 or danta26.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("dan3") && !onStayDmg)
        {

            StartCoroutine(StayDamage(50));
            onStayDmg = true;
        }
        if (other.gameObject.CompareTag("bullet9") && !onStayDmg)
        {
            StartCoroutine(StayDamage(30));
            onStayDmg = true;
        }
        if (other.gameObject.CompareTag("danta26") && !onStayDmg)
        {
            heath -= 30;
            StartCoroutine(StayDamage(0));
            onStayDmg = true;
        }
    }

    /// <summary>
    /// Applies the damage and refreshes the bar at once, then clears the cooldown after the cached
    /// wait.
    /// </summary>
    IEnumerator StayDamage(int dmge)
    {
        heath -= dmge;
        ExplosionControl explosion = GameManager.Instance.explosionE01Pool.New();
        explosion.SetInfo(this.transform.position);
        SetHPBar();
        yield return waitStayDmg;
        onStayDmg = false;

    }

   
}
