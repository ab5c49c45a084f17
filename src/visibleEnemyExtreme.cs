/*
 * Same visibility wake-up as visibleEnemy, but for EnemyZombieExtrime and with no ragdoll check.
 * Whenever the renderer on this object becomes visible, the enemy object is activated, its
 * EnemyHealth, the parent Animator and the zombie script are enabled, and a grunt plays. Awake
 * finds the parent enemy and animator, and Update retries both lookups until the first activation
 * sets m_activeFlag.
 */
using UnityEngine;

public class visibleEnemyExtreme : MonoBehaviour
{
    public GameObject m_enemyGameObject;
    public Animator m_animatorController; 
    public bool m_activeFlag;
    
	// Use this for initialization
    void Awake()
    {
        
        if(GetComponentInParent<EnemyZombieExtrime>() != null)
        {
            m_enemyGameObject =  GetComponentInParent<EnemyZombieExtrime>().gameObject;
        }
        
        m_animatorController = GetComponentInParent<Animator>();
    }
    
    
	void Start () {
        
        
	}
    
    void OnBecameVisible () {
        
        
        if(m_enemyGameObject != null)
        {
            // The object is activated before its components are looked up, on every visibility
            // event.
            m_enemyGameObject.SetActive(true);
            
            EnemyZombieExtrime temp_EnemyZombie = m_enemyGameObject.GetComponent<EnemyZombieExtrime>();
            EnemyHealth temp_EnemyHealth = m_enemyGameObject.GetComponent<EnemyHealth>();
            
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
            
            if(m_enemyGameObject == null && GetComponentInParent<EnemyZombieExtrime>() != null)
            {
                m_enemyGameObject = GetComponentInParent<EnemyZombieExtrime>().gameObject;
            }
        }
	}
}
