// The start: the host's part. Builds the main scene and the prefabs, runs the player loop and reads typed commands.
// Options: --lang NAME (the device's language, e.g. English), --screen WIDTHxHEIGHT, --data DIR (the player's data).
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        var language = SystemLanguage.Unknown;
        int width = 1080, height = 1920;
        string data = Path.Combine(AppContext.BaseDirectory, "PersistentData");
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--lang") language = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), args[i + 1], true);
            else if (args[i] == "--screen")
            {
                var size = args[i + 1].Split('x');
                width = int.Parse(size[0]);
                height = int.Parse(size[1]);
            }
            else if (args[i] == "--data") data = args[i + 1];
        }
        Commands.realTime = true;
        Scene.Load(data, language, width, height);
        string line;
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            string shown = Commands.Run(line);
            if (shown != "") Console.WriteLine(shown.TrimEnd());
        }
    }
}
