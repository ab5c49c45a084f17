/*
 * Drives a zombie enemy with melee, jump and ranged attacks, built on EnemyZombie. Each
 * FixedUpdate fires any pending volley shot and samples ground height while root motion is off.
 * Once Detected, it targets detectedTarget when m_enemyAggr is set and detectedPlayer otherwise,
 * sets health to zero for other enemies inside its player sensor, hits everything in a sphere
 * while the myJumpDistans state plays, starts a melee attack when the player overlaps the sensor,
 * and keeps facing, depth and height aligned. The throw, volley and root-motion methods have no
 * callers in this class; they set fields this loop reads. Trigger callbacks switch detection on
 * when the player enters and stop a running zombie with a scream when the player leaves.
 */
using UnityEngine;

public class BruhaZombie : EnemyZombie
{
    
    private Vector3 lookPosition;
    /// <summary>
    /// Cleaver held in the right hand: ThrowBeginRight shows it and ThrowRight hides it, and the
    /// spawned projectile takes its world position and rotation.
    /// </summary>
    public GameObject m_cleaverRight;
 
    /// <summary>
    /// Left-hand counterpart of m_cleaverRight, used by ThrowBeginLeft and ThrowLeft.
    /// </summary>
    public GameObject m_cleverLeft;
    /// <summary>
    /// Prefab cloned for every throw; each clone gets a back-reference to this zombie, a spin and a
    /// push toward the facing side.
    /// </summary>
    public GameObject m_core;
    private CapsuleCollider m_capsuleCollider;
    
    /// <summary>
    /// Each ThrowRight or ThrowLeft adds one; OnTriggerExit resets it to 0 when the player leaves
    /// while the zombie is running.
    /// </summary>
    private int m_countTrhow = 0;
 

    private bool m_trowState = false;
    
    private bool m_testScreamZombie = false;
    
    /// <summary>
    /// Minimum time between facing and depth realignments in FixedUpdate; at a 0.02 s fixed step
    /// the counter below needs roughly six steps to reach it.
    /// </summary>
    private  float alignmentDirrectionDelay = 0.12f;
    private  float alignmentDirrectionDelayCount;
    
    /// <summary>
    /// Sampled every physics step while root motion is off and frozen while it is on; it then acts
    /// as a ceiling, and the zombie is pulled back down once it rises more than 0.2 above it.
    /// </summary>
    private float yCoordBase;
    private bool facingRightTemp;
    
    /// <summary>
    /// Radius of the sphere the jump attack hits, centered on this transform.
    /// </summary>
    public int m_radious;
    
    private bool m_airAtackPlayer;
    
    
    /// <summary>
    /// Set by RangeAtackStart; while true, FixedUpdate calls RangeAtack every step, and
    /// indexOfBullets limits that to one shot per muzzle.
    /// </summary>
    private bool m_rangeAtackStart;
    /// <summary>
    /// Next muzzle in m_witchBullets to fire from; RangeAtackStart resets it to 0.
    /// </summary>
    private int indexOfBullets;
    
    /// <summary>
    /// Muzzle transforms, fired in array order, one shot each per volley.
    /// </summary>
    public Transform[] m_witchBullets;
    /// <summary>
    /// Rigidbody prefab cloned for each shot.
    /// </summary>
    public Rigidbody tracer;
   
     /// <summary>
     /// Starts with firstDetection set and caches the capsule collider that the jump attack
     /// toggles; the animator is fetched only if it is not already set.
     /// </summary>
     public void Start()
    {
         
         firstDetection = true;
         
         m_capsuleCollider = GetComponent<CapsuleCollider>();
         
         if(myAnim == null)
         {
             myAnim = GetComponent<Animator>();
         }
         
    }
    /// <summary>
    /// Shows the right cleaver in the hand before the throw; ThrowRight hides it again.
    /// </summary>
    public void ThrowBeginRight()
    {
       
        m_cleaverRight.SetActive(true);
        
    }
    
    public void ThrowBeginLeft()
    {
        
        m_cleverLeft.SetActive(true);  
        
    }
    
    /// <summary>
    /// Hides the right cleaver and spawns m_core at its pose, so the projectile appears where the
    /// cleaver was. The clone spins at 120 about the z axis and gets a push of 70 in the default
    /// ForceMode.Force for one step. With mass 1 and a 0.02 s step, that push changes its velocity
    /// by 1.4.
    /// </summary>
    public void ThrowRight()
    {
        m_countTrhow++;
        m_cleaverRight.SetActive(false);
        
        GameObject core =  Instantiate(m_core,m_cleaverRight.transform.position,m_cleaverRight.transform.rotation);
        
        if(core != null)
        {
           cleverScript script = core.GetComponent<cleverScript>();
           
           if(script != null)
           {
               // Hands the projectile a reference back to this zombie.
               script.m_throwZombie = this;
           }
           
           Rigidbody temp_rigidBody= core.GetComponent<Rigidbody>();
        
           
            if(temp_rigidBody)
             {
             
                 // The two facings mirror each other: a Vector3.back spin with a rightward push,
                 // or a Vector3.forward spin with a leftward push.
                 if(facingRight)
                 {
                     temp_rigidBody.angularVelocity = Vector3.back * (120f);
                     temp_rigidBody.AddForce(Vector3.right*(70f));
                 }else
                 {
                     
                     temp_rigidBody.angularVelocity = Vector3.forward  * (120f);
                    temp_rigidBody.AddForce(Vector3.left*(70f));
                 }
             }                
                
                
         }
        
    }
    
    
     /// <summary>
     /// Same steps as ThrowRight, using the left cleaver; both add to m_countTrhow.
     /// </summary>
     public void ThrowLeft()
    {
        m_countTrhow++;
        m_cleverLeft.SetActive(false);
        
        GameObject core =  Instantiate(m_core,m_cleverLeft.transform.position,m_cleverLeft.transform.rotation);
        
        if(core != null)
        {
            cleverScript script = core.GetComponent<cleverScript>();
            if(script != null)
                script.m_throwZombie = this;
            Rigidbody temp_rigidBody=core.GetComponent<Rigidbody>();
        
            if(temp_rigidBody)
            {
                
                if(facingRight)
                {
                    temp_rigidBody.angularVelocity = Vector3.back * (120f);
                    temp_rigidBody.AddForce(Vector3.right*(70f));
                }else
                {
                    temp_rigidBody.angularVelocity = Vector3.forward * (120f) ;
                    temp_rigidBody.AddForce(Vector3.left*(70f));
                }

            }
            
              
        }
        
    }
    
    /// <summary>
    /// True while the current state of animator layer 0 is named ScreamZombie; FixedUpdate stores
    /// the result each step in m_testScreamZombie.
    /// </summary>
    private   bool testScreamZombie()
    {
      return myAnim.GetCurrentAnimatorStateInfo (0).IsName ("ScreamZombie");
    }
    
     /// <summary>
     /// True while layer 0 is in the myJumpDistans state; FixedUpdate reads it once per step to
     /// choose between the jump attack and the ground behaviour.
     /// </summary>
     private  bool testJumpAtack()
    {
      return myAnim.GetCurrentAnimatorStateInfo (0).IsName ("myJumpDistans");
    }
    
    /// <summary>
    /// Turning root motion on also freezes yCoordBase, because FixedUpdate resamples it only while
    /// root motion is off.
    /// </summary>
    private void AnimationEventOnRootMotion()
    {
        myAnim.applyRootMotion = true;
    }
    
     /// <summary>
     /// Turning root motion off lets FixedUpdate resume sampling yCoordBase.
     /// </summary>
     private void AnimationEventOffRootMotion()
    {
        myAnim.applyRootMotion = false;
    }
    
    /// <summary>
    /// Fires one shot per call from muzzle indexOfBullets, then moves on to the next muzzle. With
    /// three muzzles, the first three calls fire and later calls do nothing until RangeAtackStart
    /// resets the index. A null array fires nothing.
    /// </summary>
    private void RangeAtack()
    {
         Debug.Log("RangeAtack !!!");
        if(m_witchBullets != null && m_witchBullets.Length > indexOfBullets)
        {
            
            
                    tracer.transform.rotation = m_witchBullets[indexOfBullets].transform.rotation;
            
            Rigidbody particleClone = Instantiate(tracer, m_witchBullets[indexOfBullets].transform.position, m_witchBullets[indexOfBullets].transform.rotation);
            // The direction comes from this zombie's forward axis, not from the muzzle's rotation.
            // Setting velocity directly makes the speed 32 whatever the clone's mass.
            particleClone.velocity = transform.TransformDirection(Vector3.forward * 32);
            
            indexOfBullets++;

        }
        
    }
    
    public void RangeAtackStop()
    {
        
    }
    
    /// <summary>
    /// Starts a volley: sets the flag FixedUpdate checks and rewinds to the first muzzle, so each
    /// call allows one more shot from every muzzle.
    /// </summary>
    public void RangeAtackStart()
    {
        Debug.Log("RangeAtackStart!!!");
        
        m_rangeAtackStart = true;
        
        indexOfBullets = 0;
    }
    
    /// <summary>
    /// While root motion is on, realigns at once instead of waiting for the FixedUpdate delay: it
    /// restarts the delay counter, pins z to -0.86 and clamps height. Example: with yCoordBase 1.0,
    /// a y of 1.3 is set back to 1.0, while 1.15 is kept.
    /// </summary>
    public void AlignmentCrawlRun()
    {
        if(myAnim.applyRootMotion)
        {
         
        alignmentDirrectionDelayCount = 0f;
        
                if(yCoordBase+0.2f < transform.position.y)
                {
                    transform.position = new Vector3(transform.position.x,yCoordBase,-0.86f);
                }
                else
                {
                    transform.position = new Vector3(transform.position.x,transform.position.y,-0.86f);
                }
        
        }
    }
    
    /// <summary>
    /// Runs the whole behaviour once per physics step. The volley shot comes first because
    /// RangeAtack does not use the animator; the animator is re-fetched before testScreamZombie
    /// reads it.
    /// </summary>
    void FixedUpdate()
    {
        if(m_rangeAtackStart)
        {
            RangeAtack();
        }
        
        if(myAnim == null)
         {
             myAnim = GetComponent<Animator>();
         }
        
        axeDamage();
        
        m_testScreamZombie = testScreamZombie();
        
        if(!myAnim.applyRootMotion)
        {
             yCoordBase = transform.position.y;
        }
        
        if(Detected)
        {   
            
            if(m_capsuleCollider == null)
            {
                m_capsuleCollider = GetComponent<CapsuleCollider>();
            }
            
            // Without a rival target the aggression is dropped, so the player is the target.
            if(detectedTarget == null)
            {
                m_enemyAggr = false;
            }

            // Without a known player, the else branch searches the scene for a playerController
            // every step until one exists, so attacks begin on the step after it is found.
            if(detectedPlayer != null)
            {
                 
                bool testJumpAtackBool = testJumpAtack();   
                
                Transform tempTransform;
                // The chosen target is used only for the facing decision further down.
                if(m_enemyAggr)
                {
                    tempTransform = detectedTarget;
                }else
                {
                    tempTransform = detectedPlayer;
                }
                
                // Both checks use the same sensor sphere and differ only by layer mask: one finds
                // the player for melee, the other finds enemies.
                playerCollisions = Physics.OverlapSphere(m_playerSensore.position, m_playerCheckRadius,  m_layerPlayer);
                enemyCollisions = Physics.OverlapSphere(m_playerSensore.position, m_playerCheckRadius,  m_enemyLayer);
                
                // A length above 1 is needed because the overlap usually includes this zombie's
                // own collider. Other enemies in the player sensor are killed outright, and our
                // own entry is skipped.
                if(enemyCollisions != null && enemyCollisions.Length >1 )
                {
                    foreach (Collider tempCollider in enemyCollisions)
                    {
                        if(tempCollider != null)
                        {
                          EnemyHealth tempEnemyHealth = tempCollider.GetComponentInParent<EnemyHealth>();  
                          
                           if(tempEnemyHealth != null)
                          {
                              if(tempEnemyHealth.gameObject == this.gameObject)
                              {
                                  continue;
                              }
                              
                              tempEnemyHealth.addDamageForDie(Vector3.forward);
                          }
                            
                        }
                        
                    }
                    
                }
                
                // During the jump the capsule becomes a trigger so the zombie passes through
                // bodies, and a sphere of radius m_radious with no layer filter is scanned every
                // step.
                if(testJumpAtackBool)
                {
                    
                    if(m_capsuleCollider != null)
                    {
                        m_capsuleCollider.isTrigger = true;
                    }
                    
                    
                    Collider[] hitColliders = Physics.OverlapSphere(transform.position, m_radious);
                    foreach (Collider col in hitColliders)
                    {
                        Rigidbody rb = col.GetComponent<Rigidbody>();
                        
                        
                        // m_airAtackPlayer lets the player take the 300 damage once per jump; it is
                        // cleared when the jump ends.
                        if(col.tag == "Player" && !m_airAtackPlayer)
                        {
                            Debug.Log("PLAYER!");
                            playerHealth health =col.gameObject.GetComponent<playerHealth>();
                           
                            if(health != null)
                            {
                                m_airAtackPlayer = true;
                                health.addDamage(300);
                            }
                            
                            if(rb != null)
                            {
                                // Impulse of strength 26 from this zombie's position, with
                                // explosion radius 1 and upwards modifier 3, which gives the push
                                // an upward component.
                                rb.AddExplosionForce (26, transform.position, 1, 3, ForceMode.Impulse);
                            }
                            
                        }
                        
                        // Every EnemyHealth on the hit collider's object and its parents, except
                        // this zombie's own, gets health set to zero. For each of them, the first
                        // Rigidbody found from the collider upward receives an impulse of 50.
                        if(col.tag == "enemy")
                        {
                            
                            EnemyHealth[] temp_EnemyHealth = col.gameObject.GetComponentsInParent<EnemyHealth>(); 
                            Rigidbody[] rbs = col.gameObject.GetComponentsInParent<Rigidbody>();
                            
                            
                            if(temp_EnemyHealth != null)
                            {
                                for(int i =0; i < temp_EnemyHealth.Length;i++)
                                {
                                    if(temp_EnemyHealth[i].gameObject == this.gameObject)
                                    {
                                          continue;
                                    }
                                    
                                    
                                   
                                    
                                    if(rbs != null && rbs.Length > 0)
                                    {
                                        rbs[0].AddExplosionForce (50, transform.position, 1, 3, ForceMode.Impulse);
                                    }
                                    temp_EnemyHealth[i].addDamageForDie(Vector3.forward);
                                }
                            }
                        }
                    }
                }else
                {
                    // Outside the jump state the capsule is made solid again.
                    m_airAtackPlayer = false;
                    if(m_capsuleCollider != null)
                    {
                        m_capsuleCollider.isTrigger = false;
                    }
                }
                
                
                 // Melee applies only on the ground. With the player in the sensor, running stops,
                 // root motion is switched on and the Atack trigger is set, again on every step
                 // while the overlap lasts.
                 if(playerCollisions.Length > 0 && !testJumpAtackBool)
                 {
                     
                     running = false;
                     myAnim.applyRootMotion = true;
                     m_beside = true;
                     myAnim.SetBool("beside", m_beside); //Animation SetBool  в логику

                     myAnim.SetBool("detected", false); //Animation SetBool  в логику
                     myAnim.SetTrigger("Atack");
                 }
                 else
                 {
                    m_beside = false;
                    myAnim.SetBool("beside", m_beside); //Animation SetBool  в логику
                 }
                
                // Facing changes only when the horizontal gap exceeds 0.5, so a target almost
                // directly above or below does not flip the zombie. Example: at x 2.0, a target at
                // 2.3 keeps the current facing, and one at 3.0 sets facingRight.
                if(Mathf.Abs(transform.position.x - tempTransform.position.x) > 0.5f)
                {
                 if (transform.position.x > tempTransform.position.x)
                 {
                     facingRight = false;
                 }
                 else
                 {
                     facingRight = true;
                 }
                }
                
                
                
                
                // The counter resets only when an alignment happens, so after a stretch with root
                // motion off it is already past 0.12, and the first step with root motion on
                // aligns at once. An alignment pins z to -0.86, clamps height to yCoordBase, and
                // sets yaw to 90 when facing right or 270 when facing left.
                if(alignmentDirrectionDelayCount < alignmentDirrectionDelay)
                {
                    alignmentDirrectionDelayCount += Time.deltaTime;
                }else
                {
                    if(myAnim.applyRootMotion && !testJumpAtackBool)
                    {
                        alignmentDirrectionDelayCount = 0f;
                        
                        if(yCoordBase+0.2f < transform.position.y)
                        {
                            transform.position = new Vector3(transform.position.x,yCoordBase,-0.86f);
                        }
                        else
                        {
                            transform.position = new Vector3(transform.position.x,transform.position.y,-0.86f);
                        }
                        
                        if(facingRight)
                        {
                            transform.rotation = Quaternion.Euler(0,90,0);
                        }
                        else
                        {
                            transform.rotation =Quaternion.Euler(0,270,0);
                        }
                        
                    }
                }
                
                // In either facing, root motion is switched on whenever the zombie is neither
                // beside the player nor jumping, so the animation moves it.
                if(facingRight)
                {
                    
                   if(!m_beside && !testJumpAtackBool)
                   {
                        myAnim.applyRootMotion = true;
                   }
                  
                }
                else
                {
                    if(!m_beside && !testJumpAtackBool)
                    {
                        myAnim.applyRootMotion = true;
                    }
                }    
                
                facingRightTemp = facingRight;
            }else
            {
                playerController playerController = FindObjectOfType<playerController>();
                if(playerController != null)
                {
                    detectedPlayer = playerController.transform;
                }
            }
       
        }
      }
    
   

    
    
    /// <summary>
    /// Detection starts only when a Player-tagged collider enters while the zombie is not
    /// aggressive toward another target and not already detected.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        
       
         if(!m_enemyAggr)
         {   
             if(other.tag == "Player")
             {          
                  if(!Detected)
                  {   
                      DetectedOn();

                  }
             }
       }

        
    }
   
    
     /// <summary>
     /// A Player-tagged collider leaving always clears firstDetection. A running zombie also
     /// screams, loses all velocity, stops running and restarts its throw count.
     /// </summary>
     void OnTriggerExit(Collider other)
    {

        if(other.tag == "Player")
        {          
               firstDetection = false;
             
            if(running)
            {
                myAnim.SetTrigger("Scream");
                
                myRB.velocity = new Vector3(0f,0f,0f);
                
                running = false;
               
                m_countTrhow = 0;
            }
        }

    }//void OnTriggerExit(Collider other)
	
	
}
