using UnityEngine;

/// <summary>
/// The rifle, weapon model 2.
/// </summary>
public class g36Gun : weaponGun
{
    g36Gun()
    {
        m_weaponModel = 2;
    }

    public void audioReloadStart()
    {
        if (m_bulletManager != null)
        {
            m_bulletManager.audioRifleReloadStart(m_audioSource);
        }
    }

    public void audioReloadMiddle()
    {
        if (m_bulletManager != null)
        {
            m_bulletManager.audioRifleReloadMidle(m_audioSource);
        }
    }

    public void audioReloadEnd()
    {
        if (m_bulletManager != null)
        {
            m_bulletManager.audioRifleReloadEnd(m_audioSource);
        }
    }
}
