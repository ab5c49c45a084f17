/*
 * When enabled, passes this object's AudioSource to the scene's bulletManager through deathSounds,
 * looking up both references until found.
 */
using UnityEngine;

public class playerRagDollSound : MonoBehaviour 
{
	private AudioSource m_audioSource;

	private bulletManager m_bulletManager;

	void Awake()
	{
		m_audioSource = GetComponent<AudioSource>();

		m_bulletManager = FindObjectOfType<bulletManager>(); 
	}

	// Use this for initialization
	void Start () 
	{
		if (m_audioSource == null)
		{
			m_audioSource = GetComponent<AudioSource>();
		}

		if (m_bulletManager == null)
		{
			m_bulletManager = FindObjectOfType<bulletManager>(); 
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (m_audioSource == null)
		{
			m_audioSource = GetComponent<AudioSource>();
		}
		
		if (m_bulletManager == null)
		{
			m_bulletManager = FindObjectOfType<bulletManager>(); 
		}
	}

	public void OnEnable()
	{
		// Awake runs before OnEnable, so the first enable normally has both references; if either
		// is missing then, this call is skipped.
		if (m_audioSource != null && m_bulletManager != null)
		{
			m_bulletManager.deathSounds(m_audioSource);
		}
	}
}
