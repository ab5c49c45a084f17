/*
 * Wakes a parent EnemyZombie when the renderer on this object becomes visible to a camera. Awake
 * finds the parent zombie and an Animator above this object, and Update keeps retrying those
 * lookups until the enemy has been activated once. On becoming visible, the enemy object, its
 * EnemyHealth, the animator and the zombie script are enabled and a grunt plays. If the zombie
 * already has its ragdoll flag set, this component disables itself instead.
 */
using UnityEngine;

public class visibleEnemy : MonoBehaviour
{
    public GameObject m_enemyGameObject;
    public Animator m_animatorController; 
    /// <summary>
    /// Set after the first activation; from then on Update skips its lookups.
    /// </summary>
    public bool m_activeFlag;
    
	// Use this for initialization
    void Awake()
    {
        
        // With no parent EnemyZombie yet, Update retries the lookup.
        if(GetComponentInParent<EnemyZombie>() != null)
        {
            m_enemyGameObject =  GetComponentInParent<EnemyZombie>().gameObject;
        }
        
        m_animatorController = GetComponentInParent<Animator>();
    }
    
    
	void Start () {
        
        
	}
    
    /// <summary>
    /// Unity calls this only for an object with a Renderer, each time that renderer comes into
    /// view, so the enemy is re-enabled on every return.
    /// </summary>
    void OnBecameVisible () {
        
        
        if(m_enemyGameObject != null)
        {
            EnemyZombie temp_EnemyZombie = m_enemyGameObject.GetComponent<EnemyZombie>();
            EnemyHealth temp_EnemyHealth = m_enemyGameObject.GetComponent<EnemyHealth>();
            if(temp_EnemyZombie != null)
            {
                if(!temp_EnemyZombie.m_activeRagdollFlag)
                {
                    m_enemyGameObject.SetActive(true);
                    
                    if(temp_EnemyHealth != null)
                    {
                        temp_EnemyHealth.enabled = true;
                    }
                    
                    if(m_animatorController != null)
                    {
                        m_animatorController.enabled = true;
                    }
                    
                    if(temp_EnemyZombie != null)
                    {
                        temp_EnemyZombie.enabled = true;
                        temp_EnemyZombie.soundGruntZombie();
                    }
                    
                    m_activeFlag = true;
                }
                else
                {
                    // A zombie showing its ragdoll is never woken again by this component.
                    this.enabled = false;
                }
            }
               
            
            
        }
        
        
        
    }
    
     void OnBecameInvisible () {
        
        
        
        
    }
	
	// Update is called once per frame
	void Update () {
		
        if(!m_activeFlag)
        {
            if(m_animatorController == null)
            {
                m_animatorController = GetComponentInParent<Animator>();
            }
            
            if(m_enemyGameObject == null && GetComponentInParent<EnemyZombie>() != null)
            {
                m_enemyGameObject = GetComponentInParent<EnemyZombie>().gameObject;
            }
        }
	}
}
