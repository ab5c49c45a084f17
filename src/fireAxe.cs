/*
 * Opens a hit window between two animation events. In each physics step while the window is open,
 * it searches a sphere of m_reach around the axe on m_enemyLayer for InputDamage zones.
 * bulletManager is looked up on Awake and again on OnEnable if it is still missing; without it the
 * axe still deals damage but plays no sounds.
 */
using UnityEngine;

/// <summary>
/// The axe, weapon model 3. The animation events AxeAtackTrue and AxeAtackFalse open and close a
/// swing; while it is open, the first enemy hit zone in reach takes one hit.
/// </summary>
public class fireAxe : MonoBehaviour
{
    public int m_damage = 25;
    public float m_reach = 1f;
    public LayerMask m_enemyLayer;

    private bulletManager m_bulletManager;
    private AudioSource m_audioSource;
    private bool m_swing;
    private bool m_hitDone;

    void Awake()
    {
        m_bulletManager = FindObjectOfType<bulletManager>();
        m_audioSource = GetComponent<AudioSource>();
    }

    void OnEnable()
    {
        if (m_bulletManager == null)
        {
            m_bulletManager = FindObjectOfType<bulletManager>();
        }
        if (m_bulletManager != null)
        {
            // 3 marks the axe, beside the guns' models 1 and 2.
            m_bulletManager.slideAudioPlay(m_audioSource, 3);
        }
    }

    public void AxeAtackTrue()
    {
        m_swing = true;
        // Cleared on each swing, so each swing lands at most one hit.
        m_hitDone = false;
        if (m_bulletManager != null)
        {
            m_bulletManager.axeAtackSound(m_audioSource);
        }
    }

    public void AxeAtackFalse()
    {
        m_swing = false;
    }

    void FixedUpdate()
    {
        if (m_swing && !m_hitDone)
        {
            Collider[] hits = Physics.OverlapSphere(transform.position, m_reach, m_enemyLayer);
            for (int i = 0; i < hits.Length; i++)
            {
                InputDamage inputDamage = hits[i].GetComponent<InputDamage>();
                if (inputDamage != null)
                {
                    m_hitDone = true;
                    // Passes the zone's own height, where guns pass the ray's hit point.
                    inputDamage.Hit(m_damage, inputDamage.transform.position.y);
                    if (m_bulletManager != null)
                    {
                        m_bulletManager.axeHitSound(m_audioSource);
                    }
                    break;
                }
            }
        }
    }
}
