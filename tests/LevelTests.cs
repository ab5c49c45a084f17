using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Leaving a level, the boss doors and the continue block.
/// </summary>
public class LevelTests
{
    /// <summary>
    /// The exit is built inactive and switched on only once every field is set, so its start-up
    /// code finds the image, text and symbol already assigned.
    /// </summary>
    static Level2NextLevel Exit(int level)
    {
        GameObject exit = Host.Make("exit");
        exit.SetActive(false);
        exit.AddComponent<BoxCollider>().isTrigger = true;
        Level2NextLevel next = exit.AddComponent<Level2NextLevel>();
        next.m_currentLevel = level;
        next.m_nextLevelImage = Host.Make("nextLevelImage").AddComponent<Image>();
        // The image is both disabled and inactive, so the asserts after leaving prove the exit
        // turned each one on.
        next.m_nextLevelImage.enabled = false;
        next.m_nextLevelImage.gameObject.SetActive(false);
        next.m_loadingText = Host.Make("loading").AddComponent<Text>();
        next.m_loadingText.gameObject.SetActive(false);
        next.m_biohazardSimbol = Host.Make("biohazard");
        next.m_biohazardSimbol.SetActive(false);
        exit.SetActive(true);
        return next;
    }

    [Fact]
    public void ExitSavesTheNextLevelReportsTheScoreAndLoadsItOnce()
    {
        Engine.Reset();
        saveDataObj progress = Host.Services();
        playerController player = Host.Player();
        Level2NextLevel exit = Exit(2);
        Engine.Step();
        progress.addScore(120);
        exit.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        // A second request after the trigger must not move on twice. The log must never mention
        // level4, and the scene stays level3.
        exit.nextLevel();
        Assert.True(Object.FindObjectOfType<bulletManager>().m_soundOffFlag);
        Assert.True(exit.m_nextLevelImage.enabled);
        Assert.True(exit.m_nextLevelImage.gameObject.activeSelf);
        Assert.True(exit.m_loadingText.gameObject.activeSelf);
        Assert.True(exit.m_biohazardSimbol.activeSelf);
        // The level 2 exit saves 2 + 1 = 3 as the current level before it loads that scene.
        Assert.Equal(3, JsonUtility.FromJson<saveData>(PlayerPrefs.GetString("saveData")).m_currentLevelNumber);
        Assert.Equal(120, PlayerPrefs.GetInt("score"));
        Assert.DoesNotContain("level4", Host.Log(() => Engine.Step()));
        Assert.Equal("level3", Application.loadedLevelName);
    }

    [Fact]
    public void ReloadingTheFirstLevelLoadsTheSceneWithoutNumber()
    {
        // Level 1 reloads the scene named "level" with no number, while level 2 reloads "level2".
        foreach (int level in new[] { 1, 2 })
        {
            Engine.Reset();
            Host.Bullets();
            Level2NextLevel exit = Exit(level);
            exit.loadCurrentLevel();
            // The request that comes first wins, so the reload of the current level is what gets
            // loaded.
            exit.nextLevel();
            Engine.Step();
            Assert.Equal(level == 1 ? "level" : "level2", Application.loadedLevelName);
        }
    }

    [Fact]
    public void BossDoorsOpenOnceTheBossIsGoneAndSendThePlayerOn()
    {
        // Every boss field name is set on every door type, so whichever name a type declares holds
        // the boss.
        foreach (System.Type door in new[] { typeof(Level1DoorController), typeof(Level3NextLevel), typeof(Level4NextLevel) })
        {
            Engine.Reset();
            playerController player = Host.Player();
            // The doors send the player on through a level 1 exit, which leads to "level2".
            Level2NextLevel exit = Exit(1);
            GameObject boss = Host.Make("boss");
            GameObject doorObject = Host.Make("door");
            Animator animator = doorObject.AddComponent<Animator>();
            Component script = (Component)typeof(GameObject).GetMethod("AddComponent", System.Type.EmptyTypes).MakeGenericMethod(door).Invoke(doorObject, null);
            foreach (string field in new[] { "m_butcher", "m_bruha", "m_jason" })
            {
                Host.Set(script, field, boss);
            }
            Engine.Step();
            // While the boss is active the door stays shut. One step after the boss is
            // deactivated, "open" is set.
            Assert.False(animator.GetBool("open"));
            boss.SetActive(false);
            Engine.Step();
            Assert.True(animator.GetBool("open"));
            doorObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
            Engine.Step();
            Assert.Equal("level2", Application.loadedLevelName);
        }
    }

    [Fact]
    public void DestinyOpensOnThePlayerAndNarniaKillsWhatEnters()
    {
        Engine.Reset();
        playerController player = Host.Player();
        EnemyZombie zombie = Host.Enemy<EnemyZombie>(5);
        Animator gate = Host.Make("gate").AddComponent<Animator>();
        gate.gameObject.AddComponent<destenyScript>();
        Narnia pit = Host.Make("pit").AddComponent<Narnia>();
        Engine.Step();
        // Only the player opens the gate. A zombie entering first leaves it shut.
        gate.SendMessage("OnTriggerEnter", zombie.GetComponent<Collider>());
        Assert.False(gate.GetBool("open"));
        gate.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.True(gate.GetBool("open"));
        pit.SendMessage("OnTriggerEnter", zombie.GetComponent<Collider>());
        Assert.False(zombie.gameObject.activeSelf);
        pit.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.False(player.gameObject.activeSelf);
        // The pit kills the player as well as enemies, and the health slider ends at 0.
        Assert.Equal(0, player.GetComponent<playerHealth>().m_healthSlider.value);
    }

    /// <summary>
    /// The block is built inactive for the same reason as the exit: its texts and buttons must be
    /// set before it starts.
    /// </summary>
    static continueBlock Block()
    {
        GameObject block = Host.Make("continueBlock");
        block.SetActive(false);
        continueBlock prompt = block.AddComponent<continueBlock>();
        prompt.m_titleText = Host.Make("title", block.transform).AddComponent<Text>();
        prompt.m_continueText = Host.Make("question", block.transform).AddComponent<Text>();
        prompt.m_continueTimerText = Host.Make("timer", block.transform).AddComponent<Text>();
        prompt.m_yesButton = Host.Make("yes", block.transform).AddComponent<Button>();
        prompt.m_noButton = Host.Make("no", block.transform).AddComponent<Button>();
        block.SetActive(true);
        return prompt;
    }

    [Fact]
    public void ContinueBlockCountsDownToTheMenu()
    {
        Engine.Reset();
        continueBlock prompt = Block();
        // After 60 steps the timer shows "9", after 500 it still shows "1", and after 600 the main
        // menu is loaded.
        Engine.Step(60);
        Assert.Equal("9", prompt.m_continueTimerText.text);
        Engine.Step(440);
        Assert.Equal("1", prompt.m_continueTimerText.text);
        // An empty scene name means nothing has been loaded yet.
        Assert.Equal("", Application.loadedLevelName);
        Engine.Step(100);
        Assert.Equal("mainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void OnlyTheFirstChoiceCountsAndEachShowsAnAd()
    {
        Engine.Reset();
        Host.Services();
        Host.Bullets();
        // The level 2 exit supplies the level to reload, so choosing yes loads "level2".
        Exit(2);
        continueBlock prompt = Block();
        Engine.Step();
        string log = Host.Log(() =>
        {
            prompt.continueYes();
            Engine.Step();
            prompt.continueNo();
        });
        // The second choice is ignored, yet it still shows an ad, so two ads appear in all.
        Assert.Equal(2, log.Split("shown").Length - 1);
        Assert.False(prompt.m_noButton.gameObject.activeSelf);
        Assert.False(prompt.m_titleText.enabled);
        Assert.Equal("level2", Application.loadedLevelName);
        // The ignored second choice queued no further load.
        Engine.Step();
        Assert.Equal("level2", Application.loadedLevelName);

        // With no level to reload, the countdown runs out after the choice and shows no more ads.
        Engine.Reset();
        Host.Services();
        prompt = Block();
        Engine.Step();
        log = Host.Log(() =>
        {
            prompt.continueYes();
            Engine.Step(600);
        });
        // Over 600 steps after the choice, only the ad from the choice itself is shown.
        Assert.Equal(1, log.Split("shown").Length - 1);
    }
}
