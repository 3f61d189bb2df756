using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A car's health: sets the car up from its stats, takes damage on a side and leaves the match at 0.
/// </summary>
public class CarHP : MonoBehaviour
{
    public int maxHP;
    public int curretHP;
    public int idSlider;
    public Text nameText;
    CarInList carInList;

    /// <summary>
    /// Speed and Control (below 1000) place the controller between GameManager's min_ and max_ values.
    /// </summary>
    public void StartCar(int HP, int DMG, int Speed, int Control, CarInList carInList, int[] elements)
    {
        maxHP = HP;
        curretHP = HP;
        this.carInList = carInList;

        PlayerAttak playerAttak = GetComponentInChildren<PlayerAttak>();
        playerAttak.Initialize(DMG);
        playerAttak.carSelfinList = carInList;
        GetComponent<DitalsHolder>().SetUPElements(elements);

        GameManager gameManager = GameManager.instance;
        RCCCarControllerV2 carController = GetComponent<RCCCarControllerV2>();
        carController.maxspeed = Stat(gameManager.min_maxSpeed, gameManager.max_maxSpeed, Speed);
        carController.engineTorque = Stat(gameManager.min_Tongle, gameManager.max_Tongle, Speed);
        carController.downForce = Stat(gameManager.min_DownForse, gameManager.max_DownForse, Control);
        carController.brakeTorque = Stat(gameManager.min_Brake, gameManager.max_Brake, Control);
        carController.steerAngle = Stat(gameManager.min_Angle, gameManager.max_Angle, Control);

        if (!carInList.isBot)
            gameManager.SetPlayerHPBar(maxHP, curretHP);
    }

    float Stat(int min, int max, int stat)
    {
        return min + (max - min) * stat / 1000f;
    }

    /// <summary>
    /// A car at 0 or below takes no more damage, so it leaves the match once.
    /// </summary>
    public void TakeDamage(int damage, DitalsHolder.Storona storona)
    {
        if (curretHP <= 0)
            return;

        curretHP -= damage;
        GetComponent<DitalsHolder>().DesroySameElement(storona);

        if (carInList.isBot)
            GameManager.instance.ChengeSliderValiue(idSlider, curretHP);
        else
            GameManager.instance.SetPlayerHPBar(maxHP, curretHP);

        if (curretHP <= 0)
            GameManager.instance.RemoveFromList(carInList.isBot, carInList);
    }

    public void SetName(string name)
    {
        nameText.text = name;
    }
}
