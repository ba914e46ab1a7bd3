/*
 * Handles the player character's collisions and attacks. Triggers tagged Car, Train and Water
 * switch the body to a ragdoll, push it, slow time and lower health through Control. Dynamic
 * objects are pushed away and award their score once. OnTriggerStay remembers the last nearby
 * person or bot, and HitEnemy damages and scores it. After a car or train hit, ReturnControl and
 * SetGoatOnFeet undo the ragdoll and level the body.
 */
using UnityEngine;
using System.Collections;

public class ObjectPhysics : MonoBehaviour {
	
	public AudioClip deathA;
	public GameObject ragdoll;
	public SkinnedMeshRenderer skin;
	public float pushPower =2.0F;
	public int damage = 2;
	
	private Char_TP character;
	private float timeBeforeAdStarts = 2f;
	private bool isDead;
	private bool block;
	private ItemInfo hittedItem;
	private Collider npcCollider;
	private Quaternion initialRotation;
	private Transform playerTransform;
	private int tick;
	
	/// <summary>
	/// Plays deathA only on every second call, then resets the counter.
	/// </summary>
	void PlayA() {
		tick++;
		if(tick>=2){
		GetComponent<AudioSource>().PlayOneShot(deathA);
			
			tick=0;
			}
	}
	
	void Start() {
		playerTransform = MainConroller.Instance.player.transform;
		// Only the x and z angles of this rotation are used later, to stand the player upright
		// after a ragdoll.
		initialRotation = MainConroller.Instance.player.transform.rotation;
		character = GetComponent<Char_TP>();
		block = false;
	}
	

	void OnTriggerEnter(Collider other){
		if (other.tag == "Car")  {
			SetGoatRagdoll(true);
			// Pushes away from the car plus upward. This is the normalized direction times 1200
			// plus (0, 300, 0), since Vector3.up/4 * 1200 is 300 up.
			GetComponent<Rigidbody>().AddForce ((transform.position - other.transform.position).normalized * 1200+Vector3.up/4 * 1200);
			GetComponent<Rigidbody>().AddTorque(UnityEngine.Random.onUnitSphere * 30);
			// Time runs at a tenth here, and ReturnControl waits 0.7 s of scaled time. That is 7 s
			// of real time at this scale before speed returns to 1.
			Time.timeScale = 0.1f;
			Control.control.dalayedGameOver = 1f;
			Control.AddHP(-10);
			StartCoroutine(ReturnControl());
			Control.control.dalayedGameOver = 0f;
			other.GetComponentInParent<CarAI>().StopAndGo(3);
			Control.AddHP(0);
		}
		if (other.tag == "Train")  {
			SetGoatRagdoll(true);
			GetComponent<Rigidbody>().AddForce ((transform.position - other.transform.position).normalized * 1700+Vector3.up/4 * 1700);
			GetComponent<Rigidbody>().AddTorque(UnityEngine.Random.onUnitSphere * 400);
			Time.timeScale = 0.1f;
			Control.control.dalayedGameOver = 1f;
			// Trains and water take 1000 health per call, against 10 for a car.
			Control.AddHP(-1000);
			StartCoroutine(ReturnControl());
			Control.control.dalayedGameOver = 0f;
			Control.AddHP(-1000);
		}
		
		if (other.tag == "Water") {
			SetGoatRagdoll(true);
			GetComponent<Rigidbody>().AddForce(transform.forward * 500);
			// Unlike car and train hits, no ReturnControl is started here, so the ragdoll and the
			// 0.3 time scale remain.
			GetComponent<CharacterController>().enabled=false;
			
			Control.AddHP(-1000);
			
			Time.timeScale = 0.3f;
			Control.AddHP(-1000);
		}
		
		if (other.tag == "IsDynamic")  {

			GetComponent<AudioSource>().PlayOneShot(deathA);
			// Objects without a Rigidbody get one so they can be pushed. The velocity points from
			// the player to the object with magnitude pushPower, 2 by default.
			if (other.GetComponent<Rigidbody>() == null) {
				other.gameObject.AddComponent<Rigidbody>();
			}
			Vector3 Vec=(other.transform.position - transform.position).normalized;
			other.GetComponent<Rigidbody>().velocity = Vec*pushPower;
			
			hittedItem = other.gameObject.GetComponent<ItemInfo>();
			AddScores(hittedItem);
		}
	}


	private IEnumerator ReturnControl() {
	    yield return new WaitForSeconds(.7f);
		SetGoatRagdoll(false);
		Time.timeScale = 1f;
	}


	/// <summary>
	/// Scores an item only once: block is set after the first award and stays set until
	/// ItemRegeneration clears it. An object without ItemInfo passes null and scores nothing.
	/// </summary>
	private void AddScores(ItemInfo hittedItem) {
		if (hittedItem != null && !hittedItem.block) {
	        Control.AddScore(hittedItem.scores);
	        hittedItem.block = true;
	
	        if (hittedItem.soundOnHit != null && hittedItem.soundOnHit != string.Empty) {
	            AudioM.PlaySound(hittedItem.soundOnHit);
	        }
	
	        MainConroller.Instance.PopupMessage("+" + hittedItem.scores.ToString(), gameObject.transform, Vector3.up * 1.5f, Color.white);
	        MainConroller.Instance.taskController.IncrementItem(hittedItem.itemType);
		}
    }


	/// <summary>
	/// Keeps only the most recent Men or Bot collider and never clears it, so HitEnemy depends on
	/// the 4-unit distance check to ignore targets that have left.
	/// </summary>
	void OnTriggerStay(Collider other){
		if (other.tag == "Men" || other.tag == "Bot")  {
			npcCollider = other;
		}
	}


	public void HitEnemy(){
		// Nothing happens unless Char_TP allows a hit; once allowed, the attack sound plays even
		// without a target.
		if (character.CanHit()){
			AudioM.PlaySound(Control.control.soundOnAttack);
			
			if (npcCollider != null && npcCollider.transform.tag == "Men" && DoesDistanceToPlayerMatch()) {
	
				PeopleAI npcAI = npcCollider.transform.GetComponent<PeopleAI>();
				// Health is read after Push, so a person left with 1 shows the damage popup and
				// one at 0 shows Killed. A person with either PeopleAI or PeopleAISimple is
				// handled.
				if (npcAI && npcAI.health > 0) {
	                npcAI.Push(1);
					HitMessage(npcAI.health);
					AudioM.PlaySound(npcAI.soundOnHit);
				}
				
				PeopleAISimple peopleSimple = npcCollider.transform.GetComponent<PeopleAISimple>();
				if (peopleSimple && peopleSimple.health > 0) {
					peopleSimple.Push(1);
					HitMessage(peopleSimple.health);
					AudioM.PlaySound(peopleSimple.SoundOnHit);
				}
	
				// The person's own ItemInfo, if any, scores once through AddScores.
				hittedItem = npcCollider.gameObject.GetComponent<ItemInfo>();
				AddScores(hittedItem);
			}
			
			if (npcCollider != null && npcCollider.transform.tag == "Bot" && DoesDistanceToPlayerMatch()) {
				
				ManAI manAI = npcCollider.GetComponent<ManAI>();
				// Bots lose damage (2 by default) per hit, and their health can go below zero.
				manAI.healthCurrent -= damage;
				
				HitBotMessage(manAI, damage);

			}
		}
	}
	
	
	private void HitBotMessage(ManAI bot, int damage) {
		// No popup or score is given for a bot whose isOn is false.
		if (bot.healthCurrent <= 0 && bot.isOn) {
			MainConroller.Instance.PopupMessage(bot.itemType.ToString() + "Killed", gameObject.transform, Vector3.up * 2f, Color.red);
			Control.AddScore(bot.scoresForKilling);
			MainConroller.Instance.PopupMessage("+" + bot.scoresForKilling.ToString(), gameObject.transform, Vector3.up * 3f, Color.yellow);

		} else if (bot.isOn) {
			MainConroller.Instance.PopupMessage("-" +damage.ToString(), gameObject.transform, Vector3.up * 2f, Color.red);
		}
	} 


    bool DoesDistanceToPlayerMatch() {
        // Uses full 3D distance, unlike the flat Vector2Opti distance used elsewhere.
        return Vector3.Distance(npcCollider.gameObject.transform.position, gameObject.transform.position) < 4f;
    }


	/// <summary>
	/// Every hit on a person pays a fixed 40 points, whatever the target.
	/// </summary>
	private void HitMessage(int charHealth) {
		Control.AddScore(40);
		MainConroller.Instance.PopupMessage("+" + 40.ToString(), gameObject.transform, Vector3.up * 3f, Color.yellow);
		
		if (charHealth <= 0) {
			MainConroller.Instance.PopupMessage("Killed", gameObject.transform, Vector3.up * 2f, Color.red);
		} else {
			MainConroller.Instance.PopupMessage("-" +damage.ToString(), gameObject.transform, Vector3.up * 2f, Color.red);
		}
	}


	/// <summary>
	/// One flag flips physics and control together. Ragdoll on enables gravity and non-kinematic
	/// physics, makes the sphere collider solid, and disables audio, Char_TP and
	/// CharacterController; off reverses all of these.
	/// </summary>
	private void SetGoatRagdoll(bool setRagdoll) {
		GetComponent<Rigidbody>().useGravity = !setRagdoll;
		GetComponent<SphereCollider>().isTrigger =  !setRagdoll;
		GetComponent<Rigidbody>().isKinematic = !setRagdoll;
		GetComponent<AudioSource>().enabled = !setRagdoll;
		GetComponent<Char_TP>().enabled = !setRagdoll;
		GetComponent<CharacterController>().enabled = !setRagdoll;
		
		if (!setRagdoll) {
			StartCoroutine(SetGoatOnFeet());
		}
	}
	
	
	private IEnumerator SetGoatOnFeet() {
		// Waits one frame after physics is switched off, then keeps the current yaw and restores
		// the saved pitch and roll.
		yield return null;
		playerTransform.eulerAngles = new Vector3(initialRotation.eulerAngles.x,playerTransform.eulerAngles.y, initialRotation.eulerAngles.z);
		
	}
}
