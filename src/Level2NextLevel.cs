/*
 * Runs a level change: it mutes bullet sounds, shows the loading image, text and symbol, and
 * starts an async scene load named from m_currentLevel. Door scripts call nextLevel, and so does
 * this object's own trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level2NextLevel : MonoBehaviour {
	public Image m_nextLevelImage;
	private bool m_nextLevelFlag;
	public Text m_loadingText;
	public GameObject m_biohazardSimbol;
	private bulletManager m_bulletManager;
	private saveDataObj m_saveDataObj;
	public int m_currentLevel;

	void Awake () {
		m_saveDataObj = FindObjectOfType<saveDataObj> ();
		m_bulletManager = FindObjectOfType<bulletManager> ();
	}

	void saveDataObj () {
		if (m_saveDataObj == null) {
			m_saveDataObj = FindObjectOfType<saveDataObj> ();
		}
		if (m_saveDataObj != null) {
			m_saveDataObj.saveData();
		}
	}

	public void nextLevel() {
		// The flag makes nextLevel take effect only once per instance, so repeated trigger hits do
		// not start a second load.
		if (!m_nextLevelFlag) {
			m_bulletManager.setSoundOffFlag(true);
			m_nextLevelImage.enabled = true;
			m_nextLevelImage.gameObject.active=true;
			m_nextLevelFlag = true;
			if (m_loadingText != null) {
				m_loadingText.gameObject.SetActive(true);
				m_loadingText.enabled=true;
			}
			if (m_biohazardSimbol != null) {
				m_biohazardSimbol.SetActive(true);
			}
			if (m_saveDataObj != null) {
				// The stored number matches the scene that is about to load, since the prefix
				// increment happens first; for example, 2 stores 3 and loads level3.
				m_saveDataObj.m_currentLevelNumber = m_currentLevel + 1;
				saveDataObj();
				m_saveDataObj.saveScore();
			}
			Application.LoadLevelAsync("level" + ++m_currentLevel);
		}
	}

	public void loadCurrentLevel() {
		m_bulletManager.setSoundOffFlag(true);
		m_nextLevelImage.enabled = true;
		m_nextLevelImage.gameObject.active=true;
		m_nextLevelFlag = true;
		if (m_loadingText != null) {
			m_loadingText.gameObject.SetActive(true);
			m_loadingText.enabled=true;
		}
		if (m_biohazardSimbol != null) {
			m_biohazardSimbol.SetActive(true);
		}
		// Level 1's scene is named level with no number attached.
		if (m_currentLevel == 1) {
			Application.LoadLevelAsync ("level");
		} else {
			Application.LoadLevelAsync ("level" + m_currentLevel);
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
			nextLevel ();		
		}
	}
}
