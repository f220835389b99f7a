// What every test starts from: a new run of the host on a clean engine, PlayerPrefs and leaderboard,
// driven with the host's typed commands while what it prints is kept.
using System;
using System.IO;
using TMPro;
using Unity.Services.Authentication;
using Unity.Services.Leaderboards;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), "minigolf-tests-" + Guid.NewGuid().ToString("N"));
    readonly StringWriter printed = new();
    readonly TextWriter console = Console.Out;

    protected Play()
    {
        PlayerPrefs.path = Path.Combine(folder, "PlayerPrefs.tsv");
        Console.SetOut(printed);
        Host.Start();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
    }

    // Runs the commands and returns what the game printed meanwhile.
    protected string Run(params string[] commands)
    {
        int from = printed.GetStringBuilder().Length;
        foreach (var command in commands) Host.Run(command);
        return printed.ToString()[from..];
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static string Text(string name) => Find<TextMeshProUGUI>(name).text;
    protected static Vector3 Position(string name) => GameObject.Find(name).transform.position;

    protected static void Near(float expected, float actual, float within = 0.01f) =>
        Assert.True(Math.Abs(expected - actual) <= within, $"expected {expected}, got {actual}");

    protected static void Near(Vector3 expected, Vector3 actual, float within = 0.01f) =>
        Assert.True((expected - actual).magnitude <= within, $"expected {expected}, got {actual}");

    // Another player's score on the board, as another run of the game would post it.
    protected static void Post(string name, double score)
    {
        var player = AuthenticationService.Instance = new AuthenticationService();
        player.SignInAnonymouslyAsync().Wait();
        player.UpdatePlayerNameAsync(name).Wait();
        LeaderboardsService.Instance.AddPlayerScoreAsync("crazy-golf-leaderboard", score).Wait();
    }
}
