/*
 * Lays out a horizontal strip of weapon icons and slides it so the player's current weapon is in
 * view. contentInitialize places the axe icon at 0 and, if the player owns them, the pistol and
 * then the rifle, each one icon width plus m_panOffset to the right of the previous one. Each
 * FixedUpdate reads the player's m_weaponModel, takes the target offset from
 * calculatePositionOnScroll and moves this RectTransform 7 units per step toward it. The strip
 * snaps straight to the target when it is close or far away.
 */
using UnityEngine;


public class weaponSnapScrolling : MonoBehaviour
{
    
    public int m_weaponCount;
    public GameObject m_axe;
    public GameObject m_pistol;
    public GameObject m_rifle;
    public int m_panOffset;
    private GameObject m_instantiateAxe;
    private GameObject m_instantiatePistol;
    private GameObject m_isntantiateRifle;
    
    private playerController m_playerController;
    
    private RectTransform m_contentRectTransform;
    /// <summary>
    /// Weapon model the strip last settled on; it decides the slide direction and changes only when
    /// a slide snaps to its end.
    /// </summary>
    private int m_lastWeaponModel = 0;
    
    private bool initializeFlag;
	// Use this for initialization
	void Start () {
        m_contentRectTransform = GetComponent<RectTransform>();
        m_playerController = FindObjectOfType<playerController>();
        contentInitialize();
	}
    
    
    public void contentInitialize()
    {
        initializeFlag = true;
        
        if(m_playerController != null)
        {
            // The strip starts out counted as settled on the player's current weapon.
            m_lastWeaponModel = m_playerController.m_weaponModel;
            
            // Icons are created once and reused, so calling this again only repositions them.
            if(m_instantiateAxe == null)
            {
                m_instantiateAxe = Instantiate(m_axe, transform, false);
            }
            
            m_instantiateAxe.transform.localPosition = new Vector3(0,0,0);
            
            if(m_playerController.m_pistol)
            {
                if (m_instantiatePistol == null)
                {
                    m_instantiatePistol = Instantiate(m_pistol, transform, false);
                } 
                
                // The pistol sits one axe width plus m_panOffset to the right of the axe, at the
                // strip's own local y. Example: a 100-wide axe and an offset of 10 put it at x
                // 110.
                m_instantiatePistol.transform.localPosition = new Vector3(m_instantiateAxe.transform.localPosition.x + m_instantiateAxe.GetComponent<RectTransform>().sizeDelta.x+m_panOffset, gameObject.transform.localPosition.y,0);
            }
            
            if(m_playerController.m_rifle)
            {
                if (m_isntantiateRifle == null)
                {
                    m_isntantiateRifle = Instantiate(m_rifle, transform, false);
                }   
                // With a pistol the rifle follows the pistol's width; without one it takes the
                // pistol's place right after the axe, matching the slot choice in
                // calculatePositionOnScroll.
                if(m_playerController.m_pistol)
                {
                    m_isntantiateRifle.transform.localPosition = new Vector3(m_instantiatePistol.transform.localPosition.x + m_instantiatePistol.GetComponent<RectTransform>().sizeDelta.x+m_panOffset, gameObject.transform.localPosition.y,0);
                    
                    // The strip jumps straight to the current weapon only when a rifle is owned;
                    // otherwise FixedUpdate settles it.
                    m_contentRectTransform.anchoredPosition = new Vector2(calculatePositionOnScroll(m_lastWeaponModel),0);
                }
                else
                {
                    m_isntantiateRifle.transform.localPosition  = new Vector3(m_instantiateAxe.transform.localPosition.x + m_instantiateAxe.GetComponent<RectTransform>().sizeDelta.x+ m_panOffset, gameObject.transform.localPosition.y,0);
                    
                    m_contentRectTransform.anchoredPosition = new Vector2(calculatePositionOnScroll(m_lastWeaponModel),0);
                }
            }
        }
        
        
        
        initializeFlag = false;
    }
    
    /// <summary>
    /// Maps a weapon model to a content offset of minus the slot index times the axe slot width
    /// plus m_panOffset. Model 1 is slot 1, model 2 is slot 2 with a pistol or slot 1 without, and
    /// model 3 and anything else is slot 0. With a 100-wide axe slot and an offset of 10, model 2
    /// with a pistol gives -220.
    /// </summary>
    private float  calculatePositionOnScroll(int weaponModel)
    {
        int slot = 0;
        
        if(weaponModel == 1)
        {
            slot = 1;
        }else if(weaponModel == 2 && m_playerController.m_pistol)
        {
            slot = 2;
        }else if(weaponModel == 2 && !m_playerController.m_pistol)
        {
            slot = 1;
        }else if(weaponModel == 3)
        {
            slot = 0;
        }
        
        // The step uses the axe width, so all slots are assumed to be that wide, plus the gap that
        // contentInitialize leaves between them.
        return -1 * slot * (m_instantiateAxe.GetComponent<RectTransform>().sizeDelta.x + m_panOffset);
        
    }
	
	/// <summary>
	/// Runs once per physics step. If the player was missing at Start, the scene is searched every
	/// step until it appears, and the icons are then laid out.
	/// </summary>
	void FixedUpdate () {
        
        
        if(!initializeFlag)
        {
            if(m_playerController == null)
            {
                m_playerController = FindObjectOfType<playerController>();
                contentInitialize();
            }
            
            if(m_playerController != null)
            {
                
                int weaponModel = m_playerController.m_weaponModel;
                float dest_X = calculatePositionOnScroll(weaponModel);
                
                // Unchanged weapon: the strip is pinned to the exact target and nothing else runs.
                if(weaponModel == m_lastWeaponModel)
                {
                    if(m_contentRectTransform.anchoredPosition.x!= dest_X)
                    {
                        m_contentRectTransform.anchoredPosition = new Vector2(dest_X,0);
                    }
                    return;
                }
                
                
                // The direction comes from the settled weapon's slot, not from the strip's actual
                // position.
                float current_x = calculatePositionOnScroll(m_lastWeaponModel);
                
                if(current_x > dest_X)
                {
                    int distance =(int) Mathf.Abs(dest_X - m_contentRectTransform.anchoredPosition.x);
                   
                    // Snaps when the strip is under 20 from the target or more than two slots
                    // away; otherwise it steps 7 toward it. Example with slots 110 apart: sliding
                    // from 0 to -110, after 13 steps the strip is at -91, 19 away, so the 14th
                    // step snaps and records the new weapon.
                    if(distance < 20 || distance > (m_instantiateAxe.GetComponent<RectTransform>().sizeDelta.x + m_panOffset)*2)
                    {
                        m_contentRectTransform.anchoredPosition = new Vector2(dest_X,0);
                        m_lastWeaponModel = weaponModel;
                    }
                    else
                    {
                        m_contentRectTransform.anchoredPosition = new Vector2(m_contentRectTransform.anchoredPosition.x - 7,0);
                    }
                
                }else if(current_x < dest_X)
                {
                    // Mirror of the branch above, stepping 7 to the right.
                    int distance =(int) Mathf.Abs(dest_X - m_contentRectTransform.anchoredPosition.x);
                   
                    if(distance < 20 || distance > (m_instantiateAxe.GetComponent<RectTransform>().sizeDelta.x + m_panOffset)*2)
                    {
                        m_contentRectTransform.anchoredPosition = new Vector2(dest_X,0);
                        m_lastWeaponModel = weaponModel;
                    }
                    else
                    {
                        m_contentRectTransform.anchoredPosition = new Vector2(m_contentRectTransform.anchoredPosition.x + 7,0);
                    }
                }
            }
        }
	}
}
