/*
 * Keeps one persistent player profile across scenes. Static fields hold progress, gold, steering
 * and the selected car, while instance arrays hold the car catalogue, upgrade states and level
 * tables built in code. Awake rebuilds the tables, keeps the first instance alive across scene
 * loads and loads saved data; any later copy destroys itself. Loading first checks a PlayerPrefs
 * marker key, then reads a BinaryFormatter file under the persistent data path. If either is
 * missing it falls back to defaults, which are saved at once. SaveData writes the marker and the
 * file together, so both exist after any save.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System;

public class PlayerData : MonoBehaviour
{
    public bool goToUpgrade;

    public enum GameState
    {
        traning,
        duel,
        originalLvls,
        chempionats
    }

    public GameState gameState;

    /// <summary>
    /// Set by the first Awake to run; other scripts reach the saved profile through it.
    /// </summary>
    public static PlayerData instance;
    public static int curentCar;
    public static int missionLevel;
    public static int highestLevel;
    public static int highestChempionatLevel;
    
    /// <summary>
    /// LoadDefault creates this with five entries, but loading replaces it with the saved array, so
    /// its length follows the save file.
    /// </summary>
    public static int[] chempionateProgress;

    public static int highestVSLevel;
    public static int[] vsWinСounter;

    public static int menuSteeringChoose = 0;
    public static int steeringType;

    public LvLSetings[] lvlSetings;
    public LvLSetings[] treningLvlsSetings;
    public LvLSetings[] vsLvlsSetings;
    public LvLSetings[] chempionatLevelSetings;

    /// <summary>
    /// Raised by the Gold setter after every assignment and null-checked, so it needs no
    /// subscriber. LoadDefault and LoadBinaryFile write the gold field directly, so they do not
    /// raise it.
    /// </summary>
    public static Action GoldChanged;

    public CarSetings[] carSetings;
    public CarUpgrade[] carUpgrade;
    public int[] upStatsValue;

    static int gold;
    public static int Gold
    {
        get
        {
            return gold;
        }
        set
        {
            gold = value;
            if (GoldChanged!=null)
                GoldChanged();
            Debug.Log("GOLD: " + value);
        }
    }

    /// <summary>
    /// Saves through the singleton straight away, so the new steering type is on disk before any
    /// scene change.
    /// </summary>
    public void SetSteeringType(int type)
    {
        steeringType = type;
        instance.SaveData();
    }

    
    /// <summary>
    /// Initialize runs before the singleton check, so every copy rebuilds its tables. Only the
    /// surviving instance then calls LoadData, which replaces carUpgrade with the saved states.
    /// </summary>
    void Awake()
    {
        Initialize();
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
            LoadData();
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }
    
    /// <summary>
    /// A missing "GoldCurrent" key means nothing was ever saved, or ClearData removed it, so the
    /// defaults path is taken.
    /// </summary>
    public void LoadData()
    {
        Debug.Log("Load data");
        if (!PlayerPrefs.HasKey("GoldCurrent"))
        {
            LoadDefault();
        }
        else
        {
            LoadBinaryFile();
        }

    }
    /// <summary>
    /// Debug builds start with 500 + 50000 = 50500 gold. Initialize resets carUpgrade so only the
    /// first car is owned, and SaveData writes the marker and the file so the next launch takes the
    /// file path.
    /// </summary>
    void LoadDefault()
    {
        Debug.Log("loadDefault");
        gold = 500;
        if (Debug.isDebugBuild)
            gold += 50000;
        menuSteeringChoose = 1;
        highestLevel = 0;
        highestChempionatLevel = 0;

        chempionateProgress = new int[5];
        vsWinСounter = new int[8];
        highestVSLevel = 0;

        curentCar = 0;
        goToUpgrade = false;

        Initialize();
        SaveData();
    }

    /// <summary>
    /// The marker key is written before the file so that LoadData treats the profile as saved.
    /// </summary>
    public void SaveData()
    {
        PlayerPrefs.SetInt("GoldCurrent", gold);
        PlayerPrefs.Save();
        SaveToBinaryFile();
    }
    void OnApplicationQuit()
    {
        SaveData();
    }

    /// <summary>
    /// Deletes every PlayerPrefs key, including the marker, and rebuilds the in-memory tables. The
    /// next LoadData then takes the defaults path, which rewrites the save file.
    /// </summary>
    [ContextMenu("Clear")]
    public void ClearData()
    {
        PlayerPrefs.DeleteAll();
        Initialize();
    }

    #region SaveFileSetings

    /// <summary>
    /// Begins with a slash because it is appended directly to Application.persistentDataPath.
    /// </summary>
    string savePath = "/playerDatav0_2.dat";

    void SaveToBinaryFile()
    {
        // File.Create replaces any existing file, so each save rewrites the whole profile.
        using (FileStream file = File.Create(Application.persistentDataPath + savePath))
        {
            BinaryFormatter binFormatter = new BinaryFormatter();
            Debug.Log("<b>File saved at: </b>" + Application.persistentDataPath + savePath);

            // The fields set here must stay in step with those read back in LoadBinaryFile, or the
            // missing values load as their defaults.
            GameData gameData = new GameData()
            {
                goToUpgrade = goToUpgrade,
                missionLevel = missionLevel,
                highestLevel = highestLevel,
                highestChempionatLevel = highestChempionatLevel,
                highestVSLevel = highestVSLevel,
                
                
                chempionateProgress = chempionateProgress,
                vsWinСounter = vsWinСounter,

                steeringType = steeringType,
                menuSteeringChoose = menuSteeringChoose,

                curentCar = curentCar,

                gold = gold,

                carUpgrade = carUpgrade,
                gameState = gameState
            };

            binFormatter.Serialize(file, gameData);
        }
    }
    void LoadBinaryFile()
    {
        if (File.Exists(Application.persistentDataPath + savePath))
        {
            using (FileStream file = File.Open(Application.persistentDataPath + savePath, FileMode.Open))
            {
                BinaryFormatter binFormatter = new BinaryFormatter();

                // The file must hold a serialized GameData; the cast fails on any other type.
                GameData gameData = (GameData)binFormatter.Deserialize(file);
                
                goToUpgrade = gameData.goToUpgrade;
                //моды
                missionLevel = gameData.missionLevel;
                highestLevel = gameData.highestLevel;
                highestChempionatLevel = gameData.highestChempionatLevel;
                chempionateProgress = gameData.chempionateProgress;
                highestVSLevel = gameData.highestVSLevel;
                vsWinСounter = gameData.vsWinСounter;
                //управление
                steeringType = gameData.steeringType;
                menuSteeringChoose = gameData.menuSteeringChoose;
                
                curentCar = gameData.curentCar;
                gold = gameData.gold;
                carUpgrade = gameData.carUpgrade;
                gameState = gameData.gameState;
            }
        }
        else
        {
            // The marker key exists but the file is gone, so the profile is rebuilt from defaults
            // and saved again.
            LoadDefault();
        }
    }

    #endregion

    /// <summary>
    /// Rebuilds every catalogue on each call. Seven upgrade entries are created and only the first
    /// is owned; each gets fresh zeroed arrays of lengths four, five and five.
    /// </summary>
    void Initialize()
    {
        
        upStatsValue = new int[4] { 50, 50, 50, 50 };

        carUpgrade = new CarUpgrade[7]
        {
            new CarUpgrade(true,new int[4],new int[5],new int[5]),
            new CarUpgrade(false,new int[4],new int[5],new int[5]),
            new CarUpgrade(false,new int[4],new int[5],new int[5]),
            new CarUpgrade(false,new int[4],new int[5],new int[5]),
            new CarUpgrade(false,new int[4],new int[5],new int[5]),
            new CarUpgrade(false,new int[4],new int[5],new int[5]),
            new CarUpgrade(false,new int[4],new int[5],new int[5])
        };

        
        // Seven cars in the same order as carUpgrade. ShopMenu reads the name, price and stats of
        // both arrays by the same car index.
        carSetings = new CarSetings[]
        {
            new CarSetings("Spook", 0,300,500,500,540),
            new CarSetings("Macho", 1500,320,500,600,620),
            new CarSetings("Bumble", 2200,380,750,640,620),
            new CarSetings("Hound", 3800,410,620,640,680),
            new CarSetings("Rover", 5300,450,640,680,680),
            new CarSetings("Redneck", 6500,460,680,680,680),
            new CarSetings("Big Momma", 8000,500,800,720,740)
        };

        // Four training entries.
        treningLvlsSetings = new LvLSetings[]
        {
            
            new LvLSetings(3,0,0,0),
            new LvLSetings(3,0,0,1),
            new LvLSetings(3,0,0,2),
            new LvLSetings(3,0,0,3),
        };
        // Seven entries, each built with five arguments, unlike the four-argument entries in the
        // other tables.
        vsLvlsSetings = new LvLSetings[]
        {
            new LvLSetings(3, 100,1,0,0),
            new LvLSetings(3, 100,3,0,1),
            new LvLSetings(3, 150,5,1,2),            
            new LvLSetings(3, 200,6,1,3),
            new LvLSetings(3, 250,8,2,4),
            new LvLSetings(3, 300,9,2,5),
            new LvLSetings(3, 400,10,3,6)
        };
        // Twenty-five entries in five groups of five.
        chempionatLevelSetings = new LvLSetings[]
        {
            // 5
            new LvLSetings(3,0,3,0),
            new LvLSetings(4,0,3,0),
            new LvLSetings(5,0,3,0),
            new LvLSetings(6,0,3,0),
            new LvLSetings(7,500,4,3),
            // 5
            new LvLSetings(4,0,4,0),
            new LvLSetings(5,0,4,0),
            new LvLSetings(6,0,4,1),
            new LvLSetings(6,0,4,2),
            new LvLSetings(7,750,5,3),
            // 5
            new LvLSetings(5,0,7,0),
            new LvLSetings(5,0,7,0),
            new LvLSetings(6,0,7,1),
            new LvLSetings(7,0,7,2),
            new LvLSetings(7,1000,8,3),
            // 5
            new LvLSetings(5,0,8,0),
            new LvLSetings(5,0,8,0),
            new LvLSetings(6,0,8,1),
            new LvLSetings(7,0,8,2),
            new LvLSetings(7,1250,9,3),
            // 5
            new LvLSetings(7,0,10,0),
            new LvLSetings(7,0,10,0),
            new LvLSetings(7,0,10,1),
            new LvLSetings(7,0,10,2),
            new LvLSetings(7,1500,10,3),

        };

        // Forty entries: six groups of six, then a final group of four.
        lvlSetings = new LvLSetings[]
        {
            // level 1
            new LvLSetings(3,100,0,0),
            new LvLSetings(3,100,0,0),
            new LvLSetings(3,100,1,1),
            new LvLSetings(3,100,1,1),
            new LvLSetings(4,100,1,2),
            new LvLSetings(4,150,1,2),
            // level 2
            new LvLSetings(4,150,1,0),
            new LvLSetings(4,150,1,1),
            new LvLSetings(4,150,2,2),
            new LvLSetings(4,150,2,1),
            new LvLSetings(5,200,3,0),
            new LvLSetings(5,200,3,2),
            // level 3
            new LvLSetings(5,200,4,0),
            new LvLSetings(5,200,4,1),
            new LvLSetings(5,200,5,2),
            new LvLSetings(5,250,5,3),
            new LvLSetings(5,250,5,3),
            new LvLSetings(5,250,6,2),
            //lvl 4
            new LvLSetings(5,250,6,2),
            new LvLSetings(5,250,6,0),
            new LvLSetings(6,300,6,0),
            new LvLSetings(6,300,7,2),
            new LvLSetings(6,300,7,1),
            new LvLSetings(6,300,7,1),
            // level 5
            new LvLSetings(6,300,7,2),
            new LvLSetings(7,330,8,2),
            new LvLSetings(7,330,8,0),
            new LvLSetings(7,330,8,0),
            new LvLSetings(7,330,8,3),
            new LvLSetings(7,330,8,3),
            // level 6
            new LvLSetings(7,360,9,2),
            new LvLSetings(7,360,9,2),
            new LvLSetings(7,360,9,1),
            new LvLSetings(7,360,9,1),
            new LvLSetings(7,360,9,2),
            new LvLSetings(7,400,9,3),
            //level 7
            new LvLSetings(7,400,10,0),
            new LvLSetings(7,400,10,1),
            new LvLSetings(7,400,10,2),
            new LvLSetings(7,400,10,3),

        };

    }

}
