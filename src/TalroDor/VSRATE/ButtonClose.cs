/*
 * Closes the rate-us windows through RateUsManager when clicked.
 */
namespace TalroDor.VSRATE
{
	using UnityEngine;
	using UnityEngine.UI;

	public class ButtonClose : MonoBehaviour
	{
		
	public void OnClickedClose()
	{
	    RateUsManager.HideRateUsWindows();
	}


	
	}
}
