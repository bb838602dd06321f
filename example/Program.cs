// Starts the game as the engine would: loads a scene, runs its first frame, then the player's
// actions, then saves PlayerPrefs as Unity does on quit.
//   dotnet run --project example -- SCENE [ACTION ...]
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length == 0 || !Scenes.names.Contains(args[0]))
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- SCENE [ACTION ...]; the scenes are " + string.Join(", ", Scenes.names));
            return 2;
        }
        Scenes.Register();
        Scenes.Boot();
        SceneManager.LoadScene(args[0]);
        Host.Frame();
        try
        {
            Player.Run(args.Skip(1).ToArray());
        }
        catch (Exception e) when (e is ArgumentException || e is InvalidOperationException)
        {
            Console.Error.WriteLine(e.Message);
            return 1;
        }
        finally
        {
            PlayerPrefs.Save();
        }
        return 0;
    }
}
