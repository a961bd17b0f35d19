using System;

/// <summary>
/// The start: builds the scene and plays it with the commands read from standard input (see Session).
/// CONFIG_URL, when set, is the remote config's address (ResourcesManager.url).
/// PLAYERPREFS_FILE, when set, is the file the PlayerPrefs stand-in keeps the saved game in between runs.
/// </summary>
public static class Program
{
    public static void Main()
    {
        new Session().Run(Console.In);
    }
}
