/*
 * Tests of the title screen, run through a Player harness that prints panel positions, sounds,
 * scene loads and ad events as text lines. Every test begins with Game.Start, directly or through
 * WithSaved, because the tests share TitleControll's static fields and the saved PlayerPrefs.
 * Tests then set statics or prefs, click by name and check the printed output.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>T1–T7: the title screen, driven through the player.</summary>
public class TitleTests
{
    [Fact]
    public void T1_AFirstStartUsesTheDefaultsAndRequestsABanner()
    {
        Game.Start();
        // These are set to values the title must override: the assert expects 0 and 1, so with
        // nothing saved the first run resets them to defaults.
        TitleControll.g_info_gameStage = 5;
        TitleControll.g_settei_bgm = 0;
        var p = new Player();
        // Output runs the title's startup, which is where the banner request is printed.
        var o = p.Output();
        Assert.Equal((0, 0, 1, 1, 1, 1), (TitleControll.g_info_gameStage, TitleControll.g_info_selectStage,
            TitleControll.g_settei_viewSpeed, TitleControll.g_settei_bgm, TitleControll.g_settei_se, TitleControll.g_settei_cv));
        Assert.Contains("ad: banner shown", o);
        Assert.False(Game.Shown(o, "selectPanel") || Game.Shown(o, "loadPanel") || Game.Shown(o, "warnPanel"));
    }

    [Fact]
    public void T1_ARestartReadsWhatSystemSaveWrote()
    {
        var p = Game.Start("Classroom", 2);
        TitleControll.g_info_selectStage = 3;
        // The wait comes before the system panel is opened; systemSave then writes the chosen
        // settings, plus the selectStage set directly above.
        p.Play("wait 5", "click systemButton", "click systemView3", "click systemBgmOff", "click systemSeOff", "click systemSave");

        // keepUserDir keeps the saved prefs, so the values read on this restart come only from
        // what systemSave wrote.
        Game.Start(keepUserDir: true);
        Assert.Equal((2, 3, 2, 0, 0, 1), (TitleControll.g_info_gameStage, TitleControll.g_info_selectStage,
            TitleControll.g_settei_viewSpeed, TitleControll.g_settei_bgm, TitleControll.g_settei_se, TitleControll.g_settei_cv));
    }

    [Fact]
    public void T1_ComingBackFromAStageOpensTheSelectPanelOnce()
    {
        Game.Start();
        // A nonzero value marks a return from a stage; the title opens the select panel and clears
        // it, so a second Player opens no panel.
        TitleControll.g_info_prestg = 3;
        var o = new Player().Output();
        Assert.True(Game.Shown(o, "selectPanel"));
        Assert.Equal(0, TitleControll.g_info_prestg);
        Assert.False(Game.Shown(new Player().Output(), "selectPanel"));
    }

    /// <summary>
    /// Writes the given prefs in one run, then restarts keeping the user directory, so the title
    /// loads them as saved data.
    /// </summary>
    static Player WithSaved(params (string key, int value)[] prefs)
    {
        Game.Start();
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
        var p = Game.Start(keepUserDir: true);
        // Runs startup once so the loaded prefs are in effect before any click.
        p.Output();
        return p;
    }

    [Fact]
    public void T2_ContinuePlaysTheStartSoundAndLoadsTheSavedStage()
    {
        var o = WithSaved(("Stage", 2)).Do("click onClickStart");
        Assert.Contains("sound: startSnd", o);
        Assert.Contains("scene: LoadScene", o);
        Assert.Contains("scene: Classroom", o);

        // SE 0 silences the start sound, but the saved stage still loads.
        o = WithSaved(("Stage", 2), ("SE", 0)).Do("click onClickStart");
        Assert.DoesNotContain("startSnd", o);
        Assert.Contains("scene: Classroom", o);
    }

    [Fact]
    public void T3_TheSelectPanelShowsTheUnlockedStages()
    {
        // Select is a bit mask: with 1|4 = 5, stg02btn and stg04btn get their sprites and stg03btn
        // is never touched.
        var p = WithSaved(("Select", 1 | 4));
        var o = p.Do("click onClickSelect");
        Assert.Contains("selectPanel: on screen", o);
        Assert.Contains("stg02btn: image stg02eSprite", o);
        Assert.Contains("stg04btn: image stg04eSprite", o);
        Assert.DoesNotContain("stg03btn", o);
        o = p.Do("click selectRet");
        Assert.Contains("selectPanel: off screen", o);
        Assert.Contains("sound: backSnd", o);
    }

    [Fact]
    public void T4_AStagePlaysOnlyWhenUnlocked()
    {
        var p = WithSaved(("Select", 4));
        // With mask 4, stage 3 is locked: the click prints nothing.
        Assert.Equal(string.Empty, p.Do("click selectStage3"));
        // A nonzero step checks that choosing a stage resets it to 0.
        TitleControll.g_info_gameStep = 3;
        var o = p.Do("click selectStage4");
        Assert.Contains("sound: selectSnd", o);
        Assert.Contains("scene: School Restroom_WOMEN", o);
        Assert.Equal((3, 0), (TitleControll.g_info_gameStage, TitleControll.g_info_gameStep));

        // With nothing saved, stage 1 still plays, through LoadScene, with gameStage 0.
        p = Game.Start();
        p.Output();
        o = p.Do("click selectStage1");
        Assert.Contains("scene: LoadScene", o);
        Assert.Equal(0, TitleControll.g_info_gameStage);
    }

    [Fact]
    public void T5_NewGameShowsTheLoadingBatsIgnoresFurtherTapsAndStartsTheStory()
    {
        // 511 sets nine bits, so the locks can't be what blocks the later taps.
        var p = WithSaved(("Stage", 6), ("Select", 511));
        var title = p.Script<TitleControll>();
        title.onClickNew();
        // The scene loads in the background while the title keeps running its frames.
        for (int i = 0; i < 13; i++) Engine.Frame();
        Assert.Equal("bat01Sprite", p.Find("loadImage").GetComponent<Image>().sprite.name);
        // Taps made while the scene loads must not start another sound or change the pending
        // scene.
        title.onClickStart();
        title.selectStage3();
        title.onClickSelect();
        Assert.Equal("OpeningScene", SceneManager.pending);
        Assert.Equal(1, p.Find("startSnd").GetComponent<AudioSource>().playCount);

        var o = p.Do("wait 0.1");
        Assert.Contains("ad: banner destroyed", o);
        Assert.Contains("loadPanel: on screen", o);
        Assert.DoesNotContain("selectPanel", o);
        Assert.Contains("scene: OpeningScene", o);
        // A new game starts from stage 0 even though 6 was saved.
        Assert.Equal(0, TitleControll.g_info_gameStage);
    }

    [Fact]
    public void T6_ShareCopiesTheImageToTheCacheAndSharesIt()
    {
        var o = Game.Start().Do("click onClickShare");
        var copy = Path.Combine(Application.temporaryCachePath, "shareimage.jpg");
        // The share carries empty text and url, with the cached copy as the image.
        Assert.Contains("share: \"\" url \"\" image " + copy, o);
        Assert.Equal(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "share.jpg")), File.ReadAllBytes(copy));
    }

    [Fact]
    public void T7_WarningOkHidesTheWarning()
    {
        var p = Game.Start();
        // As the expansion-file check shows it.
        p.Find("warnPanel").transform.localPosition = new Vector3(0, 0, 0);
        p.Find("WarnText").GetComponent<Text>().text = "SDカードを確認してください";
        p.Output();
        var o = p.Do("click PushWarnOk");
        Assert.Contains("warnPanel: off screen", o);
        // Hiding the panel moves it off screen but leaves its text in place.
        Assert.Contains("SDカードを確認してください", p.Do("show"));
    }
}
