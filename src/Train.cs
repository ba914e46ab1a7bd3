/*
 * Moves a train engine along the GizmoPoint children of path, with the wagons in childs trailing
 * behind, and puts everything back at its starting pose when the route ends. Start caches the
 * route positions and the starting pose of the engine and every wagon in tempTrs. Update turns and
 * moves the engine toward the current point, eases each wagon toward the one ahead, advances the
 * point index on arrival, and restores all saved poses when the index reaches indexEnd. A horn
 * sounds at most once every 15 seconds while the player is within 45 units.
 */
using UnityEngine;
using System;

public class Train : MonoBehaviour {
	public Transform path;

	public Transform[] childs;

	public float distCorrect = 5.0f;  

	/// <summary>
	/// Engine speed in units per second, used as the MoveTowards step.
	/// </summary>
	public float speed = 1.0f;  

	/// <summary>
	/// Slerp factor per second for turning the engine toward its next point.
	/// </summary>
	public float smoothRot = 1.0f;  

	public float speedVagon = 1.0f;  

	public float childRotSmoth = 1.0f;  

	public TempTransform[] tempTrs;

	float soundTime = 15;
	float soundWheels = 0;
	bool closeToPlayer;

	[System.Serializable]  
	public class TempTransform {  
		public Vector3 pos;  
		public Vector3 rot;  
	} 

	Vector3[] points;  
	public int indexStart = 0;  
	Transform myTr;  
	public int indexEnd;  

	Vector3 vPosCur;  
	Vector3 relativePos;   

	Quaternion rotation;

	void Start() {
		myTr = transform;
		GizmoPoint[] gizmoPoints = path.GetComponentsInChildren<GizmoPoint>();
		// The first GizmoPoint returned is left out, so N points give N-1 route positions.
		points = new Vector3[gizmoPoints.Length-1];
		// indexEnd equals points.Length. With 6 GizmoPoints, the route is points 0 to 4, and after
		// points[4] is reached the index becomes 5 and wraps.
		indexEnd = gizmoPoints.Length-1;  

		for (int i = 0; i < points.Length; i++) {  
			points[i] = gizmoPoints[i+1].transform.position;  
		} 



		// Slot 0 holds the engine's pose and slot i holds the pose of childs[i-1].
		tempTrs = new TempTransform[childs.Length + 1];  

		for (int i = 0; i < tempTrs.Length; i++) {  
			if ( i == 0 ) {  
				tempTrs[i] = new TempTransform();  
				tempTrs[i].pos = transform.position;  
				tempTrs[i].rot = transform.eulerAngles;  
			} else {  
				tempTrs[i] = new TempTransform();  
				tempTrs[i].pos = childs[i-1].position;  
				tempTrs[i].rot = childs[i-1].eulerAngles;  
			}  
		}  
	}

	void Update()
	{

		TrainSound();

		vPosCur = myTr.position;  
		relativePos = points[indexStart] - vPosCur; 

		rotation = Quaternion.LookRotation(relativePos);  
		myTr.rotation = Quaternion.Slerp(myTr.rotation, rotation, Time.deltaTime * smoothRot);  
		// MoveTowards lands exactly on the target instead of overshooting, which lets the arrival
		// test below succeed.
		myTr.position = Vector3.MoveTowards(myTr.position, points[indexStart], speed * Time.deltaTime);  
		for (int i = 0; i < childs.Length; i++) {  
			if ( i == 0 ) {  
				// The Lerp closes a fraction deltaTime*speedVagon of the gap each frame, so with
				// speedVagon 1 at 60 fps each wagon covers about 1.7% of the distance per frame
				// and lags behind.
				childs[i].position = Vector3.Lerp(childs[i].position, myTr.position, Time.deltaTime * speedVagon);  

				relativePos = myTr.position - childs[i].position; 

				rotation = Quaternion.LookRotation(relativePos);  
				// RotateTowards limits the turn to childRotSmoth*deltaTime degrees per frame.
				childs[i].rotation = Quaternion.RotateTowards(childs[i].rotation, rotation, Time.deltaTime * childRotSmoth);  
			} else {  
				// Every later wagon follows the wagon in front of it rather than the engine.
				childs[i].position = Vector3.Lerp(childs[i].position, childs[i-1].position, Time.deltaTime * speedVagon);  

				relativePos =  childs[i-1].position - childs[i].position;  

				rotation = Quaternion.LookRotation(relativePos);  
				childs[i].rotation = Quaternion.RotateTowards(childs[i].rotation, rotation, Time.deltaTime * childRotSmoth);  
			}  
		}  

		// Unity's Vector3 equality is approximate, so reaching the point within a tiny tolerance
		// counts as arrival.
		if ( myTr.position == points[indexStart]) {  
			indexStart = indexStart + 1;  
			if ( indexStart == indexEnd) {  
				indexStart = 0;  
				// The engine and wagons jump back to the poses saved in Start, so each lap starts
				// from the same layout.
				for (int i = 0; i < tempTrs.Length; i++) {  
					if ( i == 0 ) {  
						transform.position = tempTrs[i].pos;  
						transform.eulerAngles = tempTrs[i].rot;  
					} else {  
						childs[i-1].position = tempTrs[i].pos;  
						childs[i-1].eulerAngles = tempTrs[i].rot;  
					}  
				}  
			}  
		}  
	}

	void TrainSound(){

		closeToPlayer = Vector3.Distance ( gameObject.transform.position, MainConroller.Instance.player.transform.position) < 45;

		// soundTime starts at 15, so the horn can sound on the first frame the player is in range.
		soundTime += Time.deltaTime;

		if (soundTime > 15) {

			if(closeToPlayer)
			{
				// The timer resets only when the horn plays, so after 15 quiet seconds the horn
				// sounds as soon as the player comes within range.
				soundTime = 0;

				AudioM.PlaySoundOnce("train_horn", 0.2f);
				
			}

		}
	}

}
