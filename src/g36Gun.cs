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
}
