/*
 * Plays each stage from its start through the player: Stage starts the scene and waits 5 seconds,
 * Examine taps an object twice and Next clicks the next button. Cleared checks what a clear
 * leaves: the new stage number, a step of 0, the stage's bit in the saved Select value, the banner
 * destroyed, and the loading screen leading on to the next scene. A clear into a stage whose scene
 * is downloaded starts a Game.Server first, as L2 does. The wrong-path cases check that the stage
 * number stays put.
 */
using System.Linq;
using Xunit;

/// <summary>S1–S10: each stage played to its clear from the player, and its refused mistake.</summary>
public class StageTests
{
    static void Cleared(Player p, string output, int nextStage, int bit, string nextScene)
    {
        // The 0.1 second wait lets the loading screen move on to the next scene.
        output += p.Do("wait 0.1");
        Assert.Equal(nextStage, TitleControll.g_info_gameStage);
        Assert.Equal(0, TitleControll.g_info_gameStep);
        // The bit is 1 shifted left by the cleared stage: stage 3 gives 8, stage 8 gives 256.
        Assert.NotEqual(0, Game.Saved("Select") & bit);
        Assert.Contains("ad: banner destroyed", output);
        Assert.Contains("scene: LoadScene", output);
        Assert.Contains("scene: " + nextScene, output);
    }

    static Player Stage(string scene, int stage)
    {
        var p = Game.Start(scene, stage);
        p.Do("wait 5");
        return p;
    }

    [Theory]
    [InlineData("SCHOOL_twilight", 0, 11, "学校が悪霊とゾンビに")]
    [InlineData("School Corridor", 1, 1, "どこにいるの")]
    [InlineData("Classroom", 2, 2, "りなの気配を少し感じる")]
    [InlineData("School Restroom_WOMEN", 3, 3, "どこにいるの...")]
    [InlineData("SCHOOL_twilight", 4, 4, "渡り廊下を通って隣の")]
    [InlineData("School Infirmery2", 5, 5, "この部屋に強い邪気を")]
    [InlineData("SCHOOL_twilight", 6, 6, "隣の校舎に行きたいけど")]
    [InlineData("School Gymnasium", 7, 7, "体育館の中に入りたいけど")]
    [InlineData("School Gymnasium", 8, 8, "悪霊に効くアイテムを")]
    [InlineData("School Gymnasium", 9, 9, "sound: thunder")]
    public void IntroPlaysOnlyStraightAfterThePreviousStage(string scene, int stage, short prestg, string intro)
    {
        var p = Game.Start(scene, stage);
        // Game.Start sets g_info_prestg to 0, which matches no stage, so no intro plays, and the
        // stage then changes it.
        Assert.DoesNotContain(intro, p.Do("wait 15"));
        Assert.NotEqual(0, TitleControll.g_info_prestg);

        p = Game.Start(scene, stage);
        TitleControll.g_info_prestg = prestg;
        // A new Player without Game.Start keeps the prestg just set; the earlier Game.Start only
        // resets everything else.
        p = new Player(scene);
        Assert.Contains(intro, p.Do("wait 15"));
        // The intro plays when prestg equals the value given here (11 for stage 0, as the opening
        // sets it, else the stage itself) and then becomes stage + 1, the value the next stage
        // looks for.
        Assert.Equal(stage + 1, TitleControll.g_info_prestg);
    }

    // The start ends at the intro talk's last next, not on the frame after it appears.
    [Theory]
    [InlineData("Classroom", 2, 2)]
    [InlineData("School Restroom_WOMEN", 3, 3)]
    [InlineData("School Infirmery2", 5, 5)]
    public void AnIntroTalkKeepsTheStageStartingUntilItEnds(string scene, int stage, short prestg)
    {
        Game.Start(scene, stage);
        TitleControll.g_info_prestg = prestg;
        var p = new Player(scene);
        // The GameControll is found among Engine.objects, and its private isStart is read by
        // reflection.
        var gc = UnityEngine.Engine.objects.Select(o => o.GetComponent<GameControll>()).First(g => g != null);
        var isStart = typeof(GameControll).GetField("isStart", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        p.Do("wait 5");
        Assert.True((bool)isStart.GetValue(gc));
        // Two nexts and 3 seconds into the intro, four more nexts reach its last line; only then
        // does isStart turn false.
        p.Play("click pushNext", "click pushNext", "wait 3");
        Assert.Contains("nextButton: off screen", p.Next(4));
        Assert.False((bool)isStart.GetValue(gc));
    }

    [Fact]
    public void S1_TheBulletUnderTheTreeStopsTheZombie()
    {
        var p = Stage("SCHOOL_twilight", 0);
        Assert.Contains("根元に何かある？", p.Examine("tree01"));
        // The bullet goes into slot 1 as the only item, and shows with an s once selected.
        Assert.Contains("itemImage2[0]: image item_gun", p.Next());
        p.Next();
        Assert.Contains("itemImage2[0]: image item_guns", p.Do("click item01Select"));
        Assert.Contains("弾丸を使用した", p.Examine("mummy01"));
        Assert.Contains("mummy01: animator Death2", p.Next());
        // Nine nexts finish the talk after the zombie falls; stage 0 clears to 1 with bit 1.
        Cleared(p, p.Next(9), 1, 1, "School Corridor");
    }

    [Fact]
    public void S1_WithoutTheBulletTheZombieAttacks()
    {
        var p = Stage("SCHOOL_twilight", 0);
        var o = p.Examine("mummy01");
        Assert.Contains("ゾンビがいて校内に", o);
        Assert.Contains("mummy01: animator Attack", o);
        // The attack talk ends without a clear.
        Assert.Contains("nextButton: off screen", p.Next());
        Assert.Equal(0, TitleControll.g_info_gameStage);
    }

    static Player CorridorWithTheFourMemos()
    {
        var p = Stage("School Corridor", 1);
        foreach (var locker in new[] { "locker01_7", "locker02_3", "locker03_5", "locker04_5" })
        {
            // Each locker gives one memo, filling slots 1 to 4.
            Assert.Contains("メモを見つけた", p.Examine(locker));
            p.Next();
        }
        return p;
    }

    [Fact]
    public void S2_TheLockerCodeGivesTheKeyToTheClassroom()
    {
        var p = CorridorWithTheFourMemos();
        Assert.Contains("4桁の数値を入力する", p.Examine("locker05_1"));
        Assert.Contains("ロックが解除された", p.Play("click push6", "click push3", "click push8", "click push3", "click pushM"));
        Assert.Contains("カギを見つけた", p.Next(2));
        p.Next();
        // The key follows the four memos into slot 5.
        p.Do("click item05Select");
        Assert.Contains("カギを開けた", p.Examine("door01"));
        Cleared(p, p.Next(3), 2, 2, "Classroom");
    }

    [Fact]
    public void S2_AWrongCodeIsRefused()
    {
        var p = CorridorWithTheFourMemos();
        p.Examine("locker05_1");
        // A wrong code gives no key after the same two nexts.
        Assert.Contains("間違い", p.Play("click push1", "click push2", "click push3", "click push4", "click pushM"));
        Assert.DoesNotContain("カギを見つけた", p.Next(2));
    }

    [Fact]
    public void S3_TheMopTheMemoAndTheCounterCodeGiveTheBullet()
    {
        var p = Stage("Classroom", 2);
        p.Examine("lamp01");
        p.Next();
        p.Examine("locker01");
        Assert.Contains("item_mop", p.Next());
        p.Next();
        // Slot 1 holds the mop, the first item found; the memo then goes to slot 2 and the bullet
        // to slot 3.
        p.Do("click item01Select");
        p.Examine("lamp01");
        Assert.Contains("image item_memo", p.Next());
        p.Next();
        p.Examine("counter01");
        Assert.Contains("ロックが解除された", p.Play("click push2", "click push1", "click push2", "click push0", "click pushM"));
        Assert.Contains("item_gun", p.Next(2));
        p.Next();
        p.Do("click item03Select");
        Assert.Contains("弾丸を使用した", p.Examine("mummy01"));
        Cleared(p, p.Next(9), 3, 4, "School Restroom_WOMEN");
    }

    [Fact]
    public void S3_WithoutTheBulletTheZombieAttacks()
    {
        var p = Stage("Classroom", 2);
        Assert.Contains("mummy01: animator Attack", p.Examine("mummy01"));
        p.Next();
        Assert.Equal(2, TitleControll.g_info_gameStage);
    }

    static Player RestroomWithTheThreeBottles()
    {
        var p = Stage("School Restroom_WOMEN", 3);
        p.Examine("sink01");
        Assert.Contains("溶剤1を手に入れた", p.Next());
        p.Next();
        p.Examine("bucket02");
        p.Next(2);
        Assert.Contains("light 3.0", p.Examine("switch02"));
        p.Next();
        p.Examine("paper02");
        Assert.Contains("溶剤3を手に入れた", p.Next());
        p.Next();
        return p;
    }

    [Fact]
    public void S4_TheSolventsInTheRightOrderFreeTheWindow()
    {
        var p = RestroomWithTheThreeBottles();
        p.Do("click item02Select");
        // The window is examined twice with slot 2 selected, then once with slot 1, then with slot
        // 3.
        p.Play("tap window01", "tap window01", "click pushNext", "tap window01", "tap window01", "click pushNext");
        p.Do("click item01Select");
        p.Play("tap window01", "tap window01", "click pushNext");
        p.Do("click item03Select");
        Assert.Contains("\"溶剤３をサビにふりかけた\"", p.Examine("window01"));
        using var server = new Game.Server();
        // The next scene is downloaded, so a server runs for the clear; stage 3 clears with bit 8.
        Cleared(p, p.Next(7), 4, 8, "SCHOOL_twilight");
    }

    [Fact]
    public void S4_AWrongSolventResetsTheOrder()
    {
        var p = RestroomWithTheThreeBottles();
        p.Do("click item02Select");
        p.Play("tap window01", "tap window01", "click pushNext", "tap window01", "tap window01", "click pushNext");
        p.Do("click item03Select");
        p.Play("tap window01", "tap window01", "click pushNext");
        p.Do("click item01Select");
        // Here slot 3 comes before slot 1, so the final slot 3 has no effect and the stage stays
        // at 3.
        p.Play("tap window01", "tap window01", "click pushNext");
        p.Do("click item03Select");
        Assert.Contains("効果はないようだ", p.Examine("window01"));
        p.Next();
        Assert.Equal(3, TitleControll.g_info_gameStage);
    }

    [Fact]
    public void S5_TheDialLockOpensTheWalkway()
    {
        var p = Stage("SCHOOL_twilight", 4);
        p.Examine("door01");
        // Dial pushes: right 1 once, left 2 once, right 3 three times, left 4 three times.
        var o = p.Play("click pushRight1", "click pushLeft2", "click pushRight3", "click pushRight3", "click pushRight3",
            "click pushLeft4", "click pushLeft4", "click pushLeft4");
        Assert.Contains("ロックが解除された", o);
        Cleared(p, p.Next(5), 5, 16, "School Infirmery2");
    }

    [Fact]
    public void S5_AWrongCodeIsRefused()
    {
        var p = Stage("SCHOOL_twilight", 4);
        p.Examine("door01");
        Assert.Contains("\"間違い\"", p.Play("click push1", "click push2", "click push3", "click push4", "click pushM"));
        p.Next(5);
        Assert.Equal(4, TitleControll.g_info_gameStage);
    }

    static Player InfirmaryUpToTheDesk()
    {
        var p = Stage("School Infirmery2", 5);
        p.Examine("box01");
        p.Next();
        p.Examine("basket01");
        p.Next(2);
        p.Examine("cabinet08");
        p.Next(2);
        p.Do("click item01Select");
        p.Examine("screen01");
        p.Next(3);
        p.Examine("cabinet05");
        Assert.Contains("メモを見つけた", p.Next());
        p.Next();
        return p;
    }

    [Fact]
    public void S6_TheSaltFromTheSafeDrivesTheGhostOut()
    {
        var p = InfirmaryUpToTheDesk();
        p.Examine("desk02");
        // Code 3671 and then M opens the desk; the salt then goes to slot 4.
        Assert.Contains("ロックが解除された", p.Play("click push3", "click push6", "click push7", "click push1", "click pushM"));
        Assert.Contains("塩を見つけた", p.Next(2));
        p.Next();
        p.Do("click item04Select");
        Assert.Contains("塩を使用した", p.Examine("ghost01"));
        // The server starts only after the salt is used, in time for the clear's download.
        using var server = new Game.Server();
        Cleared(p, p.Next(5), 6, 32, "SCHOOL_twilight");
    }

    [Fact]
    public void S6_WithoutTheSaltTheGhostBlocksTheWay()
    {
        var p = Stage("School Infirmery2", 5);
        var o = p.Examine("ghost01");
        Assert.Contains("出口をふさがれて", o);
        Assert.Contains("ghost01: animator Cast Spell 02", o);
        p.Next();
        Assert.Equal(5, TitleControll.g_info_gameStage);
    }

    [Fact]
    public void S6_TheCabinetMemoIsFoundOnlyOnce()
    {
        var p = InfirmaryUpToTheDesk();
        p.Examine("desk02");
        p.Next();
        // Examining the cabinet again finds nothing, and item 18 appears only once among the first
        // five slots.
        Assert.Contains("何もないようね", p.Examine("cabinet05"));
        Assert.DoesNotContain("メモを見つけた", p.Next());
        Assert.Equal(1, TitleControll.g_info_item[0..5].Count(k => k == 18));
    }

    [Fact]
    public void S7_TheCodeFromThePlantUnlocksTheDoor()
    {
        var p = Stage("SCHOOL_twilight", 6);
        p.Examine("plant01");
        Assert.Contains("item_memo", p.Next());
        p.Next();
        p.Examine("door01");
        // Code 8301, then M.
        Assert.Contains("ロックが解除された", p.Play("click push8", "click push3", "click push0", "click push1", "click pushM"));
        using var server = new Game.Server();
        Cleared(p, p.Next(6), 7, 64, "School Gymnasium");
    }

    [Fact]
    public void S7_AWrongCodeIsRefused()
    {
        var p = Stage("SCHOOL_twilight", 6);
        p.Examine("door01");
        Assert.Contains("\"間違い\"", p.Play("click push1", "click push2", "click push3", "click push4", "click pushM"));
        p.Next(6);
        Assert.Equal(6, TitleControll.g_info_gameStage);
    }

    [Fact]
    public void S8_TheHiddenSwitchesInOrderOpenTheGymnasium()
    {
        var p = Stage("School Gymnasium", 7);
        // Switches must go in order; the last one takes four nexts, the others three.
        foreach (var (sw, presses) in new[] { ("sw01", 3), ("sw02", 3), ("sw03", 3), ("sw04", 4) })
        {
            Assert.Contains("subCamera: on screen", p.Examine(sw));
            p.Next(presses);
        }
        p.Examine("door01");
        using var server = new Game.Server();
        Cleared(p, p.Next(7), 8, 128, "School Gymnasium");
    }

    [Fact]
    public void S8_OutOfOrderASwitchDoesNotReact()
    {
        var p = Stage("School Gymnasium", 7);
        // Out of order the switch opens no view at all, the door stays locked and the step stays
        // 0.
        Assert.DoesNotContain("subCamera", p.Examine("sw02"));
        Assert.Contains("扉はロックされている", p.Examine("door01"));
        Assert.Equal(0, TitleControll.g_info_gameStep);
    }

    [Fact]
    public void S9_TheWallsInOrderRevealTheCharm()
    {
        var p = Stage("School Gymnasium", 8);
        // Walls 02, 03 and 05 in that order; then wall 01 moves and gives the charm.
        foreach (var wall in new[] { "wall02", "wall03", "wall05" })
        {
            p.Examine(wall);
            p.Next(3);
        }
        p.Examine("wall01");
        Assert.Contains("壁が大きく動いた", p.Next());
        Assert.Contains("お札を手に入れた", p.Next());
        using var server = new Game.Server();
        Cleared(p, p.Next(4), 9, 256, "School Gymnasium");
    }

    [Fact]
    public void S9_AWrongWallResetsTheOrder()
    {
        var p = Stage("School Gymnasium", 8);
        // Examining wall 04 among them breaks the order, so wall 01 does not move.
        foreach (var wall in new[] { "wall02", "wall03", "wall04", "wall05" })
        {
            p.Examine(wall);
            p.Next(3);
        }
        p.Examine("wall01");
        Assert.DoesNotContain("壁が大きく動いた", p.Next());
        Assert.Equal(8, TitleControll.g_info_gameStage);
    }

    /// <summary>
    /// The ten taps, in order, that seal the boss; damage03 comes four times.
    /// </summary>
    static readonly string[] weakSpots =
        { "damage03", "damage02", "damage01", "damage03", "damage04", "damage03", "damage06", "damage05", "damage03", "damage04" };

    [Fact]
    public void S10_TheCharmOnTheWeakSpotsInOrderSealsTheBoss()
    {
        var p = Stage("School Gymnasium", 9);
        // The charm is the only item, in slot 1, and shows as item_fudas once selected.
        Assert.Contains("item_fudas", p.Do("click item01Select"));
        string o = string.Empty;
        // Only the last tap's output is kept for the checks.
        foreach (var spot in weakSpots) o = p.Do("tap " + spot);
        Assert.Contains("！！！", o);
        Assert.Contains("ghost01: animation Die", o);
        Assert.Contains("悪霊封印！", p.Next());
        p.Next(11);
        o = p.Do("wait 3");
        // After 11 nexts and 3 seconds the ending loads; the final stage keeps g_info_gameStage at
        // 9 instead of moving it on.
        Assert.Contains("scene: EndingScene", o);
        Assert.Equal(9, TitleControll.g_info_gameStage);
    }

    [Fact]
    public void S10_ASpotOutOfOrderOrWithoutTheCharmDoesNoHarm()
    {
        var p = Stage("School Gymnasium", 9);
        // Without the charm selected, a tap only reminds the player to equip it.
        Assert.Contains("さっきのお札を装備", p.Do("tap damage03"));
        p.Next();
        p.Do("click item01Select");
        // The seventh spot, damage06, is swapped for damage01, so the tenth tap, damage04, comes
        // out of order and does no harm.
        foreach (var spot in weakSpots[..9]) p.Do("tap " + (spot == "damage06" ? "damage01" : spot));
        var o = p.Do("tap damage04");
        Assert.DoesNotContain("！！！", o);
        Assert.DoesNotContain("animation Die", o);
    }
}
