using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the player as a fresh run would: the game's statics at their first values and the
/// user's folders in a new temporary folder (unless kept, as across a restart).
/// </summary>
static class Game
{
    public static Player Start(string scene = "Scene1", int stage = 0, bool keepUserDir = false)
    {
        if (!keepUserDir)
            Environment.SetEnvironmentVariable("UNITY_USER_DIR", Directory.CreateTempSubdirectory("game").FullName);
        if (Environment.GetEnvironmentVariable("UNITY_WWW_BASE") == null)
            Environment.SetEnvironmentVariable("UNITY_WWW_BASE", NothingListening());
        TitleControll.g_info_gameStage = stage;
        TitleControll.g_info_gameStep = 0;
        TitleControll.g_info_selectStage = 0;
        TitleControll.g_info_prestg = 0;
        TitleControll.g_settei_viewSpeed = 1;
        TitleControll.g_settei_bgm = 1;
        TitleControll.g_settei_se = 1;
        TitleControll.g_settei_cv = 1;
        TitleControll.itemClear();
        return new Player(scene);
    }

    /// <summary>Runs the commands in order and returns all that they printed.</summary>
    public static string Play(this Player p, params string[] commands) =>
        string.Join("\n", commands.Select(p.Do));

    public static string Repeat(this Player p, string command, int times) =>
        p.Play(Enumerable.Repeat(command, times).ToArray());

    /// <summary>"examine X": a tap opens its view, a tap inside selects it.</summary>
    public static string Examine(this Player p, string name) => p.Play("tap " + name, "tap " + name);

    /// <summary>Whether the printed screen lists the object as on screen.</summary>
    public static bool Shown(string output, string name) =>
        output.Split('\n').Last(l => l.StartsWith("on screen: "))["on screen: ".Length..].Split(", ").Contains(name);

    public static string Next(this Player p, int times = 1) => p.Repeat("click pushNext", times);

    /// <summary>What PlayerPrefs hold on disk, as the next run would read them.</summary>
    public static int Saved(string key)
    {
        PlayerPrefs.Reload();
        return PlayerPrefs.GetInt(key, -1);
    }

    /// <summary>
    /// Serves stubs/downloads on 127.0.0.1 while it lives, and points WWW at it.
    /// </summary>
    public sealed class Server : IDisposable
    {
        readonly HttpListener listener = new HttpListener();

        public Server()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Environment.SetEnvironmentVariable("UNITY_WWW_BASE", "http://127.0.0.1:" + port);
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                try
                {
                    var ctx = listener.GetContext();
                    var file = Path.Combine(Application.rootPath, "stubs", "downloads", ctx.Request.Url.AbsolutePath.TrimStart('/'));
                    if (File.Exists(file)) ctx.Response.OutputStream.Write(File.ReadAllBytes(file));
                    else ctx.Response.StatusCode = 404;
                    ctx.Response.Close();
                }
                catch (Exception) { }
            }
        }

        public void Dispose()
        {
            listener.Close();
            Environment.SetEnvironmentVariable("UNITY_WWW_BASE", NothingListening());
        }
    }

    /// <summary>A base address on 127.0.0.1 where nothing listens.</summary>
    public static string NothingListening()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return "http://127.0.0.1:" + port;
    }
}
