/*
 * Keeps one persistent Play Games connection and sends scores to a leaderboard. Start destroys
 * extra copies, activates the platform and signs in. Only a successful sign-in sets
 * m_googlePlayConnect, which gates both showing the leaderboard and saving scores.
 */
using UnityEngine;
using GooglePlayGames;

public class googlePlayServices : MonoBehaviour {
    public bool m_googlePlayConnect;
    const string m_leaderBoard = "YOUR_LEADERBOARD_ID";
    static System.Action<bool> po;
    // Use this for initialization
    void Start() {
        if (FindObjectsOfType<googlePlayServices>().Length > 1) {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(this);
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((bool success) => {
            if (success) {
                m_googlePlayConnect = true;
            }
        });
    }

    public void leaderBoardShow() {
        if (m_googlePlayConnect) {
            Social.ShowLeaderboardUI();
        }
    }

    public void saveScore(int score) {
        Debug.Log("saveScore = " + score);
        // PlayerPrefs holds the best score, which reads 0 when unset. It is raised and reported
        // only while connected, so a score of 50 over a stored 40 is saved.
        if (m_googlePlayConnect && score > PlayerPrefs.GetInt("score")) {
            PlayerPrefs.SetInt("score", score);
            Social.ReportScore(score, m_leaderBoard, (bool success) => { });
        }
    }

    // Update is called once per frame
    void Update() {

    }
}
