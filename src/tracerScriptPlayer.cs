/*
 * Hides a tracer after it has been active for more than 2 seconds, on any collision, or on
 * entering an enemy-tagged trigger. The counter is zeroed on each hide, so a reactivated tracer
 * gets a fresh 2 seconds.
 */
using UnityEngine;

public class tracerScriptPlayer : MonoBehaviour
{
    public float m_delayBeforeActiveCount;
    private float m_delayBeforeActive = 2;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (m_delayBeforeActiveCount > m_delayBeforeActive)
        {
            
            m_delayBeforeActiveCount = 0;
            this.gameObject.SetActive(false);
        }
        else
        {
            m_delayBeforeActiveCount += Time.deltaTime;
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        m_delayBeforeActiveCount = 0;
        this.gameObject.SetActive(false);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "enemy")
        {
            m_delayBeforeActiveCount = 0;
            this.gameObject.SetActive(false);
        }
    }
}
