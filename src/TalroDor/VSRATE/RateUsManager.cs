/*
 * Shows and hides the rate-us windows, opens the store page and sends the feedback email with the
 * number of stars last chosen in StarsManager.
 */
using UnityEngine;

namespace TalroDor.VSRATE{
	public class RateUsManager : MonoBehaviour {

		public static RateUsManager instance;
		public GameObject rateUsWindows;
		public string rateUsURL;
		public string feedbackEmail;

		int stars;

		void Awake(){
			instance = this;
			StarsManager.onNewratingEvent += OnNewRating;
		}

		void OnDestroy(){
			StarsManager.onNewratingEvent -= OnNewRating;
		}

		/// <summary>
		/// num is zero-based, so num 2 means three stars.
		/// </summary>
		void OnNewRating(int num){
			stars = num + 1;
		}

		public static void ShowRateUs(bool show){
			instance.rateUsWindows.SetActive(show);
		}

		public static bool RateUsIsVisible(){
			return instance.rateUsWindows.activeSelf;
		}

		public static void HideRateUsWindows(){
			ShowRateUs(false);
		}

		public static void OpenRateUsURL(){
			Application.OpenURL(instance.rateUsURL);
		}

		public static void SendEmail(){
			Application.OpenURL("mailto:" + instance.feedbackEmail + "?subject=Feedback&body=Stars:%20" + instance.stars);
		}
	}
}
