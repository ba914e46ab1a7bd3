/*
 * Walks a person along a looped path of waypoints with a NavMeshAgent and handles hits. Start
 * builds points from the children of path. UpdateC, called by Optimiser while the person is on,
 * moves forward or backward through points and runs Tick. Tick picks a random state every 300
 * frames and sets walking sound by player distance. After Push, it either plays a fall and
 * schedules RegenerateChar when health is gone, or sends the person running.
 */
using UnityEngine;


/// <summary>
/// Main people AI script
/// </summary>
public class PeopleAI : MonoBehaviour
{
    public Transform path;
    public Vector3[] points;
    public float regenerationTime = 240f;
    public float speed = 1f;
    public float smoothRot = 1f;
    public float randPath = 1.3f;
    public int indexStart;
    public int health = 3;
    public string soundOnHit;
    public string soundOnHit2;
    public bool on = true;
    public bool isKik;
    public ItemType manItemType;
    public NavMeshAgent agent;
    private int indexEnd;
    private Transform myTransform;
    private Animator animator;
    private AudioSource audioSource;
    private bool randState = true;
    public StateAI stateAI = StateAI.Forw;
    private Vector3 myPosition;
    private Vector3 vTarget;
    private int timeDelayRandom;
    private int timerDelayStay;
    private bool startTickDelay;
    private int timerPush;
    private bool push;
    private float yPosTemp;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        animator = GetComponent<Animator>();
        myTransform = transform;
        myPosition = myTransform.position;
        // GetComponentsInChildren includes path itself at index 0, so points skip it. With 4
        // children, points has 4 entries and indexEnd is 4.
        Transform[] pathTransforms = path.GetComponentsInChildren<Transform>();
        points = new Vector3[pathTransforms.Length - 1];
        indexEnd = pathTransforms.Length - 1;
        for (int i = 0; i < points.Length; i++) {
            points[i] = pathTransforms[i + 1].transform.position;
            // Later matches overwrite earlier ones, so the last waypoint within 5 flat units wins.
            // If none is that close, the serialized indexStart is kept.
            if (Vector2Opti.Distance(points[i], myPosition) < 5f) {
                indexStart = i;
            }
        }
        vTarget = points[indexStart];
        if (agent == null) {
            agent = GetComponent<NavMeshAgent>();
        }
        animator.SetInteger("switch", 1);
        agent.SetDestination(points[indexStart]);
        stateAI = StateAI.Forw;
        agent.enabled = true;
    }

    void OnEnable()
    {
        // OnEnable can run before Start, so animator is fetched here. The myTransform check skips
        // resuming the walk until Start has run.
        if (!animator) {
            animator = GetComponent<Animator>();
        }
        if (myTransform && (stateAI == StateAI.Forw || stateAI == StateAI.Back)) {
            animator.SetInteger("switch", 1);
            agent.SetDestination(points[indexStart]);
        }
    }

    public void UpdateC()
    {
        if (agent == null) {
            return;
        }

        // On reaching within 3 units, moves to the next waypoint and wraps to 0 after the last.
        // With 4 points, index 3 goes to 0.
        if (stateAI == StateAI.Forw && Vector3.Distance(vTarget, myTransform.position) < 3f) {
            indexStart++;
            if (indexStart == indexEnd) {
                indexStart = 0;
            }
            agent.SetDestination(points[indexStart]);
            agent.Resume();
            vTarget = points[indexStart];
        }

        // Walking backward wraps from 0 to indexEnd - 1, the last point.
        if (stateAI == StateAI.Back && Vector3.Distance(vTarget, myTransform.position) < 3f) {
            indexStart--;
            if (indexStart < 0) {
                indexStart = indexEnd - 1;
            }
            agent.SetDestination(points[indexStart]);
            agent.Resume();
            vTarget = points[indexStart];
        }
        Tick();
    }

    /// <summary>
    /// Counts frames, not seconds, so timings depend on frame rate: 300 frames at 60 fps is 5 s.
    /// </summary>
    void Tick()
    {
        if (!push) {
            timeDelayRandom++;
            if (timeDelayRandom >= 300) {
                timeDelayRandom = 0;
                RandomState();
            }
            // A random pick of 2 starts a 31-frame countdown before the person stops in place.
            if (startTickDelay) {
                timerDelayStay++;
                if (timerDelayStay > 30) {
                    startTickDelay = false;
                    timerDelayStay = 0;
                    DelayStay();
                }
            }
            // The walking sound is heard only within 10 units of the player, at volume 0.15 and
            // pitch 0.5.
            if (stateAI == StateAI.Forw || stateAI == StateAI.Back) {
                if (Vector3.Distance(gameObject.transform.position, MainConroller.Instance.player.transform.position) < 10f) {
                    audioSource.volume = 0.15f;
                    audioSource.pitch = 0.5f;

                } else {
                    audioSource.volume = 0f;
                }
            } else {
                audioSource.volume = 0f;
            }
        }
        if (push) {
            // Fall sequence: on frames 1 to 19 after the killing hit the body tilts 5 degrees per
            // frame, 95 in total. At frame 30 physics takes over and the kill counts toward tasks.
            // At frame 101 RegenerateChar is scheduled.
            if (health <= 0) {
                audioSource.volume = 0f;
                timerPush++;
                if (timerPush < 20) {
                    animator.SetInteger("switch", 0);
                    agent.enabled = false;
                    myTransform.eulerAngles += Vector3.left * 5f;
                }

                if (timerPush == 30) {
                    animator.enabled = false;
                    gameObject.GetComponent<Rigidbody>().useGravity = true;
                    gameObject.GetComponent<Rigidbody>().isKinematic = false;
                    MainConroller.Instance.taskController.IncrementItem(manItemType);
                }
                if (timerPush == 101) {
                    Invoke("RegenerateChar", regenerationTime);
                }
            } else {
                // A hit that leaves health above zero makes the person run forward at 3.3. It
                // counts a Mankik task, plus the person's own type once if isKik is set.
                stateAI = StateAI.Forw;
                animator.SetInteger("switch", 2);
                agent.SetDestination(points[indexStart]);
                agent.Resume();
                animator.speed = 1f;
                agent.speed = 3.3f;
                speed = 3.3f;

                if (isKik) {
                    MainConroller.Instance.taskController.IncrementItem(manItemType);
                    isKik = false;
                }
                MainConroller.Instance.taskController.IncrementItem(ItemType.Mankik);
                push = false;
                if (Vector3.Distance(gameObject.transform.position, MainConroller.Instance.player.transform.position) < 10f) {
                    audioSource.volume = 0.15f;
                    audioSource.pitch = 1.3f;
                } else {
                    audioSource.volume = 0f;
                }
            }

        }
    }

    void RegenerateChar()
    {
        // Revives only when the player is more than 50 units away; otherwise it retries after
        // another regenerationTime seconds, 240 by default.
        if (Vector3.Distance(gameObject.transform.position, MainConroller.Instance.player.transform.position) > 50f) {
            timerPush = 0;
            push = false;
            animator.enabled = true;
            agent.enabled = true;
            animator.SetInteger("switch", 1);
            agent.SetDestination(points[indexStart]);
            agent.Resume();
            animator.speed = 0.7f;
            agent.speed = 2f;
            stateAI = StateAI.Forw;
            health = 3;
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            gameObject.SetActive(true);
        } else {
            Invoke("RegenerateChar", regenerationTime);
        }
    }

    void RandomState()
    {
        // The integer Random.Range excludes its upper bound, so rand is 0, 1 or 2.
        int rand = Random.Range(0, 3);

        // Every pick first resets to walking at speed 2. A pick of 2 leaves stateAI unchanged
        // until DelayStay runs.
        animator.SetInteger("switch", 1);
        agent.SetDestination(points[indexStart]);
        agent.Resume();
        agent.speed = 2f;
        animator.speed = 0.7f;

        if (rand == 0) {
            stateAI = StateAI.Forw;
        }
        if (rand == 1) {
            stateAI = StateAI.Back;
        }
        if (rand == 2) {
            startTickDelay = true;
        }
    }

    void DelayStay()
    {
        stateAI = StateAI.Stay;
        animator.SetInteger("switch", 0);
        agent.Stop();
        animator.speed = 1f;
    }

    public void Push(int pushPower)
    {
        if (push) {
            AudioM.PlayA(soundOnHit);
        }
        yPosTemp = myTransform.position.y;
        push = true;
        stateAI = StateAI.Push;
        health -= pushPower;
        // soundOnHit2 plays when health drops to 2, which is the first power-1 hit from a full 3.
        if (health == 2) {
            AudioM.PlaySound(soundOnHit2);
        }
        animator.SetInteger("switch", 0);
        agent.Stop();
    }

    public enum StateAI
    {
        Forw,
        Back,
        Stay,
        Push
    }
}
