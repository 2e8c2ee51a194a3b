using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace HeadlessPlayer
{
    /// <summary>
    /// The start: the headless player that does Unity's part. It registers the scenes, prefabs and Resources entries,
    /// loads "MainMenu", and runs frames on the commands typed on standard input. Command-line arguments reach the game
    /// as Unity's would (System.Environment.GetCommandLineArgs). PlayerPrefs live in the folder named by the
    /// GAME_DATA_DIR environment variable (default: ./game-data).
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Start(Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? Path.Combine(Directory.GetCurrentDirectory(), "game-data"));
            Console.WriteLine("Main menu loaded. Commands: " + Commands.Help);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit") break;
                string said = Commands.Run(line);
                if (said != "") Console.WriteLine(said);
            }
            PlayerPrefs.Save();
            return 0;
        }

        /// <summary>A fresh engine with every scene and prefab registered, the main menu loaded (at the end of the first
        /// frame, as Unity loads a scene) and its scripts started (in the second).</summary>
        public static void Start(string dataFolder)
        {
            Engine.Reset();
            Engine.DataFolder = dataFolder;
            Scenes.Register();
            SceneManager.LoadScene("MainMenu");
            Engine.Frames(2);
        }
    }
}
