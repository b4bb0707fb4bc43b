using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays typed commands through the program as Main starts it; each returns what was printed.
static class Play
{
    // A new start: the menu, then whatever the commands do.
    public static string Start(string commands)
    {
        Program.Start();
        return Then(commands);
    }

    // Goes on in the same game.
    public static string Then(string commands)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Engine.Run(new StringReader(commands));
        return output.ToString();
    }

    public static GameObject Find(string name) => GameObject.Find(name);
    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static bool Shown(string path) => Then("show").Split('\n').Any(line => line.StartsWith(path + " ("));
    public static int Lines(string screen, string line) => screen.Split('\n').Count(l => l == line);
    public static int Minerals
    {
        get => Get<MineralScript>("Resources").current();
        set => Get<MineralScript>("Resources").minerals = value;
    }
    public static HealthSystem Health(string name) => Get<HealthSystem>(name);

    // A new game with the command structure selected and a builder made at its spawn point, (-200, -30).
    public static void WithBuilder() => Start("press Play\nwait 0.1\nclick 760 540\npress CreateEngineer\nwait 0.1");

    // Then a barracks placed by the builder under screen point (x, y), and selected.
    public static void WithBarracks(int x, int y)
    {
        WithBuilder();
        Then($"click 760 510\npress CreateBarracks\nmove {x} {y}\nclick {x} {y}");
    }
}
