/*
 * Drives a two-legged 2D player whose legs are hinge joints. Awake caches both leg hinges and
 * copies of their motors, and Start then lowers the centre of mass, turns off collisions and sets
 * each leg's motor speeds and angle limits by side. Jump and Kick are public and are called from
 * outside. Ground trigger contacts re-arm jumping after each jump.
 */
using UnityEngine;

public class MyPlayer : MonoBehaviour {
	public bool frontLegEnabled;
	bool canJump;
	float nextJumpTime;
	public bool isLeft;

	float motorForward;
	float motorBackward;
	public float jumpPower;

	HingeJoint2D hingeJointBack;
	HingeJoint2D hingeJointFront;

	/// <summary>
	/// JointMotor2D is a struct, so these are copies, and a change only takes effect once it is
	/// written back to the hinge's motor, as Kick does.
	/// </summary>
	JointMotor2D jointMotorBack;
	JointMotor2D jointMotorFront;

	void Awake() {
		hingeJointBack = transform.FindChild ("LegBack").GetComponent<HingeJoint2D> ();
		jointMotorBack = hingeJointBack.motor;

		hingeJointFront = transform.FindChild ("LegFront").GetComponent<HingeJoint2D> ();
		jointMotorFront = hingeJointFront.motor;
		
	}

	// Use this for initialization
	void Start () {
		// This puts the centre of mass 0.4 units below the body's local origin.
		GetComponent<Rigidbody2D>().centerOfMass = new Vector2 (0.0f, -0.4f);
		IngoreCollisions ();
		// SetLegLimits reads the hinges cached in Awake, which Unity runs before Start.
		SetLegLimits ();
	}

	// Update is called once per frame
	void Update () {	
	}

	public void Jump() {
		if (canJump) {
			// This cooldown stops OnTriggerStay2D from re-arming the jump for half a second while
			// the body is still touching the ground.
			nextJumpTime = Time.time+0.5f;
			canJump = false;
			GetComponent<Rigidbody2D>().AddRelativeForce(new Vector2(0.0f, jumpPower));
		}
	}

	/// <summary>
	/// Each call first sets the backward speed and then replaces it with the forward speed when
	/// isKicked is true. For a right-side player (isLeft false), a kick gives the back leg 1000 and
	/// the front leg -1000, and a release gives -500 and 500. The front leg always turns opposite
	/// to the back leg.
	/// </summary>
	public void Kick(bool isKicked) {
		jointMotorBack.motorSpeed = motorBackward;
		if (frontLegEnabled) {
			jointMotorFront.motorSpeed = -motorBackward;
		}
		if(isKicked) {
			jointMotorBack.motorSpeed = motorForward;
			if(frontLegEnabled){
				jointMotorFront.motorSpeed = -motorForward;
			}
		}
			
		// Motors are written back to the hinges here because the cached motors are copies.
		hingeJointBack.motor = jointMotorBack;
		if (frontLegEnabled) {
			hingeJointFront.motor = jointMotorFront;
		}
			
	}
		
	/************************
	 *  INIT COLLISIONS
	 * **********************/
	
	void IngoreCollisions() {
		// At least four objects must carry the "BarBottom" tag; with fewer, indexing frames
		// throws.
		GameObject[] frames = GameObject.FindGameObjectsWithTag ("BarBottom");
		BoxCollider2D[] boxFrames = new BoxCollider2D[4];
		for (int i = 0; i < 4; i++) {
			boxFrames[i] = frames[i].GetComponent<BoxCollider2D>();
		}

		BoxCollider2D boxT = transform.FindChild ("Torso").GetComponent<BoxCollider2D>();

		BoxCollider2D boxAF = transform.FindChild ("ArmFront").GetComponent<BoxCollider2D>();
		BoxCollider2D boxAB = transform.FindChild ("ArmBack").GetComponent<BoxCollider2D>();

		CircleCollider2D circleH = transform.FindChild("Head").GetComponent<CircleCollider2D>();

		BoxCollider2D boxLF = transform.FindChild ("LegFront").GetComponent<BoxCollider2D>();
		BoxCollider2D boxLB = transform.FindChild ("LegBack").GetComponent<BoxCollider2D>();
		CircleCollider2D circleLB = transform.FindChild ("LegBack").GetComponent<CircleCollider2D>();
		
		for (int i=0; i<4; i++) {
			Physics2D.IgnoreCollision(boxFrames[i],boxT);
			
			Physics2D.IgnoreCollision(boxFrames[i],boxAF);
			Physics2D.IgnoreCollision(boxFrames[i],boxAB);
			
			Physics2D.IgnoreCollision(boxFrames[i],circleH);
			
			Physics2D.IgnoreCollision(boxFrames[i],boxLF);
			Physics2D.IgnoreCollision(boxFrames[i],boxLB);
			Physics2D.IgnoreCollision(boxFrames[i],circleLB);
		}
		
		// These pairs stop the player's own limbs, torso and head from pushing against each other.
		Physics2D.IgnoreCollision(boxT,boxAF);
		Physics2D.IgnoreCollision(boxT,boxAB);
		
		Physics2D.IgnoreCollision(boxT,circleH);
		
		Physics2D.IgnoreCollision(boxT,boxLF);
		Physics2D.IgnoreCollision(boxT,boxLB);
		
		Physics2D.IgnoreCollision(boxAF,boxAB);
		Physics2D.IgnoreCollision(boxAF,circleH);
		
		Physics2D.IgnoreCollision(boxAF,boxLF);
		Physics2D.IgnoreCollision(boxAF,boxLB);
		
		Physics2D.IgnoreCollision(boxAB,circleH);
		
		Physics2D.IgnoreCollision(boxAB,boxLF);
		Physics2D.IgnoreCollision(boxAB,boxLB);
		
		Physics2D.IgnoreCollision(circleH,boxLF);
		Physics2D.IgnoreCollision(circleH,boxLB);
		Physics2D.IgnoreCollision(boxLF,boxLB);
	}
	
	void OnTriggerEnter2D(Collider2D col) {
		// Entering ground contact re-arms the jump at once without checking nextJumpTime, while
		// staying in contact waits for the cooldown.
		if (col.tag == "Ground") {
			canJump = true;
		}
	}
	
	void OnTriggerStay2D(Collider2D col) {
		if(col.tag == "Ground" && Time.time>nextJumpTime) {
			canJump = true;
		}
	}

	/// <summary>
	/// Side decides both motor direction and limits: the left side mirrors the right by swapping
	/// signs, for example -1000 against 1000 forward, with back-leg limits of -90..0 against 0..90.
	/// </summary>
	public void SetLegLimits() {
		if (isLeft) {
			motorForward = -1000;
			motorBackward = 500;
		} else {
			motorForward = 1000;
			motorBackward = -500;
		}

		JointAngleLimits2D limitsBack = hingeJointBack.limits;
		if (isLeft) {
			limitsBack.min = -90.0f;
			limitsBack.max = 0.0f;
		} else {
			limitsBack.min = 0.0f;
			limitsBack.max = 90.0f;
		}
		hingeJointBack.limits = limitsBack;
		
		JointAngleLimits2D limitsFront = hingeJointFront.limits;
		if (frontLegEnabled) {
			if (isLeft) {
				limitsFront.min = 0.0f;
				limitsFront.max = 80.0f;
			} else {
				limitsFront.min = -80.0f;
				limitsFront.max = 0.0f;
			}
		} else {
			// When the front leg is off, its limit range is 0..0.
			limitsFront.min = 0.0f;
			limitsFront.max = 0.0f;
		}
		hingeJointFront.limits = limitsFront;
	}
}
