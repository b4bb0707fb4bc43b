using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the program as Main does and plays typed commands; returns what it printed.
static class Play
{
    public static string Run(string commands)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Program.Start();
        Engine.Run(new StringReader(commands));
        return output.ToString();
    }

    public static GameObject Find(string name) => GameObject.Find(name);
    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static int Minerals => Get<MineralScript>("Resources").current();
}
