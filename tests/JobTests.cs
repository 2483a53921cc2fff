/*
 * Drives the game with text commands to Player.Do, each a wait, tap, key press or message sent to
 * a named object, then checks scenes, objects, positions and printed lines. Paired waits straddle
 * each timed change, pinning its moment between the two, and the GameTest helpers wait just past
 * the later bound. Each test has its own settings file, so a stored choice carries only within one
 * test. Calling Printed() before a step drops earlier output, leaving what that step wrote.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the game's job list, played through the player's input.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void J1_StartChainOpensLoadSceneThenTheMenu()
    {
        Start();
        // The switch to LoadScene lands between 1.98 and 2.05 seconds; the menu comes between 4.98
        // and 5.05, inside the 7.1 seconds ToMenu waits.
        Do("wait 1.98");
        Assert.Equal(Scenes.First, Scene);
        Do("wait 0.07");
        Assert.Equal("LoadScene", Scene);
        Assert.NotNull(Find<LoadSc>("Loading"));
        Do("wait 2.93");
        Assert.Equal("LoadScene", Scene);
        Do("wait 0.07");
        Assert.Equal("MenuScene", Scene);
    }

    [Fact]
    public void J2_MenuIntroSlidesTheGirlsInAndShowsPlayAfterTwoSeconds()
    {
        Start();
        // With no stored sound choice, a volume set before the menu loads survives and the toggle
        // starts on.
        AudioListener.volume = 0.5f;
        Do("wait 5.1");
        // At 5.1 seconds the girls are still sliding in; a second later they rest, and the play
        // button appears between 6.98 and 7.05 seconds.
        Assert.InRange(Position("Girl1").x, -11f, -4.1f);
        Assert.InRange(Position("Girl2").x, 4.3f, 11.2f);
        Do("wait 1");
        Assert.Equal(new Vector3(-4.05f, -3.78f, 77), Position("Girl1"));
        Assert.Equal(new Vector3(4.25f, -3.78f, 77), Position("Girl2"));
        Do("wait 0.88");
        Assert.False(Shows("PlayBtn"));
        Do("wait 0.07");
        Assert.True(Shows("PlayBtn"));
        Assert.Equal(0.5f, AudioListener.volume);
        Assert.True(Find<Toggle>("soundBtn").isOn);
    }

    [Fact]
    public void J3_SoundToggleMutesAndUnmutesAndTheSettingOutlivesARestart()
    {
        ToMenu();
        Do("tap soundBtn");
        Assert.Equal(0, AudioListener.volume);
        // The choice is stored as 0 or 1, and the second ToMenu reads it back from the same
        // settings file, opening muted with the toggle off.
        Assert.Equal(0, PlayerPrefs.GetInt("GameSound"));
        ToMenu();
        Assert.Equal(0, AudioListener.volume);
        Assert.False(Find<Toggle>("soundBtn").isOn);
        Do("tap soundBtn");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("GameSound"));
        Start();
        // The stored 1 overrides a volume changed before the menu loads.
        AudioListener.volume = 0;
        Do("wait 7.1");
        Assert.Equal(1, AudioListener.volume);
        Assert.True(Find<Toggle>("soundBtn").isOn);
        Do("tap soundBtn");
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void J4_ExitBoardShowsOnFalseHidesOnTrueAndExitGameQuits()
    {
        ToMenu();
        // The argument is inverted: false shows the board, true hides it.
        Do("send Control ShowExitUI false");
        Assert.True(Shows("exitBd"));
        Do("send Control ShowExitUI true");
        Assert.False(Shows("exitBd"));
        Do("send Control ExitGame", "wait 0.45");
        // The quit lands between 0.45 and 0.55 seconds after ExitGame.
        Assert.False(Engine.HasQuit);
        Do("wait 0.1");
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void J4_BackMenuHidesTheBoardAndOpensTheMenuBehindTheCurtain()
    {
        ToGame(1);
        // The board hides at once, the curtain is closed by 0.55 seconds, and the menu loads
        // between 2.45 and 2.55.
        Do("send Control ShowExitUI false", "send Control BackMenu");
        Assert.False(Shows("exitBd"));
        Do("wait 0.55");
        Assert.True(Find<Animator>("Curtain").GetBool("trans"));
        Do("wait 1.9");
        Assert.Equal("GameScene", Scene);
        Do("wait 0.1");
        Assert.Equal("MenuScene", Scene);
    }

    [Fact]
    public void J5_EscapeShowsTheExitPanelAndOneExitUILivesAcrossLoads()
    {
        ToMenu();
        ExitUI first = Find<ExitUI>("ExitUI");
        Do("key Escape");
        Assert.True(Shows("Exit"));
        Do("send ExitUI ExitNo");
        Assert.False(Shows("Exit"));
        // After the load there is still exactly one ExitUI root, and it is the same component
        // found before.
        Do("send Control ReplayGame", "wait 2.6");
        Assert.Single(Engine.Roots, root => root.name == "ExitUI");
        Assert.Same(first, Find<ExitUI>("ExitUI"));
        // Unlike ExitGame, ExitYes quits with no delay.
        Do("send ExitUI ExitYes");
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void J6_PlayClosesTheCurtainAndOpensTheSelectScene()
    {
        ToMenu();
        // The curtain closes between 0.95 and 1.05 seconds and the select scene loads between 2.95
        // and 3.05, so ToSelect waits 3.1.
        Do("send Control SelectScene", "wait 0.95");
        Assert.False(Find<Animator>("Curtain").GetBool("trans"));
        Do("wait 0.1");
        Assert.True(Find<Animator>("Curtain").GetBool("trans"));
        Do("wait 1.9");
        Assert.Equal("MenuScene", Scene);
        Do("wait 0.1");
        Assert.Equal("SelectScene", Scene);
    }

    [Theory]
    [InlineData(1, 2)]
    [InlineData(2, 1)]
    public void J7_PickingAGirlOpensTheGameWithHerAlone(int girl, int other)
    {
        ToSelect();
        // Clears earlier output so the ad line checked next comes from the selection.
        Printed();
        Do("send Control SelectGirl" + girl);
        Assert.Contains("Ad   1001", Printed());
        Do("wait 0.95");
        // The chosen button hides between 0.95 and 1.05 seconds; the game scene loads between 3.95
        // and 4.05, inside ToGame's 4.1.
        Assert.True(Shows("GirlBtn" + girl));
        Do("wait 0.1");
        Assert.False(Shows("GirlBtn" + girl));
        Do("wait 2.9");
        Assert.Equal("SelectScene", Scene);
        Do("wait 0.1");
        Assert.Equal("GameScene", Scene);
        Assert.True(Shows("Girl" + girl) && Shows("GirlList" + girl) && Shows("doneBtn" + girl));
        Assert.False(Shows("Girl" + other) || Shows("GirlList" + other) || Shows("doneBtn" + other));
    }

    [Fact]
    public void J8_TheRewardUnlocksTheChosenLockOnTheNextFrame()
    {
        ToSelect();
        Printed();
        // The reward request prints at once; the lock disappears only on a later frame, and index
        // 1 hides Lock2.
        Do("send Control OnCLickLockButton 1");
        Assert.Contains("Reward   4", Printed());
        Do("send SDKManager onAdClick 10000");
        Assert.True(Shows("Lock2"));
        Do("wait 0.02");
        Assert.False(Shows("Lock2"));
        Assert.True(Shows("Lock1") && Shows("Lock3"));
        // GetUnlockId then hides Lock1 and leaves Lock3.
        Do("send SDKManager GetUnlockId", "wait 0.02");
        Assert.False(Shows("Lock1"));
        Assert.True(Shows("Lock3"));
    }

    [Fact]
    public void J9_DressingShowsTheChosenListAndPutsOnTheItem()
    {
        ToGame(1);
        Assert.Equal(64, Find<girl1>("Girl1").totalp);
        Do("tap DressTab1");
        Assert.True(Shows("DressList1"));
        Assert.False(Shows("HairList1") || Shows("ShoeList1") || Shows("EarList1") || Shows("NeckList1") || Shows("PurseList1"));
        // Sprite and points change by the next frame: the old dress's 36 come off and dress 9's 47
        // go on, so 64 becomes 75.
        Do("tap Dress1_9", "wait 0.02");
        Assert.Equal("dress 9 of girl 1", Find<SpriteRenderer>("Dress1").sprite.name);
        Assert.Equal(64 - 36 + 47, Find<girl1>("Girl1").totalp);
    }

    [Fact]
    public void J10_DoneHandsOverAndBothDoneRevealsTheScores()
    {
        ToGame(1);
        // Girl 2 takes over between 3.45 and 3.55 seconds after girl 1 is done.
        Do("send Girl1 DoneChange", "wait 3.45");
        Assert.False(Shows("Girl2"));
        Do("wait 0.1");
        Assert.True(Shows("Girl2") && Shows("GirlList2") && Shows("doneBtn2"));
        Assert.False(Shows("Girl1"));
        Do("send Girl2 DoneChange", "wait 7");
        // Seven seconds after both are done the score is still below its final 64; the replay
        // button appears between 10.45 and 10.55 seconds.
        Assert.InRange(int.Parse(Find<TextMeshProUGUI>("result1Text").text), 1, 63);
        Do("wait 3.45");
        Assert.False(Shows("replayBtn"));
        Do("wait 0.1");
        Assert.True(Shows("replayBtn"));
        Assert.Equal(new Vector3(-2.35f, -0.52f, 82), Position("Girl1"));
        Assert.Equal(new Vector3(2.17f, -0.55f, 82), Position("Girl2"));
        // The final texts equal the opening totals, and girl 2's 66 beats 64, so the fireworks
        // stand right at x 4.25.
        Assert.Equal("64", Find<TextMeshProUGUI>("result1Text").text);
        Assert.Equal("66", Find<TextMeshProUGUI>("result2Text").text);
        Assert.Equal(new Vector3(4.25f, 0, 76), Position("fireworks"));
    }

    [Fact]
    public void J11_ReplayAsksForAnInterstitialAndReturnsToTheMenu()
    {
        ToGame(2);
        Printed();
        Do("send Control ReplayGame");
        Assert.Contains("Ad   1001", Printed());
        // The menu loads between 2.45 and 2.55 seconds after ReplayGame.
        Do("wait 2.45");
        Assert.Equal("GameScene", Scene);
        Do("wait 0.1");
        Assert.Equal("MenuScene", Scene);
    }

    [Fact]
    public void J12_MoreGamesOpensTheStoreUrl()
    {
        ToMenu();
        Printed();
        Do("send Control MoreFSGirl", "send Control MoreNinja");
        // The whole output is compared, so each call writes exactly one line and nothing else is
        // printed.
        Assert.Equal("Application.OpenURL(\"\")\nApplication.OpenURL(\"\")\n", Printed());
    }

    [Fact]
    public void J13_OnAndroidTheAdsStartAndRequestsReachTheActivity()
    {
        Start(true);
        Do("wait 5.05");
        // Both ad kinds are set up, in this order, by the time the menu opens.
        Assert.Contains("Android: InitInterAD()\nAndroid: InitVideoAD()", Printed());
        Do("send SDKManager AdShowRequest_Unity Banner", "send SDKManager AdShowRequest_Unity CloseBanner", "send SDKManager AdShowRequest_Unity Ad", "send SDKManager AdShowRequest_Unity Reward");
        string said = Printed();
        foreach (string call in new[] { "UShowBanner()", "UCloseBanner()", "ShowInterAD()", "ShowVideoAD()" })
        {
            Assert.Contains("Android: " + call, said);
        }
        // Each request reaches its own Android call, and none reports a click back by itself.
        Assert.DoesNotContain("onAdClick", said);
    }

    [Theory]
    [InlineData("10000_2", "广告资源未准备好,请稍后再试")]
    [InlineData("5_3", "今日奖励已领取")]
    [InlineData("1_3", null)]
    [InlineData("x", null)]
    public void J14_OnShowMsgToastsByStatusAndIgnoresOtherMessages(string message, string toast)
    {
        ToMenu();
        Printed();
        // The short wait lets a toast raised on a later frame print; the last two cases, one not
        // in the underscore form, print none.
        Do("send SDKManager onShowMsg " + message, "wait 0.02");
        string said = Printed();
        if (toast == null)
        {
            Assert.DoesNotContain("toast", said);
        }
        else
        {
            Assert.Contains("Android toast: " + toast, said);
        }
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void J15_TalkingDataStartsOnAndroidOnlyAndBuglyEverywhere(bool android)
    {
        ToMenu(android);
        // With no earlier Printed call, this holds everything since the constructor redirected the
        // console; the start line appears only when android is true, the init line always.
        string said = Printed();
        Assert.Equal(android, said.Contains("TalkingData start: YOUR_TALKINGDATA_APP_ID, xiaomi"));
        Assert.Contains("Bugly init: YOUR_BUGLY_APP_ID", said);
    }
}
