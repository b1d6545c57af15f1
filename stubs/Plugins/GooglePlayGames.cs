// Stand-in for the Google Play Games plug-in (PlayGamesPlatform, OnStateLoadedListener and the multiplayer
// types its delegates name). No Google service here: sign-in answers on a later frame by the network
// setting, cloud slots are files beside PlayerPrefs (an empty slot loads as no data), leaderboards keep the
// best score and achievements their progress in memory.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.Native;

namespace GooglePlayGames.BasicApi
{
    public interface OnStateLoadedListener
    {
        void OnStateLoaded(bool success, int slot, byte[] data);
        byte[] OnStateConflict(int slot, byte[] localData, byte[] serverData);
        void OnStateSaved(bool success, int slot);
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation { }
    public class TurnBasedMatch { }
}

namespace GooglePlayGames.Native
{
    /// <summary>The cloud slots, one file each beside the PlayerPrefs file.</summary>
    internal class FileAppStateClient : AppStateClient
    {
        static string SlotFile(int slot)
        {
            return Path.Combine(Path.GetDirectoryName(PlayerPrefs.FilePath), "cloud-slot" + slot + ".bin");
        }
        public void LoadState(int slot, OnStateLoadedListener listener)
        {
            string file = SlotFile(slot);
            // Always answers success and never calls OnStateConflict, whereas the plug-in's cloud
            // load can fail and asks the listener to settle a conflict between local and server
            // data.
            listener.OnStateLoaded(true, slot, File.Exists(file) ? File.ReadAllBytes(file) : null);
        }
        public void UpdateState(int slot, byte[] data, OnStateLoadedListener listener)
        {
            if (data == null) File.Delete(SlotFile(slot));
            else File.WriteAllBytes(SlotFile(slot), data);
            listener.OnStateSaved(true, slot);
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        static PlayGamesPlatform instance;
        readonly AppStateClient client = new FileAppStateClient();
        bool signedIn;
        /// <summary>The best score reported to each leaderboard.</summary>
        public readonly Dictionary<string, long> BestScores = new Dictionary<string, long>();
        readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return this; } }
        public void Authenticate(Action<bool> callback)
        {
            PluginCallbacks.Later(() =>
            {
                signedIn = Application.internetReachability != NetworkReachability.NotReachable;
                callback(signedIn);
            });
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!signedIn) { callback(false); return; }
            long best;
            if (!BestScores.TryGetValue(board, out best) || score > best) BestScores[board] = score;
            callback(true);
        }
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (signedIn) achievements[achievementID] = progress;
            callback(signedIn);
        }
        public void ShowAchievementsUI()
        {
            // Prints the achievements held in memory to the console, where the plug-in opens the
            // Play Games achievements screen.
            Console.WriteLine("[Play Games] achievements:");
            foreach (KeyValuePair<string, double> a in achievements) Console.WriteLine("  " + a.Key + " " + a.Value + "%");
        }
        public void ShowLeaderboardUI(string board)
        {
            long best;
            BestScores.TryGetValue(board, out best);
            Console.WriteLine("[Play Games] leaderboard " + board + ": best " + best);
        }

        public void LoadState(int slot, OnStateLoadedListener listener)
        {
            if (!signedIn) { listener.OnStateLoaded(false, slot, null); return; }
            client.LoadState(slot, listener);
        }
        public void UpdateState(int slot, byte[] data, OnStateLoadedListener listener)
        {
            if (!signedIn) { listener.OnStateSaved(false, slot); return; }
            client.UpdateState(slot, data, listener);
        }
    }
}
