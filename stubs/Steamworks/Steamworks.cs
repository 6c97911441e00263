// Stand-in for the Steam client API as the Steamworks.NET wrapper presents it (namespace Steamworks):
// only the calls SteamScript makes. There is no Steam client here, so achievements and stats are
// kept in memory (readable by tests) and every call is reported to the host as kind "steam".
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamAPI
    {
        /// <summary>True after Init; the user-stats calls fail (return false) before it.</summary>
        public static bool Initialized { get; private set; }

        public static bool Init()
        {
            Initialized = true;
            UnityEngine.Engine.Report("steam", "", "Init");
            return true;
        }
    }

    public static class SteamUserStats
    {
        static readonly HashSet<string> achievements = new HashSet<string>();
        static readonly Dictionary<string, int> stats = new Dictionary<string, int>();
        static readonly HashSet<string> storedAchievements = new HashSet<string>();
        static readonly Dictionary<string, int> storedStats = new Dictionary<string, int>();

        /// <summary>Achievements set in this session (changed by Set/ClearAchievement).</summary>
        public static IReadOnlyCollection<string> Achievements { get { return achievements; } }

        /// <summary>Stat values set in this session.</summary>
        public static IReadOnlyDictionary<string, int> Stats { get { return stats; } }

        /// <summary>What the last StoreStats sent to the server.</summary>
        public static IReadOnlyCollection<string> StoredAchievements { get { return storedAchievements; } }

        public static IReadOnlyDictionary<string, int> StoredStats { get { return storedStats; } }

        public static bool SetAchievement(string pchName)
        {
            if (!SteamAPI.Initialized)
            {
                return false;
            }
            achievements.Add(pchName);
            UnityEngine.Engine.Report("steam", "", "SetAchievement " + pchName);
            return true;
        }

        public static bool ClearAchievement(string pchName)
        {
            if (!SteamAPI.Initialized)
            {
                return false;
            }
            achievements.Remove(pchName);
            UnityEngine.Engine.Report("steam", "", "ClearAchievement " + pchName);
            return true;
        }

        public static bool SetStat(string pchName, int nData)
        {
            if (!SteamAPI.Initialized)
            {
                return false;
            }
            stats[pchName] = nData;
            UnityEngine.Engine.Report("steam", "", "SetStat " + pchName + " " + nData);
            return true;
        }

        public static bool StoreStats()
        {
            if (!SteamAPI.Initialized)
            {
                return false;
            }
            storedAchievements.Clear();
            storedAchievements.UnionWith(achievements);
            storedStats.Clear();
            foreach (var pair in stats)
            {
                storedStats[pair.Key] = pair.Value;
            }
            UnityEngine.Engine.Report("steam", "", "StoreStats");
            return true;
        }
    }
}
