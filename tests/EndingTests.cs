/*
 * Starts the ending at stage 9 and steps game time with waits, checking the story lines first,
 * then the buttons, image, music and particles, and last the share and end buttons.
 */
using Xunit;

/// <summary>E1, E2: the ending.</summary>
public class EndingTests
{
    [Fact]
    public void E1_TheEndingTellsTheStoryThenShowsButtonsImageMusicAndParticles()
    {
        var p = Game.Start("EndingScene", 9);
        Assert.Contains("学校は元の姿に戻った", p.Output());
        Assert.Contains("妹との再会を心から喜んだ\"", p.Do("wait 5.5"));
        Assert.Contains("無事で本当によかった...\"", p.Do("wait 5"));
        Assert.Contains("最愛の妹は救われた\"", p.Do("wait 7"));
        // By here 20.5 seconds have passed and the end button is not yet up.
        var o = p.Do("wait 3");
        Assert.Contains("続編もリリースします", o);
        Assert.Contains("sound: sndShare", o);
        Assert.DoesNotContain("endButton", o);
        o = p.Do("wait 6");
        foreach (var part in new[] { "endButton: on screen", "shareButton: on screen", "finPanel: on screen", "finImage: image none alpha 0.", "sound: sndEnding", "ps01: particles playing" })
            Assert.Contains(part, o);

        p = Game.Start("EndingScene", 9);
        // BGM is turned off after Start but before the wait, so only the music and particles drop
        // out.
        TitleControll.g_settei_bgm = 0;
        o = p.Do("wait 26");
        Assert.Contains("endButton: on screen", o);
        Assert.DoesNotContain("sndEnding", o);
        Assert.DoesNotContain("ps01", o);
    }

    [Fact]
    public void E2_EndQuitsAndShareSharesTheImage()
    {
        var p = Game.Start("EndingScene", 9);
        p.Do("wait 26");
        Assert.Contains("shareimage.jpg", p.Do("click onClickShare"));
        p.Do("click PushEndButton");
        Assert.True(p.quit);
    }
}
