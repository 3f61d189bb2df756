/*
 * Runs the main menu. On Start it loads saved data, unlocks level, duel and championship buttons
 * from the saved progress, shows the current car with its upgrade parts, and opens the garage if
 * the save asks for it. Each level button records the game mode and level in PlayerData, saves,
 * and loads the arena scene named by that level's settings.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class MenuManager : MonoBehaviour
{
    public Button[] lvl_buttons;
    public GameObject loadingScreen;
    public bool openAllLevels;
    public GameObject[] cars;

    public GameObject warningWindow;
    public GameObject startMenu;
    public GameObject garageMenu;
    public ElementsInMeny[] elementsInMeny;

    public Button[] VS_lvl_buttons;
    public string[] enemyNames;
    public StarsController[] VSstras;


    public Button[] Cempionat_lvl_buttons;
    public StarsController[] ChempiStars;

    public  GameObject[] inUICars;

    void Start()
    {
        // Loading must come first, because every call after it reads the loaded highest levels,
        // progress arrays and current car.
        PlayerData.instance.LoadData();
        OpenLevels();
        OpenVSlvls();
        OpenCempionatlvl();
        ShowActiveCar();

        GoToUpgradeMenu();
    }

    /// <summary>
    /// Saves and then reloads so the menu models match the stored upgrades; elementsInMeny[i] pairs
    /// with car i by index.
    /// </summary>
    public void UpgradeCars()
    {
        PlayerData.instance.SaveData();
        PlayerData.instance.LoadData();
        for (int i = 0; i < elementsInMeny.Length; i++)
        {
            elementsInMeny[i].SetUP(PlayerData.instance.carUpgrade[i].elementsLVL);
        }
    }
    void GoToUpgradeMenu()
    {
        if(PlayerData.instance.goToUpgrade)
        {

            // The flag is cleared and saved before the garage opens, so the next menu Start does
            // not redirect again.
            PlayerData.instance.goToUpgrade = false;
            PlayerData.instance.SaveData();
            startMenu.SetActive(false);
            garageMenu.SetActive(true);
            garageMenu.GetComponent<GarageMenu>().ShowGarage();
        }
    }
    public void ShowActiveCar()
    {
        int id = PlayerData.curentCar;


        for (int i = 0; i < cars.Length; i++) 
        {
            if(i==id)
            {
                cars[i].SetActive(true);
            }
            else
            {
                cars[i].SetActive(false);
            }
        }
        UpgradeCars();

    }

    public void OnLvlButton(int lvl)
    {
        PlayerData.instance.gameState = PlayerData.GameState.originalLvls;
        // lvl indexes lvlSetings and is stored as missionLevel for the game scene to read.
        PlayerData.missionLevel = lvl;

        PlayerData.instance.SaveData();
        Sceneloader(PlayerData.instance.lvlSetings[lvl].arenaID);
    }
    /// <summary>
    /// Arena IDs 0 to 3 map to the scenes game, game2, game3 and game4; any other ID loads no scene
    /// but still shows the loading screen.
    /// </summary>
    public void Sceneloader(int sceanID)
    {
        OffinUICars();
        switch (sceanID)
        {
            case 0:
                
                SceneManager.LoadScene("game");
                break;

            case 1:
                SceneManager.LoadScene("game2");
                break;

            case 2:
                SceneManager.LoadScene("game3");
                break;

            case 3:
                SceneManager.LoadScene("game4");
                break;
        }
        // LoadScene finishes on a later frame, so the loading screen shows in the meantime.
        loadingScreen.SetActive(true);
    }

    public void TreningLvLButton(int lvl)
    {
        PlayerData.instance.gameState = PlayerData.GameState.traning;
        PlayerData.missionLevel = lvl;

        PlayerData.instance.SaveData();
        Sceneloader(PlayerData.instance.treningLvlsSetings[lvl].arenaID);
    }
    public void VSlvlButton(int lvl)
    {            
        // Duels up to highestVSLevel can be played; a higher index only opens the warning window.
        if (PlayerData.highestVSLevel>=lvl)
        {
        PlayerData.instance.gameState = PlayerData.GameState.duel;
        PlayerData.missionLevel = lvl;

        PlayerData.instance.SaveData();
        Sceneloader(PlayerData.instance.vsLvlsSetings[lvl].arenaID);
        }
        else
        {
            warningWindow.SetActive(true);
        }
    }
    public void ChempionatelvlButton(int lvl)
    {
        // Championships up to highestChempionatLevel can be played; a higher one only opens the
        // warning window.
        if (PlayerData.highestChempionatLevel>=lvl)
        {
            // Each championship has 5 stages stored in the championship settings, e.g. championship 2
            // at progress 3 plays entry 13.
            lvl = lvl * 5+PlayerData.chempionateProgress[lvl];
            PlayerData.instance.gameState = PlayerData.GameState.chempionats;
            PlayerData.missionLevel = lvl;

            PlayerData.instance.SaveData();
            Sceneloader(PlayerData.instance.chempionatLevelSetings[lvl].arenaID);
        }
        else
        {
            warningWindow.SetActive(true);
        }
    }

    public  void SetSteering(int type)
    {
        PlayerData.instance.SetSteeringType(type);
    }

    /// <summary>
    /// Unlocks buttons 0 through highestLevel, or the first 40 when openAllLevels is set;
    /// highestLevel 4 opens five buttons. Each unlocked button hides its lock image (child 1) and
    /// shows its label, so lvl_buttons needs at least that many entries.
    /// </summary>
    public void OpenLevels()
    {
        int levelsToOpen = 0;


        if(openAllLevels)
        {
            levelsToOpen = 40;
        }
        else
        {
            levelsToOpen = PlayerData.highestLevel+1;
        }

        for (int i = 0; i < levelsToOpen; i++)
        {
            lvl_buttons[i].interactable = true;
            lvl_buttons[i].gameObject.transform.GetChild(1).GetComponent<Image>().enabled = false;
            lvl_buttons[i].GetComponentInChildren<Text>().enabled = true;
        }
    }

    /// <summary>
    /// The loop is inclusive, so highestVSLevel 2 opens duels 0, 1 and 2, and openAllLevels opens 0
    /// through 6. Each opened button gets its enemy name and stars from its win counter.
    /// </summary>
    public void OpenVSlvls()
    {
        int levelsToOpen = PlayerData.highestVSLevel;


        if (openAllLevels)
        {
            levelsToOpen = 6;
        }

        for (int i = 0; i <= levelsToOpen; i++)
        {
            VS_lvl_buttons[i].gameObject.transform.GetChild(1).GetComponent<Image>().enabled = false;
            VS_lvl_buttons[i].GetComponentInChildren<Text>().text = enemyNames[i];
            VSstras[i].SetActiveStars(PlayerData.vsWinСounter[i]);
        }
    }

    /// <summary>
    /// Championships unlock inclusively in the same way, up to index 4 when all are open. Their
    /// stars show how many stages each championship has completed.
    /// </summary>
    public void OpenCempionatlvl()
    {
        int levelsToOpen = PlayerData.highestChempionatLevel;


        if (openAllLevels)
        {
            levelsToOpen = 4;
        }

        for (int i = 0; i <= levelsToOpen; i++)
        {
            Cempionat_lvl_buttons[i].gameObject.transform.GetChild(1).GetComponent<Image>().enabled = false;
            ChempiStars[i].SetActiveStars(PlayerData.chempionateProgress[i]);
        }
    }

    public void OffinUICars()
    {
        for (int i = 0; i < inUICars.Length; i++)
        {
            inUICars[i].SetActive(false);
        }
    }

}
