/*
 * After 101 physics steps, creates the Resources prefab named objname at reP with angles reR, then
 * destroys this object.
 */
using UnityEngine;

public class Restart : MonoBehaviour {
	int t;
	public Vector3 reP;	
	public Vector3 reR;
	public string objname;
	// Use this for initialization
	void Awake () {
		t=0;
	}
	
	void FixedUpdate () {
		t++;
		if(t>100){
			GameObject g1= (GameObject)Instantiate(Resources.Load(objname, typeof(GameObject)));
			g1.transform.position= new Vector3(reP.x, reP.y, reP.z);
			g1.transform.eulerAngles= new Vector3(reR.x, reR.y, reR.z);
			g1.name=objname;
			Destroy(gameObject);
		}
	}
}
