using UnityEngine;

/// <summary>
/// The gameplay scene's pools of effects, each made from its inactive scene object: four kinds of
/// explosion, the coins enemies drop, dropped items and the score texts.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public ExplosionControl explosionE01, explosionFix1, explosionFix2, explosionBoss;
    public CoinEffControl gold;
    public Itemcontroller item;
    public ShowScoreText scoreAdded;

    public Pool<ExplosionControl> explosionE01Pool, explosionFix1Pool, explosionFix2Pool, explosionBossPool;
    public Pool<CoinEffControl> goldPool;
    public Pool<Itemcontroller> itemPool;
    public Pool<ShowScoreText> scoreAddedPool;

    private void Awake()
    {
        Instance = this;
        explosionE01Pool = new Pool<ExplosionControl>(explosionE01);
        explosionFix1Pool = new Pool<ExplosionControl>(explosionFix1);
        explosionFix2Pool = new Pool<ExplosionControl>(explosionFix2);
        explosionBossPool = new Pool<ExplosionControl>(explosionBoss);
        goldPool = new Pool<CoinEffControl>(gold);
        itemPool = new Pool<Itemcontroller>(item);
        scoreAddedPool = new Pool<ShowScoreText>(scoreAdded);
    }
}
