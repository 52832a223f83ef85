/*
 * Builds the game's objects in code: a hidden root for each scene build index (1, 2 and 5),
 * children parked Aside, and each script's private serialized fields filled through Engine's Set
 * reflection helper. Run turns one typed command into input or messages, then runs one or more
 * frames of FrameSeconds. After each frame it shows only the root whose index SceneManager reports
 * as active. Each Run returns the engine log, drained in order, followed by the watched values
 * that changed since the last Run. The constructor resets the static Engine first, so a new Game
 * discards the previous one's objects and time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Plays the engine's part: builds the game's scenes, each a root object shown while its build index
/// is the active one, and runs frames from typed lines.
/// </summary>
public class Game
{
    /// <summary>
    /// Each frame moves Time.time by this times Time.timeScale, so wait S runs ceil(S / 0.125)
    /// frames: wait 0.25 is 2 frames and wait 0.3 is 3.
    /// </summary>
    public const float FrameSeconds = 0.125f;
    /// <summary>
    /// Parking spot off the camera's ray: the ray runs from the origin along +z, and a collider at
    /// height 100 lies far more than its radius from that line, so only what Look moves in front
    /// can be hit.
    /// </summary>
    private static readonly Vector3 Aside = new Vector3(0, 100, 0);
    /// <summary>
    /// Scene roots by build index; an active index with no root, such as 0, leaves every root
    /// hidden.
    /// </summary>
    private readonly Dictionary<int, GameObject> scenes = new Dictionary<int, GameObject>();
    /// <summary>
    /// Named actions standing for UI button clicks; Run calls them directly, whatever scene is
    /// active.
    /// </summary>
    private readonly Dictionary<string, Action> buttons;
    private readonly Dictionary<string, Func<object>> watches;
    /// <summary>
    /// Values read by the last Watch; a key not yet here is recorded without being reported.
    /// </summary>
    private readonly Dictionary<string, object> watched = new Dictionary<string, object>();
    private readonly Collider player;
    /// <summary>
    /// The object Look last moved in front, sent back Aside by the next Look.
    /// </summary>
    private GameObject looked;

    public Game()
    {
        Engine.Reset();
        var loading = SceneRoot(1, "LoadingScreen");
        loading.AddComponent<SM>().Set("text", Obj("LoadingText", loading).AddComponent<Text>());

        var house = SceneRoot(2, "House");
        var fps = Obj("FPSController", house);
        // The player stands at the origin, inside its own collider; Raycast ignores a collider the
        // ray starts inside, so the camera never hits the player.
        fps.transform.position = default;
        player = fps.AddComponent<Collider>();
        fps.AddComponent<Camera>();
        fps.AddComponent<FirstPersonController>();
        fps.AddComponent<PlayerCasting>();
        var holder = Obj("FPSHolder", fps);
        var itemsHolder = Obj("ItemsHolder", house);
        // The holder's source gets a clip with a null name; the tests hear the items' pick-up
        // clips from ItemsHolder.
        Sound(itemsHolder);
        foreach (var (itemName, model, information) in new[]
        {
            ("Main_Door_Key", "KeyModel", "Opens the main door"),
            ("Screwdriver", "ScrewdriverModel", "A screwdriver"),
            ("Tape Duct", "TapeModel", "Mends wires"),
            ("KeyToFuseRoom", "FuseRoomKeyModel", "Opens the fuse room"),
            ("Cross", "CrossModel", "A wooden cross"),
        })
        {
            var item = itemsHolder.AddComponent<InventoryItem>();
            item._itemName = itemName;
            // Each held model starts inactive under FPSHolder.
            item._prefab = Obj(model, holder, false);
            item._information = information;
            item._pickUpSound = Clip(itemName + " pick-up");
        }
        var inventoryUI = Obj("InventoryUI", house, false);
        var inventory = fps.AddComponent<playerInventory>()
            .Set("inventoryUI", inventoryUI).Set("fpsController", fps).Set("fpsHolder", holder)
            .Set("spotLight", Obj("SpotLight", fps, false)).Set("flashlightSound", Sound(Obj("Flashlight", fps), "FlashlightClick"))
            .Set("txtInfo", Obj("InfoText", inventoryUI).AddComponent<TextMeshProUGUI>()).Set("itemsScriptController", itemsHolder);
        Obj("PauseMenu", house).AddComponent<PauseMenu>().Set("pauseMenuUI", Obj("PauseMenuUI", house, false));

        var doorTrigger = Obj("DoorTrigger", house);
        doorTrigger.AddComponent<AutomaticDoorTrigger>().Set("door", Animated("SlidingDoor", house)).Set("audio", Sound(doorTrigger, "DoorSlide"));

        var rope = Obj("Rope", house);
        rope.AddComponent<Collider>();
        rope.AddComponent<RopeCommitSuicide>()
            .Set("buttons", new[] { Obj("RopePrompt", house, false) }).Set("animationC", Animated("Hanging", house))
            .Set("audioSource", Sound(Obj("RopeSound", house))).Set("audioSource1", Sound(Obj("RopeSound1", house)))
            .Set("clips", new[] { Clip("Choking"), Clip("LastBreath") }).Set("canvas", Animated("FadeCanvas", house));

        var computer = Obj("Computer", house);
        computer.AddComponent<Collider>();
        computer.AddComponent<UseComputer>()
            .Set("Ebtn", Obj("ComputerPrompt", house, false)).Set("screenUI", Obj("ScreenUI", house, false))
            .Set("player", new[] { fps }).Set("cursorTexture", new Texture2D { name = "ComputerCursor" });

        var wires = Obj("Wires", house);
        wires.AddComponent<Collider>();
        Sound(wires);
        wires.AddComponent<WiresController>()
            .Set("buttons", new[] { Obj("RepairPrompt", house, false), Obj("NoTapePrompt", house, false) })
            .Set("clips", new[] { Clip("Sparks"), Clip("PowerOn"), Clip("NeedTape") }).Set("fpsController", fps)
            .Set("audioSource1", Sound(Obj("WiresSound1", house))).Set("audioSource2", Sound(Obj("WiresSound2", house)))
            .Set("IW", Obj("InteractiveWires", house));
        var fusebox = Obj("Fusebox", house).AddComponent<FuseboxController>();
        var cape = Obj("BlackCape", house).AddComponent<BlackCapeController>();
        Obj("Objectives", house).AddComponent<ObjectiveController>()
            .Set("objectiveText", Obj("ObjectiveText", house).AddComponent<TextMeshProUGUI>())
            .Set("objectives", new[] { "", "Find the fuse room", "Go up to the second floor", "Search the second floor" });
        Obj("SecondFloorTrigger", house).AddComponent<secondFloorDone>();
        var clicker = Obj("ClickSound", house);
        Sound(clicker, "MouseClick");
        clicker.AddComponent<soundController>();

        var menu = SceneRoot(5, "EndScreen").AddComponent<returnToMainMenubtn>();
        buttons = new Dictionary<string, Action>
        {
            ["key"] = inventory.itemKey_Clicked,
            ["screwdriver"] = inventory.itemSD_Clicked,
            ["tape"] = inventory.itemTape_Clicked,
            ["fusekey"] = inventory.itemKeyToFuseRoom_Clicked,
            ["cross"] = inventory.itemCross_Clicked,
            ["hands"] = inventory.bareHandsItem_Clicked,
            ["menu"] = menu.onButtonClicked,
            ["donate"] = menu.btnDonate_Clicked,
        };
        watches = new Dictionary<string, Func<object>>
        {
            ["distance ahead"] = () => PlayerCasting.DistanceFromTarget,
            ["in hand"] = () => inventory._itemInHand,
            ["fusebox on"] = () => fusebox._isOn,
            ["black cape's cross sequence"] = () => cape.crossSeq,
        };
        Watch();
        // Setup logged a 'hidden' line for every inactive child and scene root; clearing them
        // after Watch has recorded the starting values makes the first Run show only what it
        // caused.
        Engine.Log.Clear();
        // Activation is scheduled at the current time, so it runs among the first frame's due
        // actions, and that frame's scene pass shows LoadingScreen.
        SceneManager.LoadSceneAsync(1);
    }

    public List<string> Run(string line)
    {
        // An empty or blank line gives no words, so FirstOrDefault is null and the help line is
        // returned without running a frame.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        switch (words.FirstOrDefault())
        {
            case "press":
                foreach (var key in words.Skip(1))
                {
                    // Upper-casing matches the KeyCode names that Input.GetKeyDown compares, so
                    // 'press e' hits KeyCode.E; a key stays pressed for one frame only, since
                    // Frame clears them.
                    Engine.Press(key.ToUpperInvariant());
                }
                break;
            case "click":
                Engine.Press("Mouse0");
                break;
            case "button":
                // An unknown name throws KeyNotFoundException and a missing one
                // IndexOutOfRangeException; Program prints either as a '?' line.
                buttons[words[1]]();
                break;
            case "look":
                Look(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "enter":
            case "exit":
                // First throws if no object has that name; an inactive trigger, such as
                // SecondFloorTrigger once it has hidden itself, is sent nothing.
                var trigger = Engine.Objects.First(o => o.name == words[1]);
                if (trigger.activeInHierarchy)
                {
                    trigger.SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", player);
                }
                break;
            case "wait":
                // wait 0 gives zero frames, so only the watches are read.
                frames = (int)Math.Ceiling(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameSeconds);
                break;
            default:
                return new List<string> { "? press KEY..., click, button NAME, look NAME D, enter NAME, exit NAME, wait S" };
        }
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame(FrameSeconds);
            foreach (var scene in scenes)
            {
                // Runs after each frame's due actions, so a scene loaded in that frame is shown in
                // the same frame, after its 'scene N loaded' line.
                scene.Value.SetActive(scene.Key == SceneManager.GetActiveScene().buildIndex);
            }
        }
        var seen = Engine.Log.ToList();
        Engine.Log.Clear();
        // Watch changes always follow the log lines, the order the tests expect.
        seen.AddRange(Watch());
        return seen;
    }

    private List<string> Watch()
    {
        var changed = new List<string>();
        foreach (var watch in watches)
        {
            var value = watch.Value();
            // object.Equals compares boxed bools and floats by value, so an unchanged value is not
            // reported again.
            if (watched.ContainsKey(watch.Key) && !Equals(value, watched[watch.Key]))
            {
                changed.Add($"{watch.Key}: {value}");
            }
            watched[watch.Key] = value;
        }
        return changed;
    }

    private void Look(string name, float distance)
    {
        // Sending the previous target back first leaves at most one of Look's objects in the ray.
        if (looked != null)
        {
            looked.transform.position = Aside;
        }
        // Only objects with a Collider can be looked at; an unknown name leaves nothing in front,
        // and the next frame sends OnMouseExit to what was there.
        looked = Engine.Objects.FirstOrDefault(o => o.name == name && o.GetComponent<Collider>() != null);
        if (looked != null)
        {
            // Centring the sphere at distance plus radius puts its near surface at distance: Rope
            // looked at 1.5 sits at z 2.0, and the ray hits it at 2.0 - 0.5 = 1.5.
            looked.transform.position = new Vector3(0, 0, distance + looked.GetComponent<Collider>().radius);
        }
    }

    private GameObject SceneRoot(int buildIndex, string name)
    {
        var root = new GameObject(name);
        // Roots start hidden; Run's scene pass shows the active one.
        root.SetActive(false);
        scenes[buildIndex] = root;
        return root;
    }

    private static GameObject Obj(string name, GameObject parent, bool active = true)
    {
        var created = new GameObject(name);
        created.transform.SetParent(parent.transform);
        created.transform.position = Aside;
        // A new object is already active, so only false changes its state and logs.
        created.SetActive(active);
        return created;
    }

    private static GameObject Animated(string name, GameObject parent)
    {
        var animated = Obj(name, parent);
        animated.AddComponent<Animation>();
        return animated;
    }

    private static AudioSource Sound(GameObject on, string clip = null)
    {
        var source = on.AddComponent<AudioSource>();
        source.clip = Clip(clip);
        return source;
    }

    private static AudioClip Clip(string name) => new AudioClip { name = name };
}
