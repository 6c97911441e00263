// Stand-in for the CloudOnce cloud save and achievements plug-in (Trollpants.CloudOnce, with the
// classes it generates for the game: CloudVariables and Achievements). A local file stands for the
// cloud: Cloud.Initialize loads the cloud variables from it and raises OnInitializeComplete at once
// (the player counts as signed in), Cloud.Storage.Save writes them to it, and an achievement's
// Unlock records its name there and reports it to the host.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;

namespace Trollpants.CloudOnce
{
    public static class Cloud
    {
        const string AchievementLine = "achievement";

        static string path;
        static bool cloudSaveEnabled;
        // What the cloud holds (the file), and the game's current view of the variables.
        static readonly Dictionary<string, int> saved = new Dictionary<string, int>();
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static readonly List<string> unlocked = new List<string>();

        public static event UnityAction OnInitializeComplete;

        /// <summary>The file that stands for the cloud; set by the host. No file means an empty cloud.</summary>
        public static string FilePath
        {
            get { return path; }
            set
            {
                path = value;
                cloudSaveEnabled = false;
                values.Clear();
                Read();
            }
        }

        /// <summary>The names of the achievements unlocked so far.</summary>
        public static IReadOnlyList<string> UnlockedAchievements
        {
            get { return unlocked.AsReadOnly(); }
        }

        public static void Initialize(bool cloudSaveEnabled, bool autoSignIn, bool autoCloudLoad)
        {
            Cloud.cloudSaveEnabled = cloudSaveEnabled;
            if (cloudSaveEnabled && autoCloudLoad)
            {
                Read();
                values.Clear();
                foreach (var pair in saved)
                {
                    values[pair.Key] = pair.Value;
                }
            }
            OnInitializeComplete?.Invoke();
        }

        public static class Storage
        {
            /// <summary>Sends every cloud variable to the cloud (once cloud save is initialized).</summary>
            public static void Save()
            {
                if (!cloudSaveEnabled)
                {
                    return;
                }
                saved.Clear();
                foreach (var name in CloudVariables.Names)
                {
                    saved[name] = GetValue(name);
                }
                Write();
            }
        }

        internal static int GetValue(string name)
        {
            return values.TryGetValue(name, out var value) ? value : 0;
        }

        internal static void SetValue(string name, int value)
        {
            values[name] = value;
        }

        internal static void Unlock(string name)
        {
            if (!unlocked.Contains(name))
            {
                unlocked.Add(name);
                Write();
            }
            Engine.Report("achievement", "CloudOnce", name);
        }

        // One line a value: "name<TAB>number" for a variable, "achievement<TAB>name" for an achievement.
        static void Read()
        {
            saved.Clear();
            unlocked.Clear();
            if (path == null || !File.Exists(path))
            {
                return;
            }
            foreach (var line in File.ReadAllLines(path))
            {
                var parts = line.Split('\t');
                if (parts.Length != 2)
                {
                    continue;
                }
                if (parts[0] == AchievementLine)
                {
                    if (!unlocked.Contains(parts[1]))
                    {
                        unlocked.Add(parts[1]);
                    }
                }
                else if (int.TryParse(parts[1], out var number))
                {
                    saved[parts[0]] = number;
                }
            }
        }

        static void Write()
        {
            if (path == null)
            {
                return;
            }
            var lines = new List<string>();
            foreach (var pair in saved)
            {
                lines.Add(pair.Key + "\t" + pair.Value);
            }
            foreach (var name in unlocked)
            {
                lines.Add(AchievementLine + "\t" + name);
            }
            File.WriteAllLines(path, lines);
        }
    }

    /// <summary>The game's cloud variables (CloudOnce generates this class from the game's settings).</summary>
    public static class CloudVariables
    {
        internal static readonly string[] Names =
        {
            "Zero", "First", "Second", "Third", "Fourth", "Fifth", "Sixth", "Seventh", "Eighth", "Ninth", "Tenth",
            "KillDickey", "Break", "Bonus", "EmergencyBonus", "StanleyBonus", "PeepingTomBonus", "PaperBonus",
            "FastBonus", "GandiBonus", "DogBonus"
        };

        public static int Zero { get { return Cloud.GetValue("Zero"); } set { Cloud.SetValue("Zero", value); } }
        public static int First { get { return Cloud.GetValue("First"); } set { Cloud.SetValue("First", value); } }
        public static int Second { get { return Cloud.GetValue("Second"); } set { Cloud.SetValue("Second", value); } }
        public static int Third { get { return Cloud.GetValue("Third"); } set { Cloud.SetValue("Third", value); } }
        public static int Fourth { get { return Cloud.GetValue("Fourth"); } set { Cloud.SetValue("Fourth", value); } }
        public static int Fifth { get { return Cloud.GetValue("Fifth"); } set { Cloud.SetValue("Fifth", value); } }
        public static int Sixth { get { return Cloud.GetValue("Sixth"); } set { Cloud.SetValue("Sixth", value); } }
        public static int Seventh { get { return Cloud.GetValue("Seventh"); } set { Cloud.SetValue("Seventh", value); } }
        public static int Eighth { get { return Cloud.GetValue("Eighth"); } set { Cloud.SetValue("Eighth", value); } }
        public static int Ninth { get { return Cloud.GetValue("Ninth"); } set { Cloud.SetValue("Ninth", value); } }
        public static int Tenth { get { return Cloud.GetValue("Tenth"); } set { Cloud.SetValue("Tenth", value); } }
        public static int KillDickey { get { return Cloud.GetValue("KillDickey"); } set { Cloud.SetValue("KillDickey", value); } }
        public static int Break { get { return Cloud.GetValue("Break"); } set { Cloud.SetValue("Break", value); } }
        public static int Bonus { get { return Cloud.GetValue("Bonus"); } set { Cloud.SetValue("Bonus", value); } }
        public static int EmergencyBonus { get { return Cloud.GetValue("EmergencyBonus"); } set { Cloud.SetValue("EmergencyBonus", value); } }
        public static int StanleyBonus { get { return Cloud.GetValue("StanleyBonus"); } set { Cloud.SetValue("StanleyBonus", value); } }
        public static int PeepingTomBonus { get { return Cloud.GetValue("PeepingTomBonus"); } set { Cloud.SetValue("PeepingTomBonus", value); } }
        public static int PaperBonus { get { return Cloud.GetValue("PaperBonus"); } set { Cloud.SetValue("PaperBonus", value); } }
        public static int FastBonus { get { return Cloud.GetValue("FastBonus"); } set { Cloud.SetValue("FastBonus", value); } }
        public static int GandiBonus { get { return Cloud.GetValue("GandiBonus"); } set { Cloud.SetValue("GandiBonus", value); } }
        public static int DogBonus { get { return Cloud.GetValue("DogBonus"); } set { Cloud.SetValue("DogBonus", value); } }
    }

    /// <summary>The game's achievements (CloudOnce generates this class from the game's settings).</summary>
    public static class Achievements
    {
        public static UnifiedAchievement Medal { get; } = new UnifiedAchievement("Medal");
        public static UnifiedAchievement Emergency { get; } = new UnifiedAchievement("Emergency");
        public static UnifiedAchievement Room430 { get; } = new UnifiedAchievement("Room430");
        public static UnifiedAchievement PeepingTom { get; } = new UnifiedAchievement("PeepingTom");
        public static UnifiedAchievement Button { get; } = new UnifiedAchievement("Button");
        public static UnifiedAchievement SpeedUp { get; } = new UnifiedAchievement("SpeedUp");
        public static UnifiedAchievement Resist { get; } = new UnifiedAchievement("Resist");
        public static UnifiedAchievement HuntingDog { get; } = new UnifiedAchievement("HuntingDog");
    }

    /// <summary>One achievement, the same on every platform.</summary>
    public sealed class UnifiedAchievement
    {
        readonly string id;

        internal UnifiedAchievement(string id)
        {
            this.id = id;
        }

        public void Unlock(Action<CloudRequestResult<bool>> onComplete = null)
        {
            Cloud.Unlock(id);
            onComplete?.Invoke(new CloudRequestResult<bool>(true, null));
        }
    }

    /// <summary>The outcome of a request to the cloud: its result, or the error that stopped it.</summary>
    public sealed class CloudRequestResult<T>
    {
        public T Result { get; private set; }
        public string Error { get; private set; }
        public bool HasError { get { return Error != null; } }

        internal CloudRequestResult(T result, string error)
        {
            Result = result;
            Error = error;
        }
    }
}
