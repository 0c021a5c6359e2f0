// The host's part of playing a scene: it registers the scenes with the engine stand-in, runs
// frames, applies the input script's commands and prints each frame's reports.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

public class Runner
{
    /// <summary>
    /// Every printed line goes to this writer, and it is flushed only by Flush, which Program calls
    /// after the last script command.
    /// </summary>
    readonly TextWriter output;
    /// <summary>
    /// A log event is held here instead of being printed at once, so that a run of log events with
    /// the same text becomes one line; for example, "hit" logged at frames 4, 5 and 5 prints "frame
    /// 4 log: hit (x3)".
    /// </summary>
    string pendingLog;
    /// <summary>
    /// pendingFrame is the frame of the first log in the held run, and pendingCount is how many
    /// events the run has merged.
    /// </summary>
    int pendingFrame, pendingCount;
    /// <summary>
    /// The screen is printed only when its joined text differs from this. Starting from "" means an
    /// empty screen at load prints nothing.
    /// </summary>
    string lastGui = "";
    /// <summary>
    /// Keys set down by "press" that Frame releases once the frame has run, so each press is held
    /// for exactly one frame.
    /// </summary>
    readonly List<string> releaseAfterFrame = new List<string>();
    /// <summary>
    /// The keys released at the end of the last frame; "press" checks this to put an up frame
    /// between two presses of the same key.
    /// </summary>
    readonly List<string> releasedLastFrame = new List<string>();

    public Runner(TextWriter output) { this.output = output; }

    /// <summary>Registers every scene and loads one, as the engine loads its first scene.</summary>
    public void Start(int scene)
    {
        // The engine is reset first so that events and objects from an earlier run do not carry
        // over; scenes are registered before Load asks for the scene by its number.
        Engine.Reset();
        Scenes.Register();
        Engine.Load(scene);
        // Reports from loading the scene are printed before any frame runs.
        Print();
    }

    /// <summary>Runs one frame and prints what it reported.</summary>
    public void Frame()
    {
        Engine.Frame();
        // The release happens after Engine.Frame, so a key from "press" is down during that one
        // frame and up from the next frame on.
        releasedLastFrame.Clear();
        foreach (string name in releaseAfterFrame) Input.Set(name, false);
        releasedLastFrame.AddRange(releaseAfterFrame);
        releaseAfterFrame.Clear();
        Print();
    }

    public void Frames(int count)
    {
        for (int i = 0; i < count; i++) Frame();
    }

    /// <summary>One command of an input script.</summary>
    public void Execute(string line)
    {
        // The line splits into at most two parts, so the rest of the line keeps its inner spaces;
        // "type a b" types "a b".
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are skipped without running a frame.
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        string rest = words.Length > 1 ? words[1] : "";
        // args splits the rest of the line into single words for the commands that take several
        // arguments, such as axis and send.
        string[] args = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            // A wait that is not a whole number makes int.Parse throw, which ends the run.
            case "wait": Frames(int.Parse(rest)); break;
            case "hold": Input.Set(rest, true); break;
            case "release": Input.Set(rest, false); break;
            case "press":
                // A key pressed again right after a press is first seen up for a frame.
                if (releasedLastFrame.Contains(rest)) Frame();
                // The key is set down, queued for release and held for one frame; the earlier
                // extra frame covers a second press of the same key.
                Input.Set(rest, true);
                releaseAfterFrame.Add(rest);
                Frame();
                break;
            // Invariant culture makes "0.5" parse the same way on every machine locale.
            case "axis": Input.SetAxis(args[0], float.Parse(args[1], CultureInfo.InvariantCulture)); break;
            // Characters are added to what has already been typed, and a literal backslash-b in
            // the script becomes a backspace character.
            case "type": Input.inputString += rest.Replace("\\b", "\b"); break;
            case "show": Show(rest); break;
            case "send":
                GameObject target = GameObject.Find(args[0]);
                // The third word is sent as a single string parameter, and any later words are
                // ignored. No frame runs, so the reports are printed straight after the message.
                if (target == null) Write("no object " + args[0]);
                else if (args.Length > 2) target.SendMessage(args[1], args[2]);
                else target.SendMessage(args[1]);
                Print();
                break;
            default: Write("unknown command: " + line); break;
        }
    }

    void Write(string text)
    {
        // Any held log line is written first, so the output keeps the order in which the events
        // happened.
        FlushLog();
        output.WriteLine(text);
    }

    void FlushLog()
    {
        if (pendingLog == null) return;
        // The count is added only when the run merged more than one event.
        output.WriteLine("frame " + pendingFrame + " log: " + pendingLog + (pendingCount > 1 ? " (x" + pendingCount + ")" : ""));
        pendingLog = null;
    }

    public void Flush() { FlushLog(); output.Flush(); }

    void Print()
    {
        // A log with the same text as the held one is merged even when it comes from a later
        // frame, and the line keeps the first frame's number. Any other event, or a different log,
        // flushes the held line first.
        foreach (Engine.Event e in Engine.Events)
        {
            if (e.kind == "log")
            {
                if (e.text == pendingLog) { pendingCount++; continue; }
                FlushLog();
                pendingLog = e.text;
                pendingFrame = e.frame;
                pendingCount = 1;
            }
            else Write("frame " + e.frame + " " + e.kind + ": " + e.text);
        }
        // Clearing the events after reading them keeps each report from printing twice.
        Engine.Events.Clear();
        string gui = string.Join(" | ", GUI.lines);
        if (gui != lastGui)
        {
            Write("frame " + Engine.frameCount + " screen: " + gui);
            lastGui = gui;
        }
    }

    /// <summary>The object's position and its components' public fields, as the inspector shows them.</summary>
    void Show(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) { Write("no object " + name); return; }
        // Transform data is printed on this header line, which is why Transform is skipped in the
        // component list below.
        Write(go.name + " at " + go.transform.position + " rotation " + go.transform.rotation.eulerAngles + " tag " + go.tag + " layer " + go.layer);
        foreach (Component c in Engine.ComponentsOf<Component>(go))
        {
            if (c is Transform) continue;
            List<string> fields = new List<string>();
            // Only public instance fields are listed, read through reflection.
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                fields.Add(f.Name + "=" + Describe(f.GetValue(c), 0));
            if (c is Renderer)
            {
                Material material = ((Renderer)c).material;
                Vector2 offset;
                // When the material has no "_MainTex" entry, TryGetValue leaves the offset at
                // zero.
                material.textureOffsets.TryGetValue("_MainTex", out offset);
                fields.Add("color=" + material.color + ", texture=" + Describe(material.mainTexture, 0) + ", offset=" + offset + ", scale=" + material.mainTextureScale);
            }
            if (c is AudioSource) fields.Add("volume=" + Describe(((AudioSource)c).volume, 0));
            Write("  " + c.GetType().Name + ": " + string.Join(", ", fields));
        }
    }

    static string Describe(object value, int depth)
    {
        if (value == null) return "null";
        // An engine object prints as its name, or as "null" when it converts to false, and its
        // fields are never expanded.
        if (value is UnityEngine.Object) return ((UnityEngine.Object)value) ? ((UnityEngine.Object)value).name : "null";
        if (value is string) return "\"" + value + "\"";
        // A float prints with up to three decimals and no trailing zeros: 1.23456 prints "1.235"
        // and 2 prints "2".
        if (value is float) return ((float)value).ToString("0.###", CultureInfo.InvariantCulture);
        if (value is IList)
        {
            List<string> items = new List<string>();
            // Each list item is described one level deeper than the list itself.
            foreach (object item in (IList)value) items.Add(Describe(item, depth + 1));
            return "[" + string.Join(", ", items) + "]";
        }
        Type t = value.GetType();
        // Only classes that declare [Serializable] themselves are expanded, and only at depths 0
        // and 1. Deeper values, and any other type, fall through to Convert.ToString.
        if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && depth < 2)
        {
            List<string> fields = new List<string>();
            foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
                fields.Add(f.Name + "=" + Describe(f.GetValue(value), depth + 1));
            return "{" + string.Join(", ", fields) + "}";
        }
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
