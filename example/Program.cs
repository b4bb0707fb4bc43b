// The engine player's part: registers scene 0, the menu, and scene 1, the game, loads scene 0 and plays the typed commands
// read from standard input (see README.md).
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Start();
        Engine.Run(Console.In);
    }

    public static void Start()
    {
        Engine.scenes[0] = Scenes.Menu;
        Engine.scenes[1] = Scenes.Game;
        SceneManager.LoadScene(0);
    }
}
