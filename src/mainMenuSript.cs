/*
 * Main menu controller: Start dims and disables the continue and leaders buttons; Update enables
 * leaders once the Play Games service reports a connection, and copies a stored save into the
 * persistent saveDataObj, enabling continue when its level is above 1. New game resets that object
 * and loads the scene named level; continue loads the scene named after the saved level.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class mainMenuSript : MonoBehaviour 
{
	public Button m_continueButton;
	public Button m_newgameButton;
	public Button m_leadersButton;
	public GameObject m_progressBarBiohazard;
	public Text m_loadingText;
	
	public bool m_loadingFlag;

	private saveDataObj m_saveDataObj;

	private saveData m_saveObj;

	private bool m_continueLoad;
	private bool m_leadersLoad;

	/// <summary>
	/// Text color of the continue button, captured before dimming and used to restore both buttons.
	/// </summary>
	private Color m_continueButtonActiveColor;

	private googlePlayServices m_googlePlayService;

	// Use this for initialization
	void Start () 
	{
		if (m_continueButton != null)
		{
			m_continueButton.enabled = false;
			m_continueButtonActiveColor = m_continueButton.GetComponentInChildren<Text>().color;
			m_continueButton.GetComponentInChildren<Text>().color = new Color(0.3f, 0.01f, 0.01f);
		}

		if (m_leadersButton != null)
		{
			// The leaders color is not captured, so enabling it later uses the continue button's
			// color; if the continue button is missing, that color stays transparent black.
			m_leadersButton.enabled = false;
			m_leadersButton.GetComponentInChildren<Text>().color = new Color(0.3f, 0.01f, 0.01f);
		}
		
		m_continueLoad = false;
		m_leadersLoad = false;
		
		m_saveDataObj = FindObjectOfType<saveDataObj>();

		m_googlePlayService = FindObjectOfType<googlePlayServices>(); 
	}

	private void loadSaveObjData()
	{
		if (PlayerPrefs.HasKey("saveData"))
		{
			m_saveObj = JsonUtility.FromJson<saveData>(PlayerPrefs.GetString("saveData"));
		}
	}
	
	// Create save data orbject. 
	public void SaveObj()	
	{			
		// Create new object. 
		saveData objectToSave = new saveData();
		
		Debug.Log(m_saveDataObj.m_currentLevelNumber);
		
		// Save data elements. 
		objectToSave.m_currentLevelNumber = m_saveDataObj.m_currentLevelNumber;
		
		objectToSave.m_pistol = m_saveDataObj.m_pistol;
		objectToSave.m_rifle = m_saveDataObj.m_rifle;

		objectToSave.m_soundOff = m_saveDataObj.m_soundOff;

		objectToSave.m_headShot = m_saveDataObj.m_headShot;
		objectToSave.m_legShot = m_saveDataObj.m_legShot;
		objectToSave.m_bodyShot = m_saveDataObj.m_bodyShot;
		
		// Save save data object. 
		PlayerPrefs.SetString("saveData", JsonUtility.ToJson(objectToSave));
	}

	IEnumerator launchLevel()
	{					
		AsyncOperation async = Application.LoadLevelAsync("level");

		while (!async.isDone)
		{
			yield return true;
		}					
	}

	// Update is called once per frame
	void Update () 
	{
		// Retried every frame while null, because FindObjectOfType returns null until such an
		// object exists.
		if (m_googlePlayService == null)
		{
			m_googlePlayService = FindObjectOfType<googlePlayServices>(); 
		}

		// Runs once: after the service reports it is connected, the leaders button is enabled and
		// given the active color.
		if (m_leadersLoad == false && m_googlePlayService != null && m_googlePlayService.m_googlePlayConnect == true)
		{
			m_leadersButton.enabled = true;
			m_leadersButton.GetComponentInChildren<Text>().color = m_continueButtonActiveColor;

			m_leadersLoad = true;
		}

		if (m_continueLoad == false)
		{
			// m_continueLoad is set only when the key exists, so with no save this check repeats
			// on every frame.
			if (PlayerPrefs.HasKey("saveData")) 
			{				  
				m_saveObj = JsonUtility.FromJson<saveData>(PlayerPrefs.GetString("saveData"));
				
				// Latched even if parsing gives null or saveDataObj is missing, so a failed load
				// is not tried again.
				m_continueLoad = true;
				
				if (m_saveObj != null && m_saveDataObj != null)
				{
					m_saveDataObj.m_currentLevelNumber = m_saveObj.m_currentLevelNumber;
					
					m_saveDataObj.m_pistol = m_saveObj.m_pistol;
					m_saveDataObj.m_rifle = m_saveObj.m_rifle;
					
					m_saveDataObj.m_soundOff = m_saveObj.m_soundOff;
					
					m_saveDataObj.m_headShot = m_saveObj.m_headShot;
					m_saveDataObj.m_legShot = m_saveObj.m_legShot;
					m_saveDataObj.m_bodyShot = m_saveObj.m_bodyShot;	
										
					// Continue is offered only past level 1: for example, a saved level 1 leaves
					// it disabled and a saved level 3 enables it.
					if (m_continueButton != null && m_saveObj.m_currentLevelNumber > 1)
					{
						m_continueButton.enabled = true;
						m_continueButton.GetComponentInChildren<Text>().color = m_continueButtonActiveColor;
					}				
				}
			}
		}
	}

	public void newgameButtonClick()
	{		
		m_continueButton.enabled = false;
		m_continueButton.gameObject.SetActive(false);
		
		m_leadersButton.enabled = false;
		m_leadersButton.gameObject.SetActive(false);
		
		m_progressBarBiohazard.SetActive(true);
		m_loadingText.gameObject.SetActive(true);
		
		if (m_saveDataObj != null)
		{
			m_saveDataObj.clearSaveDataObj();
		}
		
		Application.LoadLevelAsync("level");
		
		m_newgameButton.enabled = false;
		m_newgameButton.gameObject.SetActive(false);
	}

	public void continueButtonClick()
	{
		// Same rule as the enabling step in Update, so a click with level 1 or with no saveDataObj
		// does nothing.
		if (m_saveDataObj != null && m_saveDataObj.m_currentLevelNumber > 1)
		{
			m_continueButton.enabled = false;
			m_continueButton.gameObject.SetActive(false);

			m_leadersButton.enabled = false;
			m_leadersButton.gameObject.SetActive(false);

			m_progressBarBiohazard.SetActive(true);
			m_loadingText.gameObject.SetActive(true);

			// The scene name is level plus the number; for example, level 3 loads the scene
			// level3.
			Application.LoadLevelAsync("level" + m_saveDataObj.m_currentLevelNumber);
			
			m_newgameButton.enabled = false;
			m_newgameButton.gameObject.SetActive(false);
		}
	}

	public void leadersButtonClick()
	{
		// Does nothing if the service object was never found.
		if (m_googlePlayService != null)
		{
			m_googlePlayService.leaderBoardShow();
		}
	}
}
