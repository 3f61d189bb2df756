/*
 * Runs the garage screen: it shows one car model at a time with its durability and upgrade icons,
 * sells upgrade levels for gold, sets the car to drive, scrolls the owned-car buttons and pays
 * gold after a rewarded ad. playerData is set by Start or ShowGarage, and ShowGarage also syncs
 * currentCar with the saved car. Upgrades live in PlayerData carUpgrade[car].elementsLVL, where
 * each slot holds 0 for none or a level from 1 to 3. Every purchase saves, then refreshes the
 * stat, the gold label, the menu car models and the icons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GarageMenu : MonoBehaviour
{
    public MenuManager menuManager;
    private PlayerData playerData;
    public GameObject[] carsButtons;
    public GameObject carButtosHolder;
    public GameObject LeftButton;
    public GameObject RigthButton;
    /// <summary>
    /// Index of the model currently shown; it can differ from the saved PlayerData.curentCar until
    /// OnDriveButton commits it.
    /// </summary>
    int currentCar;
    /// <summary>
    /// True while the car-button strip sits at its left position; the arrow handlers check it so
    /// each side can be scrolled to only once.
    /// </summary>
    private bool isLeft = true;
    public GameObject[] cars;
    public Slider Stats1;
    /// <summary>
    /// Price per upgrade level, indexed by level minus one; OnUpInButton uses it for both the
    /// charge and the trade-in refund.
    /// </summary>
    public int[] priseForeUp;
    public GameObject driveButton;
    public Text goldText;
    public Text up1Text;
    public Text carName;
    public CameraRotation camRot;
    public void ShowGarage()
    {
        playerData = PlayerData.instance;
        // The old model is hidden before currentCar changes, so only one model stays active.
        cars[currentCar].SetActive(false);
        currentCar = PlayerData.curentCar;
        ShowCar(currentCar);
        ShowCarIcons();
        UpgradeGoldText();
        // Puts the camera into its garage mode, where it eases to a fixed angle instead of
        // spinning.
        camRot.InGarage(true);
    }
    private void UpgradeGoldText()
    {
        goldText.text = PlayerData.Gold.ToString();
    }
    public int curettUpgrade;

    public Color white = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    /// <summary>
    /// A half-transparent gray marks levels below the equipped one on the upgrade canvas.
    /// </summary>
    public Color gray = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    public Sprite[] TopSprite;
    public Sprite[] FrontSprite;
    public Sprite[] RearSprite;
    public Sprite[] BokaSprite;
    public Sprite noOneSprite;
    public Image up1ButtonImage;
    public Image up2ButtonImage;
    public Image up3ButtonImage;
    public Image up4ButtonImage;
    /// <summary>
    /// Sets each slot button to the sprite for the car's level in that slot, or to noOneSprite at
    /// level 0; for example, Front level 2 shows FrontSprite[1]. Slots 0, 1, 3 and 4 have buttons,
    /// and slot 2 is written together with slot 1 on purchase.
    /// </summary>
    private void SetUpUpgradeIcons(int id)
    {
        if (PlayerData.instance.carUpgrade[id].elementsLVL[0] > 0)
        {
            up1ButtonImage.sprite = FrontSprite[PlayerData.instance.carUpgrade[id].elementsLVL[0]-1];
        }
        else 
        {
            up1ButtonImage.sprite = noOneSprite;
        }
        if (PlayerData.instance.carUpgrade[id].elementsLVL[1] > 0)
        {
            up2ButtonImage.sprite = BokaSprite[PlayerData.instance.carUpgrade[id].elementsLVL[1] - 1];
        }
        else
        {
            up2ButtonImage.sprite = noOneSprite;
        }
        if (PlayerData.instance.carUpgrade[id].elementsLVL[3] > 0)
        {
            up3ButtonImage.sprite = RearSprite[PlayerData.instance.carUpgrade[id].elementsLVL[3] - 1];
        }
        else
        {
            up3ButtonImage.sprite = noOneSprite;
        }
        if (PlayerData.instance.carUpgrade[id].elementsLVL[4] > 0)
        {
            up4ButtonImage.sprite = TopSprite[PlayerData.instance.carUpgrade[id].elementsLVL[4] - 1];
        }
        else
        {
            up4ButtonImage.sprite = noOneSprite;
        }
    }

    /// <summary>
    /// Slot index of the open upgrade canvas, set by OnUpgradeButton and read by OnUpInButton.
    /// </summary>
    private int curretUpgrade;
    /// <summary>
    /// Fills the three-level canvas for one slot of the shown car. The current level decides which
    /// buttons can be pressed, their labels and their colors: lower levels read bought and turn
    /// gray, the current one is marked as in use, and higher ones show a price. The slot's three
    /// sprites are loaded afterwards.
    /// </summary>
    void SetUpupgradeCanvas(int id)
    {

        if (playerData.carUpgrade[currentCar].elementsLVL[id] == 0)
        {
            up1button.interactable = true;
            up2button.interactable = true;
            up3button.interactable = true;
            // The prices shown are fixed numbers written here and are not read from priseForeUp.
            up1buttonText.text = 420.ToString();
            up2buttonText.text = 1050.ToString();
            up3buttonText.text = 2380.ToString();

            up1menu.color = white;
            up2menu.color = white;
            up3menu.color = white;

            up1image.color = white;
            up2image.color = white;
            up3image.color = white;
        }
        if (playerData.carUpgrade[currentCar].elementsLVL[id] == 1)
        {
            up1button.interactable = false;
            up2button.interactable = true;
            up3button.interactable = true;
            up1buttonText.text = "Used now";
            up2buttonText.text = 1050.ToString();
            up3buttonText.text = 2380.ToString();

            up1menu.color = white;
            up2menu.color = white;
            up3menu.color = white;

            up1image.color = white;
            up2image.color = white;
            up3image.color = white;
        }
        if (playerData.carUpgrade[currentCar].elementsLVL[id] == 2)
        {
            up1button.interactable = false;
            up2button.interactable = false;
            up3button.interactable = true;
            up1buttonText.text = "bought";
            up2buttonText.text = "equiped";
            up3buttonText.text = 2380.ToString();

            up1menu.color = gray;
            up2menu.color = white;
            up3menu.color = white;

            up1image.color = gray;
            up2image.color = white;
            up3image.color = white;
        }
        if (playerData.carUpgrade[currentCar].elementsLVL[id] == 3)
        {
            up1button.interactable = false;
            up2button.interactable = false;
            up3button.interactable = false;
            up1buttonText.text = "bought";
            up2buttonText.text = "bought";
            up3buttonText.text = "equiped";

            up1menu.color = gray;
            up2menu.color = gray;
            up3menu.color = white;

            up1image.color = gray;
            up2image.color = gray;
            up3image.color = white;
        }
        // Slot 2 has no case, so for it the sprites keep whatever was set before.
        switch (id)
        {
            case 0:

                
                up1image.sprite = FrontSprite[0];
                up2image.sprite = FrontSprite[1];
                up3image.sprite = FrontSprite[2];
                break;
            case 1:
                up1image.sprite = BokaSprite[0];
                up2image.sprite = BokaSprite[1];
                up3image.sprite = BokaSprite[2];
                break;
            case 3:
                up1image.sprite = RearSprite[0];
                up2image.sprite = RearSprite[1];
                up3image.sprite = RearSprite[2];
                break;
            case 4:
                up1image.sprite = TopSprite[0];
                up2image.sprite = TopSprite[1];
                up3image.sprite = TopSprite[2];
                break;
        }
    }
    public void ShowCar(int id)
    {

        // The drive button appears only when the car being viewed is not the saved car.
        if(id == PlayerData.curentCar)
        {
            driveButton.SetActive(false);
        }
        else
        {
            driveButton.SetActive(true);
        }
        // Deactivating before reassigning currentCar matters; reversing the order would leave the
        // previous model visible.
        cars[currentCar].SetActive(false);
        currentCar = id;
        cars[currentCar].SetActive(true);
        ShowStats(id);
        carName.text = playerData.carSetings[id].name;
        SetUpUpgradeIcons(id);
    }

    /// <summary>
    /// Durability is the base HP plus upStatsValue[0] for each upgrade level summed over all slots.
    /// For example, base 100, step 10 and levels {2,1,1,0,0} give 100+10*4=140; slot 2 mirrors slot
    /// 1, so side parts count twice.
    /// </summary>
    void ShowStats(int id)
    {
        int curentBonus = 0;
        for(int i = 0; i < PlayerData.instance.carUpgrade[id].elementsLVL.Length; i++)
        {
            curentBonus += PlayerData.instance.carUpgrade[id].elementsLVL[i];
        }
        int HP=playerData.carSetings[id].HP+playerData.upStatsValue[0]* curentBonus;
        Stats1.value =HP;
        up1Text.text = "Durability  "+HP;
    }

    /// <summary>
    /// Shows buttons only for owned cars, so carUpgrade needs at least as many entries as
    /// carsButtons. The arrows appear only when more than six cars are owned, and then only the one
    /// pointing away from the current side.
    /// </summary>
    void ShowCarIcons()
    {
        int howmanyCars = 0;
        for(int i=0; i<carsButtons.Length; i++)
        {
            if(playerData.carUpgrade[i].own)
            {
                carsButtons[i].SetActive(true);
                howmanyCars++;
            }
            else
            {
                carsButtons[i].SetActive(false);
            }
        }

        if(howmanyCars> 6)
        {
            if(isLeft)
            {
                RigthButton.SetActive(true);
                LeftButton.SetActive(false);
            }
            else
            {
                LeftButton.SetActive(true);
                RigthButton.SetActive(false);
            }
        }
        else
        {
            LeftButton.SetActive(false);
            RigthButton.SetActive(false);
        }
    }
    /// <summary>
    /// Does nothing if the strip is already left. Its own arrow hides at once so a second press
    /// cannot start another animation, and MoveLeft reveals the opposite arrow when it finishes.
    /// </summary>
    public void OnLeftButton()
    {
        if(!isLeft)
        {
            isLeft = true;
            LeftButton.SetActive(false);
            StartCoroutine(MoveLeft());
        }
    }
    /// <summary>
    /// Twenty steps of 42.5 units every 0.05 s move the strip 850 units in about one second;
    /// MoveRight takes the same steps the other way, so the two cancel.
    /// </summary>
    IEnumerator MoveLeft()
    {
        int i = 0;
        while(i<20)
        {
            i++;
            yield return new WaitForSeconds(0.05f);
            carButtosHolder.transform.localPosition+= new Vector3(42.5f, 0, 0);
        }
        RigthButton.SetActive(true);
    }
    IEnumerator MoveRight()
    {
        int i = 0;
        while (i < 20)
        {
            i++;
            yield return new WaitForSeconds(0.05f);
            carButtosHolder.transform.localPosition -= new Vector3(42.5f, 0, 0);
        }
        LeftButton.SetActive(true);
    }
    public void OnRightButton()
    {
        if(isLeft)
        {
            isLeft = false;
            RigthButton.SetActive(false);
            StartCoroutine(MoveRight());
        }
    }
    public void OnCarButton(int carId)
    {
        ShowCar(carId);
    }

    public Image up1image;
    public Image up2image;
    public Image up3image;
    public Text up1text;
    public Text up2text;
    public Text up3text;
    public Button up1button;
    public Button up2button;
    public Button up3button;
    public Text up1buttonText;
    public Text up2buttonText;
    public Text up3buttonText;
    public Image up1menu;
    public Image up2menu;
    public Image up3menu;
    public  GameObject UpgradeCanvas;
    /// <summary>
    /// The canvas is filled from the argument before curretUpgrade is stored, so later purchases
    /// read the slot set here.
    /// </summary>
    public void OnUpgradeButton(int id)
    {
        UpgradeCanvas.SetActive(true);
       
        SetUpupgradeCanvas(id);
        curretUpgrade = id;
    }

    /// <summary>
    /// id is the zero-based level chosen, from 0 to 2. A purchase needs the current level to be at
    /// most id, which means the new level id+1 is higher, and gold that covers priseForeUp[id].
    /// </summary>
    public void OnUpInButton(int id)
    {
        // The full price must be affordable even when a trade-in makes the net cost lower.
        if (playerData.carUpgrade[currentCar].elementsLVL[curretUpgrade] <= id&& priseForeUp[id]<= PlayerData.Gold)
        {
            if (playerData.carUpgrade[currentCar].elementsLVL[curretUpgrade] > 0)
            {
                // The owned level is refunded and the new one charged. With priseForeUp[0]=100 and
                // priseForeUp[2]=500, going from level 1 to id 2 changes gold by 100-500=-400.
                PlayerData.Gold += priseForeUp[(playerData.carUpgrade[currentCar].elementsLVL[curretUpgrade]-1)] - priseForeUp[id];
            }
            else
            {
                PlayerData.Gold -= priseForeUp[id];
            }
            playerData.carUpgrade[currentCar].elementsLVL[curretUpgrade] = id + 1;
            // Slot 1 also writes slot 2 so the two side parts keep one level, matching the lb and
            // Rb pair in the menu models.
            if(curretUpgrade == 1)
            {
                playerData.carUpgrade[currentCar].elementsLVL[2] = id + 1;
            }

            // Saved before the refreshes; MenuManager.UpgradeCars then saves again and reloads
            // before updating the menu car models.
            playerData.SaveData();

            ShowStats(currentCar);
            UpgradeGoldText();
            menuManager.UpgradeCars();

            SetUpupgradeCanvas(curretUpgrade);

            SetUpUpgradeIcons(currentCar);
        }
    }

    public void OnDriveButton()
    {
        // Commits the viewed car as the saved current car; the drive button hides because the
        // viewed and saved cars now match.
        PlayerData.curentCar = currentCar;
        playerData.SaveData();

        driveButton.SetActive(false);
    }

    void Start()
    {
        playerData = PlayerData.instance;
    }
    public Button earnButton;
    private void OnEnable()
    {
        // Clearing the listeners before adding one keeps a single click handler across repeated
        // enables.
        earnButton.onClick.RemoveAllListeners();
        earnButton.onClick.AddListener(EarnButton);
        // Subscribed here and removed in OnDisable, so ad rewards are granted only while this
        // component is enabled.
        GMHZ_Show.IncentivizedComplited += GiveReward;
    }

    private void OnDisable()
    {
        GMHZ_Show.IncentivizedComplited -= GiveReward;
    }
    /// <summary>
    /// Adds 50 gold when the rewarded-ad event fires, refreshes the label and saves.
    /// </summary>
    void GiveReward()
    {
        PlayerData.Gold += 50;

        UpgradeGoldText();
        playerData.SaveData();
    }
    void Update()
    {
        // Polled every frame so the earn button follows ad availability.
        earnButton.interactable = GMHZ_Show.IncentivizedAvailable;

    }
    public  void EarnButton()
    {
        GMHZ_Show.Instance.ShowIncentivized();
    }
}
