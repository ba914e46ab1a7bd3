/*
 * The start: does the engine's part. Registers the scenes, keeps PlayerPrefs in a file in the working folder,
 * loads "suburbScene" (or the scene named on the command line) and plays typed commands, one a line.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        PlayerPrefs.UseFile("goat.prefs");
        Scenes.Register();
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "suburbScene");
        Console.WriteLine(Commands.Status());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine(Commands.Run(line));
        }
    }
}
