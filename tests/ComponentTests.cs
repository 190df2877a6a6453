/*
 * Builds bare GameObjects, ticks the engine frame by frame and checks three scene components
 * through what they change: the door's yaw, the keypad canvas's enabled flag and what the Animator
 * records. The constructor calls Engine.Unload, and xUnit builds a new instance for every test, so
 * each test starts from that call.
 */
using UnityEngine;
using Xunit;

/// <summary>C1–C3: the components that scenes use, on a GameObject with frames ticking.</summary>
public class ComponentTests
{
    public ComponentTests() => Engine.Unload();

    static void Frames(int n)
    {
        // Ticks n frames one after another; an n of zero or less ticks none.
        for (int i = 0; i < n; i++) Engine.Frame();
    }

    [Fact]
    public void C1_OpenDoorEasesTowardOpenAndBack()
    {
        var door = new GameObject("door");
        door.transform.eulerAngles = new Vector3(0, 180, 0);
        var od = door.AddComponent<OpenDoor>();
        Frames(1);
        Assert.Equal(180, door.transform.eulerAngles.y, 1);

        od.open = true;
        Frames(1);
        float first = door.transform.eulerAngles.y;
        // One frame after open the yaw has left 180 by at most 10 degrees, so the door eases
        // toward 90 rather than jumping there.
        Assert.InRange(first, 170, 179.9f);
        Frames(120);
        Assert.Equal(90, door.transform.eulerAngles.y, 0);

        od.open = false;
        Frames(120);
        Assert.Equal(180, door.transform.eulerAngles.y, 0);

        // From yaw 0 the open pose is -90, read back as 270: the door turns the short way and settles.
        var door0 = new GameObject("door0");
        var od0 = door0.AddComponent<OpenDoor>();
        Frames(1);
        od0.open = true;
        Frames(1);
        // A first step in 340 to 359.9 shows the yaw went down past 0 and wrapped, not up through
        // 90.
        Assert.InRange(door0.transform.eulerAngles.y, 340, 359.9f);
        Frames(120);
        Assert.Equal(270, door0.transform.eulerAngles.y, 0);
    }

    [Fact]
    public void C2_CanvasInteractShowsAndHidesTheKeypad()
    {
        var go = new GameObject("keyPad");
        var canvas = go.AddComponent<Canvas>();
        var ci = go.AddComponent<CanvasInteract>();
        // keyPadCanvas is private, so it is set by reflection; if the field is renamed, GetField
        // returns null and this line throws.
        typeof(CanvasInteract).GetField("keyPadCanvas", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .SetValue(ci, canvas);
        Frames(1);
        ci.CanvasOff();
        Assert.False(canvas.enabled);
        ci.CanvasOn();
        Assert.True(canvas.enabled);
    }

    [Fact]
    public void C3_ControlScriptNeDrivesTheAnimator()
    {
        var ghost = new GameObject("ghost01");
        var anim = ghost.AddComponent<Animator>();
        var cs = ghost.AddComponent<ControlScriptNe>();
        Frames(1);
        cs.Walk();
        Assert.True(anim.bools["Walk"]);
        cs.Attack();
        Assert.Equal("Cast Spell 02", anim.last);
        cs.Hit();
        Assert.Equal("Hit", anim.last);
        cs.Die();
        Assert.True(anim.bools["isDeath"]);
    }
}
