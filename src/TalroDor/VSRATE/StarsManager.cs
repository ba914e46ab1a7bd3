/*
 * Drives a star rating. All stars start transparent; clicking star num makes stars 0 to num opaque
 * and the rest transparent, then raises the static onNewratingEvent with num.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.VSRATE{
	public class StarsManager : MonoBehaviour {
	
		public GameObject[] stars;
		
		void Awake(){
			for(int i=0; i<stars.Length; i++){
				SetColorAlpha(stars[i],0);
			}
		}
		
		/// <summary>
		/// num is zero-based and must be below stars.Length. For example, 2 lights three stars.
		/// </summary>
		public  void OnClicked(int num){
			
			for(int i=0; i<= num; i++){
				SetColorAlpha(stars[i],1);
			}
			for(int i = num+1; i< stars.Length; i++){
				SetColorAlpha(stars[i],0);
			}
			
			if (onNewratingEvent != null) {
				onNewratingEvent (num);
			}
		}
		
		void SetColorAlpha(GameObject obj,float alpha){
			Color c = obj.GetComponent<Image>().color;
			c.a = alpha;
			obj.GetComponent<Image>().color= c;
		}	
		
		public delegate void OnNewratingEventHandler(int index);
		public static event OnNewratingEventHandler onNewratingEvent;
}
}
