using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Loads the plane table (Json/Upgrade) and keeps it across scenes: per plane (index 0-11) its name and
/// price, per level the stats, per rank (0-4, D to S) the cards it needs and its text, and per plane the
/// values of its rank skill.
/// </summary>
public class LoadJsonUpgrade : MonoBehaviour
{
    public static LoadJsonUpgrade instance;

    public List<string> namePlane;
    /// <summary>Price of the plane in the currency named by detail ("gold" or "crystal").</summary>
    public List<int> cost;
    public List<string> detail;
    /// <summary>Price of unlocking the plane with crystals.</summary>
    public List<int> cost_gems;
    /// <summary>Stats by plane level (index level - 1; levels past the table keep the last value).</summary>
    public List<int> attack, defend, energy;
    /// <summary>Cards by rank: [0] unlocks the plane, [r] raises it to rank r.</summary>
    public List<int> cardRequire;
    public List<RankContent> rankContent;
    public PlaneRankSkill plane1, plane2, plane3, plane4, plane5, plane6, plane7, plane8, plane9, plane10, plane11, plane12;

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
        JsonConvert.PopulateObject(Resources.Load<TextAsset>("Json/Upgrade").text, this);
    }

    public int GetAttackPlaneByLevel(int level)
    {
        return ByLevel(attack, level);
    }

    public int GetDefendPlaneByLevel(int level)
    {
        return ByLevel(defend, level);
    }

    public int GetEnergyPlaneByLevel(int level)
    {
        return ByLevel(energy, level);
    }

    private static int ByLevel(List<int> values, int level)
    {
        return values[Math.Min(level, values.Count) - 1];
    }

    public int GetCardRequireByPlane(int rank)
    {
        return cardRequire[rank];
    }

    public List<RankContent> GetRankContent()
    {
        return rankContent;
    }

    /// <summary>The stages (numbers from 1) whose drops include the chosen plane's cards.</summary>
    public List<int> GetListStageFindCard()
    {
        List<int> stages = new List<int>();
        List<StageDropCard> stageList = LoadJson.instance.dropCard.stageList;
        for (int i = 0; i < stageList.Count; i++)
        {
            if (stageList[i].dropCard[(int)Constants.currentPlane - 1] != 0)
            {
                stages.Add(i + 1);
            }
        }
        return stages;
    }
}
