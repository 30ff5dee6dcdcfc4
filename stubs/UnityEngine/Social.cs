// A stand-in for the Unity engine: Social as Unity's own local platform behaves where there is no
// Game Center: a local user signs in, reported scores are kept, and boards load what was kept.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public struct Range
    {
        public int from;
        public int count;
        public Range(int fromValue, int valueCount) { from = fromValue; count = valueCount; }
    }

    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        IUserProfile[] friends { get; }
        void Authenticate(Action<bool> callback);
        void LoadFriends(Action<bool> callback);
    }

    public interface IScore
    {
        string leaderboardID { get; }
        long value { get; }
        string userID { get; }
        int rank { get; }
    }

    public interface ILeaderboard
    {
        string id { get; set; }
        Range range { get; set; }
        IScore[] scores { get; }
        void SetUserFilter(string[] userIDs);
        void LoadScores(Action<bool> callback);
    }

    internal class LocalUser : ILocalUser
    {
        bool signedIn;
        public string userName { get { return "Local user"; } }
        public string id { get { return "0"; } }
        public bool authenticated { get { return signedIn; } }
        public IUserProfile[] friends { get { return new IUserProfile[0]; } }
        public void Authenticate(Action<bool> callback) { signedIn = true; if (callback != null) callback(true); }
        public void LoadFriends(Action<bool> callback) { if (callback != null) callback(signedIn); }
        public override string ToString() { return userName; }
    }

    internal class Score : IScore
    {
        public string leaderboardID { get; set; }
        public long value { get; set; }
        public string userID { get; set; }
        public int rank { get; set; }
    }

    internal class Leaderboard : ILeaderboard
    {
        string[] filter;
        public string id { get; set; }
        public Range range { get; set; }
        public IScore[] scores { get; private set; }
        public Leaderboard() { range = new Range(1, 10); scores = new IScore[0]; }
        public void SetUserFilter(string[] userIDs) { filter = userIDs; }

        public void LoadScores(Action<bool> callback)
        {
            List<Score> ranked = LocalPlatform.Ranked(id);
            List<IScore> result = new List<IScore>();
            foreach (Score s in ranked)
            {
                if (filter != null && filter.Length > 0) { if (Array.IndexOf(filter, s.userID) >= 0) result.Add(s); }
                else if (s.rank >= range.from && s.rank < range.from + range.count) result.Add(s);
            }
            scores = result.ToArray();
            if (callback != null) callback(true);
        }
    }

    internal static class LocalPlatform
    {
        internal static LocalUser user = new LocalUser();
        // board id -> user id -> best score
        static readonly Dictionary<string, Dictionary<string, long>> boards = new Dictionary<string, Dictionary<string, long>>();

        internal static void Reset()
        {
            user = new LocalUser();
            boards.Clear();
        }

        internal static void Report(string board, string user, long value)
        {
            Dictionary<string, long> b;
            if (!boards.TryGetValue(board, out b)) boards[board] = b = new Dictionary<string, long>();
            long old;
            if (!b.TryGetValue(user, out old) || value > old) b[user] = value;
        }

        internal static List<Score> Ranked(string board)
        {
            List<Score> list = new List<Score>();
            Dictionary<string, long> b;
            if (board == null || !boards.TryGetValue(board, out b)) return list;
            foreach (KeyValuePair<string, long> p in b) list.Add(new Score { leaderboardID = board, userID = p.Key, value = p.Value });
            list.Sort((x, y) => y.value.CompareTo(x.value));
            for (int i = 0; i < list.Count; i++) list[i].rank = i + 1;
            return list;
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ILocalUser localUser { get { return LocalPlatform.user; } }
        public static ILeaderboard CreateLeaderboard() { return new Leaderboard(); }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = localUser.authenticated;
            if (ok) LocalPlatform.Report(board, localUser.id, score);
            if (callback != null) callback(ok);
        }

        public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            List<IUserProfile> found = new List<IUserProfile>();
            foreach (string id in userIDs) if (id == localUser.id) found.Add(localUser);
            if (callback != null) callback(found.ToArray());
        }
    }
}
