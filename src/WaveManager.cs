using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the loaded level's waves in turn (numberWave, from 0): WaveControl brings each wave's enemies, the
/// enemies keep countEnemy themselves (a tutorial target holds its wave until it is shot), and once they are
/// all gone the next wave comes; after the last the level is won (level 1: by its tutorial, when it ends).
/// </summary>
public class WaveManager : MonoBehaviour
{
    public static WaveManager instance;

    public int countEnemy;
    public int numberWave;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        StartWave();
    }

    private void Update()
    {
        GameObject target = WaveControl.instance.target;
        if (countEnemy > 0 || Constants.won || (target != null && target.activeSelf))
        {
            return;
        }
        List<List<string>> waves = LoadJson.instance.level.waves;
        if (numberWave + 1 < waves.Count)
        {
            numberWave++;
            StartWave();
        }
        else if (Constants.currentLevel != Constants.Level.Level1)
        {
            Constants.won = true;
        }
    }

    private void StartWave()
    {
        List<string> enemies = LoadJson.instance.level.waves[numberWave];
        Debug.Log("Wave " + (numberWave + 1) + ": " + string.Join(", ", enemies));
        WaveControl.instance.Spawn(enemies);
    }
}
