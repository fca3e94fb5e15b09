/*
 * Tests that drive the game's screens through a hosted Unity scene and check what each screen
 * shows, plays and leads to. Each test builds the game with Game(), then moves between
 * StateMachine states by calling screen click handlers or Show. It advances simulated time with
 * Host.Run or Host.Frame before checking positions, scales, audio, text and the shown state with
 * AssertShown. The launch test also uses the data.json file in the persistent data path and clears
 * Data's static instance field.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static GameScene;
using static Launch;
using STATE = StateMachine.STATE;

public class ScreenTests
{
    [Fact]
    public void LaunchShowsTheIntroAndCountsLaunchesInData()
    {
        // Seeds the saved file with currentLevel 4, then nulls Data's private static "instance"
        // field so the next Game() reads this file from disk.
        var file = Path.Combine(Application.persistentDataPath, "data.json");
        File.WriteAllText(file, "{\"currentLevel\":4}");
        typeof(Data).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Game();
        AssertShown(STATE.INIT);
        Assert.Equal(RenderMode.ScreenSpaceCamera, Screen<StateInit>().GetComponent<Canvas>().renderMode);
        // The launch raises the stored currentLevel by one, so the seeded 4 is read back as 5.
        Assert.Equal(5, (int)JObject.Parse(File.ReadAllText(file))["currentLevel"]);
        // Before any time passes, the logo is scaled to zero and the donut starts 25 units up.
        Assert.Equal(Vector3.zero, Find("Logo").transform.localScale);
        Assert.Equal(25f, Find("Donut").transform.position.y, 2);
        // After 5.1 simulated seconds the logo is at full scale and the donut has landed upright
        // at y 0.
        Host.Run(5.1f);
        Assert.Equal(Vector3.one, Find("Logo").transform.localScale);
        Assert.Equal(0f, Find("Donut").transform.position.y, 3);
        Assert.Equal(0f, Find("Donut").transform.eulerAngles.z, 2);
        Show(STATE.TITLE);
        Assert.Equal(RenderMode.ScreenSpaceCamera, Screen<StateTitle>().GetComponent<Canvas>().renderMode);
    }
}

public class MenuTests
{
    [Fact]
    public void StartLiftsTheCrunchArtThenShowsTheTitle()
    {
        Game();
        var crunch = Find("crunch");
        Screen<StateInit>().OnClickStart();
        // At 1.4 s the crunch art has risen to y 4 and shrunk to zero while INIT is still shown;
        // by 1.6 s in total the title is shown, so the switch happens between those two times.
        Host.Run(1.4f);
        AssertShown(STATE.INIT);
        Assert.Equal(4f, crunch.transform.position.y, 3);
        Assert.Equal(Vector3.zero, crunch.transform.localScale);
        Host.Run(0.2f);
        AssertShown(STATE.TITLE);
    }

    [Fact]
    public void TitlePlaysItsSoundDropsInAndLeadsToEachScreen()
    {
        Game();
        var title = Screen<StateTitle>();
        Show(STATE.TITLE);
        Assert.True(title.MenuSounds.isPlaying);
        // The top part drops from y 25 to 0 within 1.1 s of showing the title.
        Assert.Equal(25f, Find("TopPart").transform.position.y, 2);
        Host.Run(1.1f);
        Assert.Equal(0f, Find("TopPart").transform.position.y, 3);
        title.OnClickGameMode();
        AssertShown(STATE.MENU);
        title.OnClickCollectibles();
        AssertShown(STATE.COLLECTIBLES);
        title.OnClickCredits();
        AssertShown(STATE.CREDITS);
        title.OnClickSettings();
        AssertShown(STATE.SETTINGS);
        // The title sound is not playing once the test has moved on to Settings.
        Assert.False(title.MenuSounds.isPlaying);
    }

    [Fact]
    public void TitleSoundDoesNotRestartUntilItsFlagIsCleared()
    {
        Game();
        var title = Screen<StateTitle>();
        Show(STATE.TITLE);
        title.MenuSounds.Stop();
        Show(STATE.CREDITS);
        Show(STATE.TITLE);
        Assert.False(title.MenuSounds.isPlaying);
        title.OnClickSettings();
        Show(STATE.TITLE);
        Assert.True(title.MenuSounds.isPlaying);
        title.MenuSounds.Stop();
        title.OnClickGameMode();
        Screen<StateMenu>().OnClickLevel();
        Show(STATE.TITLE);
        Assert.True(title.MenuSounds.isPlaying);
    }

    [Fact]
    public void MenuLeadsToLevelsOrBackToTitle()
    {
        Game();
        Show(STATE.TITLE);
        var menu = Screen<StateMenu>();
        Screen<StateTitle>().OnClickGameMode();
        menu.OnClickLevel();
        AssertShown(STATE.LEVEL);
        Assert.False(menu.MenuSounds.isPlaying);
        // Choosing a level leaves the title's playingsound flag false.
        Assert.False(Screen<StateTitle>().playingsound);
        Show(STATE.MENU);
        menu.OnClickQuit();
        AssertShown(STATE.TITLE);
    }

    [Fact]
    public void SettingsMuteMusicAndQuit()
    {
        Game();
        var settings = Screen<StateSettings>();
        Show(STATE.SETTINGS);
        // The first mute click shows On with volume 0.1. The second shows Off with volume 0.
        settings.OnClickMute();
        Assert.True(settings.On.activeSelf && !settings.Off.activeSelf);
        Assert.Equal(0.1f, settings.audiosource.volume);
        settings.OnClickMute();
        Assert.True(settings.Off.activeSelf && !settings.On.activeSelf);
        Assert.Equal(0f, settings.audiosource.volume);
        // Picking music index 1 loads musicSd[1] as the clip and starts playback.
        settings.OnClickMusic(1);
        Assert.Same(settings.musicSd[1], settings.audiosource.clip);
        Assert.True(settings.audiosource.isPlaying);
        // The vibration button also returns to the title.
        settings.OnClickVibration();
        AssertShown(STATE.TITLE);
        Show(STATE.SETTINGS);
        settings.OnClickQuit();
        AssertShown(STATE.TITLE);
        Assert.False(settings.audiosource.isPlaying);
    }

    [Fact]
    public void CreditsQuitToTitle()
    {
        Game();
        Show(STATE.CREDITS);
        Screen<StateCredits>().OnClickQuit();
        AssertShown(STATE.TITLE);
    }

    [Fact]
    public void CollectionSlidesInAndAnUnlockedSkinDressesTheCapsule()
    {
        Game();
        Show(STATE.COLLECTIBLES);
        // The panel starts at y -25 and has slid up to 0 by 1.3 s.
        Assert.Equal(-25f, Find("Pannel").transform.position.y, 2);
        var button = Find("Skin EIGHTUP").GetComponent<OnClicked>();
        button.Clicked();
        Host.Run(0.3f);
        // rotation.z is a quaternion component, so any non-zero value means the button is turned
        // partway through its animation.
        Assert.NotEqual(0f, button.transform.rotation.z);
        // The unlocked skin puts its texture on the shown capsule and turns its button white.
        Assert.Same(button.capsTexture, Find("ShownCaps").GetComponent<Renderer>().material.mainTexture);
        Assert.Equal(Color.white, button.capsBtn.image.color);
        Host.Run(1f);
        Assert.Equal(0f, Find("Pannel").transform.position.y, 3);
        Assert.Equal(Quaternion.identity, button.transform.rotation);
        Screen<StateCollection>().OnClickQuit();
        AssertShown(STATE.TITLE);
    }

    [Fact]
    public void LockedSkinChangesNothingButTheClickMark()
    {
        Game();
        Show(STATE.COLLECTIBLES);
        // For this locked skin only IsClicked changes. The texture, colour and rotation stay as
        // they were, and IsClicked is cleared after button.delay plus a one-second margin.
        var button = Find("Skin BLUSH").GetComponent<OnClicked>();
        var shown = Find("ShownCaps").GetComponent<Renderer>().material;
        var texture = shown.mainTexture;
        var color = button.capsBtn.image.color;
        button.Clicked();
        Assert.True(button.IsClicked);
        Host.Run(0.3f);
        Assert.Same(texture, shown.mainTexture);
        Assert.Equal(color, button.capsBtn.image.color);
        Assert.Equal(Quaternion.identity, button.transform.rotation);
        Host.Run(button.delay + 1f);
        Assert.False(button.IsClicked);
    }

    [Fact]
    public void LevelSelectRefillsItsCellsAndStartsLevels()
    {
        Game();
        var level = Screen<StateLevel>();
        Show(STATE.LEVEL);
        var first = level.cellContent.GetChild(0);
        Show(STATE.MENU);
        // Showing the level screen again replaces its cells: there are still 10, and none of them
        // is the earlier first cell.
        Show(STATE.LEVEL);
        Assert.Equal(10, level.cellContent.childCount);
        Assert.DoesNotContain(first.gameObject, level.cellContent.Cast<Transform>().Select(t => t.gameObject));
        // Escape is read on the next frame and goes back to the menu.
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
        AssertShown(STATE.MENU);
        Show(STATE.LEVEL);
        level.OnClickQuit();
        AssertShown(STATE.MENU);
        Show(STATE.LEVEL);
        level.OnClickLevel();
        AssertShown(STATE.PLAY);
        Show(STATE.LEVEL);
        // A cell's play button starts the level that matches its index, so cell 7 sets
        // CurrentLevel to 7.
        level.cellContent.GetChild(7).GetComponent<CelluleLevel>().OnClickPlay();
        AssertShown(STATE.PLAY);
        Assert.Equal(7, StatePlay.CurrentLevel);
    }

    [Fact]
    public void LevelSelectShowsWonLevelsAndTheNumbersOfOthers()
    {
        Game();
        var level = Screen<StateLevel>();
        // A true entry in completed shows that cell's success mark. Other cells show the empty
        // mark with their index as the label, for example "4".
        level.completed[3] = true;
        Show(STATE.LEVEL);
        var won = level.cellContent.GetChild(3).GetComponent<CelluleLevel>();
        var other = level.cellContent.GetChild(4).GetComponent<CelluleLevel>();
        Assert.True(won.success.activeSelf && !won.empty.activeSelf);
        Assert.True(other.empty.activeSelf && !other.success.activeSelf);
        Assert.Equal("4", other.levelname.text);
    }

    [Fact]
    public void VictoryShowsEachWinsTotalAndObjectives()
    {
        Game();
        var victory = Screen<StateVictory>();
        // The victory state is entered twice with scores 40 and 65. Total shows each score, and
        // the objective list holds two cells both times rather than adding to it.
        foreach (var score in new[] { 40f, 65f })
        {
            Play(3).score = score;
            StateMachine.Instance.SetState(STATE.VICTORY);
            Assert.Equal(score.ToString(), victory.Total.text);
            Host.Frame();
            Assert.Equal(2, victory.ObjectiveContent.childCount);
        }
        Assert.Equal("x 1", victory.ObjectiveContent.GetChild(0).GetComponent<CelluleObjectif>().textCount.text);
        // The victory banner grows from scale zero to one within 0.7 s.
        Assert.Equal(Vector3.zero, victory.Victory.transform.localScale);
        Host.Run(0.7f);
        Assert.Equal(Vector3.one, victory.Victory.transform.localScale);
        victory.OnClickContinue();
        AssertShown(STATE.LEVEL);
        Show(STATE.VICTORY);
        victory.OnClickCAPS();
        AssertShown(STATE.COLLECTIBLES);
    }

    [Fact]
    public void FailAnimatesInAndRestartsOrQuits()
    {
        Game();
        Play(4).Defeat();
        AssertShown(STATE.FAIL);
        Host.Frame();
        // The bill starts at y 35 and drops to 0 within 0.7 s.
        Assert.Equal(35f, Find("Bill").transform.position.y, 2);
        Host.Run(0.7f);
        Assert.Equal(0f, Find("Bill").transform.position.y, 3);
        var fail = Screen<StateFail>();
        fail.OnRestart();
        AssertShown(STATE.PLAY);
        Host.Frame();
        // Restarting reloads the same level, and the arena's first child is named after level 4.
        Assert.StartsWith("Level 4", Screen<StatePlay>().Arena.GetChild(0).name);
        Screen<StatePlay>().Defeat();
        fail.OnQuit();
        AssertShown(STATE.LEVEL);
    }

    [Fact]
    public void DropdownSampleShowsBothValues()
    {
        Game();
        Show(STATE.SETTINGS);
        Find("Dropdown").GetComponent<TMPro.TMP_Dropdown>().value = 2;
        Find("DropdownPlaceholder").GetComponent<TMPro.TMP_Dropdown>().value = 1;
        Find("DropdownSample").GetComponent<DropdownSample>().OnButtonClick();
        // The sample's text joins the two dropdown values as "first - second" under the "Selected
        // values:" line.
        Assert.Equal("Selected values:\n2 - 1", Find("Selection").GetComponent<TMPro.TextMeshProUGUI>().text);
    }

    [Fact]
    public void DropdownSampleWithNothingChosenShowsTheError()
    {
        Game();
        Show(STATE.SETTINGS);
        // With both dropdowns left as they are, the button shows the selection error instead.
        Find("DropdownSample").GetComponent<DropdownSample>().OnButtonClick();
        Assert.Equal("Error: Please make a selection", Find("Selection").GetComponent<TMPro.TextMeshProUGUI>().text);
    }
}
