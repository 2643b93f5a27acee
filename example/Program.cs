using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: does the engine's part on the stand-in engine. Loads the menu, picks English, starts a
/// new game, finds both items of level 1 and taps the Final object.
/// </summary>
public static class Program
{
    public static int Main()
    {
        Host.SceneBuilder = scene =>
        {
            if (scene == 0) Scenes.Menu();
            else if (scene == 1) Scenes.Level(1);
            else
            {
                Console.WriteLine("scene " + scene + " was requested: stop");
                Host.quit = true;
                return;
            }
            Console.WriteLine("scene " + scene + " loaded");
        };
        // Each run plays as a new player: what an earlier run stored is dropped first.
        string data = Path.Combine(AppContext.BaseDirectory, "Data");
        if (Directory.Exists(data)) Directory.Delete(data, true);
        Host.Boot(data);
        Frames(10);
        Console.WriteLine("tap the English flag");
        Host.Tap(Scenes.menu.preStart[6]);
        Frames(10);
        Console.WriteLine("language " + PlayerPrefs.GetInt("language") + ", tap New Game");
        Host.Tap(Scenes.menu.buttons[1]);
        Frames(10);
        foreach (GameObject item in Scenes.items)
        {
            Host.Tap(item);
            Frames(2);
            Console.WriteLine("found " + item.name + ", items left: " + SaveLoad.goal);
        }
        Console.WriteLine("levelS " + PlayerPrefs.GetInt("levelS") + ", save file " + Path.Combine(Application.persistentDataPath, "SaveData.xml"));
        Console.WriteLine("tap Final");
        Host.Tap(Scenes.final);
        return 0;
    }

    static void Frames(int n)
    {
        for (int i = 0; i < n && !Host.quit; i++) Host.Frame();
    }
}
