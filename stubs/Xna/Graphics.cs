// Stand-in for XNA 4's Microsoft.Xna.Framework.Graphics, which no package serves on net48: sprites are
// drawn with System.Drawing into a back buffer bitmap, which the window shows after each Draw.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Microsoft.Xna.Framework.Graphics
{
    public class GraphicsDevice
    {
        internal readonly Bitmap backBuffer;

        internal GraphicsDevice(int width, int height)
        {
            backBuffer = new Bitmap(width, height);
        }

        public void Clear(Color color)
        {
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(backBuffer))
                g.Clear(color.value);
        }
    }

    public class Texture2D
    {
        internal readonly Bitmap bitmap;

        internal Texture2D(Bitmap bitmap)
        {
            this.bitmap = bitmap;
        }

        public int Width => bitmap.Width;
        public int Height => bitmap.Height;
    }

    public class SpriteFont
    {
        internal readonly Font font;

        internal SpriteFont(Font font)
        {
            this.font = font;
        }
    }

    public class SpriteBatch
    {
        readonly GraphicsDevice device;
        System.Drawing.Graphics g;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            device = graphicsDevice;
        }

        public void Begin()
        {
            // Each Draw paints at once here, while XNA's default Begin holds sprites back until
            // End.
            g = System.Drawing.Graphics.FromImage(device.backBuffer);
            // Nearest-neighbour scaling here; XNA's SpriteBatch samples with LinearClamp by
            // default.
            g.InterpolationMode = InterpolationMode.NearestNeighbor;
            g.PixelOffsetMode = PixelOffsetMode.Half;
        }

        public void End()
        {
            g.Dispose();
        }

        public void Draw(Texture2D texture, Vector2 position, Color color)
        {
            Draw(texture, new Rectangle((int)position.X, (int)position.Y, texture.Width, texture.Height), color);
        }

        /// <summary>Stretches the texture over the rectangle, each channel scaled by the colour's.</summary>
        public void Draw(Texture2D texture, Rectangle destination, Color color)
        {
            using (ImageAttributes tint = new ImageAttributes())
            {
                tint.SetColorMatrix(new ColorMatrix
                {
                    Matrix00 = color.value.R / 255f,
                    Matrix11 = color.value.G / 255f,
                    Matrix22 = color.value.B / 255f,
                    Matrix33 = color.value.A / 255f
                });
                g.DrawImage(texture.bitmap, new System.Drawing.Rectangle(destination.X, destination.Y, destination.Width, destination.Height),
                    0, 0, texture.Width, texture.Height, GraphicsUnit.Pixel, tint);
            }
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            using (SolidBrush brush = new SolidBrush(color.value))
                g.DrawString(text, spriteFont.font, brush, position.X, position.Y);
        }
    }
}
