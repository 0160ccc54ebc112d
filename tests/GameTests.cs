/*
 * xUnit tests that play the scene through Program.Do lines. They check positions, active flags,
 * clips playing, sounds and printed lines in Engine.Log. Each test class inherits InTheScene,
 * whose constructor rebuilds the scene. Because xUnit creates a new instance for every test, each
 * test starts from a fresh Build and an empty log apart from the lines printed while building.
 * Parallel runs are off because the engine's state is static.
 */
using System.Linq;
using System.Reflection;
using ControlFreak2;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// The engine stand-in's state is shared: one test at a time, each in the scene built anew.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class InTheScene
{
    protected InTheScene() => Scene.Build();

    protected static void Play(params string[] lines)
    {
        foreach (var line in lines) Program.Do(line);
    }

    /// <summary>
    /// O gives null for an unknown name, so C, On, Anim and Sounds throw on a misspelled object.
    /// </summary>
    protected static GameObject O(string name) => Scene.Find(name);
    protected static T C<T>(string name) => Scene.Find(name).GetComponent<T>();
    protected static bool On(string name) => O(name).activeSelf;
    /// <summary>
    /// Null until the object's Animation has played any clip.
    /// </summary>
    protected static string Anim(string name) => C<Animation>(name).playing;
    protected static bool Sounds(string name) => C<AudioSource>(name).isPlaying;
    protected static PlayerScriptByWelrerio Player => C<PlayerScriptByWelrerio>("Player");
}

public class PlayerTests : InTheScene
{
    [Fact]
    public void PlayerWalksSprintsAndStandsStill()
    {
        Play("axis Horizontal 1", "wait 1");
        // 1 s at walkSpeed 2 along x gives x 2. LookRotation of (1, 0, 0) gives yaw atan2(1, 0),
        // which is 90 degrees.
        Assert.Equal(2, O("Player").transform.position.x, 1);
        Assert.Equal(90, O("Player").transform.eulerAngles.y, 1);
        Assert.Equal("f02_walkLively_00", Anim("Player"));
        Play("hold LeftShift", "wait 1");
        // One more second at sprintSpeed 4.5 adds 4.5 to the 2 already walked.
        Assert.Equal(6.5, O("Player").transform.position.x, 1);
        Assert.Equal("f02_newSprint_00", Anim("Player"));
        // One 0.1 s wait covers several frames, enough for Update to switch to idle.
        Play("axis Horizontal 0", "wait 0.1");
        Assert.Equal("f02_idleLively_00", Anim("Player"));
    }

    [Fact]
    public void FrozenPlayerStandsAndShowsIdleAnim()
    {
        // Set before any frame runs, so the first Update already sees them.
        Player.ICanMove = false;
        Player.IdleAnim = "f02_frozen_00";
        Play("axis Vertical 1", "wait 0.5");
        // Vector3.Equals compares within 1e-5, so the player must not have moved at all.
        Assert.Equal(Vector3.zero, O("Player").transform.position);
        Assert.Equal("f02_frozen_00", Anim("Player"));
    }

    [Fact]
    public void RigidBodyMovesAlongTheCameraView()
    {
        var body = C<Rigidbody>("Rigid");
        var animator = C<Animator>("Rigid");
        Play("axis Horizontal 1", "wait 0.5");
        // Expects the body's velocity to match the player's walk speed of 2 and, below, the sprint
        // speed of 4.5.
        Assert.Equal(2, body.velocity.x, 3);
        Assert.Equal(90, O("Rigid").transform.eulerAngles.y, 0);
        Assert.Equal(RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ, body.constraints);
        Assert.Equal(1f, animator.Get("Speed"));
        Play("hold LeftShift", "wait 0.1");
        Assert.Equal(4.5, body.velocity.x, 3);
        Assert.Equal(true, animator.Get("runFlag"));
        Play("axis Horizontal 0", "wait 0.1");
        Assert.Equal(0f, animator.Get("Speed"));
    }

    [Fact]
    public void CameraTurnsByTheMouseAndKeepsItsOffset()
    {
        Play("axis Mouse X 50", "axis Vertical 1", "wait 1");
        Assert.True(CFCursor.visible);
        Assert.Equal(CursorLockMode.Locked, CFCursor.lockState);
        // Expects 50 units of Mouse X over 1 s to turn the camera to a yaw between 80 and 85. Its
        // position must still equal the player's, which has moved forward, plus the built offset.
        Assert.InRange(O("Camera").transform.eulerAngles.y, 80, 85);
        Assert.Equal(O("Player").transform.position + new Vector3(0, 2, -4), O("Camera").transform.position);
    }

    [Fact]
    public void CameraPitchStopsAtViewAngle()
    {
        Play("axis Mouse Y 100", "wait 1");
        Assert.Equal(75, O("Camera").transform.eulerAngles.x, 1);
        Play("axis Mouse Y -100", "wait 2");
        // Pitch is read from 0 to 360, so a downward stop of -75 degrees reads as 285.
        Assert.Equal(285, O("Camera").transform.eulerAngles.x, 1);
    }
}

public class KillTests : InTheScene
{
    [Fact]
    public void FOutOfDistanceKillsNobody()
    {
        Play("press F", "wait 1");
        Assert.True(Player.ICanMove && Sounds("HighSound"));
        // Neither victim may have played any clip, so both Anim calls must give null.
        Assert.Null(Anim("Victim") ?? Anim("Victim2"));
    }

    [Fact]
    public void KillWithABat()
    {
        // Walks 1.5 s to 1 unit short of the victim before F.
        Play("axis Vertical 1", "wait 1.5", "axis Vertical 0", "press F", "wait 0.5");
        Assert.False(Player.ICanMove || C<AIWalkingTest>("Victim").enabled || C<NavMeshAgent>("Victim").enabled);
        Assert.Equal(180, O("Victim").transform.eulerAngles.y, 1);
        Assert.True(Sounds("LowSound") && !Sounds("HighSound"));
        Assert.Equal("f02_batLowSanityA_00", Anim("Player"));
        Assert.Equal("f02_batLowSanityB_00", Anim("Victim"));
        Assert.True(On("Blood") && On("BloodyUniform"));
        Play("press F", "wait 5.5");
        Assert.True(On("DragButton") && On("Move"));
        Assert.Equal("f02_snapIdle_00", Anim("Player"));
        Assert.False(C<KillBat>("Victim").enabled || Player.ICanMove);
        Play("wait 0.8", "axis Vertical 1", "wait 0.1");
        Assert.Equal("f02_snapWalk_00", Anim("Player"));
        // Only lines starting with "KnifeSound" count, and the build plays no knife sound, so the
        // knife sound must play exactly once over the whole kill.
        Assert.Single(Engine.Log, line => line.StartsWith("KnifeSound"));
    }

    [Fact]
    public void KillWithAPush()
    {
        // Walks along x to 1 unit short of Victim2 at (4, 0, 0).
        Play("axis Horizontal 1", "wait 1.5", "axis Horizontal 0", "press F", "wait 0.5");
        // A push leaves no blood, unlike the bat.
        Assert.False(Player.ICanMove || Sounds("HighSound") || On("Blood"));
        Assert.True(Sounds("LowSound"));
        Assert.Equal("f02_pushA_00", Anim("Player"));
        Assert.Equal("f02_pushB_00", Anim("Victim2"));
        Play("press F", "wait 5.5");
        Assert.True(On("Move"));
        Assert.False(C<KillPush>("Victim2").enabled);
        Play("wait 0.8", "axis Horizontal 1", "hold LeftShift", "wait 0.1");
        Assert.Equal("f02_sixRun_00", Anim("Player"));
        Assert.Single(Engine.Log, line => line.StartsWith("KnifeSound"));
    }

    [Fact]
    public void DragABodyAndDropIt()
    {
        Transform npcHand = O("VictimHand").transform, hand = O("Hand").transform;
        // The trigger passes the player's collider before R is pressed, so R is taken while the
        // player is in reach.
        Play("send Victim OnTriggerEnter Player", "press R", "axis Horizontal 1", "wait 0.5");
        Assert.Same(hand, npcHand.parent);
        Assert.Equal(hand.position, npcHand.position);
        Assert.Equal("f02_dragWalk_00", Anim("Player"));
        Assert.False(On("RunButton") || On("DragButton"));
        Assert.True(On("DropButton"));
        // The victim's layer is expected to be 11 while dragged and 7 after the drop.
        Assert.Equal(11, O("Victim").layer);
        Play("axis Horizontal 0", "press Q", "wait 0.1");
        Assert.True(On("KillButton") && On("RunButton") && On("DragButton"));
        Assert.False(On("DropButton"));
        Assert.Equal("f02_paranoidIdle_00", Anim("Player"));
        Assert.Null(npcHand.parent);
        Assert.Equal(7, O("Victim").layer);
    }

    [Fact]
    public void OnlyThePlayerDrags()
    {
        // A trigger from another student must not arm the drag: R changes no buttons and the hand
        // stays on the victim.
        Play("send Victim OnTriggerEnter Student", "press R", "wait 0.1");
        Assert.False(On("DropButton"));
        Assert.Same(O("Victim").transform, O("VictimHand").transform.parent);
    }

    [Fact]
    public void Laugh()
    {
        Play("press L", "wait 0.1");
        Assert.False(Player.ICanMove || Sounds("HighSound"));
        // Waits add up from the first 0.1 s: laugh_01 at 0.5 s, laugh_02 at 2.35 s, laugh_03 at
        // 3.85 s and laugh_04 at 5.55 s. The laugh sound must still play at each step.
        foreach (var (seconds, clip) in new[] { (0.4f, "f02_laugh_01"), (1.85f, "f02_laugh_02"), (1.5f, "f02_laugh_03"), (1.7f, "f02_laugh_04") })
        {
            Play($"wait {seconds}");
            Assert.Equal(clip, Anim("Player"));
            Assert.True(Sounds("LaughSound"));
        }
        Play("wait 8.1");
        Assert.Equal("f02_idleLively_00", Anim("Player"));
        Assert.True(Sounds("HighSound") && Player.ICanMove);
        // At 2.8 s after the first L, the expected clip is laugh_02, the one the schedule above
        // shows between 2.35 and 3.85 s, not the first clip of a new laugh.
        Play("press L", "wait 2.3", "press L", "wait 0.5");
        Assert.Equal("f02_laugh_02", Anim("Player"));
    }
}

public class WorldTests : InTheScene
{
    [Fact]
    public void StudentWalksToThePointAndPlaysItsAnimation()
    {
        Play("wait 5.1");
        // With agent speed 1, 5.1 s is enough for the 5 units to Point.
        Assert.Equal(new Vector3(5, 0, 10), O("Student").transform.position);
        Play("send Student OnTriggerEnter Point", "wait 0.3");
        Assert.Contains("Wow!", Engine.Log);
        Assert.Equal(90, O("Student").transform.eulerAngles.y, 1);
        // For 0.3 s after the trigger, no clip has played yet; the sitting clip must appear by 0.4
        // s.
        Assert.Null(Anim("Student"));
        Play("wait 0.1");
        Assert.Equal("f02_sitDown_00", Anim("Student"));
    }

    [Fact]
    public void StudentIgnoresOtherTriggers()
    {
        Play("send Student OnTriggerEnter Player", "wait 0.5");
        Assert.DoesNotContain("Wow!", Engine.Log);
    }

    [Fact]
    public void ChangeClothes()
    {
        Play("send Locker OnTriggerEnter Player");
        Assert.True(On("GymButton") && On("UniButton"));
        // Switched on by hand, so the test can check that changing clothes turns the bloody
        // uniform off.
        O("BloodyUniform").SetActive(true);
        Play("send Locker gymuni");
        Assert.True(On("GymUniform"));
        Assert.False(On("Uniform") || On("BloodyUniform"));
        Play("send Locker uniform");
        Assert.True(On("Uniform"));
        Assert.False(On("GymUniform"));
        Play("send Locker OnTriggerExit Player");
        Assert.False(On("GymButton") || On("UniButton"));
    }

    [Fact]
    public void EasterEgg()
    {
        // One frame lets Start run before the initial outfit is checked.
        Play("wait 0.1");
        Assert.True(On("Uniform") && On("Hair1"));
        Assert.False(On("Hair2") || On("Body"));
        Play("send Mirror OnTriggerEnter Player");
        Assert.True(On("Hair2") && On("Body"));
        Assert.False(On("Uniform") || On("GymUniform") || On("Hair1") || On("Hair3") || On("Body2"));
    }

    [Fact]
    public void PickUpTheKnife()
    {
        string[] shown = { "KillButton", "NPC1", "NPC2", "NPC3", "NPC4", "NPC5", "NPC6", "NPC7", "Knife" };
        Play("wait 0.1");
        // On is used as the predicate: none of the listed objects may be on before the pickup.
        Assert.DoesNotContain(shown, On);
        Assert.True(On("TableKnife"));
        Play("send KnifeTable OnTriggerEnter Player");
        Assert.All(shown, name => Assert.True(On(name)));
        Assert.False(On("TableKnife"));
    }

    /// <summary>
    /// Footstep lines are the PlayOneShot lines of the player's own AudioSource.
    /// </summary>
    static string[] Steps() => Engine.Log.Where(line => line.StartsWith("Player sounds once ")).ToArray();

    [Fact]
    public void FootstepPlaysAnyOfItsClips()
    {
        for (int i = 0; i < 60; i++) Play("send Player OnTriggerEnter Foot");
        Assert.Equal(60, Steps().Length);
        // All 60 triggers must play, and all three clips must appear among them.
        Assert.Equal(3, Steps().Distinct().Count());
    }

    [Fact]
    public void FootstepRules()
    {
        // Point is tagged PointIn, not FootstepCollider, so no step plays.
        Play("send Player OnTriggerEnter Point");
        Assert.Empty(Steps());
        typeof(FootstepManagerScript).GetField("_audioClips", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(C<FootstepManagerScript>("Player"), new[] { new AudioClip { name = "step_0" } });
        Play("send Player OnTriggerEnter Foot");
        Assert.Equal(new[] { "Player sounds once step_0" }, Steps());
    }

    [Fact]
    public void FrameCounter()
    {
        Engine.Step = 1 / 30f;
        // At 1/30 s a frame, Engine.Run stops once now passes 1.05 minus half a step, after 31
        // frames. That is just past the first full second, and the counter must read 30 FPS.
        Play("wait 1.05");
        Assert.Equal("30 FPS", C<TMPro.TextMeshProUGUI>("FpsText").text);
    }
}

public class MenuTests : InTheScene
{
    [Theory]
    [InlineData("Salir", "the game quits")]
    [InlineData("h0me", "scene Home loads")]
    [InlineData("test", "scene test loads")]
    [InlineData("walk", "Credits off")]
    [InlineData("Phone", "Phone on, NoPhone off")]
    [InlineData("post", "Bloom on, NoBloom off")]
    public void MenuButton(string button, string printed)
    {
        // Clearing the build's lines leaves only what the button prints, joined with ", " to
        // compare in one string.
        Engine.Log.Clear();
        Play($"send Menu {button}");
        Assert.Equal(printed, string.Join(", ", Engine.Log));
    }
}
