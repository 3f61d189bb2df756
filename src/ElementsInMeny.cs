/*
 * Shows one part per upgrade slot on a menu car model: every part is hidden first, then each
 * slot's level picks the one to show.
 */
using UnityEngine;

public class ElementsInMeny : MonoBehaviour
{
    public GameObject[] fB;
    public GameObject[] rb;
    public GameObject[] Upb;
    public GameObject[] lb;
    public GameObject[] Rb;
    /// <summary>
    /// mass holds a level per slot, where 0 means none, and level n shows element n-1 (mass[3]=2
    /// activates rb[1]). Slot 1 drives both lb and Rb, and slot 2 is not read.
    /// </summary>
    public void SetUP(int[] mass)
    {
        off(fB);
        off(rb);
        off(Upb);
        off(lb);
        off(Rb);

        if (mass[0] > 0)
        {
            fB[mass[0] - 1].SetActive(true);
        }
        if (mass[1] > 0)
        {
            lb[mass[1] - 1].SetActive(true);
            Rb[mass[1] - 1].SetActive(true);
        }
        if (mass[3] > 0)
        {
            rb[mass[3] - 1].SetActive(true);
        }
        if (mass[4] > 0)
        {
            Upb[mass[4] - 1].SetActive(true);
        }
    }
    void off(GameObject[] goM)
    {
        for (int i = 0; i < goM.Length; i++)
        {
            goM[i].SetActive(false);
        }
    }
}
