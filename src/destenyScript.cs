/*
 * Sets the Animator's "open" bool when a collider tagged Player enters this trigger.
 */
using UnityEngine;

public class destenyScript : MonoBehaviour {

	private Animator m_animator;
    void Start () {
        m_animator = GetComponent<Animator>();
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
            m_animator.SetBool("open",true);
    }
	
}
