/*
 * Drives a side-scrolling player body. Each physics step it shows the selected weapon, aims the
 * shoulder at a point set from the on-screen joystick, and sets facing from that point. It also
 * handles jumping, the ground test, horizontal movement and the fire and melee animator flags,
 * then writes the Rigidbody velocity. Weapon choice is the integer m_weaponModel (1 pistol, 2
 * rifle, 3 axe), which FixedUpdate, the reload and shoot hooks, next/previous and lootWeapon all
 * read or set. Ownership of the pistol and rifle is loaded from saveDataObj in Awake and written
 * back by lootWeapon. Update only handles landing on an enemy body after entering an enemy
 * trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class playerController : MonoBehaviour
{
    /// <summary>
    /// Owned-gun flags: copied from saveDataObj in Awake, set by lootWeapon, and checked before any
    /// switch to model 1 or 2.
    /// </summary>
    public bool m_pistol;
    public bool m_rifle;
    /// <summary>
    /// Mirrored into IKHandler every physics step: true while |move| exceeds 0.1 and the player is
    /// not firing.
    /// </summary>
    public bool m_runFlag;
    /// <summary>
    /// Mirrored into IKHandler from grounded as it stood before this step's ground test.
    /// </summary>
    public bool m_jumpFlag;

    /// <summary>
    /// Each speed is multiplied by move, which runs from -1 to 1. runSpeed applies when the
    /// animator's runForward is positive, backSpeed when it is negative, and walkSpeed while
    /// sneaking or firing on the move.
    /// </summary>
    public float runSpeed;
    public float walkSpeed;
    public float backSpeed;
    private Rigidbody myRb;
    private Animator myAnim;
    private bool facingRight;
    private bool grounded;
    private Collider[] groundCollisions;
    private Collider[] m_enemyCollisions;
    public LayerMask groundLayer;
    public LayerMask m_enemyLayer;
    public LayerMask m_enemyBodyLayer;
    public Transform groundCheck;
    /// <summary>
    /// Radius of the feet overlap test. MeleeAtackEnemy reaches twice this (0.4), and the
    /// touch-fire enemy test uses it unchanged.
    /// </summary>
    private float groundCheckRadius = 0.2f;
    public Transform m_enemyCheck;
    public float jumpHeight;
    /// <summary>
    /// 1 pistol, 2 rifle, 3 axe. Awake and Start both reset it to 3, so the player begins with the
    /// axe.
    /// </summary>
    public int m_weaponModel = 3;
    /// <summary>
    /// World point the shoulder looks at. JoysticAnimingPost rebuilds it each physics step, and
    /// HandleRotation and Flip derive facing from it.
    /// </summary>
    public Vector3 lookPos;
    public Transform shoulderTrans;
    private weaponSnapScrolling m_weaaponSnapScrolling;
    public saveDataObj m_saveDataObj;
    private Vector3 joysticPosition;
    private bool fire1;

    private bool fire1Melee;
    private int i;


    private float distance = 5f;

    /// <summary>
    /// Aim side, +1 or -1. It keeps its last value while the joystick x is zero, so the aim stays
    /// on the last side pushed.
    /// </summary>
    private float kX = 1;
    private bool sign = true;
    private bool m_firemeleeanimationmove;
    /// <summary>
    /// Smoothed horizontal input between about -1 and 1. It ramps 0.1 per physics step from the
    /// touch buttons and decays back to 0 on release.
    /// </summary>
    private float move;

    public g36Gun m_g36Gun;
    public pistolDesert m_pistolDesert;
    public fireAxe m_fireAxe;

    /// <summary>
    /// True between entering and leaving a trigger tagged enemy; while set, Update checks whether
    /// the player lands on an enemy body.
    /// </summary>
    private bool m_enterEnemyTag;

    /// <summary>
    /// If no saveDataObj exists yet, both ownership flags keep their Inspector values.
    /// </summary>
    private void Awake()
    {
        m_saveDataObj = FindObjectOfType<saveDataObj>();
        m_weaaponSnapScrolling = FindObjectOfType<weaponSnapScrolling>();
        if (m_saveDataObj != null)
        {
            m_pistol = m_saveDataObj.m_pistol;
            m_rifle = m_saveDataObj.m_rifle;
        }
        m_weaponModel = 3;
    }

    public bool getGrounded()
    {
        return grounded;
    }


    public bool GetFacingRight()
    {
        return facingRight;
    }


    /// <summary>
    /// Retries the save-object lookup in case it was not present at Awake. It also caches the
    /// Rigidbody and Animator, which FixedUpdate uses without null checks.
    /// </summary>
    private void Start()
    {
        if (m_saveDataObj == null)
        {
            m_saveDataObj = FindObjectOfType<saveDataObj>();
        }
        m_weaponModel = 3;
        myRb = GetComponent<Rigidbody>();
        myAnim = GetComponent<Animator>();
        facingRight = true;
    }

    /// <summary>
    /// Puts the rifle in its melee pose; StopAnimationPunch restores the carry pose. FixedUpdate
    /// applies these same two poses for model 2, depending on the animator state.
    /// </summary>
    public void StartAnimationPunch()
    {
        m_g36Gun.transform.localPosition = new Vector3(0.064f, -0.144f, 0.257f);
        m_g36Gun.transform.localRotation = Quaternion.Euler(-145.919f, 433.823f, -337.177f);
    }
    public void StopAnimationPunch()
    {
        m_g36Gun.transform.localPosition = new Vector3(-0.2103408f, -0.06373982f, 0.2418118f);
        m_g36Gun.transform.localRotation = Quaternion.Euler(-99.60899f, 344.559f, -252.573f);
    }
    /// <summary>
    /// x is always 10 units ahead on the kX side. With both axes non-zero, y starts 5 below the
    /// body for guns or 2 below for the axe; otherwise it starts 2 below for guns or level for the
    /// axe. Either way it adds 8 per unit of vertical tilt. Example: a gun, body y 0 and stick
    /// (0.5, 0.5) give y = -5 + 4 = -1.
    /// </summary>
    private void JoysticAnimingPost()
    {
        joysticPosition = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"), CnControls.CnInputManager.GetAxis("Vertical"), 0);
        if (joysticPosition.x > 0)
        {
            kX = 1;
        }
        else if (joysticPosition.x < 0)
        {
            kX = -1;
        }
        if (joysticPosition.y != 0 && joysticPosition.x != 0)
        {
            if (m_weaponModel == 1 || m_weaponModel == 2)
            {
                lookPos.y = transform.position.y - 5;
                lookPos.y += joysticPosition.y * 8;
            }
            else if(m_weaponModel == 3)
            {
                lookPos.y = transform.position.y - 2;
                lookPos.y += joysticPosition.y * 8;
            }
            lookPos.x = transform.position.x + 10 * kX;
        }
        else
        {
            lookPos.x = transform.position.x + 10 * kX;
            if (m_weaponModel == 1 || m_weaponModel == 2)
            {
                lookPos.y = transform.position.y - 2;
                lookPos.y += joysticPosition.y * 8;
            }
            else if (m_weaponModel == 3)
            {
                lookPos.y = transform.position.y;
                lookPos.y += joysticPosition.y * 8;
            }
        }
    }
    private void HandleAimingPos()
    {
        JoysticAnimingPost();
    }
    private void HandleShoulder()
    {
        shoulderTrans.LookAt(lookPos);
    }
    /// <summary>
    /// Facing follows the aim point, not movement: the body faces right when lookPos is to its
    /// right.
    /// </summary>
    private void HandleRotation()
    {
        if (transform.position.x < lookPos.x)
        {
            facingRight = true;
        }
        else
        {
            facingRight = false;
        }
    }

    /// <summary>
    /// Retries the save-object lookup every frame until one is found.
    /// </summary>
    private void Update()
    {
        if (m_saveDataObj == null)
        {
            m_saveDataObj = FindObjectOfType<saveDataObj>();
        }

        // Only the first enemy-body collider under the feet is examined.
        if (m_enterEnemyTag)
        {
            Collider[] enemyBodies = Physics.OverlapSphere(groundCheck.position, groundCheckRadius, m_enemyBodyLayer);
            if (enemyBodies.Length > 0)
            {
                if (enemyBodies[0].gameObject != null)
                {
                    // Only while falling, so brushing an enemy on the way up does not count as
                    // landing on it. The flag is cleared on a hit, so one landing sets m_fallDown
                    // once until the trigger is entered again.
                    if (myRb.velocity.y < 0)
                    {
                        m_enterEnemyTag = false;
                        // All three zombie types are checked in turn on that collider's parents,
                        // and the first component of each type found gets m_fallDown set.
                        EnemyZombie[] zombies = enemyBodies[0].GetComponentsInParent<EnemyZombie>();
                        if (zombies != null)
                        {
                            if (zombies.Length > 0)
                            {
                                zombies[0].m_fallDown = true;
                            }
                        }
                        EnemyZombieExtrime[] extremeZombies = enemyBodies[0].GetComponentsInParent<EnemyZombieExtrime>();
                        if (extremeZombies != null)
                        {
                            if (extremeZombies.Length > 0)
                            {
                                extremeZombies[0].m_fallDown = true;
                            }
                        }
                        Jason2EnemyZombie[] jason2Zombies = enemyBodies[0].GetComponentsInParent<Jason2EnemyZombie>();
                        if (jason2Zombies != null)
                        {
                            if (jason2Zombies.Length > 0)
                            {
                                jason2Zombies[0].m_fallDown = true;
                            }
                        }
                    }
                }
            }
        }
    }
   /// <summary>
   /// Hits at most one enemy. It takes enemy-layer colliders within 0.4 of m_enemyCheck and
   /// considers only those named BodyHeat or HeadHit. For the first one whose parents hold
   /// EnemyZombie, then EnemyZombieExtrime, then Jason2EnemyZombie, it calls hitMelee and stops;
   /// colliders without such a parent are skipped.
   /// </summary>
   public void MeleeAtackEnemy()
    {
        m_enemyCollisions = Physics.OverlapSphere(m_enemyCheck.position, groundCheckRadius * 2, m_enemyLayer);
        for (int i = 0; i < m_enemyCollisions.Length; ++i)
        {
            if (m_enemyCollisions[i].gameObject.name.Equals("BodyHeat") || m_enemyCollisions[i].gameObject.name.Equals("HeadHit"))
            {
                EnemyZombie enemyZombie = m_enemyCollisions[i].gameObject.GetComponentInParent<EnemyZombie>();
                if (enemyZombie != null)
                {
                    enemyZombie.hitMelee();
                    break;
                }
                EnemyZombieExtrime enemyZombieExtrime = m_enemyCollisions[i].gameObject.GetComponentInParent<EnemyZombieExtrime>();
                if (enemyZombieExtrime != null)
                {
                    enemyZombieExtrime.hitMelee();
                    break;
                }
                Jason2EnemyZombie jason2EnemyZombie = m_enemyCollisions[i].gameObject.GetComponentInParent<Jason2EnemyZombie>();
                if (jason2EnemyZombie != null)
                {
                    jason2EnemyZombie.hitMelee();
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Nothing happens when the scene has no weaponSnapScrolling. Model 2 marks the rifle owned and
    /// 1 the pistol, both here and in the save object. The scroller is then rebuilt and the model
    /// selected; any other number is selected without an ownership change.
    /// </summary>
    public void lootWeapon(int weaponModel)
    {
        if (m_weaaponSnapScrolling == null)
        {
            m_weaaponSnapScrolling = FindObjectOfType<weaponSnapScrolling>();
        }
        if (m_weaaponSnapScrolling != null)
        {
            if (weaponModel == 2)
            {
                m_rifle = true;
                if (m_saveDataObj != null)
                {
                    m_saveDataObj.m_rifle = true;
                }
            }
            else if (weaponModel == 1)
            {
                m_pistol = true;
                if (m_saveDataObj != null)
                {
                    m_saveDataObj.m_pistol = true;
                }
            }
            m_weaaponSnapScrolling.contentInitialize();
            m_weaponModel = weaponModel;
        }
    }
    /// <summary>
    /// The reload hooks play the selected gun's reload sound stage and do nothing with the axe.
    /// reloadEnd has only a pistol branch.
    /// </summary>
    public void reloadStart()
    {
        if (m_weaponModel == 1)
        {
            m_pistolDesert.audioReloadStart();
        }
        else if (m_weaponModel == 2)
        {
            m_g36Gun.audioReloadStart();
        }
    }
    public void reloadMiddle()
    {
        if (m_weaponModel == 1)
        {
            m_pistolDesert.audioReloadMiddle();
        }
        else if (m_weaponModel == 2)
        {
             m_g36Gun.audioReloadMiddle();
        }
    }
    public void reloadEnd()
    {
        if (m_weaponModel == 1)
        {
            m_pistolDesert.audioReloadEnd();
        }
    }
    /// <summary>
    /// Refills the selected gun and plays a sound. The pistol plays its middle sound before
    /// refilling; the rifle plays its end sound after.
    /// </summary>
    public void reload()
    {
        if (m_weaponModel == 1)
        {
            m_pistolDesert.audioReloadMiddle();
            m_pistolDesert.reload();
        }
        else if (m_weaponModel == 2)
        {
            m_g36Gun.reload();
            m_g36Gun.audioReloadEnd();
        }
    }
    /// <summary>
    /// Cycles axe, then pistol, then rifle, then axe, skipping guns not owned. Example: at 3 with
    /// only the rifle owned it goes to 2; at 3 with no guns owned it stays at 3.
    /// </summary>
    public void nextWeapon()
    {
        if (m_weaponModel == 3)
        {
            if (m_pistol)
            {
                m_weaponModel = 1;
            }
            else if (m_rifle)
            {
                m_weaponModel = 2;
            }
        }
        else if (m_weaponModel == 1)
        {
            if (m_rifle)
            {
                m_weaponModel = 2;
            }
            else
            {
                m_weaponModel = 3;
            }
        }
        else if (m_weaponModel == 2)
        {
            m_weaponModel = 3;
        }
    }
    /// <summary>
    /// Cycles the other way (axe, rifle, pistol, axe), skipping guns not owned.
    /// </summary>
    public void previousWeapon()
    {
        if (m_weaponModel == 3)
        {
            if (m_rifle)
            {
                m_weaponModel = 2;
            }
            else if (m_pistol)
            {
                m_weaponModel = 1;
            }
        }
        else if (m_weaponModel == 2)
        {
            if (m_pistol)
            {
                m_weaponModel = 1;
            }
            else
            {
                m_weaponModel = 3;
            }
        }
        else if (m_weaponModel == 1)
        {
            m_weaponModel = 3;
        }
    }

    /// <summary>
    /// Order matters. It first sets the weapon visibility and the animator weapon, then aim and
    /// facing, then jump input. Next comes the fresh ground test that the move and fire code reads,
    /// and finally velocity and the IK flags.
    /// </summary>
    private void FixedUpdate()
    {
        // Exactly one of the three weapons is left active and enabled. The animator's bullet count
        // is taken from whichever gun is shown.
        if (m_weaponModel == 1)
        {
            m_g36Gun.gameObject.active = false;
            m_pistolDesert.gameObject.active = true;
            m_g36Gun.enabled = false;
            m_pistolDesert.enabled = true;
            m_fireAxe.enabled = false;
            m_fireAxe.gameObject.active = false;
            myAnim.SetInteger("buletcount", m_pistolDesert.bulletsLeft());
            
        }
        else if (m_weaponModel == 2)
        {
            m_g36Gun.gameObject.active = true;
            m_pistolDesert.gameObject.active = false;
            m_g36Gun.enabled = true;
            m_pistolDesert.enabled = false;
            m_fireAxe.enabled = false;
            m_fireAxe.gameObject.active = false;
            myAnim.SetInteger("buletcount", m_g36Gun.bulletsLeft());
        }
        else if (m_weaponModel == 3)
        {
            m_g36Gun.gameObject.active = false;
            m_pistolDesert.gameObject.active = false;
            m_g36Gun.enabled = false;
            m_pistolDesert.enabled = false;
            m_fireAxe.enabled = true;
            m_fireAxe.gameObject.active = true;
        }
        myAnim.SetInteger("weraponModel", m_weaponModel);
        HandleAimingPos();
        HandleShoulder();
        HandleRotation();
        if (grounded)
        {
            m_jumpFlag = GetComponent<IKHandler>().m_jumpFlag = false;
        }
        else
        {
            m_jumpFlag = GetComponent<IKHandler>().m_jumpFlag = true;
        }
        // Keys 1 to 3 select a weapon directly; 1 and 2 only if that gun is owned.
        if (Input.GetKeyDown("3"))
        {
            m_weaponModel = 3;
        }
        else if (Input.GetKeyDown("2"))
        {
            if (m_rifle)
            {
                m_weaponModel = 2;
            }
        }
        else if (Input.GetKeyDown("1"))
        {
            if (m_pistol)
            {
                m_weaponModel = 1;
            }
        }
        if (grounded)
        {
            // The feet stay in the ground check for a few steps after a jump, so a held jump
            // fires again only once the body no longer rises.
            if ((Input.GetAxis("Jump") > 0 || CnControls.CnInputManager.GetButton("Jump")) && myRb.velocity.y <= 0)
            {
                fire1Melee = false;
                // grounded is cleared before the force is added. The overlap test below then sets
                // it again from the feet position.
                grounded = false;
                myAnim.SetBool("grounded", grounded);
                myRb.AddForce(new Vector3(0, jumpHeight, 0));
            }
        }
        // Any ground-layer collider within 0.2 of groundCheck counts as grounded. This overrides
        // the false set on a jump if the feet are still in contact.
        groundCollisions = Physics.OverlapSphere(groundCheck.position, groundCheckRadius, groundLayer);
        if (groundCollisions.Length > 0)
        {
            grounded = true;
        }
        else
        {
            grounded = false;
        }

       
        // True while animator layer 1 is in RifleBlock or layer 2 is in pistolMelee. The rifle
        // then takes its melee pose, and fireMelee is cleared so the swing is not retriggered.
        m_firemeleeanimationmove = myAnim.GetCurrentAnimatorStateInfo(1).IsName("RifleBlock") || myAnim.GetCurrentAnimatorStateInfo(2).IsName("pistolMelee");
        if (m_firemeleeanimationmove)
        {
            if (m_weaponModel == 2)
            {
                m_g36Gun.transform.localPosition = new Vector3(0.064f, -0.144f, 0.257f);
                m_g36Gun.transform.localRotation = Quaternion.Euler(-145.919f, 433.823f, -337.177f);
            }
            fire1Melee = false;
            myAnim.SetBool("fireMelee", fire1Melee);
        }
        if (!m_firemeleeanimationmove && m_weaponModel == 2)
        {
            m_g36Gun.transform.localPosition = new Vector3(-0.2103408f, -0.06373982f, 0.2418118f);
            m_g36Gun.transform.localRotation = Quaternion.Euler(-99.60899f, 344.559f, -252.573f);
        }
        myAnim.SetBool("grounded", grounded);

        // Keyboard horizontal input is taken only while move is near zero; after that the touch
        // buttons and the decay below drive it.
        if (Mathf.Abs(move) < 0.01f )
        {
            move = Input.GetAxis("Horizontal");
        }
        // Holding a button changes move by 0.1 per step up to ±1, so full speed from rest takes
        // about ten steps. On release it steps back by 0.1 and snaps to 0 under 0.1. Example:
        // 0.35, 0.25, 0.15, 0.05, then 0.
        if (CnControls.CnInputManager.GetButton("moveRight"))
        {
            if (move < 1)
            {

                move += 0.1f;
            }
            else
            {
                move = 1;
            }
            
        }
        else if (CnControls.CnInputManager.GetButton("moveLeft"))
        {
            if (move > -1)
            {
                move -= 0.1f;
            }
            else
            {
                move = -1;
            }
        }
        else
        {
            if (Mathf.Abs(move) < 0.1f)
            {
                move = 0;
            }
            if (move > 0)
            {
                move -= 0.1f;
            }
            else if(move < 0)
            {
                move += 0.1f;
            }
        }


        myAnim.SetFloat("speed", Mathf.Abs(move));


        float sneak = Input.GetAxisRaw("Fire3");
        myAnim.SetFloat("sneaking", sneak);

        // runForward is 1 when moving the way the body faces, -1 when moving away from it, and 0
        // at rest. The velocity code below picks runSpeed or backSpeed from it.
        if (facingRight)
        {
            if (move > 0)
            {
                myAnim.SetInteger("runForward", 1);
            }
            else if (move < 0)
            {
                myAnim.SetInteger("runForward", -1);
            }
            else
            {
                myAnim.SetInteger("runForward", 0);
            }
        }
        else
        {
            if (move > 0)
            {
                myAnim.SetInteger("runForward", -1);
            }
            else if (move < 0)
            {
                myAnim.SetInteger("runForward", 1);
            }
            else
            {
                myAnim.SetInteger("runForward", 0);
            }
        }


        // While the touch joystick is held on the ground, the player fires. With a gun and an
        // enemy within 0.2 of m_enemyCheck, the melee animation plays instead; with the axe or no
        // enemy near, the normal fire animation plays. Nothing new is triggered while a melee
        // animation is already playing.
        if (CnControls.SimpleJoystick.GetTouchJoystic() && grounded)
        {
            if (!m_firemeleeanimationmove)
            {

                m_enemyCollisions = Physics.OverlapSphere(m_enemyCheck.position, groundCheckRadius, m_enemyLayer);
                if (m_enemyCollisions.Length > 0)
                {
                    if (m_weaponModel != 3)
                    {
                        fire1Melee = true;
                        myAnim.SetBool("fireMelee", true);
                    }
                    else
                    {
                        fire1Melee = false;

                        fire1 = true;
                        myAnim.SetBool("fire", true);
                        myAnim.SetBool("fireMelee", false);
                    }
                }
                else
                {
                    fire1Melee = false;

                    fire1 = true;
                    myAnim.SetBool("fire", true);
                    myAnim.SetBool("fireMelee", false);
                }
            }
            // The body yaws toward 115 or -95 degrees while firing and 87 or -90 otherwise,
            // slerping at 15 × deltaTime per step.
            if (facingRight)
            {
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 115, 0), Time.deltaTime * 15);
            }
            else
            {
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, -95, 0), Time.deltaTime * 15);
            }
        }
        else
        {
            if (facingRight)
            {
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 87, 0), Time.deltaTime * 15);
            }
            else
            {
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, -90, 0), Time.deltaTime * 15);
            }
            fire1 = false;
            myAnim.SetBool("fire", false);
            myAnim.SetBool("fireMelee", false);
        }
        // Sneaking, or firing while moving on the ground, uses walkSpeed. A melee in progress
        // stops horizontal motion; otherwise speed follows runForward. Each branch keeps the
        // vertical velocity and sets z to 0.
        if ((sneak > 0 && grounded) || (fire1 && grounded && Mathf.Abs(move) > 0))
        {
            myRb.velocity = new Vector3(move * walkSpeed, myRb.velocity.y, 0);
            fire1Melee = false;
        }
        else
        {
            if (fire1Melee)
            {
                myAnim.SetFloat("speed", 0);
                myRb.velocity = new Vector3(0, myRb.velocity.y, 0);

            }
            else
            {
                if (myAnim.GetInteger("runForward") > 0)
                {
                    myRb.velocity = new Vector3(move * runSpeed, myRb.velocity.y, 0);
                }
                else if (myAnim.GetInteger("runForward") < 0)
                {
                    myRb.velocity = new Vector3(move * backSpeed, myRb.velocity.y, 0);
                }
            }
        }
        // Flip sets facing from the aim point, the same test HandleRotation uses.
        if (move > 0 && !facingRight)
        {
            Flip();
        }
        else if (move < 0 && facingRight)
        {
            Flip();
        }
        // Firing suppresses the run flag even while moving.
        if ((Mathf.Abs(move) > 0.1) && !fire1)
        {
            m_runFlag = GetComponent<IKHandler>().m_runFlag = true;
        }
        else
        {
            m_runFlag = GetComponent<IKHandler>().m_runFlag = false;
        }

    }

    private void Flip()
    {
        if (transform.position.x < lookPos.x)
        {
            facingRight = true;
        }
        else
        {
            facingRight = false;
        }
    }
    /// <summary>
    /// +1 when facing right, -1 otherwise.
    /// </summary>
    public float GetFacing()
    {
        if (facingRight)
        {
            
            return 1;
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// Forwarders to the axe and gun components. The shoot calls pass the current facingRight
    /// value.
    /// </summary>
    public void AxeAtackTrue()
    {
        m_fireAxe.AxeAtackTrue();
    }
    public void AxeAtackFalse()
    {
        m_fireAxe.AxeAtackFalse();
    }

    public void shoot_Desert()
    {
        m_pistolDesert.Shoot(facingRight);
    }
    public void shoot_g36()
    {
        m_g36Gun.Shoot(facingRight);
    }

    /// <summary>
    /// Leaving and entering enemy-tagged triggers turn the landing check in Update off and on.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "enemy")
        {
            m_enterEnemyTag = false;
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "enemy")
        {
            m_enterEnemyTag = true;
        }
    }
}
