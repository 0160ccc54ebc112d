/*
 * Builds the game's one scene from nothing. Build resets the engine, then creates each object and
 * component and wires each script's fields by name. Obj gives every object a Collider, so any
 * object can be the argument of a "send" trigger. Add takes field names and values in pairs.
 * Objects are made before the fields that point at them, and a script's reference to itself is set
 * after Add returns it. Program and the tests reach objects through Find.
 */
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// The one scene, built in code as the game's scene would hold it: every script of src/ on its
/// objects, each public and serialized field wired as the scene would wire it.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Returns the first object added under that name, or null when there is none.
    /// </summary>
    public static GameObject Find(string name) => Engine.Objects.Find(o => o.name == name);

    static GameObject Obj(string name, float x = 0, float z = 0, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, 0, z);
        // Without this Collider, the object could not be passed as the other party of
        // OnTriggerEnter by "send".
        go.AddComponent<Collider>();
        // Only objects made inactive print here ("Blood off"), because objects start active.
        go.SetActive(active);
        return go;
    }

    /// <summary>Adds a component and sets its fields, private ones too, as the engine's serializer does.</summary>
    static T Add<T>(GameObject go, params object[] fields) where T : Component, new()
    {
        var c = go.AddComponent<T>();
        // Arguments come as name, value pairs. Each value must have the field's exact type (1.5f,
        // not 1.5, for a float) or SetValue throws. A name that is not a field makes GetField
        // return null, so the call throws.
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, fields[i + 1]);
        return c;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// Each sound is its own object, so "HighSound" plays a clip named "highsound".
    /// </summary>
    static AudioSource Sound(string name) => Add<AudioSource>(Obj(name), "clip", Clip(name.ToLower()));

    /// <summary>
    /// With agent speed 1, the Student's walk from (5, 0, 5) to Point at (5, 0, 10) takes 5 s, and
    /// the tests wait 5.1. MyStudent is the object's own transform.
    /// </summary>
    static AIWalkingTest Student(string name, float x, float z, GameObject point)
    {
        var go = Obj(name, x, z);
        Add<Animation>(go);
        Add<Animator>(go, "enabled", false);
        Add<NavMeshAgent>(go, "speed", 1f);
        return Add<AIWalkingTest>(go, "Point", point, "IdleAnimation", "f02_idle_00", "InPointAnimation", "f02_sitDown_00",
            "WalkAnimation", "f02_walk_00", "SprintAnimation", "f02_sprint_00", "MyStudent", go.transform);
    }

    public static void Build()
    {
        // Reset empties Objects, Log, routines and input, so each Build, and so each test, starts
        // from a bare engine.
        Engine.Reset();
        var player = Obj("Player", tag: "Player");
        Add<Animation>(player);
        var controller = Add<PlayerScriptByWelrerio>(player);
        var hand = Obj("Hand", 0.3f, 0.3f);
        // Parenting after positioning keeps Hand at its world place (0.3, 0, 0.3); from then on it
        // follows the player.
        hand.transform.parent = player.transform;
        var knife = Obj("Knife", 0.3f, 0.3f, active: false);
        knife.transform.parent = hand.transform;
        var camera = Obj("Camera", 0, -4, "MainCamera");
        // Obj only sets x and z, so the height is set here. The resulting offset (0, 2, -4) from
        // the player is what the camera test expects the camera to keep.
        camera.transform.position = new Vector3(0, 2, -4);
        Add<Camera>(camera);
        Add<FreeLookCameraMouse>(camera, "target", player, "lockCursor", true);
        var body = Obj("Rigid", -5);
        Add<Rigidbody>(body);
        Add<Animator>(body);
        Add<RigidController>(body);

        AudioSource high = Sound("HighSound"), low = Sound("LowSound"), knifeSound = Sound("KnifeSound");
        // The high sound is already playing at the start; the kill and laugh tests check when it
        // stops and comes back.
        high.Play();
        Add<FootstepManagerScript>(player, "_audioClips", new[] { Clip("step_1"), Clip("step_2"), Clip("step_3") }, "_audioSource", Add<AudioSource>(player));
        // Only a collider tagged FootstepCollider counts as a step in the footstep tests.
        Obj("Foot", tag: "FootstepCollider");
        var laughing = Add<laugh>(player, "PlayerController", controller, "Player", player, "HighSound", high, "LowSound", low, "laughSound", Sound("LaughSound"));
        // The script's reference to itself can only be set once Add has created it; bat and push
        // do the same below.
        laughing.Script = laughing;

        var point = Obj("Point", 5, 10, "PointIn");
        // The student's facing after reaching the point is checked against this 90 degree yaw.
        point.transform.eulerAngles = new Vector3(0, 90, 0);
        Student("Student", 5, 5, point);

        GameObject move = Obj("Move", active: false), kill = Obj("KillButton"), drag = Obj("DragButton", active: false);
        GameObject bloody = Obj("BloodyUniform", active: false), uniform = Obj("Uniform"), gym = Obj("GymUniform", active: false);
        // The victim stands at (0, 0, 4). The kill test walks the player 1.5 s at speed 2 to z 3,
        // which is 1 unit away and inside the Distance of 1.5 given below.
        var victim = Student("Victim", 0, 4, Obj("VictimSpot", 0, 4)).gameObject;
        var bat = Add<KillBat>(victim, "ScriptLol", victim.GetComponent<AIWalkingTest>(), "Navegation", victim.GetComponent<NavMeshAgent>(),
            "Move", move, "PlayerController", controller, "Player", player, "NPCAnim", victim.GetComponent<Animation>(), "NPC", victim,
            "BloodParticle", Obj("Blood", active: false), "BloodyUniform", bloody, "Drag", drag, "HighSound", high, "LowSound", low,
            "NPCAnimator", victim.GetComponent<Animator>(), "Distance", 1.5f, "KnifeSound", knifeSound);
        bat.Script = bat;
        var victimHand = Obj("VictimHand", 0.3f, 4);
        victimHand.transform.parent = victim.transform;
        // DragSystem holds the victim's hand by its Rigidbody and also by its object. It switches
        // the kill, run, drag and drop buttons that the drag test checks.
        Add<DragSystem>(victim, "PlayerHand", hand.transform, "NpcHand", Add<Rigidbody>(victimHand), "NpcHandObject", victimHand,
            "PlayerObject", player, "Kill", kill, "Run", Obj("RunButton"), "Drag", drag, "Drop", Obj("DropButton", active: false),
            "Npc", victim, "PlayerController", controller);
        // Victim2 stands at (4, 0, 0), reached the same way by walking along x for 1.5 s.
        var pushed = Student("Victim2", 4, 0, Obj("Victim2Spot", 4, 0)).gameObject;
        var push = Add<KillPush>(pushed, "ScriptLol", pushed.GetComponent<AIWalkingTest>(), "Move", move, "PlayerController", controller,
            "Player", player, "NPCAnim", pushed.GetComponent<Animation>(), "NPC", pushed, "HighSound", high, "LowSound", low,
            "NPCAnimator", pushed.GetComponent<Animator>(), "Distance", 1.5f, "KnifeSound", knifeSound);
        push.Script = push;

        Add<ChangeClothes>(Obj("Locker", -3, 3), "PlayerController", controller, "BloodyUniform", bloody, "unibutton", Obj("UniButton", active: false),
            "gymbutton", Obj("GymButton", active: false), "gymuniform", gym, "uni", uniform);
        Add<EasterEgg>(Obj("Mirror", -3, -3), "Uniform", uniform, "Gym", gym, "Hair1", Obj("Hair1"), "Hair2", Obj("Hair2"),
            "Body", Obj("Body"), "Hair3", Obj("Hair3"), "Body2", Obj("Body2"));
        var pickUp = Add<PickUP1>(Obj("KnifeTable", 3, -3), "killbutton", kill, "knife", knife, "knife1", Obj("TableKnife", 3, -3));
        // The seven fields NPC1 to NPC7 are public, so the default GetField finds them without
        // binding flags.
        for (int i = 1; i <= 7; i++)
            typeof(PickUP1).GetField("NPC" + i).SetValue(pickUp, Obj("NPC" + i));

        Add<fps>(Obj("FPS"), "FpsText", Add<TextMeshProUGUI>(Obj("FpsText")));
        // One Menu object carries every menu script, so each button test sends its message to
        // Menu.
        var menu = Obj("Menu");
        Add<ExitGame>(menu);
        Add<MoveHome>(menu);
        Add<MoveScene>(menu);
        Add<credits2>(menu, "Credits", Obj("Credits"));
        Add<phone>(menu, "phone1", Obj("Phone", active: false), "nophone", Obj("NoPhone"));
        Add<postT>(menu, "Bloom", Obj("Bloom", active: false), "NoBloom", Obj("NoBloom"));
    }
}
