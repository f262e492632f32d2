// Stand-in for XNA 4's content, audio and media, which no package serves on net48. Content is read
// from plain files: name.png, name.spritefont and name.wav. There is no sound device here: sounds and
// songs are loaded and play nothing.
using System;
using System.Drawing;
using System.IO;
using System.Xml.Linq;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager
    {
        public string RootDirectory { get; set; }

        public T Load<T>(string assetName)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RootDirectory, assetName);
            if (typeof(T) == typeof(Texture2D))
                return (T)(object)new Texture2D(new Bitmap(path + ".png"));
            if (typeof(T) == typeof(SpriteFont))
            {
                XElement asset = XDocument.Load(path + ".spritefont").Root.Element("Asset");
                return (T)(object)new SpriteFont(new Font((string)asset.Element("FontName"), (float)asset.Element("Size"), GraphicsUnit.Pixel));
            }
            File.ReadAllBytes(path + ".wav");
            return (T)Activator.CreateInstance(typeof(T));
        }
    }
}

namespace Microsoft.Xna.Framework.Audio
{
    public class SoundEffect
    {
        public void Play() { }
    }
}

namespace Microsoft.Xna.Framework.Media
{
    public class Song
    {
    }

    public static class MediaPlayer
    {
        public static float Volume { get; set; } = 1;
        public static bool IsRepeating { get; set; }

        public static void Play(Song song) { }
    }
}
