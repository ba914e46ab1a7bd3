/*
 * The start: does the engine's part. Registers the scenes, keeps PlayerPrefs in a file in the working folder,
 * loads "suburbScene" (or the scene named on the command line) and plays typed commands, one a line.
 */
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        PlayerPrefs.UseFile("goat.prefs");
        Scenes.Register();
        Console.WriteLine(Commands.Run("load " + (args.Length > 0 ? args[0] : "suburbScene")));
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine(Commands.Run(line));
        }
    }
}
