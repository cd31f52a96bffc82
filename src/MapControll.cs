/*
 * Picks the background for a gameplay scene and activates the matching wave manager and path list
 * before loading level data. Awake maps a level number to one scenery object, and some sceneries
 * get a 50 percent chance of rain. In endless or online play that number is random instead of the
 * current level. Start loads the enemy data first, then chooses between the older and newer wave
 * and path objects and the matching LoadJson call.
 */
using UnityEngine;

public class MapControll : MonoBehaviour
{
    public static MapControll instance;
    public GameObject machine, darkSky, jungle, volcano, meadow,meadowSup1,meadowSup2, desert, galaxy, sea,
        rainEffect,rainEffect2, waveManager,waveManagerNew, pathList,pathListNew;
    /// <summary>
    /// The current level, read from Constants in Awake; Start branches on it.
    /// </summary>
    public int level;

    void Awake()
    {
        instance = this;
        level = (int)Constants.currentLevel;
        int mapLevel = level;
        if (Constants.isEnless.Value == 1 || Constants.isplayonline.Value ==1)
        {
            System.Random rnd = new System.Random();
            // Next() % 49 + 9 yields 9 to 57. For example, 100 % 49 = 2 gives 11, which picks the
            // volcano, so random maps never land in the meadow ranges.
            mapLevel = rnd.Next() % 49 + 9;
           
        }
        // Level 1 shows the meadow without its two extra decorations. This check is separate from
        // the chain below, which starts at 2. Any value outside 1 to 60 activates no scenery.
        if (mapLevel == 1)
        {
            meadow.SetActive(true);
            meadowSup1.SetActive(false);
            meadowSup2.SetActive(false);

        }
        if (mapLevel >= 2 && mapLevel <= 8)
        {
            meadow.SetActive(true);
            // Random.Range with int bounds excludes the maximum, so the result is 0 or 1 with
            // equal odds.
            int rainNumber = Random.Range(0, 2);
            if (rainNumber == 1)
            {
                rainEffect.SetActive(true);
            }

        }
        else if (mapLevel >= 9 && mapLevel <= 16)
        {
            volcano.SetActive(true);
            int rainNumber = Random.Range(0, 2);
            if (rainNumber == 1)
            {
                rainEffect2.SetActive(true);
            }

        }
        else if (mapLevel >= 17 && mapLevel <= 23)
        {
            jungle.SetActive(true);
            int rainNumber = Random.Range(0, 2);
            if (rainNumber == 1)
            {
                rainEffect.SetActive(true);
            }
        }
        else if (mapLevel >= 24 && mapLevel <= 30)
        {
            darkSky.SetActive(true);
        }
        else if (mapLevel >= 31 && mapLevel <= 38)
        {
            machine.SetActive(true);
        }
        else if (mapLevel >= 39 && mapLevel <= 45)
        {
            desert.SetActive(true);
        }
        else if (mapLevel >= 46 && mapLevel <= 53)
        {
            galaxy.SetActive(true);
        }
        else if (mapLevel >= 54 && mapLevel <= 60)
        {
            sea.SetActive(true);
            int rainNumber = Random.Range(0, 2);
            if (rainNumber == 1)
            {
                rainEffect.SetActive(true);
            }
        }
    }
    void Start()
    {
        Constants.isFire = false;

        // Enemy data is loaded before any level data.
        LoadJson.instance.LoadJsonDataEnemy();
        if ((int)Constants.isEnless == 1 || (int)Constants.isplayonline==1)
        {   if((int)Constants.isplayonline==0)
            {
                waveManager.SetActive(true);
                pathList.SetActive(true);
               
                LoadJson.instance.LoadJsonDataLevel("endless");
            }
            else
            {
                // Online map type 1 uses the newer wave and path objects; any other type uses the
                // older ones.
                if (OnlineManager.getInstance().maptype == 1)
                {
                    waveManagerNew.SetActive(true);
                    pathListNew.SetActive(true);
                }
                else
                {
                    waveManager.SetActive(true);
                    pathList.SetActive(true);
                }
                Debug.Log("m = " + OnlineManager.getInstance().mapId + " :type = " + OnlineManager.getInstance().maptype);
                LoadJson.instance.LoadJsonDataLevelOnline(OnlineManager.getInstance().maptype, OnlineManager.getInstance().mapId);
            }
        }
        else if (level > 17)
        {
            waveManager.SetActive(true);
            pathList.SetActive(true);
            LoadJson.instance.LoadJsonDataLevel("LevelData" + level.ToString());
        }
        else if (level <= 17)
        {
            waveManagerNew.SetActive(true);
            pathListNew.SetActive(true);
            LoadJson.instance.LoadJsonDataLevelNew(level);
        }
    }
}
