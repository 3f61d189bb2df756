/*
 * Opens the rating URL through RateUsManager when clicked.
 */
namespace TalroDor.VSRATE
{
	using UnityEngine;
	using UnityEngine.UI;
	
	public class ButtonRateUs : MonoBehaviour
	{

	public void OnClikedRateUs()
	{
		RateUsManager.OpenRateUsURL();
	}



	}
}
