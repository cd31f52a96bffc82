using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Brings a wave's enemies into the level by the names the level data uses: copies of the scene's inactive
/// enemies. The bosses (Boss2, Boss3, Boss4) come down from their place above the screen; each mini-boss
/// (SubBoss1, SubBoss2: one enemy set by kind) rises 12 units into its column, the wave's mini-bosses side
/// by side; the tutorial's target (EnemyTutorial) takes its path.
/// </summary>
public class WaveControl : MonoBehaviour
{
    public static WaveControl instance;

    public NPCMain1Controll subBoss;
    public Boss2Control boss2;
    public Boss3Control boss3;
    public Boss4Control boss4;
    public EnemyTutorial enemyTutorial;
    /// <summary>The last tutorial target brought, which hides itself when shot.</summary>
    [System.NonSerialized]
    public GameObject target;

    private Vector3 pos;

    private void Awake()
    {
        instance = this;
    }

    public void Spawn(List<string> enemies)
    {
        for (int i = 0; i < enemies.Count; i++)
        {
            switch (enemies[i])
            {
                case "Boss2":
                    Instantiate(boss2.gameObject).SetActive(true);
                    break;
                case "Boss3":
                    Instantiate(boss3.gameObject).SetActive(true);
                    break;
                case "Boss4":
                    Instantiate(boss4.gameObject).SetActive(true);
                    break;
                case "EnemyTutorial":
                    target = Instantiate(enemyTutorial.gameObject);
                    target.SetActive(true);
                    break;
                default:
                    pos.Set(-2f + 4f * (i + 0.5f) / enemies.Count, -9f, 0f);
                    Instantiate(subBoss).SetInfo((SubBossType)Enum.Parse(typeof(SubBossType), enemies[i]), pos);
                    break;
            }
        }
    }
}
