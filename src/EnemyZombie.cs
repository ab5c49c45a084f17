using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Zombie enemy for a side-scrolling shooter. It walks until it notices the player or a rival, then
/// turns, runs after a delay, attacks in melee and reacts to hits. Optionally it keeps a dormant
/// ragdoll that is switched on at death.
/// </summary>
public class EnemyZombie : MonoBehaviour {
	
	public float detectionTime;
	private float startRun;
	
	//Flag for the facing direction
	public bool facingRight = true;
	//Flag for the first collision
	protected bool firstDetection = false;

	//zombie movespeed
	public float runSpeed;
	public float walkSpeed;

	//None deside the zombie to face a direction
	public bool facingNone;
	//Variable for move speed
	protected float moveSpeed;
	//Variable to check for running or walking
	protected bool running = false;
	//Rigidbody variable for the zombie
	protected Rigidbody myRB;    
	//Animator object
	protected Animator myAnim;
	//The player
	protected Transform detectedPlayer;
	//public target
	public Transform detectedTarget;
	//Player collider
	public Transform m_playerSensore;
	//Collider radius
	protected float m_playerCheckRadius = 0.2f;
	//Zombie hit time: long enough for the look-at reaction to rise and decay
	public float hitTime = 1.4f;
	//Layer mask variable
	public LayerMask m_layerPlayer;
	//Enemy colliders
		public LayerMask m_enemyLayer;
	//Axe layer
	public LayerMask m_axeLayer;
	//Flag to see if the zombie has detected the player
	protected bool Detected;
	//Variable to check for collisions
	protected Collider[] playerCollisions;
	protected Collider[] enemyCollisions;
	//Flag variable for falling down
	public bool m_fallDown = false;
	private bool m_fallingDown;
	//Flag variable for change the detected
	public bool m_enemyAggr = false;
	public bool m_backToPlane = false;
	
	protected bulletManager m_bulletManager;
	 public AudioSource m_audioSource;
	
	public saveDataObj m_saveDataObj;
	
	private List<CharacterJointDisabler> _jointDisablers;
	public PhysicMaterial m_ragdollMaterial;
	public bool m_activeRagdollFlag = false;
	public LayerMask m_enemyRigidBody;
	
	BoxCollider m_hipsWithBoxCollider;
	Rigidbody m_rigidbodyWithBoxCollider;
	float m_rigidBodyWithBoxColliderMass;
	
	public bool m_withoutRagdoll = false;
	
	public void soundGruntZombie(){
		if(m_bulletManager != null && m_audioSource != null){
			
			m_bulletManager.soundGruntZombie(m_audioSource);
		}
	}
	
	public void soundScreamZombie(){
		if(m_bulletManager != null && m_audioSource != null){
			
			m_bulletManager.soundScreamZombie(m_audioSource);
		}
	}
	
	/// <summary>
	/// References are looked up again each frame until found, for objects that appear after Awake.
	/// </summary>
	void Update(){
		if(m_saveDataObj == null){
			m_saveDataObj = FindObjectOfType<saveDataObj>();
		}
		if(m_bulletManager == null){
			m_bulletManager = FindObjectOfType<bulletManager>();
		}
		if(m_audioSource == null){
			m_audioSource = this.GetComponent<AudioSource>();
		}
	}
	
	/// <summary>
	/// Only runs when the hips carry a Rigidbody. FixedUpdate adds that Rigidbody just before
	/// calling this, so that order must be kept.
	/// </summary>
	public void ActivateRagdoll(){
		Rigidbody rb = m_hipsWithBoxCollider.gameObject.GetComponent<Rigidbody>();
		if(rb != null)
		{
			for(int i = 0; i < _jointDisablers.Count; i++)
			{
				_jointDisablers[i].CreateRigidBody();
				Collider _collider = _jointDisablers[i].GetComponent<Collider>();
				_collider.material = m_ragdollMaterial;
				_collider.enabled = true;
				_collider.tag = "ragdoll";
				_jointDisablers[i].CreateJointAndDestoryThis();
			}
		}
	}
	
	void Awake(){
		m_activeRagdollFlag = false;
		myRB = GetComponent<Rigidbody>();
		
		// Ragdoll setup. Each CharacterJoint is stored in a CharacterJointDisabler and removed, so
		// the bones follow the animation until ActivateRagdoll rebuilds them.
		if(m_withoutRagdoll){
			CharacterJoint[] joints = transform.GetComponentsInChildren<CharacterJoint>();
			_jointDisablers = new List<CharacterJointDisabler>();
			for(int i = 0; i < joints.Length; i++)
			{
				Collider _collider = joints[i].GetComponent<Collider>();
				// Colliders on layer 15 stay on while the ragdoll is dormant. All other bone
				// colliders are turned off until activation.
				if(joints[i].gameObject.layer == 15){ 
					_collider.enabled = true;
				}else{
					_collider.enabled = false;
				}
				CharacterJointDisabler jointDisabler = joints[i].gameObject.AddComponent<CharacterJointDisabler>();
				
				jointDisabler.CopyValuesAndDestroyJoint(joints[i]);
				_jointDisablers.Add(jointDisabler);
			}
			BoxCollider[] boxColliders = this.transform.GetComponentsInChildren<BoxCollider>();
			
			if(boxColliders != null){
				// If several enabled, non-trigger box colliders exist, the last one found becomes
				// the hips.
				for(int i = 0; i < boxColliders.Length; i++){
					if(boxColliders[i].isTrigger == false && boxColliders[i].enabled == true){
						m_hipsWithBoxCollider = boxColliders[i];
					}
				}
			}
			
			if(m_hipsWithBoxCollider != null){
				Rigidbody rb = m_hipsWithBoxCollider.GetComponent<Rigidbody>();
				if(rb != null){
					// The hips mass is kept so the Rigidbody added again at activation gets the
					// same mass.
					m_rigidBodyWithBoxColliderMass = rb.mass;
					GameObject.Destroy(rb);
					m_hipsWithBoxCollider.enabled = false;
				}
			}
			
			// This relies on _jointDisablers having the same order and count as joints, since both
			// are indexed by i.
			for(int i = 0; i < _jointDisablers.Count; i++)
			{
				_jointDisablers[i].CopyValuesAndDestroyRigidBody(joints[i]);
		
			}
		}
		
		m_saveDataObj = FindObjectOfType<saveDataObj>();
		m_audioSource = GetComponent<AudioSource>();
		m_bulletManager = FindObjectOfType<bulletManager>();
	}
	
	
	void OnBecameVisible(){
	     Debug.Log("onbecamevisible");
	 }
	 
	 void OnBecameInvisible(){
	     Debug.Log("onbecameInvisible!");
	 }

	// Use this for initialization
	void Start () {
		m_enemyAggr = false;
		// Zombies that are not returning to the plane start pinned at Z -0.86.
		if(!m_backToPlane){
			transform.position = new Vector3(transform.position.x, transform.position.y, -0.86f);
		}
		m_fallDown = false;
		//Sets the player transform
		playerController playerController = FindObjectOfType<playerController>();
		if(playerController != null){
			detectedPlayer = playerController.transform;
		}
		
		//Gets the rigidbody
		if (myRB == null) {
			myRB = GetComponent<Rigidbody>();
		}
		
		//Gets the Animator
		myAnim = GetComponent<Animator> ();
		
		//Sets running to false
		running = false;
		//Sets player detected to false
		Detected = false;
		//Sets the firstdetection flag
		firstDetection = false;
		//Sets the movespeed to walkspeed
		moveSpeed = walkSpeed;
		
		// There is a 4 in 10 chance of starting with the opposite facing flag.
		if (Random.Range (0, 10) > 5) {
			Flip ();
		}
	}
	
	//Change direction
	void Flip (){
		//switch the way the player is labelled as facing
		facingRight = !facingRight;
	}

	//Time since the last hit
	public float countTime;
	//Weight vars
	private float m_rightHandWeight = 0.8f;
	private float m_rightHandWeightCount = 0f;
	private float m_leftHandWeight = 0.8f;
	private float m_leftHandWeightCount = 0f;
	private float m_headWeight = 1f;
	private float m_headWeightCount = 0f;
	private float m_bodyWeight = 1f;
	private float m_bodyWeightCount = 0f;
	
	private float zOffset = 100f;
	private float yOffset = 100f;
	//Loop vars
	private bool sign = false;

	//new hit
	private bool newHit = false;
	//Flag to ignore the IK calculations
	protected bool m_offIK = false;
	//public flag variable
	protected bool m_headLookOff = false;
	private int m_hitPart = 0;
	public Transform[] hitPosition;

	//Vars for melee
	protected bool m_beside = false;
	private bool m_afterAtack = false;
	private float m_delayAfterAtack = 1f;
	private float m_delayAfterAtackCount = 5f;

	//Vars for first detection
	private bool m_firstDetection = false;
	
	public float m_PlaneZPosition = -0.86f;

	/// <summary>
	/// Head and arm IK. Target priority is the rival, then the cached player, then a fresh search
	/// for the player. It is skipped while returning to the plane or falling.
	/// </summary>
	void OnAnimatorIK()
	{
		if(m_backToPlane){
			return;
		}
		Transform target = null;
		if(detectedTarget != null){
			target = detectedTarget;
		}
		else if(detectedPlayer != null){
			target = detectedPlayer;
		}
		else if(FindObjectOfType<playerController>() != null){
			detectedPlayer = FindObjectOfType<playerController>().transform;
			target = detectedPlayer;
		}
		if(m_fallingDown == false){
			if (Detected && m_offIK == false && target != null) {
				Vector3 pos = new Vector3 (target.position.x, target.position.y + 1f, target.position.z);
				//Detection conditions	
				if (!m_beside && !m_headLookOff){
						// countTime is reset to 0 on every hit. Until it passes hitTime (1.4 s),
						// the arms reach at half weight. After that they reach at full weight. At
						// exact equality neither branch sets the arms.
						if (hitTime < countTime) {
							myAnim.SetIKPositionWeight (AvatarIKGoal.RightHand, 1f);
							myAnim.SetIKPosition (AvatarIKGoal.RightHand, pos);
							myAnim.SetIKPositionWeight (AvatarIKGoal.LeftHand, 1f);
							myAnim.SetIKPosition (AvatarIKGoal.LeftHand, pos);
						} else if (hitTime > countTime) {
							myAnim.SetIKPositionWeight (AvatarIKGoal.RightHand, .5f);
							myAnim.SetIKPosition (AvatarIKGoal.RightHand, pos);
							myAnim.SetIKPositionWeight (AvatarIKGoal.LeftHand, .5f);
							myAnim.SetIKPosition (AvatarIKGoal.LeftHand, pos);
						}
					}
					//Detection conditions	
					if (hitTime > countTime) {
						//Cache variables
						if (sign == false) {
							// The weights rise at three times deltaTime and fall at one times
							// deltaTime. For example, from 0 the head weight reaches 1 in about
							// 0.33 s and then decays over about 1 s. It only switches to decaying
							// once both head and body exceed their limits.
							if (m_headWeightCount < m_headWeight) {
								m_headWeightCount += Time.deltaTime * 3;
							}
							if (m_bodyWeightCount < m_bodyWeight) {
								m_bodyWeightCount += Time.deltaTime * 3;
							}
							if (m_headWeightCount > m_headWeight && m_bodyWeightCount >  m_bodyWeight) {
								sign = true;
							}
						} else {
							if (m_headWeightCount > 0) {
								m_headWeightCount -= Time.deltaTime;
							}
							if (m_bodyWeightCount > 0) {
								m_bodyWeightCount -= Time.deltaTime;
							}
						}
						//Determine where the hit took place
					if (m_hitPart == 1) {//Head
						myAnim.SetLookAtWeight (1, 0, m_headWeightCount);
					} else if (m_hitPart == 2) {//Body
						myAnim.SetLookAtWeight (1, m_bodyWeightCount, m_headWeight);
					}
					
					if (newHit) {
						//Determine where the hit took place
						if (m_hitPart == 1) {//Head
							//Set yoffset for headshots
							yOffset = Random.RandomRange (20, 50);
							//Set zoffset for headshots
							zOffset = Random.Range (10, 40);
						}
						if (m_hitPart == 2) {//Body
							yOffset = Random.RandomRange (1, 5);
							zOffset = Random.Range (1, 5);
						}
						// Integer Range(0,10) yields 0 to 9, so values above 5 give a 4 in 10
						// chance.
						if (Random.Range(0,10) > 5) {
							zOffset *= -1;
						}
					}
					//Vars to check for
					Vector3 headPos = new Vector3 (transform.position.x, transform.position.y + yOffset, transform.position.z + zOffset);
					myAnim.SetLookAtPosition (headPos);
					countTime += Time.deltaTime;			
					newHit = false;
				}
			}
		}
	}
	public void axeDamage(){

	}

	/// <summary>
	/// Damages only the first other enemy in the sensor by 25, and only when a rival target is set.
	/// The zombie's own EnemyHealth is skipped. A ThrowZombie that is hit turns on this zombie.
	/// </summary>
	public void enemyDamage(){
		enemyCollisions = Physics.OverlapSphere (m_playerSensore.position, m_playerCheckRadius, m_enemyLayer);
		if (enemyCollisions.Length > 0) {
			for (int i = 0; i < enemyCollisions.Length; i++) {					
				GameObject enemy = enemyCollisions[i].gameObject;
				if(enemy != null){
					//Get Enemy health component
					EnemyHealth enemyHealth = enemy.GetComponentInParent<EnemyHealth>();
					if(enemyHealth != null && enemyHealth.gameObject != this.gameObject){
						//Get Enemy throw
						ThrowZombie enemyThrow = enemy.GetComponentInParent<ThrowZombie>();
						//Get Enemy zombie
						EnemyZombie enemyZombie = enemy.GetComponentInParent<EnemyZombie>();
						//Check to pickup a throw zombie
						if(enemyThrow != null){
							Debug.Log("atack throw");
							enemyThrow.detectedTarget = this.transform;
							enemyThrow.m_enemyAggr = true;
						}else if(enemyZombie != null){
							Debug.Log("atack zombie");
						}
						//Checking condition are fulfillled
						if(detectedTarget != null){
							enemyHealth.CurHealth -= 25;
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Player hits deal 10. When the zombie is fighting a rival, the hit goes to enemies instead.
	/// </summary>
	public void playerDamage (){
		if (!m_enemyAggr) {
			playerCollisions = Physics.OverlapSphere (m_playerSensore.position, m_playerCheckRadius, m_layerPlayer);
			
			//Checks for player collisions
			if (playerCollisions.Length > 0) {
				//Get the detected player object
				if (detectedPlayer != null) {
					//Gets the Player health component
					playerHealth _playerHealth = detectedPlayer.gameObject.GetComponent<playerController>().GetComponent<playerHealth> ();
					//Checks if the component exists
					if (_playerHealth != null) {
						_playerHealth.addDamage (10);
					}
				}else{
					detectedPlayer = FindObjectOfType<playerController>().transform;
				}
			}
		} else {
			enemyDamage();
		}

	}
	
	/// <summary>
	/// Sends the melee hit to the rival when one is set, otherwise to the player.
	/// </summary>
	public void targetDamage(){
		if (detectedTarget != null) {
			enemyDamage();
		}else{
			playerDamage();
		}
	}
	
	public void hitMelee(){
		// If the Animator was not cached yet, this call only fetches it and no attack trigger is
		// sent.
		if (myAnim != null) {
			myAnim.SetTrigger ("atackMelee");
			myAnim.applyRootMotion = true;
		} else {
			myAnim = GetComponent<Animator> ();
		}
	}

	private void facingDirection(){
		if (detectedPlayer != null) {
			//Check if the player is to the right
			if (detectedPlayer.position.x > transform.position.x) {
				//set the facingright flag
				facingRight = true;
			}//Check if the player is to the left
			else {
				//unset the facingright flag
				facingRight = false;
			}
		} else {
			detectedPlayer = FindObjectOfType<playerController>().transform;
		}
	}
	/// <summary>
	/// Blood rotations are mirrored by facing, which is taken from the player side. The head, body
	/// and leg counts are stored in m_saveDataObj when it is present.
	/// </summary>
	public void hitHead(float y){
		int index = calculateDistanceHit(y);
		facingDirection();
		Quaternion myQuaternion;
		if(!facingRight){
			myQuaternion = Quaternion.Euler(0, 0, 0);

		}else{
			myQuaternion = Quaternion.Euler(0, 180, 0);	
		}
		if(hitPosition[index] != null){
			m_bulletManager.blood1Instantiate(hitPosition[index], myQuaternion);
		}
		if(m_saveDataObj != null){
			m_saveDataObj.m_headShot++;
		}
		newHit = true;
		sign = false;
		m_rightHandWeightCount = 0f;
		m_leftHandWeightCount = 0f;
		//Head hit
		m_hitPart = 1;
		// The reset restarts the IK reaction timing and the head and body weight cycle. A hit also
		// makes the zombie notice the player.
		countTime = 0f;
		//Set up detection after attacked
		if (!Detected) {
			DetectedOn ();
		}
	}

	/**
	 *Calculate nearest hit to the y position
	 *@param y is where the bullet hit
	 */
	private int calculateDistanceHit(float y){
		float distance = -1;
		int index = 0;
		for(int i = 0; i < hitPosition.Length; i++){
			if(hitPosition[i] == null){
				continue;
			}
			float auxDist = Mathf.Abs(hitPosition[i].position.y - y);
			//check if distance is the minor
			if(distance > auxDist || distance < 0){
				//set new distance value
				distance = auxDist;
				index = i;
			}
		}
		return index;
	}

	public void hitBody(float y){
		facingDirection();
		Quaternion myQuaternion;
		if(!facingRight){
			myQuaternion = Quaternion.Euler(0, -90, 0);
			
		}else{
			myQuaternion = Quaternion.Euler(0, 90, 0);	
		}
		int index = calculateDistanceHit(y);
		if(hitPosition[index] != null){
			m_bulletManager.blood2Instantiate(hitPosition[index], myQuaternion);
		}
		if(m_saveDataObj != null){
			m_saveDataObj.m_bodyShot++;
		}
		newHit = true;
		sign = false;
		m_rightHandWeightCount = 0f;
		m_leftHandWeightCount = 0f;
		//Body hit
		m_hitPart = 2;
		countTime = 0f;
		//Set up detection after attacked
		if (!Detected) {
			DetectedOn ();
		}
	}
	
	public void hitLegs(float y){
		facingDirection();
		Quaternion myQuaternion;
		if(!facingRight){
			myQuaternion = Quaternion.Euler(0, 0, 0);
			
		}else{
			myQuaternion = Quaternion.Euler(0, 180, 0);	
		}
		int index = calculateDistanceHit(y);
		if(hitPosition[index] != null){
			m_bulletManager.blood3Instantiate(hitPosition[index], myQuaternion);
		}
		if(m_saveDataObj != null){
			m_saveDataObj.m_legShot++;
		}
		newHit = true;
		sign = false;
		m_rightHandWeightCount = 0f;
		m_leftHandWeightCount = 0f;
		//Legs hit
		m_hitPart = 3;
		countTime = 0f;
		//Set up detection after attacked
		if (!Detected) {
			DetectedOn ();
		}
	}
	
	private bool testIdleAnimation(){
		return myAnim.GetCurrentAnimatorStateInfo(0).IsName ("idle0");
	}

	private bool testFallAnimation(){
		return myAnim.GetCurrentAnimatorStateInfo(0).IsName ("falling") || myAnim.GetCurrentAnimatorStateInfo(0).IsName ("StandUp");
	}
	
	// FixedUpdate is called every physics step
	void FixedUpdate () {
		// One-shot death switch. Animation, health and the root colliders and body are removed,
		// the hips body is restored, and the joints are rebuilt. Disabling this script stops later
		// FixedUpdate calls, so this block runs once.
		if(m_withoutRagdoll && m_activeRagdollFlag){
			GetComponent<Animator>().enabled = false;
			
			GetComponent<EnemyHealth>().enabled = false;
			GetComponent<BoxCollider>().enabled = false;
			GetComponent<CapsuleCollider>().enabled = false;
			if(GetComponent<Rigidbody>() != null)
			{
				GameObject.Destroy(GetComponent<Rigidbody>());
			}
			if(m_hipsWithBoxCollider != null)
			{
				m_hipsWithBoxCollider.enabled = true;
				m_rigidbodyWithBoxCollider = m_hipsWithBoxCollider.gameObject.AddComponent<Rigidbody>();
				if(m_rigidbodyWithBoxCollider != null){
					m_rigidbodyWithBoxCollider.mass = m_rigidBodyWithBoxColliderMass;
				}
			}
			ActivateRagdoll();
			this.enabled = false;
			enabled = false;
		}
		// While returning to the play plane, Z is left free so the body can drift back. It is
		// locked again once it is within 0.4 of m_PlaneZPosition.
		if(m_backToPlane){
			if(myRB != null){
				myRB.constraints = RigidbodyConstraints.FreezeRotation;
			}
			if(Detected){
				myAnim.SetBool("detected", true);
			}
			//check for fixing z position
			if(Mathf.Abs(transform.position.z - m_PlaneZPosition) < 0.4f){
				m_backToPlane = false;
			}
		}else{
			//zombie freeze position
			if(myRB != null){
				myRB.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
			}else{
				//Gets the rigidbody
				myRB = GetComponent<Rigidbody>();
			}
			
			axeDamage();
			//Check for hit reaction animation
			if (myAnim.GetCurrentAnimatorStateInfo (0).IsName ("ZombieReactionHit")) {
				myAnim.applyRootMotion = true;
			} else {
				
				//Set delay after atack
				if(m_delayAfterAtackCount < m_delayAfterAtack && m_afterAtack){
					m_delayAfterAtackCount += Time.deltaTime;
				}else{
					m_delayAfterAtackCount = 0;
					m_afterAtack = false;
				}
				
				//Check for falling down animation end
				if(m_fallingDown){
					m_fallingDown = !testIdleAnimation();
				}
				
				//CHeck for fall
				if (m_fallDown && !m_fallingDown) {
					GetComponent<CapsuleCollider>().isTrigger = true; 
					running = false;
					Detected = false;
					moveSpeed = walkSpeed;
					myAnim.SetTrigger ("fall");
					m_fallDown = false;
					m_fallingDown = true;
					myRB.velocity = new Vector3 (0, 0, 0);
					myAnim.SetBool ("detected", false);
				}
				// Any fall or stand-up state forces the same stopped, undetected state, even if
				// the fall was not triggered here.
				if (testFallAnimation()) {//check for falling down animations
					GetComponent<CapsuleCollider>().isTrigger = true;
					running = false;
					Detected = false;
					moveSpeed = walkSpeed;					
					m_fallDown = false;
					m_fallingDown = true;
					myRB.velocity = new Vector3 (0, 0, 0);
					myAnim.SetBool ("detected", false);
					
				} else {
					//Sets the detected flag on
					if (firstDetection) {
						if(m_enemyAggr){
							DetectedOnEnemy();
						}else{
							DetectedOn ();
						}
					}
				}
				// While the player is more than 0.2 above the zombie, the capsule becomes a
				// trigger and stops blocking bodies physically. During a fall it stays a trigger.
				if(detectedPlayer != null && !m_fallingDown && detectedPlayer.transform.position.y > this.transform.position.y + 0.2f){
						
						GetComponent<CapsuleCollider>().isTrigger = true;
						
				}else if(!m_fallingDown){
					GetComponent<CapsuleCollider>().isTrigger = false;
				}
			if(detectedTarget == null){
					m_enemyAggr = false;
			}
			Transform target;
			if(m_enemyAggr){
				target = detectedTarget;
			}else{
				target = detectedPlayer;
			}
			
			//Check for detected, last second condition is just for precaution and can be deleted
			if (Detected && !m_fallingDown) {
					//Check for the detected player transform
					if (target != null) {
						// A 0.5 dead zone keeps the facing from flipping back and forth while the
						// target overlaps the zombie.
						if(Mathf.Abs(transform.position.x - target.position.x) > 0.5f){
						//Determine the direction the zombie is walking towards
					    if (transform.position.x > target.position.x) {
						    //Set facingright flag to the correct value
						    facingRight = false;
					    } else {
						    //Set facingright flag to the correct value
						    facingRight = true;
					    }
						}
					//Finally change facing direction if nessesary
					if (facingRight) {
						if(m_beside == false){
							// Each turn pins Z to the fixed play plane at -0.86. The yaw eases
							// toward 90 (right) or 270 (left) degrees, at a rate of 15 times
							// deltaTime.
							transform.position = new Vector3(transform.position.x, transform.position.y, -0.86f);
						    //If the trigger is on the rigth, rotate the body to face the correct direction
				            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 90, 0), Time.deltaTime * 15);
						}
					} else {
						if(m_beside == false){
							transform.position = new Vector3(transform.position.x, transform.position.y, -0.86f);
						    //If the trigger is on the left, rotate the body to face the correct direction
				            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 270, 0), Time.deltaTime * 15);
						}
					}
					
					if (firstDetection == false) {
						//Setting up the first detection
						startRun = Time.time + detectionTime;
						firstDetection = true;
					}
					
					//Detection condition
					if (Detected) {
						// The player sensor is only polled within 3 units on x. Otherwise
						// playerCollisions keeps its previous result.
						if(detectedPlayer != null && Mathf.Abs(detectedPlayer.position.x - transform.position.x) < 3){
							//Check for player detections
							playerCollisions = Physics.OverlapSphere (m_playerSensore.position, m_playerCheckRadius, m_layerPlayer);
						}
						bool isNearEnemy = false;
						if (m_enemyAggr) {
							//Check for enemy detections
							enemyCollisions = Physics.OverlapSphere (m_playerSensore.position, m_playerCheckRadius, m_enemyLayer);
							
							if (enemyCollisions != null && enemyCollisions.Length > 0 && m_enemyAggr == true) {
								for (int i = 0; i < enemyCollisions.Length; i++) {					
									GameObject enemy = enemyCollisions[i].gameObject;
									if(enemy != null){
										EnemyHealth _enemyHealth = enemy.GetComponentInParent<EnemyHealth>();
										if(_enemyHealth != null && _enemyHealth.gameObject != this.gameObject){
												isNearEnemy = true;
												//Set running animation to false
												running = false;
												//Enables root motion, just animation animation
												myAnim.applyRootMotion = true;
												//Set the beside flag
												m_beside = true;
												//Set the beside animation
												myAnim.SetBool("beside", true);
												myAnim.SetBool ("detected", false);
												//Set the melee animation
												myAnim.SetTrigger ("Atack");
										}
									}
								}
							}
						}
					//Checks if it collided with a player
					if (playerCollisions != null && playerCollisions.Length > 0 && isNearEnemy == false) {
						//Set running animation to false
						running = false;
						//Enables root motion, just animation animation
						myAnim.applyRootMotion = true;
						//Set the beside flag
						m_beside = true;
						//Set the beside animation
						myAnim.SetBool("beside", true);
						myAnim.SetBool ("detected", false);
						//Set the melee animation
						myAnim.SetTrigger ("Atack");
					} else if (isNearEnemy == false){//Just normal move
						//Check for beside animation
						if (myAnim.GetBool("beside")) {
							//Reset the beside flag
							myAnim.SetBool("beside", false);
							//Set the detected becasue the root motion flag is enabled
							myAnim.SetBool ("detected", true);
							//Set running animation to true
							running = true;
							//Reset the movespeed to the running speed
							moveSpeed = runSpeed;
							//Set the attakc flag
							m_afterAtack = true;
						}
						//Set the beside flag
						m_beside = false;
						//Check for non facing right
						if (!facingRight) {
							//Check for running flag
							if (running) {
								//Disable root motion, recolocation is needed for a better control
								myAnim.applyRootMotion = false;
								//Set the velocity left
								myRB.velocity = new Vector3 (moveSpeed * -1, myRB.velocity.y, 0);
							} else {
								//Enable root motion
								myAnim.applyRootMotion = true;
							}							//Otherwise, the zombie is facing the right 
						} else if (facingRight) {
							//Check for running flag
							if (running) {
								//Disable root motion
								myAnim.applyRootMotion = false;
								//Set the velocity to right
								myRB.velocity = new Vector3 (moveSpeed * 1, myRB.velocity.y, 0);
							} else {
								//Enable root motion
								myAnim.applyRootMotion = true;
							}
						}
					}
				}
							
				
				//Check if the time to start running has passed and not running.
				if (!running && Detected && m_beside == false && startRun < Time.time) {
					//Set the moveSpeed to runnign speed
					moveSpeed = runSpeed;
					//Start running animation
					myAnim.SetTrigger ("run");
					//Start to run
					running = true;
					soundScreamZombie();
				}
			}else{
				playerController playerController = FindObjectOfType<playerController>();
				if(playerController != null){
					detectedPlayer = playerController.transform;
				}
			}
			}
		}
	}
	}
	
	/// <summary>
	/// A player leaving the trigger restarts the post-attack count.
	/// </summary>
	void OnTriggerExit(Collider other){
		if(m_enemyAggr == false && other.tag == "Player"){
			//Just for reset attack when a player exit
			m_delayAfterAtackCount = 0;
		}
	}
	
	//Function to enable hearing and sight detection
	protected void DetectedOn ()
	{
		// Grunts only on the change from undetected to detected.
		if(detectedPlayer == null && FindObjectOfType<playerController>() != null){
			detectedPlayer = FindObjectOfType<playerController>().transform;
		}
		//Null check
		if (detectedPlayer != null) {
			//Checks if the detected flag has been set already
			if(Detected == false){
				soundGruntZombie();	
			}
			//Set the flag
			Detected = true;
			//Null check
			if (myAnim != null) {
				//Set the detected animation
				myAnim.SetBool ("detected", Detected);
			}		
		}
	}
	
	private void DetectedOnEnemy(){
			//Set the flag
		if(m_enemyAggr){
			Detected = true;
			//Null check
			if (myAnim != null) {
				//Set the detected animation
				myAnim.SetBool ("detected", Detected);
			}		
		}
	}
	
	void OnTriggerEnter(Collider other){
		// The player is noticed on contact only when the zombie is not already fighting a rival
		// and not falling.
		if(m_enemyAggr == false && other.tag == "Player"&& !Detected && !m_fallingDown && !Detected){
			DetectedOn();				
		}
	}


}
