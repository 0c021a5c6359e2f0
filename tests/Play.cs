// Test helper: plays a scene as the start builds it, with its own PlayerPrefs file and the game's
// static fields put back to their first values, and keeps what the start printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public sealed class Play : IDisposable
{
    static Dictionary<FieldInfo, object> firstValues;
    readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
    public readonly StringWriter Output = new StringWriter();
    public readonly Runner Runner;

    public Play(int scene)
    {
        ResetStatics();
        PlayerPrefs.path = prefsFile;
        UnityEngine.Random.InitState(7);
        Runner = new Runner(Output);
        Runner.Start(scene);
    }

    /// <summary>The level, five frames in.</summary>
    public static Play Level()
    {
        Play play = new Play(3);
        play.Frames(5);
        return play;
    }

    static void ResetStatics()
    {
        IEnumerable<FieldInfo> fields = typeof(Daru).Assembly.GetTypes()
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly);
        if (firstValues == null)
        {
            firstValues = new Dictionary<FieldInfo, object>();
            foreach (FieldInfo f in fields) firstValues[f] = f.GetValue(null);
        }
        foreach (var pair in firstValues) pair.Key.SetValue(null, pair.Value);
    }

    /// <summary>Runs input script commands.</summary>
    public void Do(params string[] commands)
    {
        foreach (string command in commands) Runner.Execute(command);
    }

    public void Frames(int count) { Runner.Frames(count); }

    public GameObject Find(string name) { return GameObject.Find(name); }

    public T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

    public Daru Hero { get { return Get<Daru>("Hakumen"); } }

    /// <summary>Moves an object, as dragging it in the scene would.</summary>
    public void Put(string name, float x, float y) { Find(name).transform.position = new Vector3(x, y, 0); }

    public string Text { get { Runner.Flush(); return Output.ToString(); } }

    public string Screen { get { return string.Join(" | ", GUI.lines); } }

    public void Dispose()
    {
        if (File.Exists(prefsFile)) File.Delete(prefsFile);
    }
}
