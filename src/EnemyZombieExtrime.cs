/*
 * Drives a physics-based zombie enemy: it stays idle until the player enters its trigger or it is
 * shot, then faces its target, walks, switches to a run after a delay, jumps over obstacles and
 * gaps, and attacks whatever its forward sensor sphere reaches. FixedUpdate holds the state
 * machine, working through shared flags (Detected, running, m_beside, grounded, jumpingFlag,
 * m_fallingDown, m_backToPlane) and Animator parameters. OnAnimatorIK reads the same flags, plus
 * the hit data written by hitHead, hitBody and hitLegs, to point the hands at the target and jerk
 * the head or body after a hit. The public damage methods resolve a hit against the player or,
 * when m_enemyAggr is set, against other enemies in range.
 */
using UnityEngine;

public class EnemyZombieExtrime : MonoBehaviour {

	/// <summary>
	/// Seconds between the first grounded chase step and the switch from walking to running; see
	/// startRun.
	/// </summary>
	public float detectionTime;
	private float startRun;
	protected bool firstDetection;
	public float runSpeed;
	public float walkSpeed;
	public bool facingNone;
	/// <summary>
	/// Holds walkSpeed or runSpeed; becomes the horizontal velocity while running and during the
	/// mid-jump push.
	/// </summary>
	protected float moveSpeed;
	protected bool running;
	public bool facingRight = true;

	protected Rigidbody myRB;
	protected Animator myAnim;
	protected Transform detectedPlayer;
	public Transform detectedTarget;
	public Transform m_playerSensore;
	/// <summary>
	/// Radius of the sphere at m_playerSensore used for the player and enemy reach checks.
	/// </summary>
	protected float m_playerCheckRadius = .2f;
	public LayerMask m_layerPlayer;
	public LayerMask m_enemyLayer;
	public LayerMask m_axeLayer;
	protected bool Detected;
	protected Collider[] playerCollisions;

	protected Collider[] enemyCollisions;
	private Collider[] groundCollisions;
	private Collider[] groundBeforeCollisions;

	/// <summary>
	/// Set to true to request a fall; FixedUpdate consumes it on the next grounded step and sets
	/// m_fallingDown instead.
	/// </summary>
	public bool m_fallDown;
	/// <summary>
	/// Stays true until the Animator is back in "idle0". While true it blocks detection, IK and the
	/// collider trigger toggling.
	/// </summary>
	private bool m_fallingDown;
	
	private bool grounded;
	public bool m_enemyAggr;

	/// <summary>
	/// While true, z is not frozen, IK is skipped and the chase logic does not run. It clears once
	/// z is within 0.4 of m_PlaneZPosition.
	/// </summary>
	public bool m_backToPlane;

	/// <summary>
	/// Length in seconds of the hit-reaction look. countTime is reset to 0 by each hit and counts
	/// up in OnAnimatorIK until it passes this value.
	/// </summary>
	public float hitTime = 1.4f;

	private float m_rightHandWeight = .8f;
	private float m_leftHandWeight = .8f;
	private float m_rightHandWeightCount;
	private float m_leftHandWeightCount;

	private float m_headWeight = 1f;
	private float m_bodyWeight = 1f;
	
	private float m_headWeightCount;
	private float m_bodyWeightCount;
	
	/// <summary>
	/// Look-at offsets from the zombie's own position; they are re-rolled once per hit in
	/// OnAnimatorIK.
	/// </summary>
	private float zOffset = 100f;
	private float yOffset = 100f;
	
	/// <summary>
	/// False while the look-at weights ramp up after a hit, true while they decay.
	/// </summary>
	private bool sign;
	private bool newHit;
	
	protected bool m_offIK;
	protected bool m_headLookOff;

	/// <summary>
	/// 1 for head, 2 for body and 3 for legs, as set by the hit methods. Only 1 and 2 change the
	/// look-at weights.
	/// </summary>
	private int m_hitPart;
	/// <summary>
	/// Blood spawn points; the one nearest in height to the impact is used, so the array must not
	/// be empty.
	/// </summary>
	public Transform[] hitPosition;
	public GameObject headBloodParticle;
	public GameObject bodyBloodParticle;
	public GameObject legsBloodParticle;
	public float m_PlaneZPosition  = -0.86f;
	protected bool m_beside;

	/// <summary>
	/// Starts when the zombie leaves attack reach. m_delayAfterAtackCount then counts up to
	/// m_delayAfterAtack and is reset to 0. Its starting value of 5 exceeds the 1-second delay, so
	/// the first check resets it.
	/// </summary>
	private bool m_afterAtack;
	private float m_delayAfterAtack = 1f;
	private float m_delayAfterAtackCount = 5f;

	private bool m_firstDetection;

	public Transform groundCheck;
	public Transform groundCheckBefore;
	public LayerMask groundLayer;
	public float groundCheckRadius;

	public float jumpHeight = 100f;
	public bool jumpingFlag;
	private bool m_letFlag;

	private bulletManager m_bulletManager;
	public AudioSource m_audioSource;
	
	public saveDataObj m_saveDataObj;

	public float countTime;
	// Sound Func
	public void soundGruntZombie(){
		if (m_bulletManager!=null && m_audioSource!=null) {
			m_bulletManager.soundGruntZombie(m_audioSource);
		}
	}
	public void soundScreamZombie(){
		if (m_bulletManager!=null && m_audioSource!=null) {
			m_bulletManager.soundScreamZombie(m_audioSource);
		}
	}
	/// <summary>
	/// Re-resolves any missing references every frame, so objects created after Awake are still
	/// picked up.
	/// </summary>
	private void Update(){
		if (m_saveDataObj==null) {
			m_saveDataObj = FindObjectOfType<saveDataObj>();
		}
		if (m_bulletManager==null) {
			m_bulletManager = FindObjectOfType<bulletManager>();
		}
		if (m_audioSource==null) {
			m_audioSource = GetComponent<AudioSource>();
		}
	}
	private void Awake(){
		if (m_saveDataObj==null) {
			m_saveDataObj = FindObjectOfType<saveDataObj>();
		}
		m_bulletManager = FindObjectOfType<bulletManager>();
	}
	// Use this for initialization
	private void Start () {
		if (m_saveDataObj==null) {
			m_saveDataObj = FindObjectOfType<saveDataObj>();
		}
		m_enemyAggr = false;
		// Puts the zombie on the gameplay plane unless it is meant to move back to the plane on
		// its own.
		if (!m_backToPlane) {
			transform.position = new Vector3(transform.position.x, transform.position.y, -0.86f);
		}
		
		m_fallDown = false;
		// A playerController must exist when Start runs, because the result is dereferenced
		// directly.
		detectedPlayer = FindObjectOfType<playerController>().transform;		
		myRB = GetComponent<Rigidbody>();
		myAnim = GetComponent<Animator>();
		
		running = false;
		Detected = false;
		firstDetection = false;
		
		moveSpeed = walkSpeed;
		
		// The int Random.Range excludes its maximum and returns 0–9; values 6–9 pass, so the start
		// direction flips 40% of the time.
		if (Random.Range(0,10)>5) {
			Flip();
		}
	}
	
	/// <summary>
	/// Only toggles the flag; the actual rotation is applied in FixedUpdate while chasing.
	/// </summary>
	private void Flip () 
	{
		facingRight = !facingRight;
	}
	
	/// <summary>
	/// Unity IK pass. The aim target is detectedTarget first, then the cached player, then a fresh
	/// player lookup.
	/// </summary>
	private void OnAnimatorIK(){
		if (m_backToPlane) {
			return;
		}
		Transform targetTransform = null;
		
		if (detectedTarget!=null) {
			targetTransform = detectedTarget;
		} else 
		if (detectedPlayer!=null) {
			targetTransform = detectedPlayer;
		}else 
		if (FindObjectOfType<playerController>()!=null) {
			detectedPlayer = FindObjectOfType<playerController>().transform;
			targetTransform = detectedPlayer;
		}
		if (!m_fallingDown) {
		 	if (Detected && !m_offIK && targetTransform!=null)
			{
				// Aims one unit above the target's pivot.
				Vector3 targetPoint = new Vector3(targetTransform.position.x, targetTransform.position.y+1f, targetTransform.position.z); 
				
				if (!m_beside){
					if (!m_headLookOff){
						// Hands use weight 1 after the reaction window and 0.5 during it. When
						// hitTime equals countTime, neither branch runs.
						if (hitTime<countTime) {
							myAnim.SetIKPositionWeight(AvatarIKGoal.RightHand, 1f);
							myAnim.SetIKPosition(AvatarIKGoal.RightHand,targetPoint);
							myAnim.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1f);
							myAnim.SetIKPosition(AvatarIKGoal.LeftHand,targetPoint);
						} else if (hitTime>countTime) {
							myAnim.SetIKPositionWeight(AvatarIKGoal.RightHand, .5f);
							myAnim.SetIKPosition(AvatarIKGoal.RightHand,targetPoint);
							myAnim.SetIKPositionWeight(AvatarIKGoal.LeftHand, .5f);
							myAnim.SetIKPosition(AvatarIKGoal.LeftHand,targetPoint);
						}
					}
				}
				
				// The look-at reaction runs only during the window, and countTime advances only
				// here, so the window lasts hitTime seconds of IK passes.
				if (hitTime>countTime) {
					if (!sign) {
						if (m_headWeightCount<m_headWeight) {
							// Ramps at 3 per second, so going from 0 to past 1 takes about 0.34 s;
							// it then decays at 1 per second.
							m_headWeightCount+=Time.deltaTime*3f;
						}
						if (m_bodyWeightCount<m_bodyWeight) {
							m_bodyWeightCount+=Time.deltaTime*3f;
						}
						// Both counters must exceed their caps before the decay phase starts.
						if (m_headWeightCount>m_headWeight && m_bodyWeightCount>m_bodyWeight) {
							sign = true;
						}
					} else {
						if (m_headWeightCount>0) {
							m_headWeightCount-=Time.deltaTime;
						}
						if (m_bodyWeightCount>0) {
							m_bodyWeightCount-=Time.deltaTime;
						}
					}
					
					// Arguments are overall, body and head weight. A head hit moves only the head;
					// a body hit ramps the body and keeps the head at full weight.
					if(m_hitPart==1) {
						myAnim.SetLookAtWeight(1f,0f,m_headWeightCount);
					} else
					if (m_hitPart==2){
						myAnim.SetLookAtWeight(1f,m_bodyWeightCount,m_headWeight);
					}
					
					// Runs once per hit because newHit is cleared below. Integer ranges give 20–49
					// up and 10–39 along z for the head, and 1–4 for the body, so head hits snap
					// much harder.
					if (newHit) {
						if (m_hitPart==1) {
							yOffset = Random.RandomRange(20,50);
							zOffset = Random.Range(10,40);
						}
						if (m_hitPart==2) {
							yOffset = Random.RandomRange(1,5);
							zOffset = Random.Range(1,5);
						}
						// Same 40% odds as in Start, so the head can turn either way.
						if (Random.Range(0,10)>5) {
							zOffset*=-1f;
						}
					}
					
					Vector3 lookPosition = new Vector3(this.transform.position.x,this.transform.position.y+yOffset,this.transform.position.z+zOffset);
					myAnim.SetLookAtPosition(lookPosition);
					
					countTime+=Time.deltaTime;
					newHit = false;
				}
			}
		}
	}
	
	public void axeDamage() {
	}
	/// <summary>
	/// Scans the sensor sphere on the enemy layer and skips this zombie's own EnemyHealth. Each
	/// ThrowZombie found is made hostile to this zombie. Damage of 25 is dealt only when
	/// detectedTarget is set, and the break limits it to the first valid enemy; without a target,
	/// every ThrowZombie in reach is alerted.
	/// </summary>
	public void enemyDamage() {
		enemyCollisions = Physics.OverlapSphere(m_playerSensore.position,m_playerCheckRadius,m_enemyLayer);
		if (enemyCollisions.Length>0) {
			for (int i=0;i<enemyCollisions.Length;i++) {
				GameObject gameObj = enemyCollisions[i].gameObject;
				if (gameObj!=null) {
					EnemyHealth eHealth = gameObj.GetComponentInParent<EnemyHealth>();
					if (eHealth!=null && eHealth.gameObject!=gameObject) {
						ThrowZombie tZombie = gameObj.GetComponentInParent<ThrowZombie>();
						EnemyZombie eZombie = gameObj.GetComponentInParent<EnemyZombie>();
						if (tZombie!=null) {
							Debug.Log("atack throw");
							tZombie.detectedTarget = transform;
							tZombie.m_enemyAggr = true;
						} else if (eZombie!=null) {
							Debug.Log("atack zombie");
						}
						
						if (detectedTarget!=null) {
							eHealth.CurHealth-=25;
							break;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// If not hostile to enemies, deals 10 damage when the player layer overlaps the sensor. When
	/// detectedPlayer is missing, the call only re-acquires it and deals no damage. A hostile
	/// zombie hands off to enemyDamage.
	/// </summary>
	public void playerDamage() {
		if (!m_enemyAggr) {
			playerCollisions = Physics.OverlapSphere(m_playerSensore.position,m_playerCheckRadius,m_layerPlayer);
			if (playerCollisions.Length>0) {
				if (detectedPlayer!=null) {
					playerHealth playerHealthObj = detectedPlayer.gameObject.GetComponent<playerController>().GetComponent<playerHealth>();
					if (playerHealthObj!=null) {
						playerHealthObj.addDamage(10f);
					}
				} else {
					detectedPlayer = FindObjectOfType<playerController>().transform;
				}
			}
			return;
		} else {
			enemyDamage();
		}
		
		
	}
	/// <summary>
	/// A set detectedTarget sends the hit to enemies; otherwise it goes through playerDamage, which
	/// can still reach enemyDamage.
	/// </summary>
	public void targetDamage() {
		if (detectedTarget!=null) {
			enemyDamage();
		} else {
			playerDamage();
		}
	}
	
	/// <summary>
	/// If the Animator was missing, this call only fetches it and does not fire the trigger.
	/// </summary>
	public void hitMelee() {
		if (myAnim!=null) {
			myAnim.SetTrigger("atackMelee");
			myAnim.applyRootMotion = true;
		} else {
			myAnim = GetComponent<Animator>();
		}
	}
	
	/// <summary>
	/// When the player is missing, this call only re-acquires it and keeps the current facing.
	/// </summary>
	private void facingDirection() {
		if (detectedPlayer!=null) {
			if (detectedPlayer.position.x > transform.position.x	) {
				facingRight = true;
			} else {
				facingRight = false;
			}
		} else {
			detectedPlayer = FindObjectOfType<playerController>().transform;
		}
		
	}
	/// <summary>
	/// y is the world height of the impact. Spawns head blood at the nearest hit point with a yaw
	/// of 0 or 180 based on facing, counts a headshot, restarts the IK reaction and triggers
	/// detection if needed.
	/// </summary>
	public void hitHead(float y) {
		int indexParticles = calculateDistanceHit(y);
		
		facingDirection();
		
		Quaternion rotation;
		if (!facingRight) {
			rotation = Quaternion.Euler(0f,0f, 0f);
		} else {
			rotation = Quaternion.Euler(0f,180f, 0f);
		}
		
		if (hitPosition[indexParticles]!=null) {
			m_bulletManager.blood1Instantiate(hitPosition[indexParticles],rotation);
		}
		if (m_saveDataObj!=null) {
			m_saveDataObj.m_headShot++;
		}
		
		newHit = true;
		sign = false;
		
		
		m_rightHandWeightCount=0f;
		m_leftHandWeightCount=0f;
		m_hitPart =1;
		countTime = 0f;
		
		if (!Detected) {
			DetectedOn();
		}
	}
	
	/// <summary>
	/// Linear search for the hitPosition nearest in y, with -1 meaning no candidate yet. Example:
	/// points at y 0.5, 1.2 and 1.8 with y = 1.4 give distances 0.9, 0.2 and 0.4, so index 1. Ties
	/// keep the earlier index.
	/// </summary>
	private int calculateDistanceHit(float y) {
		float minD = -1f;
		int tempIndex = 0;
		for (int i=0;i<hitPosition.Length;i++) {
			float currentDist = Mathf.Abs(hitPosition[i].position.y-y);
			
			if (minD>currentDist || minD<0) {
				minD = currentDist;
				tempIndex = i;
			}
		}
		
		return tempIndex;
	}
	
	/// <summary>
	/// Same flow as hitHead, but body blood is yawed ±90 and the bodyshot counter is incremented.
	/// </summary>
	public void hitBody(float y) {
		//hit start
		facingDirection();
		Quaternion rotation;
		
		if (!facingRight) {
			rotation = Quaternion.Euler(0f,-90f, 0f);
		} else {
			rotation = Quaternion.Euler(0f,90f, 0f);
		}
		
		int indexParticles = calculateDistanceHit(y);
		if (hitPosition[indexParticles]!=null) {
			m_bulletManager.blood2Instantiate(hitPosition[indexParticles],rotation);
		}
		if (m_saveDataObj!=null) {
			m_saveDataObj.m_bodyShot++;
		}
		
		newHit = true;
		sign = false;
		
		
		m_rightHandWeightCount=0f;
		m_leftHandWeightCount=0f;
		m_hitPart =2;
		countTime = 0f;
		//hit end
		
		if (!Detected) {
			DetectedOn();
		}
	}
	
	/// <summary>
	/// Same flow as hitHead with leg blood. m_hitPart 3 leaves the look-at weights untouched.
	/// </summary>
	public void hitLegs(float y) {
		//hit start
		facingDirection();
		
		Quaternion rotation;
		if (!facingRight) {
			rotation = Quaternion.Euler(0f,0f, 0f);
		} else {
			rotation = Quaternion.Euler(0f,180f, 0f);
		}
		
		
		int indexParticles = calculateDistanceHit(y);
		if (hitPosition[indexParticles]!=null) {
			m_bulletManager.blood3Instantiate(hitPosition[indexParticles],rotation);
		}
		if (m_saveDataObj!=null) {
			m_saveDataObj.m_legShot++;
		}
		
		newHit = true;
		sign = false;
		
		m_rightHandWeightCount=0f;
		m_leftHandWeightCount=0f;
		m_hitPart =3;
		countTime = 0f;
		
		if (!Detected) {
			DetectedOn();
		}
		//hit end
	}
	
	private bool testsRunAnimation() {
		if (myAnim.GetCurrentAnimatorStateInfo(0).IsName("RunningZombie")) {
			return true;
		} else {
			return false;
		}
	}
	
	private bool testIdleAnimation() {
		if (myAnim.GetCurrentAnimatorStateInfo(0).IsName("idle0")) {
			return true;
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// The stand-up animation counts as part of the fall, so the zombie stays inactive until it is
	/// fully up.
	/// </summary>
	private bool testFallAnimation() {
		if (myAnim.GetCurrentAnimatorStateInfo(0).IsName("falling") || myAnim.GetCurrentAnimatorStateInfo(0).IsName("StandUp")) {
			return true;
		} else {
			return false;
		}
	}
	
	private void checkFacing(Transform targetTransform) {
	}
	
	/// <summary>
	/// Probe throttle. The counter starts at the maximum and nothing here lowers it, so the ground
	/// probe runs every physics step.
	/// </summary>
	private int m_groundSensoreMax = 5;
	private int m_groundSensoreCount = 5;
	
	/// <summary>
	/// Order matters: ground state and Animator flags are updated first, then the plane return, hit
	/// reaction, fall, jump probes and finally the chase and attack.
	/// </summary>
	private void FixedUpdate () 
	{
		if (m_groundSensoreCount>= m_groundSensoreMax) {
			groundCollisions = Physics.OverlapSphere(groundCheck.position,groundCheckRadius,groundLayer);
		} else {
			m_groundSensoreCount++;
		}
		
		// While falling during a jump with under a third of runSpeed horizontally, pushes at
		// moveSpeed in the facing direction so the jump carries forward.
		if (jumpingFlag && myRB!=null) {
			if (Mathf.Abs(myRB.velocity.x) < runSpeed/3f) {
				if (myRB.velocity.y<0) {
					if (!facingRight) {
						myAnim.applyRootMotion = false;	
						myRB.velocity = new Vector3(moveSpeed*-1f,myRB.velocity.y,0f);
					} else if (facingRight){
						myAnim.applyRootMotion = false;	
						myRB.velocity = new Vector3(moveSpeed*1f,myRB.velocity.y,0f);
					}
				}
			}
			
		}
		
		// Landing clears jumpingFlag; that is the only place a jump ends.
		if (groundCollisions!=null && groundCollisions.Length>0) {
			grounded = true;
			jumpingFlag = false;
		} else {
			grounded = false;
			if (myAnim!=null) {
				myAnim.applyRootMotion = false;
			}
		}
		
		if (myAnim!=null) {
			myAnim.SetBool("grounded", grounded);
			myAnim.SetBool("falling", m_fallDown || m_fallingDown);
		}
		
		
		
		if (m_backToPlane) {
			if (myRB!=null){
				myRB.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
			}
			
			if (Detected) {
				myAnim.SetBool("detected", true);
			}
			
			if (Mathf.Abs(transform.position.z - m_PlaneZPosition)<.4f) {
				m_backToPlane = false;
			}
		} else {
			
			
			if (myRB!=null){
				// Back on the plane, z is frozen so physics cannot push the zombie off it.
				myRB.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
			} else {
				myRB = GetComponent<Rigidbody>();
			}
			axeDamage();

			// During the hit reaction, all chase logic is skipped for the step.
			if (myAnim.GetCurrentAnimatorStateInfo(0).IsName("ZombieReactionHit")) {
				if (grounded) {
					myAnim.applyRootMotion = true;
				}
			} else 
			{
				
				if (m_delayAfterAtackCount<m_delayAfterAtack && m_afterAtack) {
					m_delayAfterAtackCount+=Time.deltaTime;
				} else {
					m_delayAfterAtackCount = 0f;
					m_afterAtack = false;
				}
				
				if (m_fallingDown) {
					// The fall ends only when the Animator reaches "idle0".
					m_fallingDown = !testIdleAnimation();
				}
				
				// Starts a requested fall. The collider becomes a trigger, horizontal speed is
				// zeroed and the chase stops.
				if (m_fallDown && !m_fallingDown && grounded) {
					GetComponent<CapsuleCollider>().isTrigger = true;
					running = false;
					moveSpeed = walkSpeed;
					m_fallDown = false;
					m_fallingDown = true;
					myAnim.SetBool("falling", m_fallDown || m_fallingDown);
					myAnim.SetTrigger("fall");
					myRB.velocity = new Vector3(0f, myRB.velocity.y, 0f);
					myAnim.SetBool("detected", false);
					
				}
				
				// Clears Detected on every step of the fall and stand-up. Afterwards,
				// firstDetection (still true) restores detection right away through DetectedOn or
				// DetectedOnEnemy.
				if (testFallAnimation()) {
					if (!grounded) {
						myAnim.applyRootMotion = false;
					}
					GetComponent<CapsuleCollider>().isTrigger = true;
					running = false;
					Detected = false;
					moveSpeed = walkSpeed;
					m_fallDown = false;
					m_fallingDown = true;
					myRB.velocity = new Vector3(0f, myRB.velocity.y, 0f);
					myAnim.SetBool("detected", false);
				} else if (firstDetection) {
					if (m_enemyAggr) {
						DetectedOnEnemy();
					} else {
						DetectedOn();
					}
				}
				
				// When the player is more than 0.2 above the zombie, the collider becomes a
				// trigger so the two do not collide physically.
				if (detectedPlayer!=null && !m_fallingDown && detectedPlayer.transform.position.y>transform.position.y+.2f) {
					GetComponent<CapsuleCollider>().isTrigger = true;
				} else if (!m_fallingDown) {
					GetComponent<CapsuleCollider>().isTrigger = false;
				}
				
				// Hostility toward enemies needs a live target; without one, the player is chased
				// again.
				if (detectedTarget==null) {
					m_enemyAggr = false;
				}
				Transform targetTransform;
				if (m_enemyAggr) {
					targetTransform = detectedTarget;
				} else {
					targetTransform = detectedPlayer;
				}
				if (myRB!=null && groundCheckBefore!=null) {
					
					
					if (grounded) {
						// Obstacle probe: a radius-0.3 ground-layer sphere at the sensor. A hit
						// stops the zombie and applies an upward force scaled by mass, so jump
						// height does not depend on mass.
						if (m_groundSensoreCount>= m_groundSensoreMax) {
							groundBeforeCollisions = Physics.OverlapSphere(m_playerSensore.position,.3f,groundLayer);
						}
						if (groundBeforeCollisions.Length>0) {
							m_letFlag = true;
							
							myAnim.applyRootMotion = false;
							myRB.velocity = new Vector3(0f,myRB.velocity.y,0f);
							
							if (grounded) {
								grounded = false;
								jumpingFlag = true;
								myRB.AddForce(new Vector3(0f,jumpHeight*myRB.mass,0f));
							}
							
							Debug.Log("prepatstvie");
						} else {
							m_letFlag = false;
						}
					} 
					
					// Gap probe: near full speed (runSpeed 6 means |vx| ≥ 5), finding no ground at
					// groundCheckBefore makes the zombie jump.
					if (Mathf.Abs( myRB.velocity.x) >= runSpeed-1f && !jumpingFlag) {
						if (grounded && !m_backToPlane && Detected && !m_fallDown && !m_fallingDown) {
							groundBeforeCollisions = Physics.OverlapSphere(groundCheckBefore.position,groundCheckRadius,groundLayer);
							if (groundBeforeCollisions.Length==0) {
								jumpingFlag = true;
								grounded = false;
								if (myAnim!=null) {
									myAnim.applyRootMotion = false;
									myAnim.SetBool("grounded", grounded);
									myRB.AddForce(new Vector3(0f,jumpHeight*myRB.mass,0f));
								}
							}
						}
					}
					
				}
				if (Detected && !m_fallingDown && !jumpingFlag && grounded) {
					
					if (grounded && myAnim!=null && running && !testsRunAnimation()) {
						myAnim.SetBool("running", true);
					}
					
					
					if (targetTransform!=null) {
						
						// A 0.5 dead zone keeps the zombie from flipping back and forth when it
						// overlaps its target in x.
						if (Mathf.Abs(transform.position.x - targetTransform.position.x)>.5f) {
							if (transform.position.x > targetTransform.position.x) {
								facingRight = false;
							} else {
								facingRight = true;
							}
						}
						if (facingRight)
						{
							if (!m_beside) {
								transform.position = new Vector3(transform.position.x, transform.position.y, -0.86f);
								// Pins z to the plane and turns toward 90° yaw. At a 0.02 s step,
								// t = 0.3, so it covers about 30% of the remaining angle each
								// step.
								transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0f,90f,0f), Time.deltaTime * 15);
							}
						} else 	
						{
							if (!m_beside) {
								transform.position = new Vector3(transform.position.x, transform.position.y, -0.86f);
								transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0f,270f,0f), Time.deltaTime * 15);
							}
						}
					
						
						// Set once, so the run starts detectionTime seconds after the first chase
						// step.
						if (!firstDetection) {
							startRun = Time.time+detectionTime;
							firstDetection = true;
						}
					
						if (Detected && grounded)
						{
							// Uses detectedPlayer even when chasing an enemy. Beyond 3 units in x,
							// the array from an earlier step is kept.
							if (Mathf.Abs(detectedPlayer.position.x - transform.position.x)<3f) {
								playerCollisions = Physics.OverlapSphere(m_playerSensore.position,m_playerCheckRadius,m_layerPlayer);
							}
							
							bool isNearEnemy = false;
							
							// When hostile to enemies, any other EnemyHealth in reach starts the
							// attack, and isNearEnemy keeps the player branch below from also
							// firing.
							if (m_enemyAggr) {
								// The repeated m_enemyAggr test on the next line is always true
								// here.
								enemyCollisions = Physics.OverlapSphere(m_playerSensore.position,m_playerCheckRadius,m_enemyLayer);
								if (enemyCollisions.Length>0 && m_enemyAggr) {
									for (int i=0;i<enemyCollisions.Length;i++) {
										GameObject gameObj = enemyCollisions[i].gameObject;
										if (gameObj!=null) {
											EnemyHealth eHealth = gameObj.GetComponentInParent<EnemyHealth>();
											if (eHealth!=null && eHealth.gameObject!=gameObject) {
												isNearEnemy = true;
												running = false;
												myAnim.applyRootMotion = true;
												m_beside = true;
												myAnim.SetBool("beside", true);
												myAnim.SetBool("detected", false);
												myAnim.SetTrigger("Atack");
											}
										}
									}
								}
							}
							// In reach: stops, lets root motion play the attack, and sets beside
							// so the facing turn and the run start pause.
							if (playerCollisions!=null &&playerCollisions.Length>0 && !isNearEnemy) {
								
								running = false;
								myAnim.applyRootMotion = true;
								m_beside = true;
								myAnim.SetBool("beside", true);
								myAnim.SetBool("detected", false);
								myAnim.SetTrigger("Atack");
							} else if (!isNearEnemy){
								// On the first step out of reach, detection and running resume at
								// runSpeed and the after-attack timer starts.
								if (myAnim.GetBool("beside")) {
									myAnim.SetBool("beside", false);
									myAnim.SetBool("detected", true);
									running = true;
									moveSpeed = runSpeed;
									m_afterAtack = true;
								}
								m_beside = false;
								// Running sets velocity directly with root motion off; walking is
								// driven by the animation's root motion.
								if (!facingRight)
								{
									if (running) {
										myAnim.applyRootMotion = false;	
										myRB.velocity = new Vector3(moveSpeed*-1f,myRB.velocity.y,0f);
									} else {
										myAnim.applyRootMotion = true;	
									}
								} else if (facingRight){
									if (running) {
										myAnim.applyRootMotion = false;	
										myRB.velocity = new Vector3(moveSpeed*1f,myRB.velocity.y,0f);
									} else {
										myAnim.applyRootMotion = true;	
									}
								}
							}
						}
					
						// Switches from walk to run once startRun has passed, and screams once on
						// that switch.
						if (!running && Detected && !m_beside && startRun<Time.time) {
							moveSpeed = runSpeed;
							myAnim.SetBool("running", true);
							running = true;
							soundScreamZombie();
							myAnim.applyRootMotion = false;
						}
					} else {
						detectedPlayer = FindObjectOfType<playerController>().transform;
					}
					
				}
			}
			
			
		}
	}
	/// <summary>
	/// The player leaving the trigger resets the after-attack counter unless the zombie is hostile
	/// to enemies.
	/// </summary>
	private void OnTriggerExit(Collider other) {
		if (!m_enemyAggr) {
			if (other.tag == "Player") {
				m_delayAfterAtackCount = 0f;
			}
		}
		
	}
	
	
	/// <summary>
	/// Grunts only on the change from undetected to detected; later calls just re-send the Animator
	/// flag.
	/// </summary>
	protected void DetectedOn() {
		if (detectedPlayer==null) {
			detectedPlayer = FindObjectOfType<playerController>().transform;
		}
	
	
		if (detectedPlayer!=null) {
			if (!Detected) {
				soundGruntZombie();
			}
			Detected = true;
			if (myAnim!=null) {
			
				myAnim.SetBool("detected", Detected);
			}
		}
	}
	
	/// <summary>
	/// Detection against an enemy target, with no sound and only while hostile to enemies.
	/// </summary>
	private void DetectedOnEnemy() {
		
		if (m_enemyAggr) {
			
			Detected = true;
			if (myAnim!=null) {
				
				myAnim.SetBool("detected", Detected);
			}
		}
		}
	/// <summary>
	/// The player entering the trigger starts detection, except when the zombie is hostile to
	/// enemies, already detected or falling.
	/// </summary>
	private void OnTriggerEnter(Collider other) {
		
		if (!m_enemyAggr) {
			if (other.tag == "Player" && !Detected) {
				
				if (!m_fallingDown) {
					if (!Detected) {
						DetectedOn();
					}
				}
			}
		}
	}
}
