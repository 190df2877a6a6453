/*
 * Runs the opening story and the loading screen through the player, stepping game time with waits.
 * The download cases point UNITY_WWW_BASE either at a live Game.Server or at a port where nothing
 * listens. Disposing the server through its using statement sets a dead address again when the
 * test ends.
 */
using UnityEngine;
using Xunit;

/// <summary>O1, O2: the opening story; L1–L3: the loading screen and the stage download.</summary>
public class OpeningLoadTests
{
    [Fact]
    public void O1_TheStoryPlaysItsFiveSectionsThenLoadsStageZero()
    {
        var p = Game.Start("OpeningScene", 3);
        Assert.Contains("playing: sndOpening", p.Output());
        // The opening sets g_info_prestg to 11 whatever stage it starts from; StageTests expects
        // 11 before stage 0's intro.
        Assert.Equal(11, TitleControll.g_info_prestg);
        var o = p.Do("wait 2");
        Assert.Contains("小さいころから霊感が強く", o);
        Assert.Contains("sound: sndStory01", o);
        o = p.Do("wait 16");
        Assert.Contains("忘れ物を取りに", o);
        Assert.Contains("panel1: off screen", o);
        Assert.Contains("ps01: particles playing", o);
        // The waits add up to 88 seconds, past the last section.
        o = p.Do("wait 70");
        foreach (var part in new[] { "sndStory03", "sndStory04", "sndStory05", "sndStory06", "sndThunder", "ps02:", "ps03:", "ps04:" })
            Assert.Contains(part, o);
        Assert.Contains("image7: image none alpha", o);
        Assert.Contains("scene: LoadScene", o);
        // The story leaves the game at stage 0, though it started at 3.
        Assert.Equal(0, TitleControll.g_info_gameStage);
    }

    [Fact]
    public void O2_SkipGoesStraightToTheLoadingScreen()
    {
        var p = Game.Start("OpeningScene", 3);
        p.Do("wait 3");
        var o = p.Do("click skipButton");
        Assert.Contains("scene: LoadScene", o);
        Assert.Equal(0, TitleControll.g_info_gameStage);
    }

    [Theory]
    [InlineData(1, "School Corridor")]
    [InlineData(5, "School Infirmery2")]
    public void L1_BuiltInStagesLoadTheirSceneAndShowAnInterstitial(int stage, string scene)
    {
        var o = Game.Start("LoadScene", stage).Output();
        Assert.Contains("sound: flap", o);
        // Stages 1 and 5 need no server and show an interstitial before their scene loads.
        Assert.Contains("ad: interstitial shown", o);
        Assert.Contains("scene: " + scene, o);
    }

    [Theory]
    [InlineData(0, "SCHOOL_twilight")]
    [InlineData(7, "School Gymnasium")]
    public void L2_DownloadStagesFetchTheirBundleThenLoadTheScene(int stage, string scene)
    {
        using var server = new Game.Server();
        var p = Game.Start("LoadScene", stage);
        // Output holds what start-up printed, and the 0.1 second wait lets the fetch and the scene
        // load show up.
        var o = p.Output() + p.Do("wait 0.1");
        Assert.Contains("ProcText: text \"キャッシュ確認OK 接続OK / ロード中\"", o);
        Assert.Contains("scene: " + scene, o);
    }

    [Fact]
    public void L2_AFailedDownloadWarnsAndOkReturnsToTheTitle()
    {
        Environment("UNITY_WWW_BASE", Game.NothingListening());
        var p = Game.Start("LoadScene", 8);
        var o = p.Output() + p.Do("wait 0.1");
        Assert.Contains("接続できませんでした", o);
        Assert.Contains("warnPanel: on screen", o);
        Assert.Contains("loadImage: image bat01", p.Do("wait 0.5"));
        Assert.Contains("scene: Scene1", p.Do("click PushWarnOK"));
    }

    /// <summary>
    /// Because this helper is named Environment, code in this class has to write System.Environment
    /// to reach the system class.
    /// </summary>
    static void Environment(string name, string value) => System.Environment.SetEnvironmentVariable(name, value);

    [Fact]
    public void L3_TheTimeOutPanelAsksWhetherToGoOnWaiting()
    {
        Environment("UNITY_WWW_BASE", Game.NothingListening());
        var p = Game.Start("LoadScene", 0);
        var o = p.Do("wait 10");
        // Whether the panel is up after 10 seconds depends on the machine's network reachability;
        // when online it is up by 100 seconds.
        bool offline = Application.internetReachability == NetworkReachability.NotReachable;
        Assert.Equal(offline, o.Contains("timeUpPanel: on screen"));
        if (!offline) Assert.Contains("timeUpPanel: on screen", p.Do("wait 90"));
        Assert.Contains("timeUpPanel: off screen", p.Do("click PushTimeupNo"));
        // After No the panel stays away for at least 9 seconds and is back within another 92.
        Assert.DoesNotContain("timeUpPanel", p.Do("wait 9"));
        Assert.Contains("timeUpPanel: on screen", p.Do("wait 92"));
        Assert.Contains("scene: Scene1", p.Do("click PushTimeupYes"));
    }
}
