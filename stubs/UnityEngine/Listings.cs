// A plain stand-in for the Unity engine: the store behind the master server and matchmaker stand-ins, shared by the
// players on this machine. An entry is a file of lines in one folder ($GAME_LISTINGS_DIR, else game-listings in the temp
// folder), named after its list and the process that made it; a process has at most one entry in each list, and the
// entries of a process that has ended are gone.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
    internal sealed class Listings
    {
        internal static readonly Listings Hosts = new Listings("master-server"), Matches = new Listings("matchmaker");

        readonly string list;

        Listings(string list) { this.list = list; }

        static string Folder => Environment.GetEnvironmentVariable("GAME_LISTINGS_DIR") ?? Path.Combine(Path.GetTempPath(), "game-listings");

        string Own => Path.Combine(Folder, list + "-" + Environment.ProcessId);

        /// <summary>Lists this process, in place of its entry before.</summary>
        internal void Put(params string[] fields)
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllLines(Own, fields);
        }

        internal void Remove()
        {
            if (File.Exists(Own)) File.Delete(Own);
        }

        /// <summary>The fields of every entry whose process still runs; the others are deleted.</summary>
        internal List<string[]> All()
        {
            List<string[]> all = new List<string[]>();
            if (!Directory.Exists(Folder)) return all;
            foreach (string file in Directory.GetFiles(Folder, list + "-*"))
            {
                if (Running(int.Parse(Path.GetFileName(file).Substring(list.Length + 1)))) all.Add(File.ReadAllLines(file));
                else File.Delete(file);
            }
            return all;
        }

        static bool Running(int pid)
        {
            try { return !Process.GetProcessById(pid).HasExited; }
            catch (ArgumentException) { return false; }
        }
    }
}
