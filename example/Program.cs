using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for the game's scripts. It builds scene 0, then reads input lines, each
/// followed by one frame, until their end or Application.Quit.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // With no argument the saves go to playerprefs.txt in the working folder.
        Boot(args.Length > 0 ? args[0] : "playerprefs.txt");
        string line;
        // Quit is checked before each read, so no line is read or run after the game quits.
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            Do(line);
        }
    }

    /// <summary>A fresh engine with its saves in that file, the truck prefab registered and the main menu up.</summary>
    public static void Boot(string prefsFile)
    {
        // Both the default and the current culture are invariant, so "axis Horizontal 0.5" parses
        // and ToString("F1") prints "0.5" whatever the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset(prefsFile);
        // The builder and scene list are set before the first load, which would otherwise have
        // nothing to build.
        Engine.sceneBuilder = Scenes.Build;
        Application.levels = Scenes.levels;
        // The prefab is registered before "load 0", so it is there for every scene built after
        // boot.
        Resources.Register("Monster1", Scenes.Truck());
        Do("load 0");
    }

    /// <summary>Carries out one input line, then runs its frame (and one more when a scene was built in it).</summary>
    public static void Do(string line)
    {
        // At most three words: the command, its first argument and the rest kept whole. "send
        // Airpush onAdCached ready" gives "send", "Airpush", "onAdCached ready". An empty line
        // gives no word[0] and ends as "cannot read".
        string[] word = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        try
        {
            switch (word[0])
            {
                case "load":
                    int index;
                    // A number loads by build index, anything else by scene name.
                    if (int.TryParse(word[1], out index)) Application.LoadLevel(index);
                    else Application.LoadLevel(word[1]);
                    break;
                case "tap": Tap(word[1]); break;
                case "down":
                case "up":
                    if (Find(word[1]) != null && Scenes.ui.GetComponent<LevelSelectControl>() != null)
                        Scenes.ui.GetComponent<LevelSelectControl>().OnClickDownUp(word[0] == "down" ? "Down" : "Up", word[1].StartsWith("Button") ? word[1].Substring(6) : "cat");
                    break;
                // An unknown key name throws ArgumentException, which is reported below.
                case "key": Input.keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), word[1])); break;
                case "axis": Input.axes[word[1]] = float.Parse(word[2]); break;
                case "move":
                    GameObject truck = Truck();
                    if (truck == null) Console.WriteLine("no truck on screen");
                    else truck.transform.position = new Vector3(float.Parse(word[1]), float.Parse(word[2]), 0f);
                    break;
                case "enter":
                case "exit": Touch(word[1], word[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit"); break;
                case "send":
                    string[] message = word[2].Split(new[] { ' ' }, 2);
                    GameObject receiver = Find(word[1]);
                    if (receiver != null) receiver.SendMessage(message[0], message.Length > 1 ? message[1] : "");
                    break;
                // This only sets how many frames run after this line; 0 or a negative count runs
                // none.
                case "frames": frames = int.Parse(word[1]); break;
                case "show": Show(); break;
                default: throw new FormatException();
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is OverflowException)
        {
            Console.WriteLine("cannot read: " + line);
        }
        for (int i = 0; i < frames; i++)
        {
            // A frame that built a scene is followed at once by a second one.
            if (Engine.Frame()) Engine.Frame();
        }
    }

    /// <summary>What NGUI does for a button on screen: sends its message to the scene's controller.</summary>
    static void Tap(string button)
    {
        // Find has already printed "no ... on screen", so the tap does nothing.
        if (Find(button) == null) return;
        if (button == "ResumeButton") Scenes.ui.SendMessage("OnClickResume", null);
        else if (button == "HomeButton") Scenes.ui.SendMessage("OnClickHome", null);
        else if (button == "NextButton") Scenes.ui.SendMessage("OnClickNextLevel", null);
        else Scenes.ui.SendMessage("OnClickTouch", button);
    }

    /// <summary>What the physics would do when the truck's body touches a trigger: both get the message.</summary>
    static void Touch(string name, string message)
    {
        GameObject other = Find(name);
        GameObject truck = Truck();
        // A missing trigger is reported by Find, a missing truck here; either way nothing is sent.
        if (truck == null) Console.WriteLine("no truck on screen");
        if (other == null || truck == null) return;
        truck.SendMessage(message, other.GetComponent<Collider>());
        other.SendMessage(message, truck.GetComponent<Collider>());
    }

    static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) Console.WriteLine("no " + name + " on screen");
        return go;
    }

    static GameObject Truck()
    {
        // Unlike Find, this also matches inactive objects and ignores names.
        return Engine.objects.Find(o => o.GetComponent<Vehicle2D>() != null);
    }

    /// <summary>Prints what the screen shows.</summary>
    static void Show()
    {
        Console.WriteLine("-- screen, scene " + Application.loadedLevel);
        foreach (GameObject go in Engine.objects)
        {
            // This also skips objects whose parent or any higher parent is inactive.
            if (!go.activeInHierarchy) continue;
            UILabel label = go.GetComponent<UILabel>();
            TextMesh mesh = go.GetComponent<TextMesh>();
            GUITexture texture = go.GetComponent<GUITexture>();
            Wheel2D wheel = go.GetComponent<Wheel2D>();
            if (label != null) Console.WriteLine("label " + go.name + ": " + label.text);
            if (mesh != null) Console.WriteLine("text " + go.name + ": " + mesh.text);
            if (texture != null) Console.WriteLine("texture " + go.name + ": " + (texture.texture == null ? "" : texture.texture.name));
            if (go.name.EndsWith("Dialog")) Console.WriteLine("dialog " + go.name + " open");
            if (go.GetComponent<Vehicle2D>() != null) Console.WriteLine("truck at " + go.transform.position);
            if (go.GetComponent<Camera>() != null) Console.WriteLine("camera " + go.name + " at " + go.transform.position);
            if (wheel != null) Console.WriteLine("wheel " + go.name + " spins " + wheel.angularSpeed.ToString("F1"));
        }
    }
}
