/*
 * Drives the car shop screen. It lets the player browse only the cars they do not yet own, shows
 * the chosen car's model and stats, and buys it with gold from PlayerData. curentCar is the shared
 * cursor, and every move runs ShowCurretCar and then ButtonControl. Purchases and rewarded-ad
 * payouts change PlayerData.Gold and save at once. The cars array, carSetings and carUpgrade are
 * all indexed by the same car number.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopMenu : MonoBehaviour
{

    PlayerData playerData;

    public GameObject[] cars;
    public GameObject rightButton;
    public GameObject leftButton;

    public GameObject youBuyAllCarText;

    public Button buyButton;
    public GameObject buyButtonGO;

    public Text buyText;

    public Text goldText;

    public Slider Stats1;
    public Slider Stats2;
    public Slider Stats3;
    public Slider Stats4;

    public Text up1Text;
    public Text up2Text;
    public Text up3Text;
    public Text up4Text;

    public GameObject toGarageButton;
    public GarageMenu garageMenu;

    public Text carName;

    /// <summary>
    /// -1 means no car is selected, which happens when every car from index 1 upward is owned.
    /// </summary>
    int curentCar = -1;

    public Button earnButton;

    void ShowStats(int id)
    {
        Stats1.value = playerData.carSetings[id].HP;
        Stats2.value = playerData.carSetings[id].DMG;
        Stats3.value = playerData.carSetings[id].Speed;
        Stats4.value = playerData.carSetings[id].Controll;

        up1Text.text = "Durability  " + playerData.carSetings[id].HP.ToString();
        up2Text.text = "Power  " + playerData.carSetings[id].DMG.ToString();
        up3Text.text = "Speed  " + playerData.carSetings[id].Speed.ToString();
        up4Text.text = "Handling  " + playerData.carSetings[id].Controll.ToString();

        carName.text = playerData.carSetings[id].name;
    }

    public void ShowShop()
    {
        // Reloads the saved profile each time the shop opens, so any in-memory change that was not
        // saved is replaced.
        playerData = PlayerData.instance;
        playerData.LoadData();
        FirstCar();
        CheckAllCarIsBought();
        goldText.text = PlayerData.Gold.ToString();
    }

    /// <summary>
    /// Scans downward and stops above index 0, keeping the lowest unowned index from 1 upward.
    /// Example: if cars 0 and 1 are owned, it selects 2; if all are owned, it stays -1.
    /// </summary>
    void FirstCar()
    {
        curentCar = -1;
        for (int i = cars.Length - 1; i > 0; i--)
            if (!playerData.carUpgrade[i].own)
                curentCar = i;
        Debug.Log(curentCar);
        ShowCurretCar();
        ButtonControl();
    }

    /// <summary>
    /// Scans from the top down to just above the cursor, so the last match is the nearest unowned
    /// car to the right. If there is none, the cursor stays where it is.
    /// </summary>
    public void RightButton()
    {
        int cur = curentCar;
        for (int i = cars.Length - 1; i > cur; i--)
        {
            Debug.Log("cur car " + i);
            if (!playerData.carUpgrade[i].own)
                curentCar = i;
        }
        ShowCurretCar();
        ButtonControl();
    }

    /// <summary>
    /// Scans upward below the cursor, so the last match is the nearest unowned car to the left.
    /// Index 0 is included here, unlike in FirstCar.
    /// </summary>
    public void LeftButton()
    {
        int cur = curentCar;
        for (int i =  0; i < cur; i++)
            if (!playerData.carUpgrade[i].own)
                curentCar = i;
        ShowCurretCar();
        ButtonControl();
    }

    /// <summary>
    /// Shows an arrow only when an unowned car exists on that side. It also hides the garage
    /// button, which BuyCar shows only after a purchase.
    /// </summary>
    void ButtonControl()
    {
        int cur = curentCar;
        bool right = false;
        bool left = false;
        toGarageButton.SetActive(false);


        for (int i = cur + 1; i < cars.Length; i++)
        {
            if (!playerData.carUpgrade[i].own)
                right = true;
            Debug.Log(right);
        }
        for (int i = 0; i < cur; i++)
            if (!playerData.carUpgrade[i].own)
                left = true;
        
        
        if (right)
            rightButton.SetActive(true);
        
        else
            rightButton.SetActive(false);
        
        if (left)
            leftButton.SetActive(true);
        
        else
            leftButton.SetActive(false);
        
    }

    /// <summary>
    /// Assumes carUpgrade has at least cars.Length entries.
    /// </summary>
    void CheckAllCarIsBought()
    {
        bool allIsBought = true;
        for (int i = 0; i < cars.Length; i++)
            if (!playerData.carUpgrade[i].own)
                allIsBought = false;
        if (allIsBought)
        {
            rightButton.SetActive(false);
            leftButton.SetActive(false);
            youBuyAllCarText.SetActive(true);
            buyButton.interactable = false;
            buyText.text = "0";
        }
        else
            youBuyAllCarText.SetActive(false);
        
    }

    /// <summary>
    /// Activates only the selected model. With a cursor of -1, every model is hidden and the buy
    /// button is left as it was.
    /// </summary>
    void ShowCurretCar()
    {
        for (int i = 0; i < cars.Length; i++)
        {
            if (curentCar == i)
            {
                cars[i].SetActive(true);
                ShowStats(i);
                buyButtonGO.SetActive(true);
                // Example: with a price of 1500 and 1200 gold, the button stays disabled.
                if (playerData.carSetings[i].prise <= PlayerData.Gold)
                    buyButton.interactable = true;
                else
                    buyButton.interactable = false;
                buyText.text = playerData.carSetings[i].prise.ToString();
            }
            else
                cars[i].SetActive(false);
        }
    }

    /// <summary>
    /// Checks both gold and ownership, so a repeated click cannot buy the same car twice. Spending
    /// through the Gold setter raises GoldChanged.
    /// </summary>
    public void BuyCar()
    {
        if (PlayerData.Gold >= playerData.carSetings[curentCar].prise)
            if (!playerData.carUpgrade[curentCar].own)
            {
                playerData.carUpgrade[curentCar].own = true;
                PlayerData.Gold -= playerData.carSetings[curentCar].prise;
                goldText.text = PlayerData.Gold.ToString();
                buyButtonGO.SetActive(false);
                toGarageButton.SetActive(true);
                CheckAllCarIsBought();
                playerData.SaveData();
                
            }
        
    }

    public void ToGarageButton()
    {
        garageMenu.ShowGarage();
        garageMenu.ShowCar(curentCar);
    }

    /// <summary>
    /// Listeners are cleared first so that re-enabling the shop does not add EarnButton twice. The
    /// ad-reward handler is added here and removed in OnDisable to keep the two paired.
    /// </summary>
    void OnEnable()
    {

        earnButton.onClick.RemoveAllListeners();
        earnButton.onClick.AddListener(EarnButton);
        GMHZ_Show.IncentivizedComplited += GiveReward;
    }

    void OnDisable()
    {
        GMHZ_Show.IncentivizedComplited -= GiveReward;
    }

    void GiveReward()
    {
        PlayerData.Gold += 50;
        goldText.text = PlayerData.Gold.ToString();
        // The curentCar >= 0 check avoids indexing with -1 when no car is selected.
        buyButton.interactable = curentCar >= 0 && !playerData.carUpgrade[curentCar].own && playerData.carSetings[curentCar].prise <= PlayerData.Gold;
        playerData.SaveData();
    }

    /// <summary>
    /// Polled every frame so the earn button follows ad availability.
    /// </summary>
    void Update()
    {
        earnButton.interactable = GMHZ_Show.IncentivizedAvailable;
    }

    public void EarnButton()
    {
        GMHZ_Show.Instance.ShowIncentivized();
    }

}
