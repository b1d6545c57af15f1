using System;

/// <summary>Starts the game and plays the commands typed on standard input, one a line.</summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Host.Boot();
        string line;
        while ((line = Console.ReadLine()) != null)
            if (!Host.Execute(line)) break;
        if (UnityEngine.Engine.QuitRequested) Console.WriteLine("== quit");
        return 0;
    }
}
