/*
 * Moves a third-person character with a CharacterController each frame while
 * MainConroller.Instance.pause is off. Update runs a fixed order: it picks the footstep clip from
 * the ground layer, builds up gravity, runs a jump that lasts a set number of frames, applies
 * keyboard or JoystickTest input, then pulls the character down. It shares static state with
 * Control: it consumes Control.Jump and writes Control.control.jumpNow back. CanHit spends Control
 * energy and starts a one-second attack lock that stops movement and gravity.
 */
using UnityEngine;
using System.Collections;

public class Char_TP : MonoBehaviour
{
    public AudioClip walk;
    public AudioClip betonWalk;

    public float gravityForce;
    public float speedMove;
    public float speedRotation;
    public float jumpTime;
    public float jumpSpeed;
    public int energyToHit = 10;
    public int energyToJump = 10;

    /// <summary>
    /// jumpT counts Update calls since the jump began, not seconds; jump is 0 when idle and 1 while
    /// a jump runs.
    /// </summary>
    float jumpT;
    int jump;
    int anim;
    /// <summary>
    /// Downward speed, rebuilt every frame from whether the height changed since the last frame.
    /// </summary>
    float g;

    CharacterController controller;

    /// <summary>
    /// The previous frame's y position, used to tell resting from falling.
    /// </summary>
    float TpY;

    public Vector3 reP;
    public Vector3 reR;
    public float stepsVolume;

    private Animation charAnimation;
    public AudioSource audioSource;
    public Animator plAnimator;
    bool playerAttacks = false;

    	void  Awake (){
		audioSource = GetComponent<AudioSource>();
    charAnimation = GetComponent<Animation>();
    controller = GetComponent<CharacterController>();

    anim = 0;
    jump = 0;
    reP = transform.position;
    reR = transform.eulerAngles;
}
	void  Start (){
    reP = transform.position;
    reR = transform.eulerAngles;
}

void  Update (){
    if (!MainConroller.Instance.pause) {
        RaycastHit hit;
        // The clip is swapped and restarted only when the surface type differs from the current
        // clip, so a clip keeps playing while the character stays on one kind of ground.
        if (Physics.Raycast(transform.position, -Vector3.up, out hit)) {
						if (hit.collider.gameObject.layer == 0&&audioSource.clip!=betonWalk) {
							audioSource.clip=betonWalk;
							audioSource.Play();
						} else if(hit.collider.gameObject.layer != 0 && audioSource.clip != walk){
							audioSource.clip=walk;
							audioSource.Play();
						}
        }
        // The test uses exact float equality. Resting resets g to gravityForce; each frame the
        // height changes adds gravityForce again. For example, with gravityForce 0.5, three
        // falling frames give 1.0, 1.5, 2.0.
        if (transform.position.y == TpY) {
            g = gravityForce;
        } else {
            g += gravityForce;
        }
        TpY = transform.position.y;
								anim=0;
        // The request flag is cleared even when the jump is refused, so a press made in the air is
        // dropped, not queued.
        if (Control.Jump || Input.GetKey(KeyCode.Space)) {
            if (GroundCheck() && jump == 0) {
				AudioM.PlaySound(Control.control.soundOnJump);				
                jump = 1;
                jumpT = 0;
            }
            Control.Jump = false;
        }
        if (jump != 0) {
            // With jumpTime 20, frames with jumpT 0 to 10 push up by jumpSpeed (not scaled by
            // deltaTime), frames 11 to 20 leave only gravity, and the frame where jumpT is 21 ends
            // the jump.
            if (jumpT <= jumpTime * 0.5f) {
                controller.Move(transform.up * jumpSpeed);
                plAnimator.SetTrigger("Attack");
            } else if (jumpT > jumpTime) {
                jump = 0;
            }
            anim = 3;
            jumpT++;
        }
        // Control.PlayerJump reads this and refuses jump requests while it is true.
        Control.control.jumpNow = jump != 0 || !GroundCheck();
        // Returning here also skips the gravity move below, so the character neither walks nor
        // falls during the attack lock.
        if (playerAttacks) {
            plAnimator.SetTrigger("Attack");
            return;
        } else {
            // W gives a multiplier of 1, otherwise the joystick's y is used. The pitch is always
            // taken from the joystick, so with W alone it uses y = 0.
            if (JoystickTest.JoyXY().y>0f||Input.GetKey(KeyCode.W)) {
                controller.Move(transform.forward*speedMove*Time.deltaTime*(Input.GetKey(KeyCode.W) ? 1 : JoystickTest.JoyXY().y));
                GetComponent<AudioSource>().volume=1*stepsVolume;
                if (JoystickTest.JoyXY().y>0.5f) {
                    if (audioSource.clip==walk) {
                        audioSource.pitch=1.5f+JoystickTest.JoyXY().y;
                    } else {
                        audioSource.pitch=0.1f+JoystickTest.JoyXY().y+Random.value*0.1f;
                    }
                    plAnimator.SetFloat("Run",0.2f);
                } else {
                    if (audioSource.clip==walk) {
                        audioSource.pitch=1f+JoystickTest.JoyXY().y;
                    } else {
                        audioSource.pitch=0.5f+JoystickTest.JoyXY().y;
                    }
                    plAnimator.SetFloat("Run",0.2f);
                }
            }

            if (JoystickTest.JoyXY().y<0f||Input.GetKey(KeyCode.S)) {
                controller.Move(transform.forward*speedMove*Time.deltaTime*(Input.GetKey(KeyCode.S) ? -1 : JoystickTest.JoyXY().y));
                audioSource.volume=1*stepsVolume;
                plAnimator.SetFloat("Run",0.2f);
                anim = 1;
            }

            // A and D turn at speedRotation degrees per second and also strafe at 30% of
            // speedMove.
            if (JoystickTest.JoyXY().x<0f||Input.GetKey(KeyCode.A)) {
                transform.eulerAngles = new Vector3(0,transform.eulerAngles.y+speedRotation*(Input.GetKey(KeyCode.A) ? -1 : JoystickTest.JoyXY().x)*Time.deltaTime,0);
                controller.Move(transform.right*speedMove*0.3f*Time.deltaTime*(Input.GetKey(KeyCode.A) ? -1 : JoystickTest.JoyXY().x));
                anim = 2;
            }

            if (JoystickTest.JoyXY().x>0f||Input.GetKey(KeyCode.D)) {
                transform.eulerAngles = new Vector3(0,transform.eulerAngles.y+speedRotation*(Input.GetKey(KeyCode.D) ? 1 : JoystickTest.JoyXY().x)*Time.deltaTime,0);
                controller.Move(transform.right*speedMove*0.3f*Time.deltaTime*(Input.GetKey(KeyCode.D) ? 1 : JoystickTest.JoyXY().x));
                anim = 2;
            }
        }
								controller.Move(Vector3.down * g * Time.deltaTime);
        // Only the joystick axes are checked here.
        if (JoystickTest.JoyXY().x==0&&JoystickTest.JoyXY().y==0) {
            GetComponent<AudioSource>().volume=0;

            plAnimator.SetFloat("Run",0);

        }
    }
}

public void SetAnimation(string animationName) {
    if (animationName=="Attack") {
    }
}

/// <summary>
/// Holds the attack lock for one second of scaled time.
/// </summary>
IEnumerator AttackTimerT() {
    playerAttacks = true;
    yield return new WaitForSeconds(1);
    playerAttacks = false;
}

void AttackTimer() {
    playerAttacks = false;
}

/// <summary>
/// The hit is allowed only with at least energyToHit energy and no lock active; it then spends the
/// energy, starts the lock and returns true.
/// </summary>
internal bool CanHit() {
    if (Control.Energy >= energyToHit && !playerAttacks) {
								Control.AddEnergy(-energyToHit);
        StartCoroutine(AttackTimerT());
        return true;
    }
    return false;
}

/// <summary>
/// The character counts as grounded when a ray cast down from its origin hits any collider less
/// than 2 units away.
/// </summary>
private bool GroundCheck() {
    Ray ray = new Ray(transform.position, Vector3.down);
    RaycastHit hit;
    if (Physics.Raycast(ray, out hit) && hit.distance < 2f) {
        return true;
    }
    return false;
}
}
