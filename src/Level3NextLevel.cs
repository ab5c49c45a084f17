/*
 * Opens the door once m_bruha is inactive by setting the animator's open flag. A player entering
 * the trigger moves on through the Level2NextLevel manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level3NextLevel : MonoBehaviour {
	public GameObject m_bruha;
	private Animator m_animator;
	public Level2NextLevel m_nextLevelManager;
	private bool m_open;
	
	// Use this for initialization
	void Start () {
		m_animator = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (m_nextLevelManager == null) {
			m_nextLevelManager = FindObjectOfType<Level2NextLevel>();
		}
		// If m_bruha is unassigned, m_open stays false, and the open flag is only ever set to true
		// here, never back to false.
		if (m_bruha != null) {
			if (m_bruha.gameObject.activeInHierarchy) {
				m_open = false;
			} else {
				m_open = true;
			}
		}
		if (m_animator != null && m_open) {
			m_animator.SetBool("open", true);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			playerHealth playerHealthScript = other.gameObject.GetComponent<playerHealth> ();
			
			if (playerHealthScript != null) {
				playerHealthScript.NextLevel ();
			}
			m_nextLevelManager.nextLevel ();		
		}
	}
}
