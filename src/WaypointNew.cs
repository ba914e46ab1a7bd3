/*
 * At Awake, links a waypoint to neighbouring nodes by raycasting up to searchRange along its local
 * forward, back, right and left axes, and also up and down when VertNode is set. Each hit object
 * tagged Node is stored in a fixed slot of possibleNodes. Manual waypoints skip the search and
 * keep the links set in the inspector. Traffic nodes schedule a repeating check, and setting
 * noCollisions to false turns off the rigidbody's collision detection.
 */
using UnityEngine;

public class WaypointNew : MonoBehaviour {

	/// <summary>
	/// Slots are 0 forward, 1 back, 2 right, 3 left, 4 up and 5 down. Without manual, the array
	/// needs at least 4 entries, or 6 when VertNode is set.
	/// </summary>
	public GameObject[] possibleNodes; 

	public bool manual;

	public bool actionNode;

	public bool VertNode;

	public bool trafficNode;

	public GameObject trafficLight;

	public bool redLight;

	public float searchRange = 10; 

	public bool noCollisions = true;

	void TrafficLightCheck() {

	}	
	
	void Awake () {

		if(trafficNode) {
			// The method is invoked by name, first after 1 second and then every 5 seconds.
			InvokeRepeating ("TrafficLightCheck",1,5); 
		}

		if (!manual) {

			Vector3 forward = transform.TransformDirection (Vector3.forward);
			Vector3 right = transform.TransformDirection (Vector3.right);	
			Vector3 up = transform.TransformDirection (Vector3.up);
			RaycastHit hit = new RaycastHit ();

			// Only the first collider along each ray is checked, so a non-Node object in between
			// leaves that slot unchanged.
			if (Physics.Raycast (transform.position, forward, out hit, searchRange)) {
				if (hit.transform.gameObject.tag == "Node") {
					
					// The debug line appears only in the Scene view, for a single frame.
					Debug.DrawLine (transform.position, hit.point, Color.red);

					possibleNodes [0] = hit.transform.gameObject;
				
				}

			}

			if (Physics.Raycast (transform.position, -forward, out hit, searchRange)) {
				if (hit.transform.gameObject.tag == "Node") {

                    Debug.DrawLine(transform.position, hit.point, Color.red);

					possibleNodes [1] = hit.transform.gameObject;
				
				}


			}

	
			if (Physics.Raycast (transform.position, right, out hit, searchRange)) {
				if (hit.transform.gameObject.tag == "Node") {

                    Debug.DrawLine(transform.position, hit.point, Color.red);
					possibleNodes [2] = hit.transform.gameObject;
				
				}


			}


			if (Physics.Raycast (transform.position, -right, out hit, searchRange)) {
				if (hit.transform.gameObject.tag == "Node") {

                    Debug.DrawLine(transform.position, hit.point, Color.red);
					possibleNodes [3] = hit.transform.gameObject;
				
				}



			}

		
			if (VertNode) {

				if (Physics.Raycast (transform.position, up, out hit, searchRange)) {
					if (hit.transform.gameObject.tag == "Node") {

                        Debug.DrawLine(transform.position, hit.point, Color.red);
						possibleNodes [4] = hit.transform.gameObject;
					
					}

				}
		

				if (Physics.Raycast (transform.position, -up, out hit, searchRange)) {
					if (hit.transform.gameObject.tag == "Node") {

                        Debug.DrawLine(transform.position, hit.point, Color.red);
						possibleNodes [5] = hit.transform.gameObject;
					
					}



				}

			}

		}


		if (!noCollisions) {
			gameObject.GetComponent<Rigidbody> ().detectCollisions = false;
		}				




	}



}
