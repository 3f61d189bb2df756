/*
 * Toggles the rate-us window's visibility on each click. Its label is refreshed every frame from
 * RateUsManager, so the text matches the current state even if the window is changed elsewhere.
 */
namespace TalroDor.VSRATE
{
	using UnityEngine;
	using UnityEngine.UI;

	public class ButtonShowRatingWindows : MonoBehaviour
	{
		public Text text;
	    
		void Update()
		{
		    SetText();
		}
		public void OnClicked()
		{
		    RateUsManager.ShowRateUs(!RateUsManager.RateUsIsVisible());
		}


		void SetText()
		{
		    if (RateUsManager.RateUsIsVisible())
		    {
		        text.text = "Hide Rating Windows";
		    }
		    else
		    {
		        text.text = "Show Rating Windows";
		    }
		}


	}
}
