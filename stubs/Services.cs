// Stands in for the Unity Services packages: services start-up, anonymous sign-in and the online
// leaderboard. No server is reached: each run of the program is a new player, and the board is kept
// in a file beside the PlayerPrefs file. Every call completes at once.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Unity.Services.Authentication;

namespace Unity.Services.Core
{
    public static class UnityServices
    {
        public static Task InitializeAsync() => Task.CompletedTask;
    }
}

namespace Unity.Services.Authentication
{
    public class AuthenticationService
    {
        public static AuthenticationService Instance { get; set; } = new();
        public string PlayerId { get; private set; }
        public string PlayerName { get; private set; }
        public bool IsSignedIn => PlayerId != null;

        public Task SignInAnonymouslyAsync()
        {
            PlayerId = Guid.NewGuid().ToString("N");
            return Task.CompletedTask;
        }

        // No session token outlasts a run here, so there is none to clear.
        public void ClearSessionToken() { }

        // The service keeps the name with "#" and four digits added.
        public Task<string> UpdatePlayerNameAsync(string playerName)
        {
            PlayerName = $"{playerName}#{Random.Shared.Next(10000):D4}";
            return Task.FromResult(PlayerName);
        }
    }
}

namespace Unity.Services.Leaderboards
{
    public class LeaderboardEntry
    {
        public string PlayerId, PlayerName;
        public double Score;
    }

    public class LeaderboardScoresPage
    {
        public List<LeaderboardEntry> Results;
    }

    public class LeaderboardsService
    {
        public static LeaderboardsService Instance { get; } = new();

        static string File(string id) => Path.Combine(Path.GetDirectoryName(UnityEngine.PlayerPrefs.path), id + ".tsv");

        static List<LeaderboardEntry> Read(string id) => !System.IO.File.Exists(File(id)) ? new() :
            System.IO.File.ReadLines(File(id)).Select(l => l.Split('\t'))
                .Select(p => new LeaderboardEntry { PlayerId = p[0], PlayerName = p[1], Score = double.Parse(p[2], CultureInfo.InvariantCulture) }).ToList();

        // Keeps the signed-in player's latest score under the current name.
        public Task<LeaderboardEntry> AddPlayerScoreAsync(string leaderboardId, double score)
        {
            var player = AuthenticationService.Instance;
            var entries = Read(leaderboardId);
            entries.RemoveAll(e => e.PlayerId == player.PlayerId);
            var entry = new LeaderboardEntry { PlayerId = player.PlayerId, PlayerName = player.PlayerName, Score = score };
            entries.Add(entry);
            Directory.CreateDirectory(Path.GetDirectoryName(File(leaderboardId)));
            System.IO.File.WriteAllLines(File(leaderboardId), entries.Select(e => string.Join('\t', e.PlayerId, e.PlayerName, e.Score.ToString(CultureInfo.InvariantCulture))));
            return Task.FromResult(entry);
        }

        // The board, lowest score first.
        public Task<LeaderboardScoresPage> GetScoresAsync(string leaderboardId) =>
            Task.FromResult(new LeaderboardScoresPage { Results = Read(leaderboardId).OrderBy(e => e.Score).ToList() });
    }
}
