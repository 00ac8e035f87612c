// Stand-in for Unity: assets and Resources.Load, which reads the shipped data folder
// (Application.dataPath/Resources): text files as TextAsset, .png files as Texture2D with their
// real size, .wav files as AudioClip.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public Vector2 texelSize { get { return new Vector2(1.0f / width, 1.0f / height); } }
    }

    public class Texture2D : Texture
    {
        private Color[] m_Pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            m_Pixels = new Color[width * height];
        }

        /// <summary>
        /// Indexes the array directly here, so out-of-range coordinates read another row or throw;
        /// Unity clamps or repeats them by wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) { return m_Pixels[y * width + x]; }

        /// <summary>Copies the source rectangle of the screen into this texture at (destX, destY).</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
            {
                for (int x = 0; x < (int)source.width; x++)
                {
                    int sx = (int)source.x + x, sy = (int)source.y + y, dx = destX + x, dy = destY + y;
                    if (sx < 0 || sy < 0 || sx >= Screen.width || sy >= Screen.height || dx >= width || dy >= height) continue;
                    m_Pixels[dy * width + dx] = Screen.pixels[sy * Screen.width + sx];
                }
            }
        }

        /// <summary>
        /// Empty in this stub; Unity uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Always gives a new shader here; Unity returns null for a name it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        private Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

        public Material(Shader shader) { }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } }

        public void SetTexture(string propertyName, Texture texture) { m_Textures[propertyName] = texture; }

        public Texture GetTexture(string propertyName)
        {
            Texture t;
            return m_Textures.TryGetValue(propertyName, out t) ? t : null;
        }
    }

    public class Mesh : Object
    {
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Plays nothing aloud; it keeps the clip it was last asked to play.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1.0f;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }
    }

    public static class Resources
    {
        /// <summary>path has no extension, as in Unity; null when no such asset of that type ships.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string full = Path.Combine(Application.dataPath, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            string name = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir, name + ".*"))
            {
                if (Path.GetFileNameWithoutExtension(file) != name) continue;
                Object asset;
                switch (Path.GetExtension(file).ToLowerInvariant())
                {
                    case ".png":
                        byte[] png = File.ReadAllBytes(file);
                        // Only the PNG header's width and height are read; the pixels stay zeroed,
                        // unlike Unity, which loads the image.
                        asset = new Texture2D(BigEndian(png, 16), BigEndian(png, 20));
                        break;
                    case ".wav":
                        asset = new AudioClip();
                        break;
                    default:
                        asset = new TextAsset { text = File.ReadAllText(file) };
                        break;
                }
                if (!systemTypeInstance.IsInstanceOfType(asset)) continue;
                asset.name = name;
                return asset;
            }
            return null;
        }

        private static int BigEndian(byte[] data, int offset)
        {
            return (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
        }
    }
}
