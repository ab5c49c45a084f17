using UnityEngine;

/// <summary>
/// The pistol, weapon model 1.
/// </summary>
public class pistolDesert : weaponGun
{
    pistolDesert()
    {
        m_weaponModel = 1;
    }

    public void audioReloadStart()
    {
        if (m_bulletManager != null)
        {
            m_bulletManager.audioPistolReloadStart(m_audioSource);
        }
    }

    public void audioReloadMiddle()
    {
        if (m_bulletManager != null)
        {
            m_bulletManager.audioPistolReloadMidle(m_audioSource);
        }
    }

    public void audioReloadEnd()
    {
        if (m_bulletManager != null)
        {
            m_bulletManager.audioPistolReloadEnd(m_audioSource);
        }
    }
}
