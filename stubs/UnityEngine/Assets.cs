// Stand-in for the Unity engine: art and sound assets (blank placeholders, no drawing, no sound),
// renderers, GUI, and WWW, AssetBundle and Caching over file:// URLs of a local folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
    }
    public enum TextureFormat { RGB24, RGBA32, ARGB32 }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// The format and mipChain arguments are ignored here; the texture keeps only its width and
        /// height.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
    }
    /// <summary>A blank placeholder: only its name is known.</summary>
    public class Sprite : Object
    {
        public static Sprite Create(string name) { return new Sprite { name = name }; }
    }
    public class Material : Object
    {
        public Color color = Color.white;
    }
    public class AudioClip : Object
    {
        public static AudioClip Create(string name) { return new AudioClip { name = name }; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>No sound: it keeps its state, so that what plays can be seen.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }
        bool paused;
        public void Play() { isPlaying = true; paused = false; }
        public void Stop() { isPlaying = false; paused = false; }
        public void Pause() { if (isPlaying) { isPlaying = false; paused = true; } }
        public void UnPause() { if (paused) { isPlaying = true; paused = false; } }
    }

    public static class GUI
    {
        public static Color color = Color.white;
        /// <summary>
        /// Draws nothing here, unlike Unity's GUI.DrawTexture.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image) { }
    }

    /// <summary>Reads file:// URLs (and plain paths) of the local folder; a missing file sets error, as a failed download does.</summary>
    public class WWW : IDisposable
    {
        public readonly string url;
        readonly int startFrame;
        readonly Hash128? hash;
        bool loaded;
        byte[] data;
        string err;
        AssetBundle bundle;

        public WWW(string url) { this.url = url; startFrame = Time.frameCount; }
        WWW(string url, Hash128 hash) : this(url) { this.hash = hash; }
        /// <summary>
        /// The crc argument is ignored here, while Unity compares a non-zero CRC with the bundle's
        /// contents before loading it.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash, uint crc) { return new WWW(url, hash); }

        internal static string LocalPath(string url)
        {
            if (url.StartsWith("file://")) return Uri.UnescapeDataString(url.Substring(7));
            return url.Contains("://") ? null : url;
        }
        void Load()
        {
            if (loaded || Time.frameCount <= startFrame) return;
            loaded = true;
            string cached = hash.HasValue ? Caching.Find(url, hash.Value) : null;
            string path = cached ?? LocalPath(url);
            if (path == null) { err = "Cannot resolve destination host"; return; }
            if (!File.Exists(path)) { err = "Couldn't open file " + path; return; }
            data = File.ReadAllBytes(path);
            if (hash.HasValue && cached == null) Caching.Store(url, hash.Value, data);
        }
        public bool isDone { get { Load(); return loaded; } }
        /// <summary>
        /// Jumps straight from 0 to 1 here, with none of the partial values that Unity reports
        /// while a download runs.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get { Load(); return err; } }
        public string text { get { Load(); return data == null ? "" : System.Text.Encoding.UTF8.GetString(data); } }
        public AssetBundle assetBundle
        {
            get
            {
                Load();
                if (bundle == null && data != null) bundle = AssetBundle.FromText(Path.GetFileName(LocalPath(url) ?? url), System.Text.Encoding.UTF8.GetString(data));
                return bundle;
            }
        }
        public void Dispose() { }
    }

    /// <summary>The cache of downloaded bundles, kept by URL and hash in a folder beside the saved prefs.</summary>
    public static class Caching
    {
        /// <summary>
        /// Always true here; Unity reports false until its cache is ready for use.
        /// </summary>
        public static bool ready { get { return true; } }
        static string Dir { get { return Path.Combine(Application.temporaryCachePath, "bundles"); } }
        static string Key(string url, Hash128 hash) { return Path.Combine(Dir, Uri.EscapeDataString(url) + "." + hash); }
        internal static string Find(string url, Hash128 hash) { string p = Key(url, hash); return File.Exists(p) ? p : null; }
        internal static void Store(string url, Hash128 hash, byte[] data) { Directory.CreateDirectory(Dir); File.WriteAllBytes(Key(url, hash), data); }
        public static bool CleanCache() { if (Directory.Exists(Dir)) Directory.Delete(Dir, true); return true; }
    }

    /// <summary>
    /// A bundle file here is text: "asset NAME" lines name what it holds, and the manifest bundle has
    /// "bundle NAME HASH [DEPENDENCY ...]" lines. The assets themselves come from the host's registry;
    /// art and sound missing there are blank placeholders.
    /// </summary>
    public class AssetBundle : Object
    {
        static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();
        /// <summary>The host registers the assets that its bundles hold.</summary>
        public static void Register(string assetName, Object asset) { registry[assetName] = asset; }
        readonly List<string> assets = new List<string>();
        AssetBundleManifest manifest;
        public bool unloaded;

        internal static AssetBundle FromText(string name, string text)
        {
            var b = new AssetBundle { name = name };
            foreach (var raw in text.Split('\n'))
            {
                var parts = raw.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length >= 2 && parts[0] == "asset") b.assets.Add(parts[1]);
                if (parts.Length >= 3 && parts[0] == "bundle")
                {
                    if (b.manifest == null) b.manifest = new AssetBundleManifest { name = "AssetBundleManifest" };
                    b.manifest.hashes[parts[1]] = Hash128.Parse(parts[2]);
                    b.manifest.dependencies[parts[1]] = parts.Skip(3).ToArray();
                }
            }
            return b;
        }

        public Object LoadAsset(string assetName) { return LoadAsset(assetName, typeof(Object)); }
        public Object LoadAsset(string assetName, Type type)
        {
            if (unloaded) return null;
            if (type == typeof(AssetBundleManifest)) return manifest;
            if (!assets.Contains(assetName)) return null;
            Object o;
            if (registry.TryGetValue(assetName, out o) && type.IsInstanceOfType(o)) return o;
            if (type == typeof(Sprite) || type == typeof(Object)) return Sprite.Create(assetName);
            if (type == typeof(AudioClip)) return AudioClip.Create(assetName);
            if (type == typeof(Texture2D)) return new Texture2D(1, 1) { name = assetName };
            return o;
        }
        public AssetBundleRequest LoadAssetAsync(string assetName, Type type) { return new AssetBundleRequest(LoadAsset(assetName, type)); }
        /// <summary>
        /// The argument is ignored here, so objects already loaded from the bundle stay usable;
        /// Unity destroys them when the argument is true.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { unloaded = true; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        readonly int startFrame = Time.frameCount;
        readonly Object loaded;
        internal AssetBundleRequest(Object asset) { loaded = asset; }
        public override bool isDone { get { return Time.frameCount > startFrame; } }
        public Object asset { get { return isDone ? loaded : null; } }
    }

    public class AssetBundleManifest : Object
    {
        internal readonly Dictionary<string, Hash128> hashes = new Dictionary<string, Hash128>();
        internal readonly Dictionary<string, string[]> dependencies = new Dictionary<string, string[]>();
        public Hash128 GetAssetBundleHash(string assetBundleName)
        {
            Hash128 h;
            return hashes.TryGetValue(assetBundleName, out h) ? h : default(Hash128);
        }
        public string[] GetAllDependencies(string assetBundleName)
        {
            var all = new List<string>();
            var todo = new Stack<string>(GetDirectDependencies(assetBundleName));
            while (todo.Count > 0)
            {
                var d = todo.Pop();
                if (all.Contains(d)) continue;
                all.Add(d);
                foreach (var e in GetDirectDependencies(d)) todo.Push(e);
            }
            return all.ToArray();
        }
        public string[] GetDirectDependencies(string assetBundleName)
        {
            string[] d;
            return dependencies.TryGetValue(assetBundleName, out d) ? d : new string[0];
        }
    }
}
