/*
 * Runs an enemy that notices the player through its trigger, then turns toward and chases either
 * the player or, when m_enemyAggr is set, a rival enemy along a fixed depth plane, starting melee
 * attacks when something overlaps its sensor sphere. FixedUpdate drives movement, falling and
 * attack state through Animator parameters and the Rigidbody. OnAnimatorIK reads the same
 * Detected, m_beside and hit fields to aim the hands and head at the target. hitHead, hitBody and
 * hitLegs spawn blood at the nearest hit point and reset countTime, sign and newHit, which shape
 * the IK reaction that follows. playerDamage, enemyDamage and targetDamage apply damage to
 * whatever overlaps the sensor.
 */
using UnityEngine;

public class Jason2EnemyZombie : MonoBehaviour
{
    /// <summary>
    /// Seconds between the first detected step and the switch to running; FixedUpdate adds it to
    /// Time.time to form startRun.
    /// </summary>
    public float detectionTime;
    /// <summary>
    /// Time.time after which a detected zombie that is neither running nor beside its target starts
    /// to run; set once, when firstDetection first becomes true.
    /// </summary>
    private float startRun;

    /// <summary>
    /// Once true, FixedUpdate calls DetectedOn or DetectedOnEnemy on every step that is not in the
    /// fall or stand-up state, so detection is kept up without the trigger.
    /// </summary>
    protected bool firstDetection;

    public float runSpeed;
    public float walkSpeed;

    public bool facingNone;

    /// <summary>
    /// Horizontal speed applied to the Rigidbody while running; it switches between walkSpeed and
    /// runSpeed.
    /// </summary>
    protected float moveSpeed;

    protected bool running;

    protected Rigidbody myRB;
    protected Animator myAnim;

    /// <summary>
    /// Transform of the scene's playerController; wherever it is found null it is looked up again
    /// with FindObjectOfType.
    /// </summary>
    protected Transform detectedPlayer;

    /// <summary>
    /// Rival transform chased and damaged while m_enemyAggr is set; when it is null, FixedUpdate
    /// clears m_enemyAggr so the player becomes the target again.
    /// </summary>
    public Transform detectedTarget;

    /// <summary>
    /// Centre of the overlap spheres of radius m_playerCheckRadius that decide attack range and who
    /// takes damage.
    /// </summary>
    public Transform m_playerSensore;

    public LayerMask m_layerPlayer;
    public LayerMask m_enemyLayer;
    public LayerMask m_axeLayer;

    protected bool Detected;

    protected Collider[] playerCollisions;
    protected Collider[] enemyCollisions;

    /// <summary>
    /// Fall request: when it is set and no fall is running, FixedUpdate fires the "fall" trigger
    /// and clears it.
    /// </summary>
    public bool m_fallDown;
    /// <summary>
    /// Stays true until layer 0 of the Animator reaches "idle0"; while it is set, detection,
    /// chasing and collider changes are held back.
    /// </summary>
    private bool m_fallingDown;
    public bool m_enemyAggr;
    /// <summary>
    /// While true, FixedUpdate leaves Z free and only waits for the zombie to come within 0.4 of
    /// m_PlaneZPosition; OnAnimatorIK does nothing and Start skips the depth snap.
    /// </summary>
    public bool m_backToPlane;

    public bool facingRight = true;

    protected float m_playerCheckRadius = 0.2f;

    /// <summary>
    /// Seconds since the last hit, advanced only in OnAnimatorIK while it is below hitTime, so it
    /// settles just past hitTime. If it ever equals hitTime exactly, neither hand branch runs.
    /// </summary>
    public float countTime;
    public float hitTime = 1.4f;
    private float m_rightHandWeight = 0.8f;
    private float m_leftHandWeight = 0.8f;
    private float m_rightHandWeightCount;
    private float m_leftHandWeightCount;
    /// <summary>
    /// Ceilings for the head and body look weights; the matching counters ramp up toward them after
    /// a hit and then back down.
    /// </summary>
    private float m_headWeight = 1f;
    private float m_bodyWeight = 1f;
    private float m_headWeightCount;
    private float m_bodyWeightCount;
    /// <summary>
    /// Offsets added to the zombie's own position to form its look-at point; the defaults of 100
    /// apply until the first hit rolls new ones.
    /// </summary>
    private float zOffset = 100f;
    private float yOffset = 100f;

    /// <summary>
    /// False while the head and body weights rise after a hit, true while they fall back.
    /// </summary>
    private bool sign;
    /// <summary>
    /// One-shot flag set by the hit methods so OnAnimatorIK rolls new look offsets once; cleared at
    /// the end of that IK pass.
    /// </summary>
    private bool newHit;
    /// <summary>
    /// When true, OnAnimatorIK sets no hand or look targets.
    /// </summary>
    private bool m_offIK;
    /// <summary>
    /// 1 for head, 2 for body, 3 for legs, set by the hit methods; the look reaction in
    /// OnAnimatorIK handles only 1 and 2.
    /// </summary>
    private int m_hitPart;
    /// <summary>
    /// Candidate spawn points for blood effects; the one closest in height to the hit is used.
    /// calculateDistanceHit returns 0 on an empty array, so the hit methods need at least one
    /// entry.
    /// </summary>
    public Transform[] hitPosition;

    /// <summary>
    /// Depth that ends the back-to-plane phase; Start and FixedUpdate snap Z to the literal -0.86,
    /// which matches this default.
    /// </summary>
    public float m_PlaneZPosition = -0.86f;

    public GameObject headBloodParticle;
    public GameObject bodyBloodParticle;
    public GameObject legsBloodParticle;
    /// <summary>
    /// True while the target is within attack range; it blocks the hand reach and the turn-and-snap
    /// while walking.
    /// </summary>
    protected bool m_beside;
    /// <summary>
    /// Set when the target leaves attack range after an attack; until it clears, OnTriggerExit does
    /// not drop the zombie back to walking.
    /// </summary>
    private bool m_afterAtack;
    private float m_delayAfterAtack = 1;
    /// <summary>
    /// Starts above m_delayAfterAtack so the first FixedUpdate resets it to 0. Once m_afterAtack is
    /// set, it grows by deltaTime until it reaches 1 second, after which m_afterAtack clears; at a
    /// 0.02 s step that is about 50 steps.
    /// </summary>
    private float m_delayAfterAtackCount = 5f;
    private bool m_firstDetection;

    // Use this for initialization
    private void Start()
    {
        m_enemyAggr = false;
        if (!m_backToPlane)
        {
            // Keeps the zombie on the play depth unless it spawned away from it and must walk back
            // first.
            transform.position = new Vector3(transform.position.x, transform.position.y, -0.86f);
        }
        m_fallDown = false;
        // Needs a playerController in the scene; without one FindObjectOfType returns null and
        // reading transform throws.
        detectedPlayer = FindObjectOfType<playerController>().transform;
        myRB = GetComponent<Rigidbody>();
        myAnim = GetComponent<Animator>();
        running = false;
        Detected = false;
        firstDetection = false;
        moveSpeed = walkSpeed;
        // Random.Range with ints returns 0 to 9, so values 6 to 9 flip the zombie: a 4 in 10
        // chance to start facing left.
        if (Random.Range(0, 10) > 5)
        {
            Flip();
        }
    }

    /// <summary>
    /// Only toggles the flag; FixedUpdate turns the body to match it.
    /// </summary>
    private void Flip()
    {
        facingRight = !facingRight;
    }

    /// <summary>
    /// Called by the Animator during the IK pass. Hands reach for the target while it is detected
    /// and not beside it; for hitTime after a hit, the head and body also turn toward a randomly
    /// offset point.
    /// </summary>
    private void OnAnimatorIK()
    {
        if (m_backToPlane)
        {
            return;
        }

        // Prefers the rival target, then the cached player, then a fresh player lookup; target
        // stays null if none is found.
        Transform target = null;
        if (detectedTarget != null)
        {
            target = detectedTarget;
        }
        else if (detectedPlayer != null)
        {
            target = detectedPlayer;
        }
        else if (FindObjectOfType<playerController>() != null)
        {
            detectedPlayer = FindObjectOfType<playerController>().transform;
            target = detectedPlayer;
        }

        if (!m_fallingDown)
        {
            if (Detected && !m_offIK)
            {
                if (target != null)
                {
                    // Aims one unit above the target's origin.
                    Vector3 pos = new Vector3(target.position.x, target.position.y + 1f, target.position.z);
                    if (!m_beside)
                    {
                        // For hitTime after a hit, the hands reach at half weight; after that they
                        // reach at full weight until the next hit resets countTime.
                        if (hitTime < countTime)
                        {
                            myAnim.SetIKPositionWeight(AvatarIKGoal.RightHand, 1f);
                            myAnim.SetIKPosition(AvatarIKGoal.RightHand, pos);

                            myAnim.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1f);
                            myAnim.SetIKPosition(AvatarIKGoal.LeftHand, pos);
                        }
                        else if (hitTime > countTime)
                        {
                            myAnim.SetIKPositionWeight(AvatarIKGoal.RightHand, 0.5f);
                            myAnim.SetIKPosition(AvatarIKGoal.RightHand, pos);

                            myAnim.SetIKPositionWeight(AvatarIKGoal.LeftHand, 0.5f);
                            myAnim.SetIKPosition(AvatarIKGoal.LeftHand, pos);
                        }
                    }
                    // The look reaction runs only in the window after a hit, while countTime is
                    // still below hitTime.
                    if (hitTime > countTime)
                    {
                        if (!sign)
                        {
                            // The weights rise at 3 per second and fall at 1 per second: from 0
                            // both pass 1 after about 0.34 s, sign flips, and they take about
                            // another second to reach 0. Both must strictly exceed 1 for the flip.
                            if (m_headWeightCount < m_headWeight)
                            {
                                m_headWeightCount += Time.deltaTime * 3;
                            }
                            if (m_bodyWeightCount < m_bodyWeight)
                            {
                                m_bodyWeightCount += Time.deltaTime * 3;
                            }
                            if (m_headWeightCount > m_headWeight && m_bodyWeightCount > m_bodyWeight)
                            {
                                sign = true;
                            }
                        }
                        else
                        {
                            if (m_headWeightCount > 0)
                            {
                                m_headWeightCount -= Time.deltaTime;
                            }
                            if (m_bodyWeightCount > 0)
                            {
                                m_bodyWeightCount -= Time.deltaTime;
                            }
                        }
                        // SetLookAtWeight takes overall, body and head weights: a head hit swings
                        // only the head with the ramped weight, while a body hit ramps the body
                        // and holds the head at full. Legs hits set no look weight.
                        if (m_hitPart == 1)
                        {
                            myAnim.SetLookAtWeight(1f, 0f, m_headWeightCount);
                        }
                        else if (m_hitPart == 2)
                        {
                            myAnim.SetLookAtWeight(1f, m_bodyWeightCount, m_headWeight);
                        }
                        if (newHit)
                        {
                            if (m_hitPart == 1)
                            {
                                // Integer ranges: head hits look 20–49 units up and 10–39 units
                                // off in depth, body hits only 1–4 each, so head hits throw the
                                // head much further.
                                yOffset = Random.RandomRange(20, 50);
                                zOffset = Random.Range(10, 40);
                            }
                            if (m_hitPart == 2)
                            {
                                yOffset = Random.RandomRange(1, 5);
                                zOffset = Random.Range(1, 5);
                            }
                            // Same 4 in 10 chance as in Start to mirror the depth offset to the
                            // other side.
                            if (Random.Range(0, 10) > 5)
                            {
                                zOffset *= -1;
                            }
                        }
                        // Relative to the zombie's own position, not the target's.
                        Vector3 lookPosition = new Vector3(transform.position.x, transform.position.y + yOffset, transform.position.z + zOffset);
                        myAnim.SetLookAtPosition(lookPosition);

                        countTime += Time.deltaTime;
                        newHit = false;
                    }
                }
            }
        }
    }

    public void axeDamage()
    {
    }

    /// <summary>
    /// Damages at most one other enemy per call: the loop breaks after the first hit. An overlapped
    /// ThrowZombie is made to target this zombie and becomes aggressive even when no damage is
    /// dealt. The 25 damage applies only while detectedTarget is set.
    /// </summary>
    public void enemyDamage()
    {
        enemyCollisions = Physics.OverlapSphere(m_playerSensore.position, m_playerCheckRadius, m_enemyLayer);

        if (enemyCollisions.Length > 0)
        {
            for (int i = 0; i < enemyCollisions.Length; i++)
            {
                GameObject enemy = enemyCollisions[i].gameObject;
                if (enemy != null)
                {
                    EnemyHealth enemyHealthScript = enemy.GetComponentInParent<EnemyHealth>();
                    if (enemyHealthScript != null)
                    {
                        // Skips this zombie's own health component, which the sphere can overlap.
                        if (enemyHealthScript.gameObject != gameObject)
                        {
                            ThrowZombie enemyThrow = enemy.GetComponentInParent<ThrowZombie>();
                            EnemyZombie enemyZombie = enemy.GetComponentInParent<EnemyZombie>();

                            if (enemyThrow != null)
                            {
                                Debug.Log("atack throw");
                                enemyThrow.detectedTarget = transform;
                                enemyThrow.m_enemyAggr = true;
                            }
                            else if (enemyZombie != null)
                            {
                                Debug.Log("atack zombie");
                            }
                            if (detectedTarget != null)
                            {
                                enemyHealthScript.CurHealth -= 25;
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// While not aggressive, deals 10 damage to the cached player's playerHealth when anything on
    /// the player layer overlaps the sensor. If the cached player is null, that call only looks it
    /// up and deals nothing. While aggressive it routes to enemyDamage.
    /// </summary>
    public void playerDamage()
    {
        if (!m_enemyAggr)
        {
            playerCollisions = Physics.OverlapSphere(m_playerSensore.position, m_playerCheckRadius, m_layerPlayer);

            if (playerCollisions.Length > 0)
            {
                if (detectedPlayer != null)
                {
                    playerHealth curentPlayerHealth = detectedPlayer.gameObject.GetComponent<playerController>().GetComponent<playerHealth>();
                    if (curentPlayerHealth != null)
                    {
                        curentPlayerHealth.addDamage(10);
                    }

                }
                else
                {
                    detectedPlayer = FindObjectOfType<playerController>().transform;
                }
            }
        }
        else
        {
            enemyDamage();
        }

    }

    /// <summary>
    /// Picks the damage path from whether a rival target exists. With no target, playerDamage still
    /// routes to enemyDamage if m_enemyAggr is set, and that call deals no damage because
    /// detectedTarget is null.
    /// </summary>
    public void targetDamage()
    {
        if (detectedTarget != null)
        {
            enemyDamage();
        }
        else
        {
            playerDamage();
        }
    }

    /// <summary>
    /// If the Animator was not yet cached, this call only caches it and the attack trigger fires on
    /// the next call.
    /// </summary>
    public void hitMelee()
    {
        if (myAnim != null)
        {
            myAnim.SetTrigger("atackMelee");
            myAnim.applyRootMotion = true;
        }
        else
        {
            myAnim = GetComponent<Animator>();
        }

    }

    /// <summary>
    /// Facing comes only from the x positions; when the player is missing, it is looked up and
    /// facingRight keeps its old value.
    /// </summary>
    void facingDirection()
    {
        if (detectedPlayer != null)
        {
            if (detectedPlayer.position.x > transform.position.x)
            {
                facingRight = true;
            }
            else
            {
                facingRight = false;
            }
        }
        else
        {
            detectedPlayer = FindObjectOfType<playerController>().transform;
        }
    }

    /// <summary>
    /// y is the world height of the hit; facing is updated first so the blood effect points the
    /// right way.
    /// </summary>
    public void hitHead(float y)
    {
        int currentIndex = calculateDistanceHit(y);
        facingDirection();
        Quaternion rotation;
        if (!facingRight)
        {
            rotation = Quaternion.Euler(0, 0, 0);
        }
        else
        {
            rotation = Quaternion.Euler(0, 180, 0);
        }
        GameObject hitObj = Instantiate(headBloodParticle, hitPosition[currentIndex].position, rotation);
        // Parented to the hit point so the effect follows it as the body animates.
        hitObj.transform.SetParent(hitPosition[currentIndex]);
        // These reset the IK hit reaction: a new offset roll, the rise phase again, and countTime
        // back to 0 so the hands reach at half weight for hitTime.
        newHit = true;
        sign = false;
        m_rightHandWeightCount = 0f;
        // Leaves m_hitPart set to 1 so OnAnimatorIK swings the head alone.
        m_leftHandWeightCount = 0;
        m_hitPart = 1;
        countTime = 0f;
    }

    /// <summary>
    /// Returns the index of the hit point whose height is nearest y; the -1 start makes the first
    /// entry always accepted, and ties keep the earlier one. With heights 1.7, 1.1 and 0.4 and y =
    /// 1.3, the distances are 0.4, 0.2 and 0.9, so it returns 1.
    /// </summary>
    private int calculateDistanceHit(float y)
    {
        float minDist = -1;
        int minIndex = 0;
        for (int i = 0; i < hitPosition.Length; i++)
        {
            float currentDist = Mathf.Abs(hitPosition[i].position.y - y);
            if (minDist > currentDist || minDist < 0)
            {
                minDist = currentDist;
                minIndex = i;
            }
        }
        return minIndex;
    }

    public void hitBody(float y)
    {
        facingDirection();
        Quaternion rotation;
        if (!facingRight)
        {
            // Body effects are turned 90 degrees from the head and legs rotations.
            rotation = Quaternion.Euler(0, -90, 0);
        }
        else
        {
            rotation = Quaternion.Euler(0, 90, 0);
        }
        int currentIndex = calculateDistanceHit(y);
        GameObject hitObj = Instantiate(bodyBloodParticle, hitPosition[currentIndex].position, rotation);
        hitObj.transform.SetParent(hitPosition[currentIndex]);
        newHit = true;
        sign = false;
        m_rightHandWeightCount = 0f;
        m_leftHandWeightCount = 0;
        m_hitPart = 2;
        countTime = 0f;
    }

    public void hitLegs(float y)
    {
        facingDirection();
        Quaternion rotation;
        if (!facingRight)
        {
            rotation = Quaternion.Euler(0, 0, 0);
        }
        else
        {
            rotation = Quaternion.Euler(0, 180, 0);
        }
        int currentIndex = calculateDistanceHit(y);
        GameObject hitObj = Instantiate(legsBloodParticle, hitPosition[currentIndex].position, rotation);
        hitObj.transform.SetParent(hitPosition[currentIndex]);
        newHit = true;
        sign = false;
        m_rightHandWeightCount = 0f;
        m_leftHandWeightCount = 0;
        // Legs hits get no look reaction in OnAnimatorIK, but resetting countTime still drops the
        // hands to half weight for hitTime.
        m_hitPart = 3;
        countTime = 0f;
    }

    /// <summary>
    /// Checks the state on Animator layer 0 only.
    /// </summary>
    private bool testIdleAnimation()
    {
        return myAnim.GetCurrentAnimatorStateInfo(0).IsName("idle0");
    }

    private bool testFallAnimation()
    {
        // Both the falling and stand-up states count as a fall.
        return myAnim.GetCurrentAnimatorStateInfo(0).IsName("falling") || myAnim.GetCurrentAnimatorStateInfo(0).IsName("StandUp");
    }

    /// <summary>
    /// Each physics step either steers back to the play plane or runs the behaviour in order: hit
    /// reaction, the after-attack timer, the fall state, detection, collider mode, the choice of
    /// target, then facing, attack or chase. Rotation is always frozen; Z position is frozen only
    /// outside the back-to-plane phase.
    /// </summary>
    private void FixedUpdate()
    {
        if(m_backToPlane)
        {
            if (myRB != null)
            {
                myRB.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
            }
            if (Detected)
            {
                myAnim.SetBool("detected", true);
            }
            // Once within 0.4 of the plane, normal behaviour resumes on the next step.
            if (Mathf.Abs(transform.position.z - m_PlaneZPosition) < 0.4f)
            {
                m_backToPlane = false;
            }
        }
        else
        {
            if (myRB != null)
            {
                myRB.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionZ;
            }
            else
            {
                myRB = GetComponent<Rigidbody>();
            }

            axeDamage();

            // During the hit reaction, root motion drives the body and the rest of the behaviour
            // is skipped for this step.
            if (myAnim.GetCurrentAnimatorStateInfo(0).IsName("ZombieReactionHit"))
            {
                myAnim.applyRootMotion = true;
            }
            else
            {
                if (m_delayAfterAtackCount < m_delayAfterAtack && m_afterAtack)
                {
                    m_delayAfterAtackCount += Time.deltaTime;
                }
                else
                {
                    m_delayAfterAtackCount = 0;
                    m_afterAtack = false;
                }
                if (m_fallingDown)
                {
                    // The fall is over only when the Animator is back in "idle0".
                    m_fallingDown = !testIdleAnimation();

                }
                if (m_fallDown && !m_fallingDown)
                {

                    // The collider becomes a trigger during the fall and loses detection, running
                    // and speed, so the zombie must detect its target again afterward.
                    GetComponent<CapsuleCollider>().isTrigger = true;

                    running = false;
                    Detected = false;
                    moveSpeed = walkSpeed;
                    myAnim.SetTrigger("fall");
                    m_fallDown = false;
                    m_fallingDown = true;
                    myRB.velocity = new Vector3(0, 0, 0);
                    myAnim.SetBool("detected", false);
                }
                // While the fall or stand-up state plays, the same reset is held every step, and
                // the else-if keeps redetection from running until it ends.
                if (testFallAnimation())
                {
                    GetComponent<CapsuleCollider>().isTrigger = true;

                    running = false;
                    Detected = false;
                    moveSpeed = walkSpeed;
                    m_fallDown = false;
                    m_fallingDown = true;
                    myRB.velocity = new Vector3(0, 0, 0);
                    myAnim.SetBool("detected", false);
                }

                else if (firstDetection)
                {
                    if (m_enemyAggr)
                    {
                        DetectedOnEnemy();
                    }
                    else
                    {
                        DetectedOn();
                    }
                }
                if (detectedPlayer != null && !m_fallingDown)
                {
                    // While the player stands more than 0.2 units higher, the collider is a
                    // trigger; otherwise it is solid.
                    if (detectedPlayer.transform.position.y > transform.position.y + 0.2f)//jampFight
                    {
                        GetComponent<CapsuleCollider>().isTrigger = true;
                    }
                    else
                    {
                        GetComponent<CapsuleCollider>().isTrigger = false;
                    }
                }
                else if (!m_fallingDown)
                {
                    GetComponent<CapsuleCollider>().isTrigger = false;
                }
                if (detectedTarget == null)
                {
                    m_enemyAggr = false;
                }
                Transform Atacked;
                // The rival target is used only while m_enemyAggr survived the null check above.
                if (m_enemyAggr)
                {
                    Atacked = detectedTarget;
                }
                else
                {
                    Atacked = detectedPlayer;
                }

                if (Detected && !m_fallingDown)
                {
                    if (Atacked != null)
                    {
                        // A 0.5-unit dead zone keeps the facing from flipping back and forth while
                        // the target is nearly straight above or below.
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
                        if (facingRight)
                        {
                            if (!m_beside)
                            {
                                transform.position = new Vector3(transform.position.x, transform.position.y, -0.86f);
                                // The turn eases in at a rate of 15 times deltaTime; at a 0.02 s
                                // step that closes 30% of the remaining angle each step.
                                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 90, 0), Time.deltaTime * 15);
                            }
                        }
                        else if (!m_beside)
                        {
                            transform.position = new Vector3(transform.position.x, transform.position.y, -0.86f);
                            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 270, 0), Time.deltaTime * 15);
                        }

                        if (!firstDetection)
                        {
                            // Starts the detectionTime countdown to running, once per detection.
                            startRun = Time.time + detectionTime;
                            firstDetection = true;
                        }

                        if (Detected)
                        {
                            playerCollisions = Physics.OverlapSphere(m_playerSensore.position, m_playerCheckRadius, m_layerPlayer);
                            enemyCollisions = Physics.OverlapSphere(m_playerSensore.position, m_playerCheckRadius, m_enemyLayer);

                            bool isNearEnemy = false;
                            if (enemyCollisions.Length > 0)
                            {
                                // Rival enemies start an attack only while aggressive; any other
                                // zombie's health in the sphere triggers it and blocks the player
                                // attack below.
                                if (m_enemyAggr)
                                {
                                    for (int i = 0; i < enemyCollisions.Length; i++)
                                    {
                                        GameObject enemyColObj = enemyCollisions[i].gameObject;
                                        if (enemyColObj != null)
                                        {
                                            EnemyHealth enemyHealthScript = enemyColObj.GetComponentInParent<EnemyHealth>();
                                            if (enemyHealthScript != null)
                                            {
                                                if (enemyHealthScript.gameObject != gameObject)
                                                {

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
                            }

                            if (playerCollisions.Length > 0 && !isNearEnemy)//test for atack
                            {
                                running = false;
                                myAnim.applyRootMotion = true;
                                m_beside = true;
                                myAnim.SetBool("beside", true);
                                myAnim.SetBool("detected", false);
                                myAnim.SetTrigger("Atack");
                            }
                            else if(!isNearEnemy)
                            {
                                // On leaving range after an attack, it goes straight to running
                                // and opens the after-attack grace period.
                                if(myAnim.GetBool("beside"))
                                {
                                    myAnim.SetBool("beside", false);
                                    myAnim.SetBool("detected", true);
                                    running = true;
                                    moveSpeed = runSpeed;
                                    m_afterAtack = true;
                                }
                                m_beside = false;
                                if (!facingRight)
                                {
                                    if (running)
                                    {
                                        myAnim.applyRootMotion = false;
                                        // Only x is driven; y keeps gravity and z is forced to 0
                                        // to stay on the plane.
                                        myRB.velocity = new Vector3(moveSpeed * -1, myRB.velocity.y, 0);
                                    }
                                    else
                                    {
                                        myAnim.applyRootMotion = true;
                                    }
                                }
                                else if (facingRight)
                                {
                                    if (running)
                                    {
                                        myAnim.applyRootMotion = false;
                                        myRB.velocity = new Vector3(moveSpeed * 1, myRB.velocity.y, 0);
                                    }
                                    else
                                    {
                                        myAnim.applyRootMotion = true;
                                    }
                                }
                            }

                        }
                        // Starts the run once the detection delay from startRun has passed, unless
                        // the zombie is already running or beside its target.
                        if (!running && Detected && !m_beside && startRun < Time.time)//test for atack
                        {
                            moveSpeed = runSpeed;
                            myAnim.SetTrigger("run");
                            running = true;
                        }
                    }
                    else
                    {
                        // Atacked can be null here only when the player is, since the rival target
                        // is dropped once it is null.
                        detectedPlayer = FindObjectOfType<playerController>().transform;
                    }
                }
            }
        }        
    }

    /// <summary>
    /// When the player leaves the trigger, a running zombie goes back to walking unless the
    /// after-attack grace is active. The counter reset restarts that grace from 0.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (!m_enemyAggr && other.tag == "Player")
        {
            if (running && !m_afterAtack)
            {
                myAnim.SetTrigger("run");
                moveSpeed = walkSpeed;
                running = false;
            }
            m_delayAfterAtackCount = 0;
        }
    }

    /// <summary>
    /// Always refreshes the player lookup before marking detection and telling the Animator.
    /// </summary>
    protected void DetectedOn()
    {
        detectedPlayer = FindObjectOfType<playerController>().transform;
        Detected = true;
        if (myAnim != null)
        {
            myAnim.SetBool("detected", Detected);
        }
    }

    /// <summary>
    /// Does nothing unless the zombie is aggressive toward a rival.
    /// </summary>
    private void DetectedOnEnemy()
    {
        if (m_enemyAggr)
        {
            Detected = true;
            if (myAnim != null)
            {
                myAnim.SetBool("detected", Detected);
            }
        }
    }

    /// <summary>
    /// Notices only an object tagged "Player", and only while not aggressive, not already detected
    /// and not falling.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (!m_enemyAggr && other.tag == "Player" && !Detected && !m_fallingDown)
        {
            DetectedOn();
        }
    }
}
