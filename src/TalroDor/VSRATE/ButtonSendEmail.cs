/*
 * Asks RateUsManager to send an email when clicked.
 */
namespace TalroDor.VSRATE
{
	using UnityEngine;
	using UnityEngine.UI;

	public class ButtonSendEmail : MonoBehaviour
	{

		public void OnClikedSendEmail()
		{
			RateUsManager.SendEmail();
		}


	}
}
