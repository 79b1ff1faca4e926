// Stand-in for the Steam wrappers (MMSteamworks over ManagedSteam): the user is logged on or not
// and the system language comes from a setting (STEAM_LOGGED_ON=0/1, STEAM_LANGUAGE=English...);
// stats and achievements are kept in memory.
using System;
using System.Collections.Generic;
using ManagedSteam;
using MMSteamworks;
using UnityEngine;

namespace Steamworks { internal static class Named { } }

namespace ManagedSteam
{
    public enum OverlayDialog { Achievements }

    public interface IStats
    {
        bool GetAchievement(string name, out bool achieved);
        bool SetAchievement(string name);
        bool GetStat(string name, out int value);
        bool SetStat(string name, int value);
        bool StoreStats();
    }

    public sealed class SteamUser
    {
        public bool IsLoggedOn() => SteamInterface.LoggedOn;
    }

    public sealed class SteamFriends
    {
        /// <summary>
        /// Only logs the dialog's name, whereas Steam's ActivateGameOverlay opens the in-game
        /// overlay on that dialog.
        /// </summary>
        public void ActivateGameOverlay(OverlayDialog dialog) => Debug.Log("[steam-overlay] " + dialog);
    }

    sealed class Stats : IStats
    {
        readonly HashSet<string> achievements = new HashSet<string>();
        readonly Dictionary<string, int> stats = new Dictionary<string, int>();
        public bool GetAchievement(string name, out bool achieved) { achieved = achievements.Contains(name); return SteamInterface.LoggedOn; }
        public bool SetAchievement(string name) => SteamInterface.LoggedOn && (achievements.Add(name) || true);
        public bool GetStat(string name, out int value) { stats.TryGetValue(name, out value); return SteamInterface.LoggedOn; }
        public bool SetStat(string name, int value) { if (SteamInterface.LoggedOn) stats[name] = value; return SteamInterface.LoggedOn; }
        /// <summary>
        /// Sends nothing: stats and achievements stay in this object's memory for the life of the
        /// process, whereas Steam's StoreStats uploads them to Steam's servers.
        /// </summary>
        public bool StoreStats() => SteamInterface.LoggedOn;
    }
}

namespace MMSteamworks
{
    public static class SteamInterface
    {
        public static bool LoggedOn = Environment.GetEnvironmentVariable("STEAM_LOGGED_ON") != "0";
        public static SystemLanguage Language = Enum.TryParse(Environment.GetEnvironmentVariable("STEAM_LANGUAGE"), out SystemLanguage l) ? l : SystemLanguage.English;

        public static readonly SteamUser User = new SteamUser();
        public static readonly SteamFriends Friends = new SteamFriends();
        public static readonly IStats Stats = new ManagedSteam.Stats();

        public static SystemLanguage getCurrentLanguage() => Language;
    }
}
