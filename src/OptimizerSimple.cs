/*
 * Same scheme for PeopleAISimple children with a 150-unit radius. Start fills parallel arrays
 * indexed like peopleAI. Every 31 frames, Update switches people off beyond that flat distance
 * from the player and back on within it. Every frame, it calls UpdateC for those on.
 */
using UnityEngine;

public class OptimizerSimple : MonoBehaviour {
	
	public Transform player;				
	private Transform[] childs;
	private GameObject[] goS;
	private PeopleAISimple[] peopleAI;
	private int timerCheckDist;
	
	// Use this for initialization
	void Start () {
		peopleAI = GetComponentsInChildren<PeopleAISimple>();
		childs = new Transform[peopleAI.Length];
		goS = new GameObject[peopleAI.Length];
		for(int i=0;i<peopleAI.Length;i++){
			childs[i]=peopleAI[i].transform;
			goS[i]=peopleAI[i].gameObject;
		}
	}
	
	
	// Update is called once per frame
	void Update () {
		timerCheckDist++;
		if(timerCheckDist>30){
			timerCheckDist=0;
			
			Vector3 playerPosition = player.position;
			
			for(int i=0;i<childs.Length;i++){
				float d = Vector2Opti.Distance(playerPosition,childs[i].position);
				if(d>150){
					if(peopleAI[i].on){
						peopleAI[i].on=false;
						goS[i].SetActive(false);
					}
				}
				else
				{
					if(!peopleAI[i].on){
						peopleAI[i].on=true;
						goS[i].SetActive(true);
					}
				}
			}
			
		}
		
		for(int i=0;i<peopleAI.Length;i++){
			if(peopleAI[i].on)
				peopleAI[i].UpdateC();
		}
		
	}
}
