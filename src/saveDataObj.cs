/*
 * Holds game progress across scene loads: saveData writes the fields as JSON under the saveData
 * key, clearSaveDataObj resets them, and the points gathered by addScore are passed to the Play
 * Games service by saveScore.
 */
using UnityEngine;

public class saveDataObj : MonoBehaviour 
{
	// Save variables.
	public int m_currentLevelNumber;

	public bool m_pistol;
	public bool m_rifle;

	/// <summary>
	/// Not copied into the saved JSON record.
	/// </summary>
	public int m_points;

	public bool m_soundOff;

	public int m_headShot;
	public int m_legShot;
	public int m_bodyShot;

	// Other
	private googlePlayServices m_googlePlayService;

	private bool m_initialize;
	
	// Clear save data obj.
	public void clearSaveDataObj()
	{		
		m_currentLevelNumber = 1;

		m_pistol = false;
		m_rifle = false;
		
		m_points = 0;
		
		m_soundOff = false;

		m_headShot = 0;
		m_legShot = 0;
		m_bodyShot = 0;
	}
	
	// Save save data.
	public void saveData()
	{
		saveData objectToSave = new saveData();
		
		objectToSave.m_currentLevelNumber = m_currentLevelNumber;
		
		objectToSave.m_pistol = m_pistol;
		objectToSave.m_rifle = m_rifle;
		
		objectToSave.m_soundOff = m_soundOff;

		objectToSave.m_headShot = m_headShot;
		objectToSave.m_legShot = m_legShot;
		objectToSave.m_bodyShot = m_bodyShot;
		
		PlayerPrefs.SetString("saveData", JsonUtility.ToJson(objectToSave));		
	}

	public void addScore(int points)
	{
		m_points += points;
	}

	public void saveScore()
	{
		if (m_googlePlayService != null)
		{
			m_googlePlayService.saveScore(m_points);
		}
	}

	void Start()
	{
		// A duplicate destroys its GameObject, but Destroy is deferred, so the lines below still
		// run for it this frame.
		if (FindObjectsOfType(GetType()).Length > 1)
		{
			Destroy(this.gameObject);
		}

		// Don't desoy on load
		DontDestroyOnLoad(this);

		m_googlePlayService = FindObjectOfType<googlePlayServices>(); 
	}

	void Update () 
	{
		// One more lookup on the first Update, for the case where the service did not exist yet in
		// Start.
		if (m_initialize == false)
		{
			if (m_googlePlayService == null)
			{
				m_googlePlayService = FindObjectOfType<googlePlayServices>(); 
			}

			m_initialize = true; 
		}
	}
}
