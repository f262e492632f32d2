// Stand-in for XNA 4's Microsoft.Xna.Framework, which no package serves on net48. It is no engine: a
// Windows Forms window, a timer for the game loop and the types that this game calls.
using System;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public class Game : IDisposable
    {
        internal GraphicsDeviceManager graphics;
        Form window;

        public GraphicsDevice GraphicsDevice { get; private set; }
        public ContentManager Content { get; } = new ContentManager();

        protected virtual void Initialize()
        {
            GraphicsDevice = new GraphicsDevice(graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight);
            LoadContent();
        }

        protected virtual void LoadContent() { }
        protected virtual void UnloadContent() { }
        protected virtual void Update(GameTime gameTime) { }
        protected virtual void Draw(GameTime gameTime) { }

        /// <summary>Runs Update, Draw and shows the back buffer about 60 times a second until Exit.</summary>
        public void Run()
        {
            window = new Form { Text = "Game", FormBorderStyle = FormBorderStyle.FixedSingle, MaximizeBox = false };
            window.ClientSize = new System.Drawing.Size(graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight);
            window.KeyDown += (s, e) => Keyboard.Set((Input.Keys)e.KeyCode, true);
            window.KeyUp += (s, e) => Keyboard.Set((Input.Keys)e.KeyCode, false);
            window.MouseMove += (s, e) => Mouse.Set(e.X, e.Y, MouseButtons.None, false);
            window.MouseDown += (s, e) => Mouse.Set(e.X, e.Y, e.Button, true);
            window.MouseUp += (s, e) => Mouse.Set(e.X, e.Y, e.Button, false);

            // A Windows Forms timer, whose ticks run on the window's thread and fall behind when a
            // frame is slow; XNA's fixed time step runs extra Updates to catch up.
            Timer timer = new Timer { Interval = 16 };
            timer.Tick += (s, e) =>
            {
                Update(new GameTime());
                if (window.IsDisposed) return;
                Draw(new GameTime());
                using (System.Drawing.Graphics g = window.CreateGraphics())
                    g.DrawImageUnscaled(GraphicsDevice.backBuffer, 0, 0);
            };
            window.Load += (s, e) =>
            {
                Initialize();
                timer.Start();
            };
            Application.Run(window);
            timer.Stop();
        }

        public void Exit()
        {
            window?.Close();
        }

        public void Dispose()
        {
            window?.Dispose();
        }
    }

    public class GraphicsDeviceManager
    {
        public GraphicsDeviceManager(Game game)
        {
            game.graphics = this;
        }

        public int PreferredBackBufferWidth { get; set; } = 800;
        public int PreferredBackBufferHeight { get; set; } = 480;
        /// <summary>
        /// Stored and never read here; XNA shows the game full screen when this is set before the
        /// device is created.
        /// </summary>
        public bool IsFullScreen { get; set; }
    }

    /// <summary>
    /// Empty here, so every frame gets one with no times; XNA's gives the elapsed and total game
    /// time.
    /// </summary>
    public class GameTime
    {
    }

    public struct Vector2
    {
        public float X, Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public void Normalize()
        {
            float length = (float)Math.Sqrt(X * X + Y * Y);
            X /= length;
            Y /= length;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.X + b.X, a.Y + b.Y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.X - b.X, a.Y - b.Y);
        public static Vector2 operator *(Vector2 a, float scale) => new Vector2(a.X * scale, a.Y * scale);
    }

    public struct Rectangle
    {
        public int X, Y, Width, Height;

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public bool Intersects(Rectangle other)
        {
            return other.X < X + Width && X < other.X + other.Width && other.Y < Y + Height && Y < other.Y + other.Height;
        }
    }

    /// <summary>XNA's named colours have the same values as System.Drawing's.</summary>
    public struct Color
    {
        internal readonly System.Drawing.Color value;

        Color(System.Drawing.Color value)
        {
            this.value = value;
        }

        public static Color White => new Color(System.Drawing.Color.White);
        public static Color Gray => new Color(System.Drawing.Color.Gray);
        public static Color Black => new Color(System.Drawing.Color.Black);
        public static Color SlateGray => new Color(System.Drawing.Color.SlateGray);
        public static Color Orange => new Color(System.Drawing.Color.Orange);
    }
}
