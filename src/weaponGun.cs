using UnityEngine;

/// <summary>
/// A gun held by the player: a clip of shots, each a raycast from the muzzle along the facing, with
/// its sound, tracer and hit effect from bulletManager. m_weaponModel is 1 for the pistol and 2 for
/// the rifle, as playerController counts them.
/// </summary>
public class weaponGun : MonoBehaviour
{
    public int m_damage = 10;
    public int m_clipSize = 7;
    public Transform m_muzzle;
    public float m_range = 30f;
    public LayerMask m_shootLayer;

    protected int m_weaponModel;
    private bulletManager m_bulletManager;
    private AudioSource m_audioSource;
    private int m_bulletsLeft;

    void Awake()
    {
        m_bulletsLeft = m_clipSize;
        m_bulletManager = FindObjectOfType<bulletManager>();
        m_audioSource = GetComponent<AudioSource>();
        if (m_muzzle == null)
        {
            m_muzzle = transform;
        }
    }

    void OnEnable()
    {
        if (m_bulletManager == null)
        {
            m_bulletManager = FindObjectOfType<bulletManager>();
        }
        if (m_bulletManager != null)
        {
            m_bulletManager.slideAudioPlay(m_audioSource, m_weaponModel);
        }
    }

    /// <summary>
    /// The reload animation's sound steps: the pistol's or the rifle's by the model.
    /// </summary>
    public void audioReloadStart()
    {
        if (m_bulletManager != null)
        {
            if (m_weaponModel == 1)
            {
                m_bulletManager.audioPistolReloadStart(m_audioSource);
            }
            else
            {
                m_bulletManager.audioRifleReloadStart(m_audioSource);
            }
        }
    }

    public void audioReloadMiddle()
    {
        if (m_bulletManager != null)
        {
            if (m_weaponModel == 1)
            {
                m_bulletManager.audioPistolReloadMidle(m_audioSource);
            }
            else
            {
                m_bulletManager.audioRifleReloadMidle(m_audioSource);
            }
        }
    }

    public void audioReloadEnd()
    {
        if (m_bulletManager != null)
        {
            if (m_weaponModel == 1)
            {
                m_bulletManager.audioPistolReloadEnd(m_audioSource);
            }
            else
            {
                m_bulletManager.audioRifleReloadEnd(m_audioSource);
            }
        }
    }

    public int bulletsLeft()
    {
        return m_bulletsLeft;
    }

    public void reload()
    {
        m_bulletsLeft = m_clipSize;
    }

    /// <summary>
    /// An empty clip does nothing. A hit zone of an enemy takes the damage and bleeds; any other
    /// collider gets the effect its tag names.
    /// </summary>
    public void Shoot(bool facingRight)
    {
        if (m_bulletsLeft <= 0)
        {
            return;
        }
        m_bulletsLeft--;
        if (m_bulletManager != null)
        {
            m_bulletManager.ShootSound(m_audioSource, m_weaponModel);
            m_bulletManager.tracerInstantiate(m_muzzle);
        }
        RaycastHit hit;
        Ray ray = new Ray(m_muzzle.position, facingRight ? Vector3.right : Vector3.left);
        if (Physics.Raycast(ray, out hit, m_range, m_shootLayer))
        {
            InputDamage inputDamage = hit.collider.GetComponent<InputDamage>();
            if (inputDamage != null)
            {
                inputDamage.Hit(m_damage, hit.point.y);
                if (m_bulletManager != null)
                {
                    m_bulletManager.meatEffectInstance(hit);
                }
            }
            else if (m_bulletManager != null)
            {
                if (hit.collider.tag == "metall")
                {
                    m_bulletManager.metallEffectInstance(hit);
                }
                else if (hit.collider.tag == "sand")
                {
                    m_bulletManager.sandEffectInstance(hit);
                }
                else if (hit.collider.tag == "wood")
                {
                    m_bulletManager.woodEffectInstance(hit);
                }
                else if (hit.collider.tag == "stone")
                {
                    m_bulletManager.stoneEffectInstance(hit);
                }
            }
        }
    }
}
