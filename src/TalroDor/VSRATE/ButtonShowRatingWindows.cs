/*
 * Toggles the rate-us windows on click and relabels the button every frame to say whether the next
 * click will show or hide them.
 */
using UnityEngine;
using UnityEngine.UI;  

namespace TalroDor.VSRATE{
	public class ButtonShowRatingWindows : MonoBehaviour {
	
		public Text text;
		
		public void OnClicked(){
			RateUsManager.ShowRateUs(!RateUsManager.RateUsIsVisible());
		}
		
		void Update () {
			SetText();
		}
		
		void SetText(){
			if(RateUsManager.RateUsIsVisible())
				text.text = "Hide Rating Windows";
			else
				text.text = "Show Rating Windows";
		}
	}

}
