/*
 * Turns a tap on star number num into a filled rating. Awake hides all stars, and OnClicked shows
 * stars 0 through num, hides the rest and raises the static onNewratingEvent with num. For
 * example, OnClicked(2) shows three stars. Each star object needs an Image component.
 */
namespace TalroDor.VSRATE
{
	using UnityEngine;
	using UnityEngine.UI;


	public class StarsManager : MonoBehaviour
	{
		//event for stars
		public delegate void OnNewratingEventHandler(int index);
		public static event OnNewratingEventHandler onNewratingEvent;


	    public GameObject[] stars;

		void Awake()
	    {
	        for (int i = 0; i < stars.Length; i++)
	        {
	            SetColorAlpha(stars[i], 0.0f);
	        }
	    }

	    public void OnClicked(int num)
	    {
	        for (int i = 0; i <= num; i++)
	        {
	            SetColorAlpha(stars[i], 1.0f);
	        }
	        for (int i = num + 1; i < stars.Length; i++)
	        {
	            SetColorAlpha(stars[i], 0.0f);
	        }
	        //InvokeEvent
	        if (onNewratingEvent != null)
	        {
	            onNewratingEvent(num);
	        }    
	    }

	    /// <summary>
	    /// Color is a struct, so it is copied, changed and assigned back for the new alpha to take
	    /// effect.
	    /// </summary>
	    void SetColorAlpha(GameObject obj, float alpha)
	    {
	        Color c = obj.GetComponent<Image>().color;
	        c.a = alpha;
	        obj.GetComponent<Image>().color = c;
	    }

	}
}
