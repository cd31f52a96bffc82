using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the loaded level's waves in turn (numberWave, from 0): WaveControl brings each wave's enemies, the
/// enemies keep countEnemy themselves, and once they are all gone the next wave comes; after the last the
/// level is won.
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
        if (countEnemy > 0 || Constants.won)
        {
            return;
        }
        List<List<string>> waves = LoadJson.instance.level.waves;
        if (numberWave + 1 < waves.Count)
        {
            numberWave++;
            StartWave();
        }
        else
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
