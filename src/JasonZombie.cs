/*
 * Runs a heavy enemy built on EnemyZombie that treats the player as already noticed from Start
 * and, on each physics step with Detected set, targets the player or a rival. Any other enemy
 * inside its sensor sphere gets addDamageForDie; a player in range starts an attack, and otherwise
 * the enemy starts running at a fixed speed after a 2-second delay. Root motion is off except
 * during the "JasonAtack" state. AlignmentCrawlRun pulls the height back to the last y recorded
 * while root motion was off.
 */
using UnityEngine;

public class JasonZombie : EnemyZombie
{
    private float alignmentDirrectionDelay = 0.12f;
    private float alignmentDirrectionDelayCount;

    private Vector3 lookPosition;

    public GameObject m_cleaverRight;
    public GameObject m_cleverLeft;
    public GameObject m_core;

    /// <summary>
    /// Height recorded on each step while root motion is off; AlignmentCrawlRun uses it to undo
    /// lifts caused by root motion.
    /// </summary>
    private float yCoordBase;

    private CapsuleCollider m_capsuleCollider;

    private bool facingRightTemp;

    /// <summary>
    /// Seconds out of attack range before running starts. The counter only grows here, so after the
    /// first 2 seconds running resumes at once whenever the player leaves range.
    /// </summary>
    private float delayBeforeRun = 2f;
    private float delayBeforeRunCount;

    public int m_radious;

    private bool m_airAtackPlayer;
    private bool m_rangeAtackStart;
    private int indexOfBullets;

    // Use this for initialization
    public void Start()
    {
        // Set so the zombie counts as already detected from the start.
        firstDetection = true;
        m_capsuleCollider = GetComponent<CapsuleCollider>();
        if (myAnim == null)
        {
            myAnim = GetComponent<Animator>();
        }
        myRB = GetComponent<Rigidbody>();
    }

    private void AnimationEventOnRootMotion()
    {
        myAnim.applyRootMotion = true;
    }

    private void AnimationEventOffRootMotion()
    {
        myAnim.applyRootMotion = false;
    }

    public void RangeAtackStart()
    {
        m_rangeAtackStart = true;
        indexOfBullets = 0;
    }

    /// <summary>
    /// Acts only while root motion is on. A rise of more than 0.2 above yCoordBase is snapped back:
    /// with a base of 0, a y of 0.3 becomes 0 while 0.15 is kept. Z is always reset to the plane.
    /// </summary>
    public void AlignmentCrawlRun()
    {
        if (myAnim.applyRootMotion)
        {
            alignmentDirrectionDelayCount = 0;

            if (yCoordBase + 0.2f < transform.position.y)
            {
                transform.position = new Vector3(transform.position.x, yCoordBase, -0.86f);
            }
            else
            {
                transform.position = new Vector3(transform.position.x, transform.position.y, -0.86f);
            }
        }
    }

    private bool JasonTestAtack()
    {
        return myAnim.GetCurrentAnimatorStateInfo(0).IsName("JasonAtack");
    }

    /// <summary>
    /// Missing components are fetched lazily at the top of each step. The chase and attack logic
    /// runs only while Detected is set.
    /// </summary>
    private void FixedUpdate()
    {
        m_offIK = true;
        bool attacking = false;
        if (myAnim == null)
        {
            myAnim = GetComponent<Animator>();
        }
        if (myRB == null)
        {
            myRB = GetComponent<Rigidbody>();
        }
        axeDamage();

        if (!myAnim.applyRootMotion)
        {
            yCoordBase = transform.position.y;
        }

        if (Detected)
        {
            if (m_capsuleCollider == null)
            {
                m_capsuleCollider = GetComponent<CapsuleCollider>();
            }
            // Without a rival target the aggression is dropped, so Atacked is the player.
            if (detectedTarget == null)
            {
                m_enemyAggr = false;
            }
            if (detectedPlayer != null)
            {
                Transform Atacked;
                if (m_enemyAggr)
                {
                    Atacked = detectedTarget;
                }
                else
                {
                    Atacked = detectedPlayer;
                }
                playerCollisions = Physics.OverlapSphere(m_playerSensore.position, m_playerCheckRadius, m_layerPlayer);
                enemyCollisions = Physics.OverlapSphere(m_playerSensore.position, m_playerCheckRadius, m_enemyLayer);

                // Needs at least two enemy-layer colliders in the sphere. The call is made once
                // per collider, so an enemy with several colliders in range gets more than one
                // addDamageForDie.
                if (enemyCollisions != null && enemyCollisions.Length > 1)
                {
                    foreach (Collider col in enemyCollisions)
                    {
                        if (col != null)
                        {
                            EnemyHealth en = col.GetComponentInParent<EnemyHealth>();
                            if (en != null)
                            {
                                // This zombie's own health is skipped.
                                if (en.gameObject == this.gameObject)
                                {
                                    continue;
                                }
                                
                                en.addDamageForDie(Vector3.forward);
                            }
                        }
                    }
                }

                if (playerCollisions.Length > 0)
                {
                    running = false;
                    myAnim.applyRootMotion = true;
                    m_beside = true;
                    myAnim.SetBool("beside", m_beside);
                    myAnim.SetBool("detected", false);
                    myAnim.SetTrigger("Atack");
                }
                else
                {
                    m_beside = false;
                    myAnim.SetBool("beside", m_beside);
                    // Counts time spent out of range before the run starts.
                    if (delayBeforeRun > delayBeforeRunCount)
                    {
                        delayBeforeRunCount += Time.deltaTime;
                    }
                    else
                    {
                        running = true;
                        myAnim.SetBool("run", true);
                    }

                }

                if (Mathf.Abs(transform.position.x - Atacked.position.x) > 0.5f)
                {
                    if (transform.position.x > Atacked.position.x)
                    {
                        facingRight = false;
                    }
                    else
                    {
                        facingRight = true;
                    }
                }
                // Root motion stays on only while the attack state plays; otherwise the Rigidbody
                // velocity drives movement.
                attacking = JasonTestAtack();
                if (!attacking)
                {
                    myAnim.applyRootMotion = false;
                }
                if (facingRight)
                {
                    if (!attacking)
                    {
                        if (!m_beside)
                        {
                            transform.position = new Vector3(transform.position.x, transform.position.y, -0.86f);
                            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 90, 0), Time.deltaTime * 15);
                            // Running uses a fixed 5.5 units per second rather than runSpeed, with
                            // z velocity forced to 0.
                            if (running)
                                myRB.velocity = new Vector3(5.5f, myRB.velocity.y, 0);
                        }
                    }
                    else
                    {
                        // During the attack, the zombie is held on the plane and root motion moves
                        // it.
                        transform.position = new Vector3(transform.position.x, transform.position.y, -0.86f);
                        myAnim.applyRootMotion = true;
                    }
                }
                else
                {
                    if (!attacking)
                    {

                        if (!m_beside)
                        {
                            transform.position = new Vector3(transform.position.x, transform.position.y, -0.86f);
                            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 270, 0), Time.deltaTime * 15);
                            if (running)
                                myRB.velocity = new Vector3(-5.5f, myRB.velocity.y, 0);
                        }
                    }
                    else
                    {
                        transform.position = new Vector3(transform.position.x, transform.position.y, -0.86f);
                        myAnim.applyRootMotion = true;
                    }
                }
                facingRightTemp = facingRight;

            }
            else
            {
                // Detected but with no cached player: looks it up and skips this step's behaviour.
                detectedPlayer = FindObjectOfType<playerController>().transform;
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Calls the base DetectedOn only for an object tagged "Player", while not aggressive and
        // not yet detected.
        if (!m_enemyAggr && other.tag == "Player" && !Detected)
        {
            DetectedOn();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            // Leaving the trigger clears firstDetection, which Start had set.
            firstDetection = false;
        }
    }
}
