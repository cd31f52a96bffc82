/*
 * Makes each boss wing a shield. Five seconds after it starts, it launches bullet pattern 2 (id 1)
 * or 3 (any other id), and player projectiles that touch it explode without dealing damage.
 */
using UnityEngine;
using System.Collections;
public class Boss2Wing : MonoBehaviour
{
    int heathBar;
    public GameObject fire;
    public int id;
    float fireRate2 = 1.3f;
    float time2;
    bool isFire;
    public GameObject body;
    bool isCheck;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(5f);
        if (id == 1)
        {
            UbhShowcaseCtrl.instance.ShotUbh(2);
        }
        else
        {
            UbhShowcaseCtrl.instance.ShotUbh(3);
        }
    }

    /// <summary>
    /// The danta types and dan5 are consumed here. bullet9 only shows an explosion and keeps going,
    /// and dan5's explosion appears at the wing rather than at the bullet.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("danta") || other.CompareTag("danta2") || other.CompareTag("danta26"))
        {
            ExplosionControl explosion = GameManager.Instance.explosionE01Pool.New();
            explosion.SetInfo(other.transform.position);
            other.gameObject.SetActive(false);
        }

        if (other.CompareTag("bullet9"))
        {
            ExplosionControl explosion = GameManager.Instance.explosionE01Pool.New();
            explosion.SetInfo(other.transform.position);
        }
        if (other.CompareTag("dan5"))
        {
            ExplosionControl explosion = GameManager.Instance.explosionFix2Pool.New();
            explosion.SetInfo(transform.position);
            other.gameObject.SetActive(false);
        }
    }

}
