/*
 * Moves a pedestrian back and forth along waypoints taken from the children of path, and handles
 * being pushed. Start builds points and picks the starting waypoint. UpdateC is not a Unity
 * message, so other code must call it; it walks toward vTarget, turns around at either end, and
 * then calls Tick. Push lowers health and sets the push flag. On the next Tick the character
 * either runs on at higher speed or, at zero health, plays a timed fall, counts a Man on the task
 * controller, hides itself and schedules RegenerateChar.
 */
using System;
using UnityEngine;

public class PeopleAISimple : MonoBehaviour
{
	public enum StateAI
	{
		Forw,
		Back,
		Stay,
		Push
	}

	public Transform path;

	public Vector3[] points;

	public string SoundOnHit;

	public string soundOnHit2;

	public StateAI stateAI;

	/// <summary>
	/// Index into points of the current target waypoint; it rises in Forw and falls in Back.
	/// </summary>
	public int indexStart;

	/// <summary>
	/// Set to points.Length, one past the last waypoint, so reaching it means the walk must turn
	/// around.
	/// </summary>
	private int indexEnd;

	public bool on = true;

	public float regenerationTime = 240f;

	private Transform myTr;

	private AudioSource audioSource;

	private Animator animator;

	public float speed = 1f;

	public float smoothRot = 1f;

	public float randPath = 1.3f;

	public int health = 3;

	private Vector3 vPosCur;

	private Vector3 vTarget;

	private int timeDelayRandom;

	private int timerDelayStay;

	private bool startTickDelay;

	/// <summary>
	/// Counts Tick calls after health reaches zero and drives the fall sequence; RegenerateChar
	/// resets it.
	/// </summary>
	private int timerPush;

	private bool push;

	private bool randState = true;

	private void Start()
	{
		audioSource = GetComponent<AudioSource>();
		animator = GetComponent<Animator>();
		myTr = transform;
		vPosCur = myTr.position;
		// GetComponentsInChildren includes path's own transform at index 0, so points copies from
		// index 1 on. For example, a path with 4 children gives 5 transforms and 4 points.
		Transform[] pathTransforms = path.GetComponentsInChildren<Transform>();
		points = new Vector3[pathTransforms.Length - 1];
		indexEnd = pathTransforms.Length - 1;
		for (int i = 0; i < points.Length; i++)
		{
			points[i] = pathTransforms[i + 1].transform.position;
			// indexStart ends as the last waypoint within 5 units of the spawn position; if none
			// qualifies, the inspector value stays.
			if (Vector2Opti.Distance(points[i], vPosCur) < 5f)
			{
				indexStart = i;
			}
		}
		vTarget = points[indexStart];
		animator.SetInteger("switch", 1);
		animator.speed = 0.7f;
		stateAI = StateAI.Forw;
	}

	/// <summary>
	/// On first activation this runs before Start, so animator may not be fetched yet; on
	/// reactivation it restores the walk animation for moving states.
	/// </summary>
	private void OnEnable()
	{
		if (!animator)
		{
			animator = GetComponent<Animator>();
		}
		if (stateAI == StateAI.Forw || stateAI == StateAI.Back)
		{
			animator.SetInteger("switch", 1);
		}
	}

	public void UpdateC()
	{
		if (stateAI == StateAI.Forw || stateAI == StateAI.Back)
		{
			vPosCur = myTr.position;
			myTr.position = Vector3.MoveTowards(myTr.position, vTarget, Time.deltaTime * speed);
			Vector3 relativePos = vTarget - vPosCur;
			Quaternion rotation = Quaternion.LookRotation(relativePos);
			myTr.rotation = Quaternion.RotateTowards(myTr.rotation, rotation, Time.deltaTime * smoothRot);
		}
		if (stateAI == StateAI.Forw && myTr.position == vTarget)
		{
			indexStart++;
			if (indexStart == indexEnd)
			{
				stateAI = StateAI.Back;
			}
			// When indexStart reaches indexEnd the lookup throws and the catch leaves vTarget
			// unchanged. Because the position still equals vTarget, the Back branch below runs in
			// the same call and steps back to the last waypoint.
			if (indexStart > -1)
			{
				try
				{
					vTarget = points[indexStart] + transform.right * UnityEngine.Random.Range(-randPath, randPath);
				}
				catch (IndexOutOfRangeException)
				{
				}
			}
		}
		if (stateAI == StateAI.Back && myTr.position == vTarget)
		{
			indexStart--;
			// At index 0 the decrement gives -1 and flips to Forw without setting a new target; on
			// the next call the Forw branch increments to 0 and targets the first waypoint.
			if (indexStart < 0)
			{
				stateAI = StateAI.Forw;
			}
			if (indexStart > -1)
			{
				vTarget = points[indexStart] + transform.right * UnityEngine.Random.Range(-randPath, randPath);
			}
		}
		Tick();
	}

	private void Tick()
	{
		if (!push)
		{
			if (stateAI == StateAI.Forw || stateAI == StateAI.Back)
			{
				if (Vector3.Distance(gameObject.transform.position, MainConroller.Instance.player.transform.position) < 10f)
				{
					audioSource.volume = 0.15f;
					audioSource.pitch = 0.5f;
				}
				else
				{
					audioSource.volume = 0f;
				}
			}
			else
			{
				audioSource.volume = 0f;
			}
		}
		if (!push)
		{
			return;
		}
		// push stays true while health is zero or below, so every Tick continues this sequence.
		// Calls 1–14 tilt and slide the body; call 16 hands it to physics and counts a Man. From
		// call 101 on the object is hidden, and exactly one RegenerateChar is scheduled, at call
		// 101.
		if (health <= 0)
		{
			audioSource.volume = 0f;
			timerPush++;
			if (timerPush < 15)
			{
				animator.SetInteger("switch", 0);
				myTr.eulerAngles += Vector3.left * 180f * Time.deltaTime;
				myTr.position += myTr.forward * Time.deltaTime;
			}
			if (timerPush == 16)
			{
				animator.enabled = false;
				gameObject.GetComponent<Rigidbody>().useGravity = true;
				gameObject.GetComponent<Rigidbody>().isKinematic = false;
				MainConroller.Instance.taskController.IncrementItem(ItemType.Man);
			}
			if (timerPush > 100)
			{
				gameObject.SetActive(false);
				if (timerPush == 101)
				{
					Invoke("RegenerateChar", regenerationTime);
				}
			}
		}
		else
		{
			// A survivable push is used up at once: the character resumes Forw at run speed 3.3
			// with a faster animation and a higher pitch.
			stateAI = StateAI.Forw;
			animator.SetInteger("switch", 2);
			animator.speed = 1f;
			speed = 3.3f;
			push = false;
			if (Vector3.Distance(gameObject.transform.position, MainConroller.Instance.player.transform.position) < 10f)
			{
				audioSource.volume = 0.15f;
				audioSource.pitch = 1.3f;
			}
			else
			{
				audioSource.volume = 0f;
			}
		}
	}

	private void RegenerateChar()
	{
		// Respawns only when the player is more than 50 units away; otherwise it tries again after
		// another regenerationTime seconds.
		if (Vector3.Distance(gameObject.transform.position, MainConroller.Instance.player.transform.position) > 50f)
		{
			gameObject.SetActive(true);
			timerPush = 0;
			push = false;
			animator.enabled = true;
			animator.SetInteger("switch", 1);
			animator.speed = 0.7f;
			stateAI = StateAI.Forw;
			health = 3;
			speed = 1f;
			gameObject.GetComponent<Rigidbody>().isKinematic = true;
		}
		else
		{
			Invoke("RegenerateChar", regenerationTime);
		}
	}

	public void Push(int pushPower)
	{
		// A second Push before Tick has handled the first plays SoundOnHit.
		if (push)
		{
			AudioM.PlaySound(SoundOnHit);
		}
		push = true;
		stateAI = StateAI.Push;
		health -= pushPower;
		// For example, health 3 with Push(1) gives 2 and plays soundOnHit2; Push(3) gives 0, and
		// the fall starts on the next Tick.
		if (health == 2)
		{
			AudioM.PlaySound(soundOnHit2);
		}
	}
}
