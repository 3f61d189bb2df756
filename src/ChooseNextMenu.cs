/*
 * Start-button handler. If the saved flag is 1, it clears the flag, saves, and opens the steering
 * chooser; otherwise it opens the choose menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseNextMenu : MonoBehaviour
{
    public GameObject chooseSteering;
    public GameObject chooseMenu;
    public void OnStartButton()
    {
        if (PlayerData.menuSteeringChoose == 1)
        {
            PlayerData.menuSteeringChoose = 0;

            PlayerData.instance.SaveData();
            chooseSteering.SetActive(true);
           
        }
        else
        {
            chooseMenu.SetActive(true);
        }
      
    }
}
