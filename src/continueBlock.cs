/*
 * Runs a ten-second continue prompt: Update counts m_timer down once per accumulated second and
 * shows it, and at zero without a choice it acts as No. Yes reloads the current level through
 * Level2NextLevel and No loads the main menu. Both show and reload an ad, and the first choice
 * hides the prompt and blocks any other.
 */
using UnityEngine;
using UnityEngine.UI;
public class continueBlock : MonoBehaviour {

    public Text m_continueTimerText, m_titleText, m_continueText;
    public int m_timer;
    float m_timerDelay;

    public Button m_yesButton, m_noButton;

    Level2NextLevel m_loadLevelObj;
    admobMy m_admob;
    bool m_choseFlag;

    void Awake() {
        m_admob = FindObjectOfType<admobMy>();
        // Lookups are retried every frame in Update while the ad or level loader is missing.
        if (m_loadLevelObj == null) {
            m_loadLevelObj = FindObjectOfType<Level2NextLevel>();
        }
    }

    // Use this for initialization
    void Start() {
        
        m_timerDelay = 0;
        m_timer = 10;
    }

    // Update is called once per frame
    public void Update() {
        if (m_admob == null) {
            m_admob = FindObjectOfType<admobMy>();
        }

        if (m_loadLevelObj == null) {
            m_loadLevelObj = FindObjectOfType<Level2NextLevel>();
        }

        if (m_timer >= 0) {
            // Each decrement waits until at least one second has built up, then the delay restarts
            // from zero. Counting goes on down to -1 and then stops, while the text keeps its last
            // value of 0.
            if (m_timerDelay < 1.0f) {
                m_timerDelay += Time.deltaTime;
            } else {
                m_timer--;
                m_timerDelay = 0;
            }
        }
        if (m_timer > -1) {
            m_continueTimerText.text = m_timer.ToString();
        }

        // At zero the prompt times out once, as if No was chosen, unless a choice was made.
        if (m_timer <= 0 && !m_choseFlag) {
            backToMainMeu();
        }

        if (m_choseFlag) {
            m_continueTimerText.enabled = false;
            m_titleText.enabled = false;
            m_continueText.enabled = false;

            // This block runs every frame once a choice is made, so the buttons stay hidden.
            if (m_yesButton.IsActive()) {
                m_yesButton.enabled = false;
            }
            m_yesButton.gameObject.SetActive(false);

            if (m_noButton.IsActive()) {
                m_noButton.enabled = false;
            }
            m_noButton.gameObject.SetActive(false);

        }
    }

    public void backToMainMeu() {
        if (m_admob != null) {
            m_admob.Show();
            m_admob.Load();
        }
        // m_choseFlag makes the first choice final. Later presses only reach the ad calls above.
        if (!m_choseFlag) {
            Application.LoadLevelAsync("mainMenu");
            m_choseFlag = true;

        }
    }
    public void continueGame() {
        if (m_admob != null) {
            m_admob.Show();
            m_admob.Load();
        }
        if (!m_choseFlag) {
            m_choseFlag = true;
            if (m_loadLevelObj != null) {
                m_loadLevelObj.loadCurrentLevel();
            }
        }
    }

    public void continueYes() {
        continueGame();
    }
    public void continueNo() {
        backToMainMeu();
    }
}
