// Stand-in for the Unity engine (UnityEngine): resources, textures, sprites, file loading and
// PlayerPrefs. Resources come from the Resources folder copied beside the program; PlayerPrefs are
// kept in a file under persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string text;

        public TextAsset(string text)
        {
            this.text = text;
        }

        public override string ToString()
        {
            return text;
        }
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public enum TextureFormat
    {
        RGB24
    }

    public class Texture2D : Object
    {
        readonly byte[] pixels;

        /// <summary>
        /// format and mipChain are ignored here: every texture gets three bytes a pixel and no
        /// mipmaps, while Unity honours both.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format = TextureFormat.RGB24, bool mipChain = false)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }

        public int width { get; }

        public int height { get; }

        /// <summary>Copies the frame, which this host never draws: the pixels read are black.</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            Array.Clear(pixels);
        }

        /// <summary>
        /// Does nothing here; in Unity it uploads pixel changes to the GPU.
        /// </summary>
        public void Apply()
        {
        }

        /// <summary>A real PNG file: 8-bit RGB, one unfiltered row after another.</summary>
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                raw.Write(pixels, y * width * 3, width * 3);
            }
            var packed = new MemoryStream();
            using (var zlib = new ZLibStream(packed, CompressionLevel.Optimal, true))
            {
                raw.Position = 0;
                raw.CopyTo(zlib);
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            var header = new byte[13];
            WriteBigEndian(header, 0, width);
            WriteBigEndian(header, 4, height);
            header[8] = 8;
            header[9] = 2;
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", packed.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>A texture of the size a PNG file's header gives, or null for anything else.</summary>
        internal static Texture2D FromPng(byte[] data)
        {
            // Only the PNG header's width and height are read; the image data is never decoded, so
            // a loaded picture's pixels are all zero, unlike a texture Unity loads.
            if (data.Length < 24 || data[1] != 0x50 || data[2] != 0x4E || data[3] != 0x47) return null;
            return new Texture2D(ReadBigEndian(data, 16), ReadBigEndian(data, 20));
        }

        static void WriteChunk(Stream png, string type, byte[] data)
        {
            var length = new byte[4];
            WriteBigEndian(length, 0, data.Length);
            png.Write(length);
            byte[] body = type.Select(c => (byte)c).Concat(data).ToArray();
            png.Write(body);
            var crc = new byte[4];
            WriteBigEndian(crc, 0, (int)Crc32(body));
            png.Write(crc);
        }

        static uint Crc32(byte[] bytes)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in bytes)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            return ~crc;
        }

        static void WriteBigEndian(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        static int ReadBigEndian(byte[] buffer, int offset)
        {
            return buffer[offset] << 24 | buffer[offset + 1] << 16 | buffer[offset + 2] << 8 | buffer[offset + 3];
        }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }

        /// <summary>Throws when the rect reaches outside the texture.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            if (texture == null) throw new ArgumentNullException(nameof(texture));
            if (rect.x < 0 || rect.y < 0 || rect.x + rect.width > texture.width || rect.y + rect.height > texture.height)
            {
                throw new ArgumentException("Could not create sprite: the rect reaches outside the texture");
            }
            // The pivot argument is dropped here, while Unity's sprite keeps it in its pivot.
            return new Sprite { rect = rect, name = string.Empty };
        }

        internal static Sprite FromFile(string file)
        {
            Texture2D texture = Texture2D.FromPng(File.ReadAllBytes(file)) ?? new Texture2D(1, 1);
            return new Sprite
            {
                rect = new Rect(0, 0, texture.width, texture.height),
                name = Path.GetFileNameWithoutExtension(file)
            };
        }
    }

    public static class Resources
    {
        /// <summary>The Resources folder beside the program.</summary>
        public static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>A .json or .txt file as a TextAsset, an image as a Sprite, else null.</summary>
        public static Object Load(string path)
        {
            string full = Path.Combine(Root, path);
            string folder = Path.GetDirectoryName(full);
            if (!Directory.Exists(folder)) return null;
            string file = Directory.GetFiles(folder, Path.GetFileName(full) + ".*").OrderBy(f => f).FirstOrDefault();
            if (file == null) return null;
            string extension = Path.GetExtension(file).ToLowerInvariant();
            if (extension == ".png" || extension == ".jpg") return Sprite.FromFile(file);
            return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) };
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = Load(path);
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    /// <summary>Loads a file:// address at once; a coroutine that yields it goes on next frame.</summary>
    public class WWW : IDisposable
    {
        public WWW(string url)
        {
            string file = url.StartsWith("file://") ? url.Substring("file://".Length) : null;
            if (file != null && File.Exists(file)) texture = Texture2D.FromPng(File.ReadAllBytes(file));
        }

        public Texture2D texture { get; }

        /// <summary>The file was read whole in the constructor; nothing is left open.</summary>
        public void Dispose()
        {
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, int> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, int>();
                if (File.Exists(FilePath))
                {
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int cut = line.LastIndexOf('=');
                        if (cut > 0) values[line.Substring(0, cut)] = int.Parse(line.Substring(cut + 1));
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(pair => pair.Key + "=" + pair.Value));
        }

        /// <summary>Forgets what is in memory, so the file is read again on the next call.</summary>
        internal static void Reload()
        {
            values = null;
        }
    }
}
