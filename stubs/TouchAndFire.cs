// Stand-ins for two sample packages (not their code): the touch pad SimpleTouchController and the
// particle sample's ExtinguishableFire.
using UnityEngine;

public class SimpleTouchController : MonoBehaviour
{
    Vector2 m_touchPosition;

    /// <summary>
    /// The touch's offset from the pad's centre; zero while untouched.
    /// </summary>
    public Vector2 GetTouchPosition
    {
        get { return m_touchPosition; }
    }

    /// <summary>
    /// HOST: where the player's finger is on the pad.
    /// </summary>
    public void SetTouchPosition(Vector2 position) { m_touchPosition = position; }
}

public class ExtinguishableFire : MonoBehaviour
{
    /// <summary>
    /// Stops the particle systems on this object and its children.
    /// </summary>
    public void Extinguish()
    {
        foreach (ParticleSystem system in GetComponentsInChildren<ParticleSystem>())
        {
            system.Stop();
        }
    }
}
