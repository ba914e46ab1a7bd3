/*
 * Button handler that asks RateUsManager to open the rating page URL.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.VSRATE{
	public class ButtonRateUs : MonoBehaviour {

		public void OnClikedRateUs(){
			RateUsManager.OpenRateUsURL();
		}
	}

}
