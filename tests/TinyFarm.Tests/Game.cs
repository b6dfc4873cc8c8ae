using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as the example starts it: the root prefab with the real context, against the game server stand-in
/// in-process, driven by clicks and by frames that run time forward.
/// </summary>
public sealed class Game : IDisposable
{
    static FarmServer _server;

    public static FarmServer Server
    {
        get
        {
            if (_server == null)
            {
                _server = new FarmServer(18080);
                _server.Start();
            }
            return _server;
        }
    }

    readonly string _data = Path.Combine(Path.GetTempPath(), "tinyfarm-test-" + Guid.NewGuid().ToString("N"));

    public readonly List<string> Log = new List<string>();

    public GameObject Root { get; private set; }

    // On the platform named (Android: the game's phone branches, on the stand-ins), else on this Linux player.
    public Game(bool acceptTerms = true, string platform = null)
    {
        Server.TimeShift = TimeSpan.Zero;
        Environment.SetEnvironmentVariable("TINYFARM_DATA", _data);
        Environment.SetEnvironmentVariable("TINYFARM_PLATFORM", platform);
        Application.logMessageReceived += OnLog;
        if (acceptTerms) PlayerPrefs.SetInt(LoginView.FirstTimeLoginGame, 1);
        Launch();
    }

    void OnLog(string text, string stack, LogType type) { Log.Add((type == LogType.Log ? "" : type + " ") + text); }

    // A new launch of the player on this device: the data folder (PlayerPrefs, device id) stays.
    public void Launch()
    {
        PlayerLoop.Reset();
        AccessTokenHolder.accessToken = null;
        Root = Object.Instantiate(Resources.Load<GameObject>("Main"));
        Until(() => Panel<LoginView>() != null || Panel<TinyFarmHallView>() != null);
    }

    // This device's player on the server (made on first sign-in, or ahead of it by SignUp).
    public PlayerState Player
    {
        get
        {
            lock (Server.Players) return Server.Players.Find(p => p.Connections.Exists(c => c.providerUserId?.StartsWith(SystemInfo.deviceUniqueIdentifier) == true));
        }
    }

    // Makes this device's guest player on the server before it first signs in, past the novice guide unless asked.
    public PlayerState SignUp(int guideStep = 100)
    {
        lock (Server.Players)
        {
            var player = new PlayerState(Server.Players.Count + 1) { GuideStep = guideStep, Nickname = "游客" + (Server.Players.Count + 1) };
            // The guest id the game keeps on this device ("<device id>_<millis>" once made).
            new AccountLocalStorage().deviceGuid = SystemInfo.deviceUniqueIdentifier + "_0";
            player.Connections.Add(new PsSocialUserConnection { providerId = "80", providerUserId = new AccountLocalStorage().deviceGuid });
            Server.Players.Add(player);
            return player;
        }
    }

    // A guest signed up with the given state for today, in the hall.
    public static Game InHall(Action<PlayerState> setUp = null, string platform = null)
    {
        var game = new Game(platform: platform);
        var player = game.SignUp();
        lock (Server.Players)
        {
            player.Roll(Server.Now);
            setUp?.Invoke(player);
        }
        game.EnterHall();
        return game;
    }

    public static string Text(Component under, string path) { return under.transform.Find(path).GetComponent<Text>().text; }

    // Guest login from the login panel (after a relaunch the saved token signs in), until the hall has loaded.
    public void EnterHall()
    {
        if (Player == null) SignUp();
        var login = Panel<LoginView>();
        if (login != null)
        {
            if (!Find(login, "Agreement").GetComponent<Toggle>().isOn) Click(login, "Agreement");
            Click(login, "DeviceLogin");
        }
        Until(() => Panel<TinyFarmHallView>() != null && !Find(Root.transform, "Canvas/UIRoot/LoadingPanel").gameObject.activeSelf);
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        PlayerLoop.Reset();
        Environment.SetEnvironmentVariable("TINYFARM_PLATFORM", null);
        Directory.Delete(_data, true);
    }

    public void Frames(float seconds, float step = 0.1f)
    {
        for (float t = 0; t < seconds; t += step)
        {
            PlayerLoop.RunFrame(step);
            Thread.Sleep(1);
        }
    }

    // Runs frames until the condition holds; fails after a minute of game time, and at least 20 s of real time for
    // the replies to come.
    public void Until(Func<bool> condition, float seconds = 60)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        for (float t = 0; !condition(); t += 0.1f)
        {
            Assert.True(t < seconds || clock.Elapsed.TotalSeconds < 20, "timed out; log tail:\n" + string.Join("\n", Log.Skip(Math.Max(0, Log.Count - 40))));
            PlayerLoop.RunFrame(0.1f);
            Thread.Sleep(1);
        }
    }

    // The active view of that type under the root, if any.
    public T Panel<T>() where T : Component
    {
        var found = Root.GetComponentInChildren<T>();
        return found != null && found.gameObject.activeInHierarchy ? found : null;
    }

    public Transform Find(Component under, string path)
    {
        var found = under.transform.Find(path);
        Assert.True(found != null, "no object at " + path);
        return found;
    }

    public void Click(Component under, string path)
    {
        var target = Find(under, path);
        Assert.True(target.gameObject.activeInHierarchy, path + " is not active");
        Assert.True(UnityEngine.EventSystems.EventSystem.Click(target.gameObject), path + " takes no tap");
        PlayerLoop.RunFrame(0.1f);
    }

    // The texts of the notices shown so far and still rising.
    public List<string> Notices()
    {
        return Root.transform.Find("Canvas").GetComponentsInChildren<Transform>()
            .Where(t => t.name == "FarmLandNotice(Clone)")
            .Select(t => t.Find("BG/Notice").GetComponent<Text>().text).ToList();
    }

    public bool Logged(string text) { return Log.Any(line => line.Contains(text)); }
}
