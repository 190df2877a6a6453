/*
 * Stand-in for the Unity engine: assets and the components that only keep their state (sound,
 * particles, animation, light, canvas), Resources with blank placeholders, PlayerPrefs in a file,
 * WWW (files, and http(s) for real; UNITY_WWW_BASE sends http(s) to another base address).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public static class Resources
    {
        static readonly string[] images = { ".png", ".jpg" };

        // Resources/ にあるそのパスのファイル（拡張子は問わない）の空のプレースホルダー
        public static Object Load(string path, Type type)
        {
            // Unity loads assets built into the game's Resources folders. Here the disk under
            // rootPath is searched, the first file of any extension is used, and only an empty
            // object named after the path is returned.
            var full = Path.Combine(Application.rootPath, "Resources", path);
            var dir = Path.GetDirectoryName(full);
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            type ??= images.Contains(Path.GetExtension(file)) ? typeof(Sprite) : typeof(AudioClip);
            var asset = (Object)Activator.CreateInstance(type);
            asset.name = Path.GetFileName(path);
            return asset;
        }
        public static Object Load(string path) => Load(path, null);
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake, isPlaying;
        public float volume = 1f;
        public int playCount;
        public void Play() { isPlaying = true; playCount++; }
        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public int playCount;
        public void Play() { isPlaying = true; playCount++; }
    }

    public class Animation : Behaviour
    {
        public string last;
        public int playCount;
        public bool Play(string animation) { last = animation; playCount++; return true; }
    }

    public class Animator : Behaviour
    {
        public string last;
        public int setCount;
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; last = name + "=" + value; setCount++; }
        public void SetTrigger(string name) { last = name; setCount++; }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class Canvas : Behaviour { }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string loaded;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, int> Values()
        {
            if (values == null || loaded != FilePath)
            {
                loaded = FilePath;
                values = File.Exists(loaded)
                    ? File.ReadAllLines(loaded).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
            }
            return values;
        }

        /// <summary>Forgets what was set and not saved, as a restart does.</summary>
        public static void Reload() => values = null;
        public static int GetInt(string key, int defaultValue) => Values().TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Values()[key] = value;
        public static void Save() => File.WriteAllLines(FilePath, Values().Select(p => p.Key + "=" + p.Value));
    }

    public class AssetBundle : Object
    {
        /// <summary>
        /// Does nothing, whereas Unity frees the bundle's memory.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public static class Caching
    {
        public static bool ready => true;
    }

    public class AsyncOperation
    {
        public bool isDone;
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        public byte[] bytes = new byte[0];
        public string error;
        public bool isDone = true;
        readonly string url;

        public WWW(string url)
        {
            this.url = url;
            // The download or file read finishes inside the constructor, so isDone is already
            // true; Unity's WWW loads in the background.
            try
            {
                var uri = new Uri(url, UriKind.RelativeOrAbsolute);
                if (uri.IsAbsoluteUri && (uri.Scheme == "http" || uri.Scheme == "https"))
                {
                    var baseUrl = Environment.GetEnvironmentVariable("UNITY_WWW_BASE");
                    if (!string.IsNullOrEmpty(baseUrl)) uri = new Uri(new Uri(baseUrl), uri.PathAndQuery);
                    bytes = client.GetByteArrayAsync(uri).GetAwaiter().GetResult();
                }
                else
                {
                    bytes = File.ReadAllBytes(uri.IsAbsoluteUri ? uri.LocalPath : url);
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        /// <summary>
        /// The version is ignored and nothing is cached, while Unity keeps bundles cached by
        /// version.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);

        public AssetBundle assetBundle =>
            error == null && bytes.Length > 0 ? new AssetBundle { name = Path.GetFileName(new Uri(url).AbsolutePath) } : null;

        public void Dispose() { }
    }
}
