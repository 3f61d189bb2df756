/*
 * Runs one arena match. At start it loads the saved player data, spawns the player and enemies for
 * the current game mode, gives each car its stats, and sets up the enemy health bars and falling
 * meteors. Cars report hits and deaths back here through UpAggro, ChengeSliderValiue and
 * RemoveFromList. The last bot removed starts the win flow, and the player's death starts the lose
 * flow; both pay out and save. The buttons then pause, reload or move to the next mission using
 * the same mode switch over PlayerData.gameState.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;


public class GameManager : MonoBehaviour {
    /// <summary>
    /// Set in Start, so other scripts that read it in their own Start rely on this Start having run
    /// first.
    /// </summary>
    public static GameManager instance;
    PlayerData playerData;

    public GameObject CarElementsHolder;
    /// <summary>
    /// Values read from PlayerData once in Start; missionLvl keeps the level this match began with,
    /// even after NextMissionButton changes PlayerData.missionLevel.
    /// </summary>
    int playerCurretCar;
    int missionLvl;
    /// <summary>
    /// Index of the five-mission championship block, computed in Start only for the championship
    /// mode.
    /// </summary>
    int chempionateLVL;
    public SpavnManager spavnManagerScript;
    public Transform playerTransform;
    public GameObject RssCanvas;
    public GameObject pauseMenu;
    public GameObject winMenu;
    public GameObject loseMenu;
    public GameObject pauseButton;
    public GameObject LoardingImage;
    public RCCCarCamera RCCcam;
    public GameObject RCCcamGO;

    public int min_maxSpeed;
    public int max_maxSpeed;
    public int min_Tongle;
    public int max_Tongle;
    public int min_DownForse;
    public int max_DownForse;
    public int min_Brake;
    public int max_Brake;
    public int min_Angle;
    public int max_Angle;

    /// <summary>
    /// Scales crash damage in PlayerAttak before its cap is applied.
    /// </summary>
    public float damageMulnipl;
    /// <summary>
    /// enemiSliders, enemiSlidersSliders and enemyTexts are parallel, one entry per enemy bar;
    /// SetUpSliders uses seven of them.
    /// </summary>
    public GameObject[] enemiSliders;
    public Slider[] enemiSlidersSliders;
    public Text[] enemyTexts;
    public string[] nameStrings;

    public ElementsManagaer elementManagerScript;

    public MeteoriteController meteoriteController;
    public Slider playerHPBar;
    public GameObject RB;
    public GameObject LB;
    public GameObject whell;

    public Text winText;

    /// <summary>
    /// The player is the first entry, because SpavnPlayer adds it before any enemy; bots are
    /// removed as they die and the player entry stays.
    /// </summary>
    public List<CarInList> carList = new List<CarInList>(); 


    /// <summary>
    /// Setting timeScale to 0 freezes physics and scaled timers until ResumeButton sets it back to
    /// 1.
    /// </summary>
    public void PauseButton()
    {
        Time.timeScale = 0;
        pauseButton.SetActive(false);
        RssCanvas.SetActive(false);
        pauseMenu.SetActive(true);
    }
    public void ResumeButton()
    {
        Time.timeScale = 1;
        pauseButton.SetActive(true);
        RssCanvas.SetActive(true);
        pauseMenu.SetActive(false);
    }
    /// <summary>
    /// Time scale is restored before leaving, so the next scene does not start frozen after a pause
    /// or end menu.
    /// </summary>
    public void MenuButton()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("menu");
        LoardingImage.SetActive(true);
    }

    /// <summary>
    /// The flag is saved before the scene change, so the menu scene can read it after loading.
    /// </summary>
    public void UpgradeButton()
    {
        Time.timeScale = 1;
        PlayerData.instance.goToUpgrade = true;
        PlayerData.instance.SaveData();

        SceneManager.LoadScene("menu");
        LoardingImage.SetActive(true);
    }
    /// <summary>
    /// Replays the arena of the mission this match started with, looked up in the settings table of
    /// the current mode.
    /// </summary>
    public void RetrueButton()
    {
        Time.timeScale = 1;
        
        switch (playerData.gameState)
        {
            
            case PlayerData.GameState.originalLvls:
                Sceneloader(PlayerData.instance.lvlSetings[missionLvl].arenaID);
                break;
            case PlayerData.GameState.traning:
                Sceneloader(PlayerData.instance.treningLvlsSetings[missionLvl].arenaID);
                break;
            case PlayerData.GameState.chempionats:
                Sceneloader(PlayerData.instance.chempionatLevelSetings[missionLvl].arenaID);
                break;          
            case PlayerData.GameState.duel:
                Sceneloader(PlayerData.instance.vsLvlsSetings[missionLvl].arenaID);
                break;
        }
    }
    /// <summary>
    /// Arena ids 0 to 3 map to four scenes. Any other id loads nothing, but the loading image is
    /// still shown.
    /// </summary>
    public void Sceneloader(int sceanID)
    {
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
        LoardingImage.SetActive(true);
    }

    /// <summary>
    /// Each mode advances the saved mission its own way, then loads that mission's arena. Example:
    /// in training, mission 3 goes to 4, which wraps to 0.
    /// </summary>
    public void NextMissionButton()
    {
        Time.timeScale = 1;
        switch (playerData.gameState)
        {
            case PlayerData.GameState.originalLvls:
                
                // Mission 39 is the last campaign mission, so at 39 the button replays it without
                // advancing.
                if (PlayerData.missionLevel < 39)
                {
                    PlayerData.missionLevel++;
                    playerData.SaveData();
                }
                Sceneloader(PlayerData.instance.lvlSetings[PlayerData.missionLevel].arenaID);
                break;
            case PlayerData.GameState.traning:
                PlayerData.missionLevel++;
                if (PlayerData.missionLevel >= 4)
                {
                    PlayerData.missionLevel = 0;
                }
                playerData.SaveData();
                Sceneloader(PlayerData.instance.treningLvlsSetings[PlayerData.missionLevel].arenaID);
                break;
            case PlayerData.GameState.chempionats:
                // Mission 24 is the last championship mission; at 24 it is replayed.
                if (PlayerData.missionLevel < 24)
                {
                    Debug.Log("EAFDFDKUFYHLSG:DSGIDS:SGS" + PlayerData.missionLevel);
                    PlayerData.missionLevel++;
                    playerData.SaveData();
                    Debug.Log("EAFDFDKUFYHLSG:DSGIDS:SGS" + PlayerData.missionLevel);
                }
                Sceneloader(PlayerData.instance.chempionatLevelSetings[PlayerData.missionLevel].arenaID);
                break;
            case PlayerData.GameState.duel:
                // A duel only advances after three wins on the current duel level, and stops at
                // the last duel, index 6.
                if (PlayerData.vsWinСounter[missionLvl]>=3&&PlayerData.missionLevel<6) {
                    PlayerData.missionLevel++;
                    playerData.SaveData();
                }
                    Sceneloader(PlayerData.instance.vsLvlsSetings[PlayerData.missionLevel].arenaID);
                break;
        }
    }
	
    /// <summary>
    /// Called by cars to redraw the player's bar; setting the maximum first keeps the value from
    /// being clamped to an old maximum.
    /// </summary>
    public void SetPlayerHPBar(int maxHP,int curretHP)
    {
        playerHPBar.maxValue = maxHP;
        playerHPBar.value = curretHP;
    }

	// Use this for initialization
	void Start () {
        // Data is loaded before anything reads PlayerData, and cars are spawned before SetStats,
        // which walks the list they fill.
        instance = this;

        playerData = PlayerData.instance;
        playerData.LoadData();

        playerCurretCar = PlayerData.curentCar;
        missionLvl = PlayerData.missionLevel;

        switch (playerData.gameState) {
            case PlayerData.GameState.originalLvls:
                Debug.Log("missionLvl" + missionLvl);
                spavnManagerScript.SpavnPlayer(playerCurretCar);
                Debug.Log("Enemi"+playerData.lvlSetings[missionLvl].enemiNumber);
                spavnManagerScript.SpavnEnemis(playerData.lvlSetings[missionLvl].enemiNumber);
                SetStats();
                break;
            case PlayerData.GameState.traning:
                spavnManagerScript.SpavnPlayer(playerCurretCar);
                spavnManagerScript.SpavnEnemis(playerData.treningLvlsSetings[missionLvl].enemiNumber);
                SetStats();
                break;
            case PlayerData.GameState.chempionats:
                // Integer division groups five missions per championship. Example: missions 0 to 4
                // give 0, and mission 12 gives 2.
                chempionateLVL = missionLvl / 5;
                Debug.Log("chemp lvl" + chempionateLVL);
                spavnManagerScript.SpavnPlayer(playerCurretCar);
                spavnManagerScript.SpavnEnemis(playerData.chempionatLevelSetings[missionLvl].enemiNumber);
                SetStats();
                break;
            case PlayerData.GameState.duel:
                spavnManagerScript.SpavnPlayer(playerCurretCar);
                spavnManagerScript.SpavnVsEnemy(playerData.vsLvlsSetings[missionLvl].vsEnemiID);
                SetStats();
                break;
        }

        // Later missions bring harder, more frequent meteors; the cooldown uses integer division.
        // Example: missionLvl 3 gives damage 60 and a meteor every 40/4 = 10 seconds.
        meteoriteController.SetUpMeteors((missionLvl+1)*15, 40/(missionLvl+1));
        // Keeps the screen from dimming during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

	}

    /// <summary>
    /// The camera and playerTransform take carList[0], the player's entry, and the steering setup
    /// needs playerTransform already set.
    /// </summary>
    void SetStats()
    {
        foreach (var carinlist in carList)
        {
            if (!carinlist.isBot)
            {
                RCCcam.playerCar = carList[0].GO.transform;
                playerTransform = carList[0].GO.transform;
                SetPlayerStat(carinlist);
                SetStereringType(PlayerData.steeringType);
            }
            else
            {
                SetBotStat(carinlist);
            }
        }

       SetUpSliders();
    }

    /// <summary>
    /// Maximum HP grows by upStatsValue[0] for each upgrade level bought on any slot. Example: base
    /// 100, step 20, levels {1,2,2,1,0} add to 6, giving 220.
    /// </summary>
    void SetPlayerStat(CarInList carinlist)
    {
        int[] mas = playerData.carUpgrade[carinlist.id].elementsLVL;
        int summ = 0;
        for (int i = 0; i < mas.Length; i++)
        {
            summ += mas[i];
        }

        var HP = playerData.carSetings[carinlist.id].HP + playerData.upStatsValue[0] * summ;
        var DMG = playerData.carSetings[carinlist.id].DMG;
        var Speed = playerData.carSetings[carinlist.id].Speed;
        var Control = playerData.carSetings[carinlist.id].Controll;

        

        Debug.Log("Player stat = "+HP + "||" + DMG + "||" + Speed + "||" + Control);
        carinlist.carHP.StartCar(HP, DMG, Speed, Control,carinlist, (int[])mas.Clone());
        
    }

    /// <summary>
    /// Bots get fixed upgrade sets by the mission's enemy level from 0 to 10. Any other level keeps
    /// the all-zero array made before the switch. HP follows the same formula as for the player.
    /// </summary>
    void SetBotStat(CarInList carinlist)
    {
        int[] mas=new int[5];
        // Example: enemy level 5 gives {1,2,2,1,1}, a sum of 7 upgrade levels.
        switch (EnemiUpgradeLvl())
        {
            case 0:
                mas =   new int[5] { 0,0,0,0,0};
                break;
            case 1:
                mas =   new int[5] { 0,1,1,0,0};
                break;
            case 2:
                mas =   new int[5] { 0,1,1,1,0};
                break;
            case 3:
                mas =   new int[5] { 1,1,1,1,0};
                break;
            case 4:
                mas =   new int[5] { 1,1,1,1,1};
                break;
            case 5:
                mas =   new int[5] { 1,2,2,1,1};
                break;
            case 6:
                mas =   new int[5] { 1,2,2,2,1};
                break;
            case 7:
                mas =   new int[5] { 2,2,2,2,2};
                break;
            case 8:
                mas =   new int[5] { 2,3,3,2,2};
                break;
            case 9:
                mas =   new int[5] { 2,3,3,3,3};
                break;
            case 10:
                mas =   new int[5] { 3,3,3,3,3};
                break;
        }

        int summ = 0;
        for (int i = 0; i < mas.Length; i++)
        {
            summ += mas[i];
        }

        var HP = playerData.carSetings[carinlist.id].HP + playerData.upStatsValue[0] * summ;
        var DMG = playerData.carSetings[carinlist.id].DMG;
        var Speed = playerData.carSetings[carinlist.id].Speed;
        var Control = playerData.carSetings[carinlist.id].Controll;

        carinlist.carHP.StartCar(HP, DMG, Speed, Control,carinlist,mas);
    }

    /// <summary>
    /// Returns 0 when the game state matches none of the four modes.
    /// </summary>
    int EnemiUpgradeLvl()
    {
        switch (playerData.gameState)
        {
            case PlayerData.GameState.originalLvls:
                return playerData.lvlSetings[missionLvl].enemyLvL;
            case PlayerData.GameState.traning:
                return playerData.treningLvlsSetings[missionLvl].enemyLvL;
            case PlayerData.GameState.chempionats:
                return playerData.chempionatLevelSetings[missionLvl].enemyLvL;
            case PlayerData.GameState.duel:
                return playerData.vsLvlsSetings[missionLvl].enemyLvL;
        }
        return 0;
    }

    /// <summary>
    /// The choice is saved right away. Mode 1 shows the on-screen wheel, 2 steers by tilting, and 3
    /// shows left and right buttons. Any other value is saved but leaves the controls unchanged.
    /// </summary>
    public void SetStereringType(int i) {
        PlayerData.steeringType = i;
        PlayerData.instance.SaveData();
        

        RCCCarControllerV2 carcontroller = playerTransform.GetComponent<RCCCarControllerV2>();

        if (PlayerData.steeringType == 1)
        {
            carcontroller.steeringWheelControl = true;
            carcontroller.useAccelerometerForSteer = false;
            RB.SetActive(false);
            LB.SetActive(false);
            whell.SetActive(true);
        }
        else
            if (PlayerData.steeringType == 2)
        {
            carcontroller.steeringWheelControl = false;
            carcontroller.useAccelerometerForSteer = true;
            RB.SetActive(false);
            LB.SetActive(false);
            whell.SetActive(false);

        }
        else
            if (PlayerData.steeringType == 3)
        {
            carcontroller.useAccelerometerForSteer = false;
            carcontroller.steeringWheelControl = false;
            RB.SetActive(true);
            LB.SetActive(true);
            whell.SetActive(false);
        }
    }


    /// <summary>
    /// Counts how often a car has landed a damaging hit; PlayerAttak calls this for the attacker.
    /// </summary>
    public void UpAggro(CarInList carinList)
    {
        carList[carList.IndexOf(carinList)].aggro++;

    }

    /// <summary>
    /// The player's entry is not removed on death. A count of one left therefore means only the
    /// player remains after a bot dies.
    /// </summary>
    public void RemoveFromList(bool isBot, CarInList carinList)
    {
        if (isBot)
        {
            carList.Remove(carinList);

            if (carList.Count == 1)
            {
                StartCoroutine(Win());
                Debug.Log("win");
            }
        }
        else
        {
            Lose();
            Debug.Log("lose");
        }
    }

    public void Lose()
    {
        StartCoroutine(LoseCorout());
    }

    /// <summary>
    /// Both end flows wait 1.5 scaled seconds, and each gives up if the other menu is already open,
    /// so only one result is shown.
    /// </summary>
    IEnumerator LoseCorout()
    {
        yield return new WaitForSeconds(1.5f);
        if (winMenu.activeSelf) yield break;
        GMHZ_Show.Instance.ShowNow();
        Time.timeScale = 0;
        pauseButton.SetActive(false);
        RssCanvas.SetActive(false);
        loseMenu.SetActive(true);
        LoseSwich();
    }

    /// <summary>
    /// A loss in the campaign or a duel still pays half the reward, rounded down by integer
    /// division; for example, 75 pays 37. A championship loss resets that championship's win count.
    /// </summary>
    void LoseSwich()
    {
        switch (playerData.gameState)
        {
            case PlayerData.GameState.originalLvls:
                PlayerData.Gold += playerData.lvlSetings[PlayerData.missionLevel].reward/2;
                playerData.SaveData();
                break;
            case PlayerData.GameState.traning:
                break;
            case PlayerData.GameState.chempionats:
                PlayerData.chempionateProgress[chempionateLVL] = 0;
                playerData.SaveData();
                break;
            case PlayerData.GameState.duel:
                PlayerData.Gold += playerData.vsLvlsSetings[PlayerData.missionLevel].reward/2;
                playerData.SaveData();
                break;
        }
    }

    /// <summary>
    /// The rating prompt is shown after a win on mission 1, 3 or 5, in any mode.
    /// </summary>
    IEnumerator Win()
    {
        yield return new WaitForSeconds(1.5f);
        if (loseMenu.activeSelf) yield break;
        GMHZ_Show.Instance.ShowNow();
        Time.timeScale = 0;
        pauseButton.SetActive(false);
        RssCanvas.SetActive(false);
        winMenu.SetActive(true);
        WinSwich();

        if ((PlayerData.missionLevel == 1) || (PlayerData.missionLevel == 3) || (PlayerData.missionLevel == 5))
        {
            TalroDor.VSRATE.RateUsManager.ShowRateUsMessage();
        }
        
    }

    void WinSwich()
    {
        switch (playerData.gameState)
        {
            case PlayerData.GameState.originalLvls:
                PlayerData.Gold += playerData.lvlSetings[PlayerData.missionLevel].reward;
                winText.text = "YOUR REWARD: " + playerData.lvlSetings[PlayerData.missionLevel].reward;
                // Only a win on the highest open mission opens the next one.
                if (PlayerData.highestLevel < 39 && PlayerData.missionLevel == PlayerData.highestLevel)
                {
                    PlayerData.highestLevel++;
                }
                playerData.SaveData();
                break;
            case PlayerData.GameState.traning:
                winText.text =" ";
                break;
            case PlayerData.GameState.chempionats:
                // A championship pays only after five wins in a row; the win count resets on
                // payout here and on any loss in LoseSwich.
                PlayerData.chempionateProgress[chempionateLVL]++;

                if (PlayerData.chempionateProgress[chempionateLVL] >= 5)
                {
                    PlayerData.chempionateProgress[chempionateLVL] = 0;
                    PlayerData.Gold += playerData.chempionatLevelSetings[PlayerData.missionLevel].reward;
                    winText.text = "YOUR REWARD: " + playerData.chempionatLevelSetings[PlayerData.missionLevel].reward;
                    // The <= test allows the value to reach 4; only the highest open championship opens
                    // the next.
                    if (PlayerData.highestChempionatLevel <= 3 && chempionateLVL == PlayerData.highestChempionatLevel)
                    {
                        PlayerData.highestChempionatLevel++;
                    }
                }
                else
                {
                    winText.text = "YOUR PROGRESS: " + PlayerData.chempionateProgress[chempionateLVL] + "/5 ";
                }
                playerData.SaveData();
                break;
            case PlayerData.GameState.duel:
                Debug.Log("win duel");
                PlayerData.vsWinСounter[PlayerData.missionLevel]++;
                winText.text = "YOUR REWARD: " + playerData.vsLvlsSetings[PlayerData.missionLevel].reward;
                // Three wins on the highest open duel unlock the next duel level, up to the last duel, 6.
                if (PlayerData.vsWinСounter[PlayerData.missionLevel] >= 3&& PlayerData.highestVSLevel < 6 && PlayerData.missionLevel == PlayerData.highestVSLevel)
                {
                    PlayerData.highestVSLevel++;
                }
                PlayerData.Gold += playerData.vsLvlsSetings[PlayerData.missionLevel].reward;
                playerData.SaveData();
                break;

        }
    }

    /// <summary>
    /// Index 0, the player, is skipped. Counting down keeps the remaining indices valid if a killed
    /// bot is removed from the list during the loop.
    /// </summary>
    public void KillAllbots()
    {
        for (int i = carList.Count-1; i > 0; i--)
        {
            carList[i].carHP.TakeDamage(99999, DitalsHolder.Storona.Front);
        }
    }

    /// <summary>
    /// Hides an enemy's bar once its value is at or below 0.
    /// </summary>
    public void ChengeSliderValiue(int id,int value)
    {
        enemiSlidersSliders[id].value = value;

        if (value <= 0)
        {
            enemiSliders[id].SetActive(false);
        }

    }

    /// <summary>
    /// Slider i belongs to carList[i + 1], so the player entry gets no bar and sliders past the
    /// enemy count are hidden.
    /// </summary>
    void SetUpSliders()
    {
        // The int overload excludes its upper bound, so the start lies in 0 to Length-2. It is
        // incremented before use and wrapped to 0 past the end. Example: with 10 names and a start
        // of 8, the bots get names 9, 0, 1 and so on.
        int nameInt = UnityEngine.Random.RandomRange(0, nameStrings.Length-1);

        for (int i = 0; i < 7; i++)
        {
            if (i < carList.Count-1)
            {
                carList[i + 1].carHP.idSlider = i;
                enemiSliders[i].SetActive(true);
                enemiSlidersSliders[i].maxValue = carList[i + 1].carHP.maxHP;
                enemiSlidersSliders[i].value = carList[i + 1].carHP.curretHP;

                // In a duel every enemy shows the name at the duel's mission index, so nameStrings
                // needs at least as many entries as there are duel levels.
                if (playerData.gameState == PlayerData.GameState.duel)
                {
                    enemyTexts[i].text = nameStrings[PlayerData.missionLevel];
                    carList[i + 1].carHP.SetName(nameStrings[PlayerData.missionLevel]);
                }
                else
                {
                    nameInt++;
                    if (nameInt > nameStrings.Length-1)
                    {
                        nameInt = 0;
                    }
                    enemyTexts[i].text = nameStrings[nameInt];
                    carList[i + 1].carHP.SetName(nameStrings[nameInt]);
                }   
            }
            else
            {
                enemiSliders[i].SetActive(false);
            }
        }
    }
    


    
}
