/*
 * Stand-in for the Unity engine: the device side. Input, Screen and Time are set by the player
 * each frame; Application gives the folders (UNITY_USER_DIR moves the user's ones) and quits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        public static readonly List<Touch> touches = new List<Touch>();
        public static bool mouseUp;
        public static Vector3 mousePosition;
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
    }

    public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class Screen
    {
        public static int width = 720;
        public static int height = 1280;
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
    }

    public static class Time
    {
        /// <summary>
        /// This is fixed at 1/30 s, whereas Unity measures the real time since the last frame.
        /// </summary>
        public static float deltaTime = 1f / 30;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        // Resources と StreamingAssets を持つフォルダ（プレイヤーの置き場所）
        public static string rootPath
        {
            get
            {
                var dir = new DirectoryInfo(AppContext.BaseDirectory);
                while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "Resources"))) dir = dir.Parent;
                return dir?.FullName ?? Directory.GetCurrentDirectory();
            }
        }

        static string UserDir(string sub, string fallback)
        {
            var env = Environment.GetEnvironmentVariable("UNITY_USER_DIR");
            var path = string.IsNullOrEmpty(env) ? fallback : Path.Combine(env, sub);
            Directory.CreateDirectory(path);
            return path;
        }

        public static string streamingAssetsPath => Path.Combine(rootPath, "StreamingAssets");
        public static string persistentDataPath =>
            UserDir("data", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "escape-school"));
        public static string temporaryCachePath => UserDir("cache", Path.Combine(Path.GetTempPath(), "escape-school"));

        public static NetworkReachability internetReachability =>
            NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up
                && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        public static void Quit()
        {
            // Unity's Quit ends the app. This one only logs and sets Engine.quit, so the calling
            // code runs on and the player stops after the current frame.
            Debug.Log("Application.Quit");
            Engine.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.output("log: " + message);
        public static void LogError(object message) => Engine.output("error: " + message);
    }
}
