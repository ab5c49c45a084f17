/*
 * Drives a zombie that fights players and enemies up close, throws its hammer at a player from mid
 * range and then walks back to pick it up. FixedUpdate runs the loop each physics step: it picks a
 * target, turns toward it, looks for bodies to hit with overlap spheres and sets animator
 * parameters and the running flag. m_hammeOnArm is the state shared by all methods: ThrowRight
 * clears it and spawns the projectile, peek sets it again and destroys the projectile, and
 * FixedUpdate uses it to choose between chasing the thrown hammer and chasing a foe. Trigger
 * callbacks start detection.
 */
using UnityEngine;

public class HammerZombie: EnemyZombie {

    private Vector3 lookPosition;

    private Animator m_animator;

	public GameObject m_hammerRight;

    private GameObject m_clever;

	public GameObject m_core;

    private int m_countTrhow = 0;

    private bool m_trowState = false;

    private bool m_testScreamZombie;

    private bool m_throwFlag = false;

    private float m_delayThrow = 0.4f;

    private float m_delayThrowCount = 0;

    /// <summary>
    /// True while the hammer is held. While false, m_clever holds the thrown projectile and
    /// FixedUpdate walks toward it instead of any foe.
    /// </summary>
    private bool m_hammeOnArm = true;

    private bool besideOfHammer = false;

    public void ThrowBeginRight() {
        m_hammerRight.SetActive(true);
    }

    /// <summary>
    /// Spawns m_core at the arm hammer's position and rotation and hides the arm copy. It gives the
    /// projectile's hummerScript a reference back to this zombie, then pushes its Rigidbody with a
    /// force of 370 along x toward the facing side.
    /// </summary>
    public void ThrowRight() {
        m_countTrhow ++;
        m_clever = Instantiate(m_core,m_hammerRight.transform.position,m_hammerRight.transform.rotation);
        m_hammeOnArm = false;
        m_hammerRight.SetActive(false);
        if (m_clever != null) {
            hummerScript hammerScr = m_clever.GetComponent<hummerScript>();
            if (hammerScr != null) {
                hammerScr.m_throwZombie = this;
            }
            Rigidbody rb = m_clever.GetComponent<Rigidbody>();
            if (rb) {
                if (facingRight) {
                    rb.AddForce(Vector3.right*370);
                }
                else {
                    rb.AddForce(Vector3.left*370);
                }
            }
        }
        DetectedOn();
    }
    /// <summary>
    /// True while animator layer 0 is in the "ThrowHammer 1" state. FixedUpdate uses it to hold off
    /// turning and moving until the throw has finished.
    /// </summary>
    bool testThrow() {
        return myAnim.GetCurrentAnimatorStateInfo(0).IsName("ThrowHammer 1");
    }

    bool testScreamZombie() {
        return myAnim.GetCurrentAnimatorStateInfo(0).IsName("ScreamZombie");
    }

    public void TrhowHammer() {
        // Throws only while a prefab is set and the hammer is held, so repeated calls cannot spawn
        // a second projectile.
        if (m_core != null && m_hammeOnArm) {

            ThrowRight();
        }  
    }

    public void peek() {
        if (!m_hammeOnArm) {
            // Pickup finishes only within 0.5 units of the projectile on x. The animator flags are
            // then reset so the zombie goes back to chasing a foe.
            if (Mathf.Abs(transform.position.x - m_clever.transform.position.x) < 0.5f) {   
                m_beside = false;          
                m_hammeOnArm = true;
                Destroy(m_clever);
                m_hammerRight.active = true;
                m_hammerRight.SetActive(true);
                besideOfHammer = false;
                myAnim.SetBool("peek",false);
                myAnim.SetBool("detected",true);
                m_clever = null;
                running = true;
                m_throwFlag = false;
                DetectedOn();
            }
        }
    }

    
    void FixedUpdate() {
        // Drops the reference while the hammer is held, so target selection never points at an old
        // projectile.
        if (m_hammeOnArm) {
            m_clever = null;
        }
        axeDamage();

        if (myAnim != null) {
            myAnim.SetBool("hammerOnArm",m_hammeOnArm);
            m_throwFlag = testThrow();
            if (!m_throwFlag && !Detected && firstDetection) {
                m_beside = false;
                Detected = true; 
            }
        }
        if (Detected) {
            Debug.Log("3");
            Transform target = null;
            // Without an enemy target, aggression ends and the zombie falls back to the player.
            // The throw counter resets only on that change from aggressive to not.
            if (detectedTarget == null) {
                Debug.Log("5");
                if (m_enemyAggr) {
                    m_countTrhow = 0;
                }
                m_enemyAggr = false;
            }
            Debug.Log("6 m_hammeOnArm = " + m_hammeOnArm + " m_enemyAggr = " + m_enemyAggr);
            // Target priority: the thrown hammer first, then the enemy target while aggressive,
            // otherwise the player.
            if (!m_hammeOnArm) {
                if (m_clever != null) {
                    target = m_clever.transform;
                }
            }
            else if (m_enemyAggr) {
                target = detectedTarget;
            }
            else {
                Debug.Log("ewooewkfoewkfowe");
                target = detectedPlayer;
            }
            if (Detected && !testThrow()) {
                Debug.Log("siuda!!!");
                if (target != null) {
                    Debug.Log("!= null");
                    // A 0.5 dead zone keeps the zombie from flipping its facing while it stands
                    // almost level with the target.
                    if (Mathf.Abs(transform.position.x - target.position.x) > 0.5f) {
                        Debug.Log("11");
                        if (transform.position.x > target.position.x) {
                            facingRight = false;
                        }
                        else {
                            facingRight = true;
                        }
                    }
                    if (m_hammeOnArm) {
                        besideOfHammer = false;
                    }

                    Debug.Log("m_hammeOnArm = " + m_hammeOnArm);
                    bool pickingUp = false;
                    if (!m_hammeOnArm) {
                        // Within 0.3 of the hammer it enters pickup: it plays peek and stops
                        // running. Facing is corrected only between 0.2 and 0.3, so at 0.25 it
                        // turns toward the hammer and at 0.1 it keeps its facing.
                        if (Mathf.Abs(transform.position.x - target.position.x) < 0.3f) {
                            Debug.Log("22");
                            if (Mathf.Abs(transform.position.x - target.position.x) > 0.2) {
                                Debug.Log("33");
                                if (transform.position.x > target.position.x) {
                                    facingRight = false;
                                }
                                else {
                                    facingRight = true;
                                }
                            }
                            myAnim.SetBool("peek",true);
                            Debug.Log("podbejal");
                            myAnim.SetBool("beside",false);
                            running = false;
                            besideOfHammer = true;
                            pickingUp = true;
                        }
                    }
                    // Outside pickup range the peek and besideofhammer flags are always cleared.
                    if (!pickingUp) {
                        if (m_hammeOnArm) {
                            Debug.Log("44");
                            myAnim.SetBool("peek",false);
                            besideOfHammer = false;
                        }
                        else {
                            myAnim.SetBool("peek",false);
                            besideOfHammer = false;
                        }
                    }

                    // Turns toward yaw 90 or 270. Inside FixedUpdate, Time.deltaTime is the fixed
                    // step, so at a 0.02 step each call covers 0.3 of the remaining angle.
                    if (facingRight) {
                        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 90, 0),Time.deltaTime * 15);
                    }
                    else {

                        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 270, 0), Time.deltaTime * 15);
                    }

                    playerCollisions = Physics.OverlapSphere(m_playerSensore.position, m_playerCheckRadius, m_layerPlayer);
                    enemyCollisions = Physics.OverlapSphere(m_playerSensore.position, m_playerCheckRadius, m_enemyLayer);

                    bool isNearEnemy = false;
                    // Enemy hits count only while aggressive. The EnemyHealth owner is compared
                    // with this object so the zombie's own colliders are skipped.
                    if (enemyCollisions.Length > 0 && m_enemyAggr) {
                        for(int i = 0; i < enemyCollisions.Length; i++) {
                            GameObject _gameobject = enemyCollisions[i].gameObject;
                            if (_gameobject != null) {
                                EnemyHealth _health = _gameobject.GetComponentInParent<EnemyHealth>();
                                if (_health != null && _health.gameObject != this.gameObject) {
                                    isNearEnemy = true;
                                    Debug.Log("other enemy test");
                                    running = false;
                                    myAnim.applyRootMotion = true;
                                    Debug.Log("besside true");
                                    myAnim.SetBool("beside",true);
                                    myAnim.SetBool("detected",false);
                                    myAnim.SetTrigger("Atack");
                                }
                            }
                            
                        }
                    }
                    // A player in range triggers a melee attack only when no enemy was hit this
                    // step. It also ends the throw state and sets the counter to 3.
                    if (playerCollisions.Length > 0 && !isNearEnemy) {
                        
                        running = false;
                        myAnim.applyRootMotion = true;
                        Debug.Log("beside true 312");
                        myAnim.SetBool("beside",true);
                        myAnim.SetTrigger("Atack");

                        m_trowState = false;
                        m_countTrhow = 3;
                    }
                    else if (!isNearEnemy) {
                        Debug.Log("beside false!!!");
                        myAnim.SetBool("beside",false); 
                    }

                    // Throw window: hammer in hand, not aggressive, and the player more than 3 and
                    // less than 10 units away on x. At 5 it throws; at 2 or 12 it does not.
                    if (detectedPlayer != null && m_hammeOnArm && !m_enemyAggr) {
                        if (Mathf.Abs(detectedPlayer.position.x - transform.position.x) > 3) {
                            if (Mathf.Abs(detectedPlayer.position.x - transform.position.x) < 10) {
                                m_throwFlag = true;
                                Detected = false;
                                running = false;
                                myAnim.SetTrigger("throwHammer");
                                myAnim.SetBool("detected",false);
                                myAnim.SetBool("beside",false);
                            }
                        }
                    }
                    else if (!pickingUp && !myAnim.GetBool("beside")) {
                        Debug.Log("4");
                        running = true;
                    }
                    // Every branch here sets applyRootMotion to true, so movement while running
                    // comes from the animation's root motion.
                    if (running) {
                        Debug.Log("beside false");
                        if (!facingRight) {
                            if (running) {                     
                                myAnim.applyRootMotion = true;
                            }
                            else {
                                 myAnim.applyRootMotion = true;
                            }
                        }
                        else if (facingRight) {
                            if (running) {
                                myAnim.applyRootMotion = true;
                            }
                            else {              
                                myAnim.applyRootMotion = true;
                            }
                        }
                    }
                    else {
                    }
                }

            }
        }
        else {
            // Undetected: stop and reset the throw state and counter.
            m_trowState = false;
            running = false;
            m_countTrhow = 0;
        }
        // Sent every step so the animator always matches the pickup state chosen above.
        myAnim.SetBool("besideofhammer",besideOfHammer);


    }

    void OnTriggerExit(Collider other) {
    	
        if (other.tag == "Player") {
            // Leaving a player's trigger while running resets the throw counter.
            if (running) {
            	m_countTrhow = 0;
            }
        }
    }

    void OnTriggerEnter(Collider other) {
        // A player entering the trigger marks first detection, but only when not aggressive toward
        // enemies. DetectedOn is skipped while a throw is under way.
        if (!m_enemyAggr) {
            if (other.tag == "Player") { 
                if (!Detected) {
                    firstDetection = true;
                    if (!m_throwFlag) {
                        DetectedOn();
                    }
                }
            }
        }
    }



}
