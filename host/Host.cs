// The start: builds the game scene in code, as the scene file would, runs frames and takes typed commands (README lists them).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
    /// <summary>
    /// Build runs no frame, so no script gets OnEnable or Start before the first frames command;
    /// the loop ends on quit or at end of input, and either way the scene is unloaded after it.
    /// </summary>
    public static void Main() {
        Build();
        Console.WriteLine("Scene built; type a command a line (frames N, key, click, trigger, move, rpm, speed, inspect, screen, quit).");
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
            if (line.Trim() != "") Print(Run(line));
        }
        // Going through Run prints the log lines that the unload's OnDisable and OnDestroy calls
        // produce.
        Print(Run("quit"));
    }

    static void Print(string output) {
        if (output != "") Console.WriteLine(output);
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
        var g = new GameObject(name);
        g.transform.parent = parent?.transform;
        // The coordinates are local to the parent, so Waypoint2 under PathGroup at the origin sits
        // at world (50, 0, 50).
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) where T : Component, new() =>
        Make(name, parent, x, y, z).AddComponent<T>();

    static GameObject Label(string name, GameObject parent, string text) {
        var label = Add<Text>(name, parent);
        label.text = text;
        return label.gameObject;
    }

    public static void Build() {
        Add<GameManager>("GameManager");
        Add<ButtonSound>("ButtonSound");
        Add<EasyRoads3DTerrainID>("Terrain").terrainid = "1";
        // A fresh instance holds only these two ads; ids 1 and 2 match the bannerID values given
        // to the two Banner objects below, and any other id gets null.
        IAS_Manager.Instance = new IAS_Manager();
        IAS_Manager.Instance.SetAd(1, new Texture2D(450, 450) { name = "ad1" }, "http://localhost/ad1");
        IAS_Manager.Instance.SetAd(2, new Texture2D(300, 480) { name = "ad2" }, "http://localhost/ad2");
        Add<Banner>("Banner").bannerID = 1;

        GameObject controls = Make("guiControls");
        var pause = Add<ButtonPause>("ButtonPause", controls);
        pause.pause = Label("pauseButton", pause.gameObject, "Pause");
        pause.play = Label("playButton", pause.gameObject, "Play");
        Label("starsText", null, "");
        Label("KilometersText", null, "");
        var example = Add<Example>("Example");
        example.guiControls = controls;
        example.gameObject.AddComponent<CaptureAndSave>();

        var selection = Add<vehicleSelectionScript>("vehicleSelectionScript");
        selection.bikeFuelWindow = Make("bikeFuelWindow");
        selection.bikeFuelContinuButton = Label("bikeFuelContinuButton", selection.bikeFuelWindow, "Continue");
        selection.bikeFuelText = Label("bikeFuelText", selection.bikeFuelWindow, "Out of fuel");
        var fuelBanner = Add<Banner>("bannerFuelWindow", selection.bikeFuelWindow);
        fuelBanner.bannerID = 2;
        selection.bannerFuelWindow = fuelBanner.gameObject;
        // Deactivated after its children are built, so the two labels and the fuel-window Banner
        // stay inactive in the hierarchy until the window is shown.
        selection.bikeFuelWindow.SetActive(false);
        selection.messageText = Label("messageText", null, "").GetComponent<Text>();
        // Five lock icons and five vehicle roots below, the same count as
        // PlayerInfo.totalVehicles.
        selection.lockIcons = Enumerable.Range(0, 5).Select(i => Add<Image>("lockIcon" + i).gameObject).ToArray();
        selection.vehiclePosition = Make("startPoint").transform;
        selection.fuelPosition = Make("fuelPoint").transform;
        selection.guiControlsWindow = controls;
        selection.vehiclesPrefab = Enumerable.Range(0, 5).Select(Vehicle).ToArray();

        GameObject path = Add<AIPathScript>("PathGroup").gameObject;
        // The waypoints stay in the order made here, the corners of a 50 by 50 square on the
        // ground, ending back at the origin.
        Make("Waypoint1", path, 0, 0, 50);
        Make("Waypoint2", path, 50, 0, 50);
        Make("Waypoint3", path, 50, 0, 0);
        Make("Waypoint4", path, 0, 0, 0);
        var car = Add<AICarScript>("AICar");
        car.gameObject.AddComponent<Rigidbody>();
        car.pathGroup = path.transform;
        // Wheels sit 1 to each side and 1.5 forward or back, at height 0.5, so with radius 0.5
        // each wheel's bottom is at the car's own height.
        car.WheelFL = Wheel(car, "FL", -1, 1.5f);
        car.WheelFR = Wheel(car, "FR", 1, 1.5f);
        car.WheelRL = Wheel(car, "RL", -1, -1.5f);
        car.WheelRR = Wheel(car, "RR", 1, -1.5f);

        GameObject police = Make("PoliceCar", null, 20);
        // Lights are made in the order R1, R2, L1, L2, so lights[0] is R1, which carries
        // PoliceLights and gets the other three.
        Light[] lights = new[] { "R1", "R2", "L1", "L2" }.Select(n => Add<Light>("PoliceLight" + n, police)).ToArray();
        var siren = lights[0].gameObject.AddComponent<PoliceLights>();
        siren.secondLight = lights[1];
        siren.leftLight = lights[2];
        siren.secondLeftLight = lights[3];

        // Stars sit at z 100, 200 and 300, one unit up, tagged STAR; they and the obstacle are
        // bare colliders for the trigger command to pass.
        for (int i = 1; i <= 3; i++) Add<Collider>("Star" + i, null, 0, 1, 100 * i).gameObject.tag = "STAR";
        Add<Collider>("Obstacle", null, 0, 0, 25).gameObject.tag = "obstacle";
    }

    static GameObject Vehicle(int index) {
        GameObject root = Make("VEHICLE-0" + index);
        var fuel = Add<BikeFuel>("VEHICLE", root);
        fuel.shiftGUI = new Texture2D(148, 50) { name = "shiftGUI" };
        fuel.barShiftGUI = new Texture2D(100, 25) { name = "barShiftGUI" };
        Add<CameraFollow>("SkyboxCamera", root, 0, 100).Target = fuel.transform;
        // The root is inactive, so none of its behaviours runs while it is only held in
        // vehiclesPrefab.
        root.SetActive(false);
        return root;
    }

    static WheelCollider Wheel(AICarScript car, string place, float x, float z) {
        var wheel = Add<WheelCollider>("Wheel" + place, car.gameObject, x, 0.5f, z);
        wheel.radius = 0.5f;
        wheel.suspensionDistance = 0.2f;
        Add<AIWheelScript>("Mesh" + place, car.gameObject, x, 0.5f, z).myWheelCollider = wheel;
        return wheel;
    }

    /// <summary>Runs one command and returns what it shows, then the log lines it caused, a repeated line once with its count.</summary>
    public static string Run(string line) {
        // Repeated spaces are dropped; a missing argument or a bad number throws, and the catch
        // below turns that into the error's message.
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var output = new List<string>();
        try {
            switch (a[0]) {
                case "frames": for (int i = int.Parse(a[1]); i > 0; i--) Runtime.Frame(); break;
                // The key counts as released only during the next frame, which clears the set
                // afterwards; the name must match a KeyCode member, as in key F1.
                case "key": Runtime.keysUp.Add(Enum.Parse<KeyCode>(a[1])); break;
                case "click": Find(a[1]).SendMessage(a[2]); break;
                case "trigger": Find(a[1]).SendMessage(a[2], Find(a[3]).GetComponent<Collider>()); break;
                case "move": Find(a[1]).transform.position = new Vector3(float.Parse(a[2]), float.Parse(a[3]), float.Parse(a[4])); break;
                case "rpm": Find(a[1]).GetComponent<WheelCollider>().rpm = float.Parse(a[2]); break;
                case "speed": PlayerInfo.speed = int.Parse(a[1]); break;
                // Lists the named object and every descendant, depth first, inactive ones
                // included.
                case "inspect": foreach (Transform t in Find(a[1]).transform.GetComponentsInChildren<Transform>()) Inspect(t.gameObject, output); break;
                case "screen": DrawScreen(output); break;
                case "quit": Runtime.Unload(); break;
                default: output.Add("unknown command: " + a[0]); break;
            }
        }
        catch (Exception e) {
            // A script's exception arrives unwrapped, so this is its own message; a frames run
            // stops at the frame that threw.
            output.Add(e.Message);
        }
        // GroupBy keeps first-appearance order and merges repeats even when apart, so three
        // identical lines become one ending in (x3).
        output.AddRange(Runtime.log.GroupBy(l => l).Select(g => g.Count() > 1 ? $"{g.Key}  (x{g.Count()})" : g.Key));
        Runtime.log.Clear();
        return string.Join("\n", output);
    }

    /// <summary>An active object before an inactive one of the same name.</summary>
    static GameObject Find(string name) =>
        Runtime.Objects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault() ?? throw new ArgumentException("no object " + name);

    static void Inspect(GameObject g, List<string> output) {
        // active is activeSelf, so a child of an inactive parent can show true; rotation prints as
        // Euler angles in degrees.
        output.Add($"{g.name} active={g.activeSelf} position={g.transform.position} rotation={g.transform.rotation}");
        // Only public instance fields are shown, not properties, and Transform is left out since
        // the line above covers it.
        foreach (Component c in g.GetComponents<Component>().Where(c => !(c is Transform)))
            output.Add($"  {c.GetType().Name}: " + string.Join(" ", c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + "=" + Show(f.GetValue(c)))));
    }

    /// <summary>
    /// A Unity object is tested with its own == operator, so a destroyed one shows as null; the
    /// not-string check keeps a string from being listed by character.
    /// </summary>
    static string Show(object value) => value switch {
        null => "null",
        UnityEngine.Object o => o == null ? "null" : o.name,
        float f => f.ToString("0.##"),
        IEnumerable list and not string => "[" + string.Join(", ", list.Cast<object>().Select(Show)) + "]",
        _ => value.ToString()
    };

    static void DrawScreen(List<string> output) {
        output.AddRange(Runtime.Draw());
        foreach (GameObject g in Runtime.Objects.Where(g => g.activeInHierarchy)) {
            foreach (Text t in g.GetComponents<Text>()) output.Add($"Text {g.name}: {t.text}");
            foreach (Image i in g.GetComponents<Image>()) output.Add($"Image {g.name}" + (i.sprite == null ? "" : $": {i.sprite.texture.name} {i.sprite.rect}"));
        }
    }
}
