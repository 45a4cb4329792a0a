// The host: `dotnet run --project example [scene] [seconds]` loads a scene (default "Splash"),
// steps the game for that many seconds (default 10), then quits as Unity does.
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : "Splash";
        float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 10f;

        Scenes.Register();
        EngineHost.Load(scene);
        EngineHost.Run(seconds);
        EngineHost.Quit();
    }
}
