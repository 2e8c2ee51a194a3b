using System;
using System.Collections.Generic;
using System.IO;
using HeadlessPlayer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The game keeps singletons in statics: every test runs alone, one after another.</summary>
    [CollectionDefinition("engine", DisableParallelization = true)]
    public class EngineCollection { }

    /// <summary>
    /// A fresh headless player, started as the host program starts it (its own scenes, the main menu loaded), driven
    /// by the host's typed commands. PlayerPrefs go to a folder of the test's own.
    /// </summary>
    public class Session : IDisposable
    {
        public readonly string DataFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        public Session() { Start(); }

        /// <summary>Starts (or restarts, keeping the PlayerPrefs folder) the player at the main menu.</summary>
        public void Start()
        {
            Engine.LogOutput = null;
            Program.Start(DataFolder);
        }

        public string Run(params string[] commands)
        {
            string said = "";
            foreach (string c in commands) said = Commands.Run(c);
            return said;
        }

        public IReadOnlyList<string> Log => Engine.LogLines;

        public bool Logged(string part) => Engine.LogLines.Exists(l => l.Contains(part));

        public GameObject Find(string name) => Commands.Find(name);

        public T Find<T>(string name) => Commands.Find(name).GetComponent<T>();

        public void Dispose()
        {
            Engine.Reset();
            if (Directory.Exists(DataFolder)) Directory.Delete(DataFolder, true);
        }
    }
}
