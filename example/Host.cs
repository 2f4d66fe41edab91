/*
 * Plays commands from standard input against the engine until input ends. Each command becomes a
 * button press, a touch, a trigger pair or a message, then frames run and Show prints what differs
 * from the snapshot kept in screen. Start must come first: it asks for the Loading scene, which
 * the first frame loads at its end and the second frame starts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Starts the game in the engine's place and turns typed commands into the taps, collisions and
/// messages a player would cause, printing after each what changed on screen.
/// </summary>
public static class Host
{
    const float FrameTime = 1 / 30f;
    static Dictionary<UnityEngine.Object, string> screen = new Dictionary<UnityEngine.Object, string>();
    /// <summary>
    /// Holds the handle of the scene last reported. The engine's handle counts loads, so it is
    /// above zero after the first load, and Start's zero makes that load get reported.
    /// </summary>
    static int scene;
    static bool paused;

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>
    /// Loads the menu and runs its first frame.
    /// </summary>
    public static void Start()
    {
        screen.Clear();
        scene = 0;
        paused = false;
        Scenes.Register();
        SceneManager.LoadScene("Loading");
        Engine.Frame(FrameTime);
        Engine.Frame(FrameTime);
        Show();
    }

    public static void Run(string command)
    {
        string[] w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            return;
        }
        Console.WriteLine("> " + command);
        // Only objects active in the hierarchy are found, so anything inside a hidden panel counts
        // as not showing. For wait and touch the lookup runs but its result is not used.
        GameObject target = w.Length > 1 ? GameObject.Find(w[1]) : null;
        if (w[0] == "wait")
        {
            // Seconds become whole frames of 1/30 s: wait 2.5 gives 75 frames, and wait 0.01
            // rounds to 0 and runs none. The plain frame at the end is skipped for wait, so
            // exactly that many run.
            for (int i = (int)Math.Round(Number(w[1]) / FrameTime); i > 0; i--)
            {
                Engine.Frame(FrameTime);
            }
        }
        else if (w[0] == "touch")
        {
            // The touch is cleared at the end of the frame that follows, so scripts see it in
            // exactly one Update.
            Engine.Touch(new Vector2(Number(w[1]), Number(w[2])));
        }
        else if (target == null || w.Length < 3 && w[0] != "click")
        {
            Console.WriteLine(w.Length > 1 ? "nothing named " + w[1] + " is showing" : "usage: click NAME | wait SECONDS | meet A B | part A B | touch X Y | send NAME METHOD [ARG]");
        }
        else if (w[0] == "click")
        {
            Button button = target.GetComponent<Button>();
            if (button == null || !button.interactable)
            {
                Console.WriteLine(w[1] + " can't be pressed");
            }
            else
            {
                try
                {
                    button.onClick.Invoke();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }
        }
        else if (w[0] == "meet" || w[0] == "part")
        {
            GameObject other = GameObject.Find(w[2]);
            if (other == null || !Engine.Meet(target, other, w[0] == "meet"))
            {
                Console.WriteLine(w[1] + " and " + w[2] + " can't touch");
            }
        }
        else if (w[0] == "send")
        {
            target.SendMessage(w[2], w.Length > 3 ? w[3] : null);
        }
        else
        {
            Console.WriteLine("unknown command " + w[0]);
        }
        // Every other command, refused ones included, advances one frame. Start, Update, due
        // Invokes and coroutines, destroys and any requested scene load then take effect before
        // the diff.
        if (w[0] != "wait")
        {
            Engine.Frame(FrameTime);
        }
        Show();
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Prints what changed since the last command: objects shown, hidden and removed, texts, image
    /// colours, buttons made (non)interactable, where objects stand, sounds started and stopped,
    /// the audio pause and the car camera.
    /// </summary>
    static void Show()
    {
        Dictionary<UnityEngine.Object, string> now = new Dictionary<UnityEngine.Object, string>();
        foreach (GameObject go in Engine.Objects)
        {
            // Inactive objects are kept as hidden rather than dropped. Only destroyed objects
            // leave Engine.Objects, which the removal pass below relies on.
            now[go] = go.activeInHierarchy ? "shown" : "hidden";
            Text text = go.GetComponent<Text>();
            Image image = go.GetComponent<Image>();
            Button button = go.GetComponent<Button>();
            RCC_Camera camera = go.GetComponent<RCC_Camera>();
            AudioSource source = go.GetComponent<AudioSource>();
            Transform t = go.transform;
            if (text != null)
            {
                now[text] = "text \"" + text.text + "\"";
            }
            if (image != null)
            {
                now[image] = (image.enabled ? "image on, colour " : "image off, colour ") + image.color;
            }
            if (button != null)
            {
                now[button] = button.interactable ? "interactable" : "not interactable";
            }
            if (camera != null)
            {
                now[camera] = "height " + camera.height.ToString("F2") + ", distance " + camera.distance.ToString("F2") + (camera.enabled ? ", enabled" : ", disabled");
            }
            if (go.activeInHierarchy)
            {
                now[t] = "at " + t.position + ", facing " + t.rotation * Vector3.forward + ", scale " + t.localScale;
            }
            if (source != null)
            {
                now[source] = (source.isPlaying ? "plays " : "stops ") + source.clip?.name + ", volume " + source.volume.ToString("F2");
            }
        }
        foreach (KeyValuePair<UnityEngine.Object, string> item in now)
        {
            bool known = screen.TryGetValue(item.Key, out string was);
            Transform parent = (item.Key as GameObject)?.transform.parent;
            // A child is muted when its parent just appeared or flipped between shown and hidden.
            // Showing SettingsHolder prints that one line and nothing for the buttons under it.
            bool parentChanged = parent != null && (!screen.TryGetValue(parent.gameObject, out string parentWas) || parentWas != now[parent.gameObject]);
            // Known entries print when their value changed. New ones print only if they are an
            // unmuted GameObject now shown, any Text, or a playing AudioSource. So the first Show
            // after Start lists shown root objects, every text and any playing sound.
            if (known ? was != item.Value && !parentChanged : item.Value == "shown" && !parentChanged || item.Key is Text || item.Key is AudioSource && item.Value.StartsWith("plays"))
            {
                Console.WriteLine("  " + item.Key.name + ": " + item.Value);
            }
        }
        if (paused != AudioListener.pause)
        {
            paused = AudioListener.pause;
            Console.WriteLine(paused ? "  audio paused" : "  audio resumed");
        }
        if (scene != SceneManager.GetActiveScene().handle)
        {
            scene = SceneManager.GetActiveScene().handle;
            Console.WriteLine("  scene " + SceneManager.GetActiveScene().name + " loaded");
        }
        else
        {
            foreach (UnityEngine.Object gone in screen.Keys)
            {
                // Only the top of a destroyed subtree is reported. DestroyNow detaches that top,
                // so its parent is null, while its children still point at the vanished parent and
                // are skipped: removing Challenge2 prints one line, not another for Cannon.
                if (gone is GameObject go && !now.ContainsKey(go) && screen[go] == "shown" && (go.transform.parent == null || now.ContainsKey(go.transform.parent.gameObject)))
                {
                    Console.WriteLine("  " + go.name + ": removed");
                }
            }
        }
        screen = now;
    }
}
