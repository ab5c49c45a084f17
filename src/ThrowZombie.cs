/*
 * Drives a zombie that throws cleavers at a target from range and switches to a melee attack up
 * close. FixedUpdate runs the per-step state machine: it picks the target (another enemy while
 * aggressive, else the player), turns toward it, runs, or stops to attack when the sensor sphere
 * finds the player or another enemy. ThrowBeginRight/Left show a held cleaver and ThrowRight/Left
 * release it as a spawned projectile. Each release bumps a shared counter, and after three throws
 * the zombie stops throwing and runs. The counter is reset by the scream animation state, by
 * losing an enemy target and by the player leaving the trigger.
 */
using UnityEngine;

public class ThrowZombie : EnemyZombie {
    private Vector3 lookPosition;
    private Animator m_animator;
    public GameObject m_cleaverRight;
    public GameObject m_cleverLeft;
    public GameObject m_core;
    /// <summary>
    /// Throws made in the current cycle, where 3 ends throwing. It is raised by
    /// ThrowRight/ThrowLeft, reset to 0 while screaming, when aggression ends or when the player
    /// leaves the trigger, and forced to 3 on a melee attack.
    /// </summary>
    private int m_countTrhow;
    private bool m_trowState;
    private bool m_testScreamZombie;
    //бросок топора
    public void ThrowBeginRight() {
        // Only makes the held prop visible; the projectile itself is spawned later by ThrowRight.
        m_cleaverRight.SetActive(true);
    }
    public void ThrowBeginLeft() {
        m_cleverLeft.SetActive(true);
    }

    void Awake() {
        m_saveDataObj = FindObjectOfType<saveDataObj>();
        m_audioSource = GetComponent<AudioSource>();
        m_bulletManager = FindObjectOfType<bulletManager>();
    }


    public void soundScreamButcher()
    {
        if (m_bulletManager != null && m_audioSource != null)
        {
            m_bulletManager.soundScreamButcher(m_audioSource);
        }
    }
    //единичный бросок
    public void ThrowRight() {
        m_countTrhow++;
        m_cleaverRight.SetActive(false);

        // The projectile spawns at the held cleaver's pose, which was hidden just above, so the
        // visible cleaver seems to leave the hand. Linking the script to this zombie lets a hit on
        // another enemy turn that enemy against this one.
        GameObject bullet = Instantiate(m_core, m_cleaverRight.transform.position, m_cleaverRight.transform.rotation);
        if (bullet != null) {
            cleverScript script = bullet.GetComponent<cleverScript>();
            if (script != null) {
                script.m_throwZombie = this;
            }
            Rigidbody rb = bullet.GetComponent<Rigidbody>();
            if (rb) {
                // Spin and push depend on facing: facing right spins about -Z and pushes +X with
                // force 70, and facing left mirrors both.
                if (facingRight) {
                    rb.angularVelocity = Vector3.back * 120;
                    rb.AddForce(Vector3.right * 70);
                } else {
                    rb.angularVelocity = Vector3.forward * 120;
                    rb.AddForce(Vector3.left * 70);
                }
            }
        }
    }
    //левый бросок топора
    public void ThrowLeft() {
        m_countTrhow++;
        m_cleverLeft.SetActive(false);
        // Same release as ThrowRight but from the left-hand cleaver; both throws raise the same
        // counter.
        GameObject bullet = Instantiate(m_core, m_cleverLeft.transform.position, m_cleverLeft.transform.rotation);
        if (bullet != null) {
            cleverScript script = bullet.GetComponent<cleverScript>();
            if (script != null) {
                script.m_throwZombie = this;
            }
            Rigidbody rb = bullet.GetComponent<Rigidbody>();
            if (rb) {
                if (facingRight) {
                    rb.angularVelocity = Vector3.back * 120;
                    rb.AddForce(Vector3.right * 70);
                } else {
                    rb.angularVelocity = Vector3.forward * 120;
                    rb.AddForce(Vector3.left * 70);
                }
            }
        }
    }
    private bool testScreamZombie() {
        // True while animator layer 0 is in the ScreamZombie state; FixedUpdate freezes movement
        // and resets throwing during it.
        return myAnim.GetCurrentAnimatorStateInfo(0).IsName("ScreamZombie");
    }
    private void FixedUpdate() {


        axeDamage();


        m_testScreamZombie = testScreamZombie();
        if (!m_testScreamZombie) {

            // The animator gets the throw flag as it stood after the previous step; the flag is
            // updated below for the next step.
            myAnim.SetBool("TrowState", m_trowState);
            if (m_trowState && m_countTrhow < 3) {

            } else if (m_countTrhow >= 3) {
                m_trowState = false;
                running = true;
            }

            if (detectedTarget == null) {

                if (m_enemyAggr) {
                    // Losing the enemy target while aggressive restarts the throw cycle and
                    // switches back to the player as target.
                    m_countTrhow = 0;
                }
                m_enemyAggr = false;
            }

            Transform target;
            if (m_enemyAggr) {
                target = detectedTarget;
            } else {
                target = detectedPlayer;
            }

            if (Detected) {
                DetectedOn();

                if (m_countTrhow < 3) {
                    m_trowState = true;
                }
                if (target != null) {
                    // A 0.5-unit dead zone keeps facing from flipping back and forth when the
                    // target is nearly level with the zombie on X.
                    if (Mathf.Abs(transform.position.x - target.position.x) > 0.5f) {
                        if (transform.position.x > target.position.x) {
                            facingRight = false;
                        } else {
                            facingRight = true;
                        }
                    }

                    if (facingRight) {
                        // Z is pinned to one plane and yaw eases toward 90 or 270 degrees with a
                        // blend factor of deltaTime × 15 per step, so a turn spreads over several
                        // steps.
                        transform.position = new Vector3(transform.position.x, transform.position.y, -0.86f);
                        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 90, 0), Time.deltaTime * 15);
                    } else {
                        transform.position = new Vector3(transform.position.x, transform.position.y, -0.86f);
                        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 270, 0), Time.deltaTime * 15);

                    }




                    playerCollisions = Physics.OverlapSphere(m_playerSensore.position, m_playerCheckRadius, m_layerPlayer);
                    enemyCollisions = Physics.OverlapSphere(m_playerSensore.position, m_playerCheckRadius, m_enemyLayer);
                    bool isNearEnemy = false;
                    // Other enemies count only while aggressive; the parent EnemyHealth comparison
                    // skips this zombie's own colliders.
                    if (enemyCollisions.Length > 0 && m_enemyAggr) {
                        for (int i = 0; i < enemyCollisions.Length; i++) {
                            GameObject other = enemyCollisions[i].gameObject;
                            if (other != null) {
                                EnemyHealth enemyHealth = other.GetComponentInParent<EnemyHealth>();
                                if (enemyHealth != null) {
                                    if (enemyHealth.gameObject != gameObject) {
                                        isNearEnemy = true;
                                        Debug.Log("other enemy test");
                                        running = false;
                                        myAnim.applyRootMotion = true;
                                        myAnim.SetBool("beside", true);
                                        myAnim.SetBool("detected", false);
                                        myAnim.SetTrigger("Atack");
                                    }

                                }
                            }
                        }
                    }


                    // The player inside the sensor sphere, with no enemy close, means melee: both
                    // cleavers are shown, movement passes to root motion, and the count is set to
                    // 3 so no throws follow.
                    if (playerCollisions.Length > 0 && !isNearEnemy) {
                        m_cleaverRight.SetActive(true);
                        m_cleverLeft.SetActive(true);
                        running = false;
                        myAnim.applyRootMotion = true;
                        myAnim.SetBool("beside", true);
                        myAnim.SetTrigger("Atack");
                        m_trowState = false;
                        m_countTrhow = 3;

                    }

                    // Running drives the Rigidbody along X at runSpeed with root motion off,
                    // keeping the vertical speed; in every other case the body is held still.
                    if (running && !testScreamZombie()) {
                        m_cleaverRight.SetActive(true);
                        m_cleverLeft.SetActive(true);
                        myAnim.SetBool("beside", false);
                        //Если бежим
                        if (!facingRight) {

                            if (running) {
                                myAnim.applyRootMotion = false;
                                myRB.velocity = new Vector3(runSpeed * -1, myRB.velocity.y, 0);
                            } else {

                                myAnim.applyRootMotion = true;
                            }
                        } else if (facingRight) {

                            if (running) {
                                myAnim.applyRootMotion = false;
                                myRB.velocity = new Vector3(runSpeed * 1, myRB.velocity.y, 0);
                            } else {
                                myAnim.applyRootMotion = true;
                            }

                        }
                    } else {
                        myRB.velocity = new Vector3(0, 0, 0);
                    }
                }
            }
        } else {
            // During the scream the zombie stops and the throw cycle restarts from zero.
            m_trowState = false;

            running = false;
            myRB.velocity = new Vector3(0, 0, 0);
            m_countTrhow = 0;
        }
    }

    void OnTriggerExit(Collider other) {
        if (other.tag == "Player") {
            // Only a running zombie reacts here: it screams, stops and resets its count, so
            // throwing can start over on the next detection.
            if (running) {
                myAnim.SetTrigger("Scream");
                myRB.velocity = new Vector3(0, 0, 0);
                running = false;
                m_countTrhow = 0;
            }
        }
    }
}
