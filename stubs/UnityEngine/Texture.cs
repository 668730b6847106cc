// Stand-in for the Unity engine (UnityEngine): Texture, Texture2D (a real JPEG through StbImageWriteSharp) and Sprite.
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine {
    public enum TextureFormat { RGB24, RGBA32 }

    public class Texture : Object {
        public int width;
        public int height;
    }

    public class Texture2D : Texture {
        public TextureFormat format;
        byte[] pixels;

        int Channels { get { return format == TextureFormat.RGBA32 ? 4 : 3; } }

        /// <summary>
        /// The mipmap flag is ignored, and the buffer holds one level only.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
            this.width = width;
            this.height = height;
            this.format = format;
            pixels = new byte[width * height * Channels];
        }

        // There is no renderer: the screen read gives blank (black) pixels.
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) {
            System.Array.Clear(pixels);
        }

        public void Apply() { }

        public byte[] EncodeToJPG() {
            using (var stream = new MemoryStream()) {
                var comp = format == TextureFormat.RGBA32 ? ColorComponents.RedGreenBlueAlpha : ColorComponents.RedGreenBlue;
                new ImageWriter().WriteJpg(pixels, width, height, comp, stream, 75);
                return stream.ToArray();
            }
        }
    }

    public class Sprite : Object {
        public Texture2D texture;
        public Rect rect;

        /// <summary>
        /// The pivot is dropped, while a Unity sprite keeps it.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
            return new Sprite { texture = texture, rect = rect };
        }
    }
}
