// The start: builds a scene as the engine would load it and plays it with the commands of an
// input script, printing what the game shows.
// dotnet run --project example -- [scene] [input script]
using System;
using System.IO;

public static class Program
{
    public static int Main(string[] args)
    {
        int scene = args.Length > 0 ? int.Parse(args[0]) : 0;
        string[] script = args.Length > 1 ? File.ReadAllLines(args[1]) : new string[0];
        Runner runner = new Runner(Console.Out);
        runner.Start(scene);
        foreach (string line in script) runner.Execute(line);
        runner.Flush();
        return 0;
    }
}
