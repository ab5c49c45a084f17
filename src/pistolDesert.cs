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
}
