/*
 * Plays a set of particle systems when the object is enabled, stops them after one delay and
 * deactivates the object after a second delay. One counter times both delays, and OnEnable resets
 * it.
 */
using UnityEngine;

public class effectScriptActive : MonoBehaviour {

    public float m_delayBeforeActive = 2.0f;
    public float m_delayBeforeStop = 1.0f;

    public float m_delayBeforeActiveCount = 0.0f;

    public ParticleSystem[] m_particleSystems;

    public void OnEnable()
    {
        m_delayBeforeActiveCount = 0;
        if(m_particleSystems != null)
            for(int a = 0; a < m_particleSystems.Length; a ++)
            {
                if(!m_particleSystems[a].isPlaying)
                    m_particleSystems[a].Play(true);
            }
    }
	
	void Awake(){
	
	}
	// Update is called once per frame
	void Update () {
        // With the defaults of 1 and 2, the systems stop after about 1 second and the object
        // deactivates after about 2 seconds, resetting the counter.
        if (m_delayBeforeActiveCount > m_delayBeforeStop)
            for (int a = 0; a < m_particleSystems.Length; a++)
            {
                if (m_particleSystems[a].isPlaying)
                    m_particleSystems[a].Stop();
            }

        
        if (m_delayBeforeActiveCount > m_delayBeforeActive)
        {

            m_delayBeforeActiveCount = 0.0f;
            gameObject.SetActive(false);
        }
        else
            m_delayBeforeActiveCount += Time.deltaTime;
    }
}
