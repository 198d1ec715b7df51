// Stand-in for the Unity engine's assets and storage: Texture2D with real pixels (decoded and
// encoded with StbImageSharp and StbImageWriteSharp), Sprite, TextAsset, Resources (the files of the
// Resources folders copied beside the build), PlayerPrefs (a file in persistentDataPath), WWW
// (http and https through HttpClient, file:// from disk; the setting WWW_REDIRECT sends every web
// request to another origin) and AssetBundle (objects the host registered under the bundle's name).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public class Texture2D : Texture
    {
        Color32[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.format = format;
            Resize(width, height);
        }

        public TextureFormat format { get; private set; }

        /// <summary>Decodes a PNG or JPEG; the texture takes the image's size. Rows run bottom up, as in the engine.</summary>
        public bool LoadImage(byte[] data)
        {
            StbImageSharp.ImageResult image;
            try { image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            Resize(image.Width, image.Height);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int i = ((height - 1 - y) * width + x) * 4;
                    pixels[y * width + x] = new Color32(image.Data[i], image.Data[i + 1], image.Data[i + 2], image.Data[i + 3]);
                }
            return true;
        }

        byte[] topDownBytes()
        {
            var data = new byte[width * height * 4];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color32 c = pixels[y * width + x];
                    int i = ((height - 1 - y) * width + x) * 4;
                    data[i] = c.r; data[i + 1] = c.g; data[i + 2] = c.b; data[i + 3] = c.a;
                }
            return data;
        }

        public byte[] EncodeToJPG() { return EncodeToJPG(75); }
        public byte[] EncodeToJPG(int quality)
        {
            using (var stream = new MemoryStream())
            {
                new StbImageWriteSharp.ImageWriter().WriteJpg(topDownBytes(), width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream, quality);
                return stream.ToArray();
            }
        }
        public byte[] EncodeToPNG()
        {
            using (var stream = new MemoryStream())
            {
                new StbImageWriteSharp.ImageWriter().WritePng(topDownBytes(), width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
                return stream.ToArray();
            }
        }

        public bool Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[Math.Max(0, width * height)];
            return true;
        }

        public Color[] GetPixels() { return pixels.Select(p => (Color)p).ToArray(); }
        public void SetPixels(Color[] colors) { for (int i = 0; i < pixels.Length && i < colors.Length; i++) pixels[i] = colors[i]; }

        /// <summary>Reads the rendered frame, which here is blank: the renderer is not rebuilt.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    if (x + destX < width && y + destY < height) pixels[(y + destY) * width + x + destX] = new Color32(0, 0, 0, 255);
        }
        /// <summary>
        /// Does nothing here, as pixels are read back directly, whereas Unity's Apply uploads them
        /// to the graphics card.
        /// </summary>
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }
        /// <summary>Size in units is pixels over pixels per unit; the centre is offset by the pivot.</summary>
        public Bounds bounds
        {
            get
            {
                var size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0);
                return new Bounds(new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0), size);
            }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture == null ? "" : texture.name };
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(byte[] bytes) { this.bytes = bytes; }
        public byte[] bytes { get; private set; }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static Resources() { Engine.Resetting += loaded.Clear; }

        static string folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        /// <summary>The file whose path, less its last extension, is path: .bytes and .txt give a TextAsset, .png and .jpg a Texture2D.</summary>
        public static Object Load(string path)
        {
            Object asset;
            if (loaded.TryGetValue(path, out asset)) return asset;
            // Only these four extensions are found, tried in this order; any other asset type
            // gives null here, unlike Unity, which loads every imported asset kind.
            foreach (string extension in new[] { ".bytes", ".txt", ".png", ".jpg" })
            {
                string file = Path.Combine(folder, path + extension);
                if (!File.Exists(file)) continue;
                byte[] data = File.ReadAllBytes(file);
                if (extension == ".bytes" || extension == ".txt") asset = new TextAsset(data);
                else { var texture = new Texture2D(0, 0); texture.LoadImage(data); asset = texture; }
                asset.name = Path.GetFileName(path);
                loaded[path] = asset;
                return asset;
            }
            return null;
        }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
        /// <summary>
        /// Returns null and unloads nothing here, where Unity returns an AsyncOperation.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return null; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;
        static PlayerPrefs() { Engine.Resetting += () => values = null; }

        static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        /// <summary>Read from the file in persistentDataPath; read again when that setting changes.</summary>
        static Dictionary<string, string> store
        {
            get
            {
                string path = file;
                if (values == null || loadedFrom != path)
                {
                    loadedFrom = path;
                    values = File.Exists(path)
                        ? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static bool HasKey(string key) { return store.ContainsKey(key); }
        public static void SetString(string key, string value) { store[key] = "s" + value; }
        public static void SetInt(string key, int value) { store[key] = "i" + value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float value) { store[key] = "f" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture); }
        public static string GetString(string key, string defaultValue = "") { string v; return store.TryGetValue(key, out v) && v[0] == 's' ? v.Substring(1) : defaultValue; }
        public static int GetInt(string key, int defaultValue = 0) { string v; return store.TryGetValue(key, out v) && v[0] == 'i' ? int.Parse(v.Substring(1), System.Globalization.CultureInfo.InvariantCulture) : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { string v; return store.TryGetValue(key, out v) && v[0] == 'f' ? float.Parse(v.Substring(1), System.Globalization.CultureInfo.InvariantCulture) : defaultValue; }
        /// <summary>
        /// Only Save writes the file here; Unity also writes the values when the application quits.
        /// </summary>
        public static void Save() { File.WriteAllText(file, System.Text.Json.JsonSerializer.Serialize(store)); }
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task task;
        byte[] data;
        string failure;
        readonly bool isBundle;

        public WWW(string url) : this(url, false) { }

        WWW(string url, bool isBundle)
        {
            this.url = url;
            this.isBundle = isBundle;
            task = Task.Run(() => fetch(url));
        }

        /// <summary>
        /// The version is ignored and nothing is cached: every call downloads again, unlike Unity,
        /// which reuses a cached bundle of the same version.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, true); }

        public string url { get; private set; }

        async Task fetch(string address)
        {
            try
            {
                if (address.StartsWith("file://"))
                {
                    string path = address.Substring("file://".Length);
                    while (path.StartsWith("//")) path = path.Substring(1);
                    data = File.ReadAllBytes(path);
                    return;
                }
                string redirect = Environment.GetEnvironmentVariable("WWW_REDIRECT");
                if (!string.IsNullOrEmpty(redirect))
                {
                    var uri = new Uri(address);
                    address = redirect.TrimEnd('/') + uri.PathAndQuery;
                }
                using (HttpResponseMessage response = await client.GetAsync(address))
                {
                    data = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                failure = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
        }

        public bool isDone { get { return task.IsCompleted; } }
        /// <summary>
        /// Only 0 or 1 here, while Unity's progress also gives fractions during the download.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        /// <summary>Null on success, as the engine gives it.</summary>
        public string error { get { return isDone ? failure : null; } }
        public byte[] bytes { get { return isDone && data != null ? data : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                // Data that is not an image gives null here; Unity gives a small question-mark
                // texture instead.
                return t.LoadImage(bytes) ? t : null;
            }
        }
        /// <summary>
        /// Unlike Unity's, this texture stays readable, since it is the same as texture.
        /// </summary>
        public Texture2D textureNonReadable { get { return texture; } }
        public AssetBundle assetBundle
        {
            get
            {
                // Only objects the host registered under the URL's last path segment are found;
                // Unity reads the bundle from the downloaded bytes.
                if (!isBundle || !isDone || failure != null) return null;
                string name = new Uri(url).Segments.Last();
                return AssetBundle.registered.ContainsKey(name) ? new AssetBundle(AssetBundle.registered[name]) : null;
            }
        }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s.Replace("+", " ")); }
    }

    /// <summary>The engine's own format is not rebuilt: a bundle holds the objects the host registered under its name.</summary>
    public class AssetBundle : Object
    {
        internal static readonly Dictionary<string, Object[]> registered = new Dictionary<string, Object[]>();
        static AssetBundle() { Engine.Resetting += registered.Clear; }
        readonly Object[] assets;

        internal AssetBundle(Object[] assets) { this.assets = assets; }

        public string[] GetAllAssetNames() { return assets.Select(a => a.name).ToArray(); }
        public Object LoadAsset(string name) { return assets.FirstOrDefault(a => a.name == name); }
        public void Unload(bool unloadAllLoadedObjects) { }
    }
}
