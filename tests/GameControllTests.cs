/*
 * Drives stage scenes through the player with swipes, taps and clicks, and reads the printed
 * screen to check the camera, the examine view, item slots, hints, the system menu and ads. Stage
 * starts a scene and waits 5 seconds, which G1 shows is enough for swipes to work. Settings are
 * changed only after the start, because Game.Start resets them.
 */
using Xunit;

/// <summary>G1–G6: the stage UI that GameControll gives every stage scene.</summary>
public class GameControllTests
{
    static Player Stage(string scene = "SCHOOL_twilight", int stage = 0)
    {
        var p = Game.Start(scene, stage);
        p.Do("wait 5");
        return p;
    }

    [Fact]
    public void G1_SwipesTurnAndTiltTheCameraOnceTheStageHasStarted()
    {
        var p = Game.Start("SCHOOL_twilight", 0);
        p.Output();
        // Before the stage has started, a swipe leaves the camera out of the output.
        Assert.DoesNotContain("mainCamera", p.Do("swipe left"));
        p.Do("wait 5");
        // At view speed 1, which Game.Start sets, a left swipe turns yaw by 8 and a right swipe
        // turns it back.
        Assert.Contains("mainCamera: on screen turned (0, 8, 0)", p.Do("swipe left"));
        Assert.Contains("mainCamera: on screen turned (0, 0, 0)", p.Do("swipe right"));
        Assert.Contains("mainCamera: on screen turned (5, 0, 0)", p.Do("swipe up"));
        // Pitch rises by 5 a swipe; the ninth up swipe reaches 45, the cap, and further up swipes
        // print no camera line.
        Assert.Contains("mainCamera: on screen turned (45, 0, 0)", p.Repeat("swipe up", 9));
        Assert.DoesNotContain("mainCamera", p.Do("swipe up"));
        // 45 - 18 × 5 = -45, printed wrapped as 315.
        Assert.Contains("mainCamera: on screen turned (315, 0, 0)", p.Repeat("swipe down", 19));
    }

    /// <summary>
    /// Yaw steps are 4, 8 and 12 and pitch steps 3, 5 and 7 for view speeds 0, 1 and 2; the tilted
    /// vector keeps the yaw from the swipe before it.
    /// </summary>
    [Theory]
    [InlineData(0, "(0, 4, 0)", "(3, 4, 0)")]
    [InlineData(2, "(0, 12, 0)", "(7, 12, 0)")]
    public void G1_TheViewSpeedSetsTheStep(int view, string turned, string tilted)
    {
        var p = Stage();
        // Set after Stage, since Game.Start resets it to 1; the swipes that follow use the new
        // value.
        TitleControll.g_settei_viewSpeed = view;
        Assert.Contains(turned, p.Do("swipe left"));
        Assert.Contains(tilted, p.Do("swipe up"));
    }

    [Fact]
    public void G2_ATapOpensAViewATapInsideSelectsNextGoesOnATapOutsideCloses()
    {
        var p = Stage();
        Assert.Contains("subCamera: on screen", p.Do("tap tree01"));
        // A second tap on the same object, now inside the open view, selects it: talk text, voice,
        // speaker image and next button.
        var o = p.Do("tap tree01");
        Assert.Contains("根元に何かある？", o);
        Assert.Contains("sound: stg01_08", o);
        Assert.Contains("charaImage: image chara02", o);
        Assert.Contains("nextButton: on screen", o);
        Assert.Contains("弾丸を見つけた", p.Next());
        // Two nexts: the first shows the found item, the second ends the talk and closes the view.
        Assert.Contains("subCamera: off screen", p.Next());

        Assert.Contains("subCamera: on screen", p.Do("tap gate01"));
        // A tap at screen point (10, 10), away from the gate, closes the view without any talk.
        o = p.Do("tap 10 10");
        Assert.Contains("subCamera: off screen", o);
        Assert.DoesNotContain("srfText", o);
    }

    [Fact]
    public void G3_SlotsSelectAndDeselectItemsAndReadMemos()
    {
        var p = Stage();
        p.Play("tap tree01", "tap tree01", "click pushNext", "click pushNext");
        Assert.Equal(string.Empty, p.Do("click item02Select"));
        var o = p.Do("click item01Select");
        // A selected slot shows its item image with an s added; a second click restores the plain
        // image and clears the selection.
        Assert.Contains("itemImage2[0]: image item_guns", o);
        Assert.Contains("sound: decision22", o);
        Assert.Contains("itemImage2[0]: image item_gun", p.Do("click item01Select"));
        Assert.Equal(0, TitleControll.g_info_selectItem);

        p = Stage("School Corridor", 1);
        p.Play("tap locker01_7", "tap locker01_7", "click pushNext");
        o = p.Do("click item01Select");
        // Selecting a memo reads it out: getItemInfo's text, with its line break printed as a
        // slash, plus a sound.
        Assert.Contains("srfText: text \"メモを読んだ / 春=6193\"", o);
        Assert.Contains("sound: common_04", o);
        Assert.Contains("itemImage2[0]: image item_memos", o);
        Assert.Contains("nextButton: off screen", p.Next());

        p.Do("click item06Select");
        // g_info_selectItem holds the slot number, 6 here, not the item; a second click sets it
        // back to 0.
        Assert.Equal(6, TitleControll.g_info_selectItem);
        p.Do("click item06Select");
        Assert.Equal(0, TitleControll.g_info_selectItem);
        p.Do("click item01Select");
        Assert.Contains("talkImage: off screen", p.Do("click itemRet"));
    }

    [Fact]
    public void G4_HintOneAtOnceTheOthersEachAfterTheirOwnVideo()
    {
        var p = Stage("Classroom", 2);
        Assert.Contains("hintPanel: on screen", p.Do("click hintButton"));
        var o = p.Do("click hint1");
        Assert.Contains("教室から出たいけど、ゾンビが邪魔ね", o);
        Assert.Contains("sound: hint_03", o);
        o = p.Do("click hint2");
        // Hint 2 shows the rewarded video loaded at the stage start; hint 3 has to load another
        // before showing it.
        Assert.Contains("ad: rewarded video shown", o);
        Assert.Contains("天井の方も探してみてね", o);
        Assert.Contains("sound: hint_sis_07", o);
        o = p.Do("click hint3");
        Assert.Contains("ad: rewarded video loaded", o);
        Assert.Contains("ad: rewarded video shown", o);
        Assert.Contains("動物を英語になおしてみてね", o);
        Assert.Contains("豚=PIGだよ", p.Do("click hint4"));
        Assert.Contains("share: \"", p.Do("click hintHelp"));
        o = p.Do("click hintRet");
        Assert.Contains("hintPanel: off screen", o);
        Assert.Contains("srfText: text \"\"", o);
    }

    [Theory]
    [InlineData("SCHOOL_twilight", 0, "hint_01", "hint_sis_01")]
    [InlineData("School Gymnasium", 9, "hint_10", "hint_sis_28")]
    public void G4_EachStageHasItsOwnHintsAndVoices(string scene, int stage, string voice1, string voice2)
    {
        var p = Stage(scene, stage);
        p.Do("click hintButton");
        var o = p.Do("click hint1");
        // The expected text comes from TitleControll's own hint table for the stage, so only the
        // voice names are fixed here.
        Assert.Contains(TitleControll.hint1Get(stage), o);
        Assert.Contains("sound: " + voice1, o);
        o = p.Do("click hint2");
        Assert.Contains(TitleControll.hint2Get(stage), o);
        Assert.Contains("sound: " + voice2, o);
    }

    [Fact]
    public void G5_TheSystemMenuSetsSavesAndLeaves()
    {
        var p = Stage("Classroom", 2);
        Assert.Contains("systemPanel: on screen", p.Do("click systemButton"));
        Assert.Contains("playPanel: on screen", p.Do("click systemPlay"));
        Assert.Contains("playPanel: off screen", p.Do("click playRet"));
        // systemView1 is view speed 0, which is why View is saved as 0.
        var o = p.Do("click systemView1");
        Assert.Contains("視点移動「小」", o);
        Assert.Contains("view1Image: image system_view1_on", o);
        o = p.Do("click systemBgmOff");
        Assert.Contains("sound stopped: bgm03", o);
        Assert.Contains("bgmImage: image system_snd_off", o);
        Assert.Contains("sound: bgm03", p.Do("click systemBgmOn"));
        p.Play("click systemSeOff", "click systemCvOff");
        Assert.Contains("セーブしました", p.Do("click systemSave"));
        // Stage 2, view 0 from systemView1, BGM back on as 1, and SE and CV off as 0.
        Assert.Equal((2, 0, 1, 0, 0), (Game.Saved("Stage"), Game.Saved("View"), Game.Saved("BGM"), Game.Saved("SE"), Game.Saved("CV")));
        Assert.Contains("systemPanel: off screen", p.Do("click systemRet"));

        p.Do("click systemButton");
        // Set just before the click, so the saved Select shows that systemSelect writes the
        // current g_info_selectStage.
        TitleControll.g_info_selectStage = 7;
        o = p.Do("click systemSelect");
        Assert.Contains("scene: Scene1", o);
        Assert.Equal(7, Game.Saved("Select"));

        p = Stage("Classroom", 2);
        TitleControll.g_info_selectStage = 3;
        p.Play("click systemButton", "click systemEnd");
        Assert.True(p.quit);
        Assert.Equal(3, Game.Saved("Select"));
    }

    [Fact]
    public void G6_AdsAreRequestedAtStartAndDestroyedOnLeaving()
    {
        var o = Game.Start("Classroom", 2).Output();
        Assert.Contains("ad: banner shown", o);
        Assert.Contains("ad: interstitial loaded", o);
        // On a stage the interstitial is only loaded; L1 shows it shown on the loading screen.
        Assert.DoesNotContain("ad: interstitial shown", o);
        Assert.Contains("ad: rewarded video loaded", o);
        var p = Stage("Classroom", 2);
        o = p.Play("click systemButton", "click systemSelect");
        Assert.Contains("ad: banner destroyed", o);
        Assert.Contains("ad: interstitial destroyed", o);
    }
}
