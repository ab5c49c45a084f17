using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The menu scene with its kept service objects.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// Without services only a bare progress object exists. The menu then treats the player as not
    /// signed in.
    /// </summary>
    static mainMenuSript Menu(bool withServices = true)
    {
        if (withServices)
        {
            Host.Services();
        }
        else
        {
            Host.Make("saveDataObj").AddComponent<saveDataObj>();
        }
        mainMenuSript menu = Host.Make("menu").AddComponent<mainMenuSript>();
        menu.m_continueButton = Button("Continue");
        menu.m_newgameButton = Button("New Game");
        menu.m_leadersButton = Button("Leaders");
        menu.m_progressBarBiohazard = Host.Make("biohazard");
        menu.m_progressBarBiohazard.SetActive(false);
        menu.m_loadingText = Host.Make("loading").AddComponent<Text>();
        menu.m_loadingText.gameObject.SetActive(false);
        return menu;
    }

    static Button Button(string label)
    {
        Button button = Host.Make(label).AddComponent<Button>();
        Text text = Host.Make("Text", button.transform).AddComponent<Text>();
        text.text = label;
        // Labels start white, so a red value of 0.3 can only come from the menu dimming them.
        text.color = new Color(1, 1, 1);
        return button;
    }

    static void Save(int level)
    {
        // The pistol flag is stored so the test can check that loading carries the flags over, not
        // just the level.
        PlayerPrefs.SetString("saveData", JsonUtility.ToJson(new saveData { m_currentLevelNumber = level, m_pistol = true }));
    }

    static saveDataObj Progress()
    {
        return Object.FindObjectOfType<saveDataObj>();
    }

    [Fact]
    public void MenuOpensDimmedAndLightsContinueAboveLevelOneAndLeadersWhenSignedIn()
    {
        foreach (bool later in new[] { false, true })
        {
            Engine.Reset();
            // Level 1 without sign-in dims both buttons. Level 2 with sign-in lights both.
            Save(later ? 2 : 1);
            mainMenuSript menu = Menu(later);
            Engine.Step();
            Assert.Equal(later ? 2 : 1, Progress().m_currentLevelNumber);
            Assert.True(Progress().m_pistol);
            Assert.Equal(later, menu.m_continueButton.enabled);
            Assert.Equal(later, menu.m_leadersButton.enabled);
            Assert.Equal(later ? 1f : 0.3f, menu.m_continueButton.GetComponentInChildren<Text>().color.r);
            Assert.Equal(later ? 1f : 0.3f, menu.m_leadersButton.GetComponentInChildren<Text>().color.r);
        }
    }

    [Fact]
    public void NewGameResetsProgressAndLoadsTheFirstLevel()
    {
        Engine.Reset();
        Save(3);
        mainMenuSript menu = Menu();
        // A registered scene gives the load of "level" something to build. The menu itself is
        // destroyed by that load.
        Engine.Scenes["level"] = () => Host.Make("level one");
        Engine.Step();
        menu.newgameButtonClick();
        Assert.False(menu.m_continueButton.gameObject.activeSelf);
        Assert.False(menu.m_leadersButton.gameObject.activeSelf);
        Assert.False(menu.m_newgameButton.gameObject.activeSelf);
        Assert.True(menu.m_progressBarBiohazard.activeSelf);
        Assert.True(menu.m_loadingText.gameObject.activeSelf);
        Assert.Equal(1, Progress().m_currentLevelNumber);
        Assert.False(Progress().m_pistol);
        Engine.Step();
        Assert.Equal("level", Application.loadedLevelName);
        Assert.False(menu);
        // The progress object outlives the scene load and keeps the reset level.
        Assert.Equal(1, Progress().m_currentLevelNumber);
    }

    [Fact]
    public void ContinueLoadsTheSavedLevel()
    {
        Engine.Reset();
        Save(3);
        mainMenuSript menu = Menu();
        Engine.Step();
        menu.continueButtonClick();
        Engine.Step();
        Assert.Equal("level3", Application.loadedLevelName);
    }

    [Fact]
    public void LeadersShowsTheLeaderboardOnceSignedIn()
    {
        Engine.Reset();
        mainMenuSript menu = Menu();
        // Before the first step, sign-in has not completed and nothing is shown.
        Assert.Equal("", Host.Log(() => menu.leadersButtonClick()));
        Engine.Step();
        Progress().addScore(40);
        Progress().saveScore();
        Assert.Contains("YOUR_LEADERBOARD_ID: best score 40", Host.Log(() => menu.leadersButtonClick()));
    }

    [Fact]
    public void SaveWritesProgressWithoutPointsAndOneProgressObjectSurvivesLoads()
    {
        Engine.Reset();
        mainMenuSript menu = Menu();
        Engine.Step();
        saveDataObj progress = Progress();
        progress.m_currentLevelNumber = 4;
        progress.m_rifle = true;
        progress.m_points = 77;
        progress.m_headShot = 2;
        progress.saveData();
        string json = PlayerPrefs.GetString("saveData");
        saveData stored = JsonUtility.FromJson<saveData>(json);
        Assert.Equal(4, stored.m_currentLevelNumber);
        Assert.True(stored.m_rifle);
        Assert.Equal(2, stored.m_headShot);
        // Points are kept out of the save; the head-shot count is kept in it.
        Assert.DoesNotContain("m_points", json);
        progress.m_currentLevelNumber = 5;
        menu.SaveObj();
        Assert.Equal(5, JsonUtility.FromJson<saveData>(PlayerPrefs.GetString("saveData")).m_currentLevelNumber);

        // The loaded menu scene brings its own progress object. After two steps only the original
        // one may remain.
        Engine.Scenes["mainMenu"] = () => Host.Make("saveDataObj").AddComponent<saveDataObj>();
        Application.LoadLevelAsync("mainMenu");
        Engine.Step(2);
        Assert.Same(progress, Assert.Single(Object.FindObjectsOfType<saveDataObj>()));
    }

    [Fact]
    public void ScoreIsReportedOnlyAsANewBestWhileSignedIn()
    {
        Engine.Reset();
        Menu();
        Progress().addScore(40);
        Progress().saveScore();
        // Before sign-in, saving the score stores nothing.
        Assert.False(PlayerPrefs.HasKey("score"));
        Engine.Step();
        Progress().saveScore();
        Assert.Equal(40, PlayerPrefs.GetInt("score"));
        // The stored best of 100 beats the new 40 + 10 = 50, so it stays.
        PlayerPrefs.SetInt("score", 100);
        Progress().addScore(10);
        Progress().saveScore();
        Assert.Equal(100, PlayerPrefs.GetInt("score"));
    }

    [Fact]
    public void AdsLoadAtStartShowWhenLoadedAndOneInstanceSurvives()
    {
        Engine.Reset();
        admobMy ads = Host.Make("admob").AddComponent<admobMy>();
        // An ad loaded at start is shown on the first step.
        Assert.Contains("YOUR_ADMOB_INTERSTITIAL_UNIT_ID shown", Host.Log(() => Engine.Step()));
        string log = Host.Log(() =>
        {
            ads.Show();
            ads.Show();
            ads.Show();
        });
        // Three show requests give two ads.
        Assert.Equal(2, log.Split("shown").Length - 1);

        Engine.Scenes["level"] = () => Host.Make("admob").AddComponent<admobMy>();
        Application.LoadLevelAsync("level");
        // The copy brought by the new scene shows nothing and is removed, leaving the original.
        Assert.DoesNotContain("shown", Host.Log(() => Engine.Step(2)));
        Assert.Same(ads, Assert.Single(Object.FindObjectsOfType<admobMy>()));
    }
}
