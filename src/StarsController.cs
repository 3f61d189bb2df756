/*
 * Colours the first N star images yellow and the rest a faint grey. For example, SetActiveStars(2)
 * with five stars lights stars 0 and 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarsController : MonoBehaviour
{
    public Image[] stars;

    Color yellow = new Color(1, 1, 0.2f, 1);
    Color grey = new Color(0.2f, 0.2f, 0.2f, 0.2f);

    public void SetActiveStars(int activeStrs)
    {
        for (int i = 0; i < stars.Length; ++i)
        {
            if (activeStrs > 0)
            {
                activeStrs--;
                stars[i].color = yellow;
            }
            else
                stars[i].color = grey;
        }
    }

}
