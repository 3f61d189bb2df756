/*
 * Pages a level-button strip between two positions with arrow buttons. The left flag records which
 * page is shown: Show snaps the strip to that page and sets the arrows, while Skroll animates the
 * move and then flips the flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScrollLvls : MonoBehaviour
{
    public GameObject leftButton;
    public GameObject rightButton;
    public GameObject lvlsHolder;
    private bool left = true;
    /// <summary>
    /// The left page sits at x 1545 and the right at 515; the gap of 1030 equals the animated 20
    /// steps of 51.5.
    /// </summary>
    public void Show()
    {
        ButtonController();
        if (left)
        {
            lvlsHolder.GetComponent<RectTransform>().anchoredPosition = new Vector2(1545, lvlsHolder.GetComponent<RectTransform>().anchoredPosition.y);
        }
        else
        {
            lvlsHolder.GetComponent<RectTransform>().anchoredPosition = new Vector2(515, lvlsHolder.GetComponent<RectTransform>().anchoredPosition.y);
        }
    }

    private void ButtonController()
    {
        if (left)
        {
            leftButton.SetActive(false);
            rightButton.SetActive(true);
        }
        else
        {
            leftButton.SetActive(true);
            rightButton.SetActive(false);
        }
    }

    /// <summary>
    /// 0 scrolls with a positive x offset and any other value with a negative one.
    /// </summary>
    public void OnButton(int isleft)
    {
        if(isleft==0)
        {
            StartCoroutine(Skroll(false));
        }
        else
        {
            StartCoroutine(Skroll(true));
        }
    }

    /// <summary>
    /// Both arrows stay hidden during the animation so no overlapping scroll can start. The flag
    /// flips whichever way the strip moved, so only the arrows ButtonController shows keep flag and
    /// position in step.
    /// </summary>
    IEnumerator Skroll(bool isleft)
    {
        leftButton.SetActive(false);
        rightButton.SetActive(false);

        int i = 0;
        while (i < 20)
        {
            yield return new WaitForSeconds(0.05f);

            if(isleft)
            {
                lvlsHolder.transform.localPosition = new Vector3(lvlsHolder.transform.localPosition.x-51.5f,lvlsHolder.transform.localPosition.y, lvlsHolder.transform.localPosition.z);
            }
            else
            {
                lvlsHolder.transform.localPosition = new Vector3(lvlsHolder.transform.localPosition.x + 51.5f, lvlsHolder.transform.localPosition.y, lvlsHolder.transform.localPosition.z);
            }
            i++;
        }

        left = !left;

        ButtonController();
    }
}
