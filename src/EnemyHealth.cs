/*
 * Keeps an enemy's integer health and carries out its death. addDamage subtracts from health,
 * addDamageForDie sets it to zero, and Update checks every frame and calls Die once health is at
 * or below zero. Awake records the starting health as m_maxHealth and spawns a hidden copy of the
 * ragdoll prefab. Die disables the hit receivers and animator, then deactivates the enemy or flags
 * its ragdoll on EnemyZombie. It then either reveals the ragdoll and item and adds points, or
 * spawns an explosion, and finally disables this component so Update stops calling it.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    
    public bool m_effectManagerFlag;
    public bool m_explosionEffect;
    public int m_maxHealth;
    
    public int CurHealth = 100;
    public GameObject m_ragDoll;
    
    private Animator m_animator;
    
    private Vector3 forceVector;

    public GameObject m_item;
    
    private bulletManager m_bulletManager;
    
    public saveDataObj m_saveDataObj;
    
    void Awake(){
        
        // m_maxHealth is overwritten with the starting CurHealth, and Die later adds it to the
        // saved points, so a 100-health enemy is worth 100.
        m_maxHealth = CurHealth;
        
        m_saveDataObj = FindObjectOfType<saveDataObj>();
        
        m_bulletManager = FindObjectOfType<bulletManager>();
        
        if(m_effectManagerFlag)
        {
            m_bulletManager = FindObjectOfType<bulletManager>();
        }
        
        if(m_ragDoll != null)
        {
            
            // The prefab reference is replaced by a scene instance, kept inactive until Die moves
            // it to the enemy and shows it.
            m_ragDoll = Instantiate(m_ragDoll, transform.position, transform.rotation);
            
            
            m_ragDoll.SetActive(false);
        }


    }// void Awake(){
    
    void Start()
    {
        
        if(m_saveDataObj == null)
        {
            m_saveDataObj = FindObjectOfType<saveDataObj>();
        }
        
        m_animator =GetComponent<Animator>();
        

    }//void Start()
    
    /// <summary>
    /// Health goes straight to zero, so the next Update calls Die however much damage had been
    /// taken.
    /// </summary>
    public void addDamageForDie(Vector3 force)
    {
        this.forceVector = force;
        
        CurHealth = 0;
    }

    
	public void addDamage (float damage)
    {
        Debug.Log ("addDamage");
        // The cast truncates toward zero: a damage of 12.7 removes 12.
        CurHealth-=(int)damage;
	}
	
	
	void Update () {
        
        if(m_saveDataObj == null)
        {
            m_saveDataObj = FindObjectOfType<saveDataObj>();
        }
        
         if(m_bulletManager == null)
        {
            m_bulletManager = FindObjectOfType<bulletManager>();
        }
        
        if(m_effectManagerFlag)
        {
            if(m_bulletManager == null)
            {
                m_bulletManager = FindObjectOfType<bulletManager>();
            }
        }
        
        if(m_animator == null)
        {
            m_animator =GetComponent<Animator>();
        }
        
	    if(CurHealth <= 0 )
        {
            Die();
        }
	}//void Update ()
    
  void Die()
  {
      
        //Find and Disabled all InputDamage
        InputDamage[] temp_InputDamage = GetComponentsInChildren<InputDamage>();
        
        EnemyZombie enemyZombieScript = GetComponent<EnemyZombie>();

        if(temp_InputDamage != null)
        {
            // Each InputDamage behaviour and the collider on its object are disabled, so the
            // corpse takes no more hits.
            for(int i =0; i < temp_InputDamage.Length; i++)
            {
                temp_InputDamage[i].enabled = false;
                
                Collider tempCollider = temp_InputDamage[i].GetComponent<Collider>();
                
                if(tempCollider != null)
                {
                    tempCollider.enabled = false;
                }
            }

        }//if(temp_InputDamage != null)
      
        
        if(m_animator != null)
        {
             m_animator.enabled = false;
        } //if(m_animator != null)
        
        // Enemies without EnemyZombie, or whose EnemyZombie uses a ragdoll, are deactivated.
        // m_withoutRagdoll keeps the object active and only sets m_activeRagdollFlag, which
        // visibleEnemy checks before reactivating.
        if(enemyZombieScript == null)
        {
            this.gameObject.SetActive(false);
        }else if(enemyZombieScript.m_withoutRagdoll)
        {
            enemyZombieScript.m_activeRagdollFlag = true;
        }else
        {
            this.gameObject.SetActive(false);
        }
        
        //activate RaggDol
        
        if(!m_effectManagerFlag && (enemyZombieScript == null || !enemyZombieScript.m_withoutRagdoll))
        {
                // Reached only when m_effectManagerFlag is off and the enemy was deactivated
                // above; without a ragdoll instance nothing is shown and no points are added.
                if(m_ragDoll != null)
                {
                    
                    if(m_item != null)
                    {
                      m_item.SetActive(true);
                      m_item.transform.position = transform.position;
                    
                    }
                    
                    m_ragDoll.SetActive(true);

                    m_ragDoll.transform.position = transform.position;
                    m_ragDoll.transform.eulerAngles = transform.eulerAngles;
                    
                    if(m_saveDataObj != null)
                    {
                        m_saveDataObj.m_points += m_maxHealth;
                    }
                   
                }//if(m_ragDoll != null)
                

        }else
        {
            // Otherwise, an explosion is spawned through bulletManager when m_explosionEffect is
            // set.
            if(m_explosionEffect)
            {
                 m_bulletManager.explosionBarelInstantiate(transform);
            }
        }
        
        //Detached to EnemyHealth scipt
        if(GetComponent<EnemyHealth>() != null)
        {
            // Disabling this component stops Update, so Die does not repeat every frame while
            // health stays at zero.
            GetComponent<EnemyHealth>().enabled = false;
        }
        
        if(GetComponent<Animator>() != null)
        {
            GetComponent<Animator>().enabled = false;
        }

  }//void Die()
  
  /// <summary>
  /// Resets the animator's hitIndex parameter to 0.
  /// </summary>
  public void EndOfAnimation()
  {
        if(m_animator != null)
        {
           m_animator.SetInteger("hitIndex", 0); 
        }
  }//public void EndOfAnimation()
    

}//class EnemyHealth : MonoBehaviour
