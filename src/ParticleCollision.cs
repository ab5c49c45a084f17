/*
 * Puts out fires hit by this object's particles: each collision event is checked for an
 * ExtinguishableFire on the struck collider.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleCollision : MonoBehaviour
{
    ParticleSystem m_ParticleSystem;
    /// <summary>
    /// Reused on every collision callback, so GetCollisionEvents fills this list rather than a new
    /// one each time.
    /// </summary>
    List<ParticleCollisionEvent> collisionEvents = new List<ParticleCollisionEvent>();

    void Start ()
    {
        m_ParticleSystem = GetComponent<ParticleSystem> ();
    }

    void OnParticleCollision (GameObject other)
    {
        int numCollisionEvents = m_ParticleSystem.GetCollisionEvents (other, collisionEvents);
        
        int i = 0;
        while (i < numCollisionEvents)
        {
            var component = collisionEvents [i].colliderComponent;
            var ef = component.GetComponent<ExtinguishableFire>();
            if (ef != null)
            {
                ef.Extinguish ();
            }
            
            ++i;
        }
    }
}
