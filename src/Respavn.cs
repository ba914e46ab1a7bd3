/*
 * After 101 physics steps, spawns a fresh copy of the named Resources prefab at reP with angles
 * reR. It replaces this object in Hide.men, then destroys itself.
 */
using UnityEngine;

public class Respavn : MonoBehaviour {
	int t;	
	public Vector3 reP;	
	public Vector3 reR;
	public string objname;
	// Use this for initialization
	void Start () {
		t=0;
	}
	
	void FixedUpdate () {
		t++;
		if(t>100){
			GameObject g1= (GameObject)Instantiate(Resources.Load(objname, typeof(GameObject)));
			g1.transform.position= new Vector3(reP.x, reP.y, reP.z);
			g1.transform.eulerAngles= new Vector3(reR.x, reR.y, reR.z);
			g1.name=objname;
			
			for(int i=0;i<Hide.men.Length;i++){
				if(gameObject==Hide.men[i]){
					Hide.men[i]=g1;
				}
			}
			
			Destroy(gameObject);
		}
	}
}
