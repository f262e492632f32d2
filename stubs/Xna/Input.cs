// Stand-in for XNA 4's Microsoft.Xna.Framework.Input, which no package serves on net48. The state is
// what the game window's key and mouse events last set through Keyboard.Set and Mouse.Set.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.Xna.Framework.Input
{
    /// <summary>The values are those of Windows Forms' keys, as in XNA.</summary>
    public enum Keys
    {
        Escape = 27, A = 65, D = 68, S = 83, W = 87
    }

    public enum ButtonState
    {
        Released, Pressed
    }

    public struct KeyboardState
    {
        readonly Keys[] down;

        internal KeyboardState(Keys[] down)
        {
            this.down = down;
        }

        public bool IsKeyDown(Keys key) => down.Contains(key);
    }

    public struct MouseState
    {
        public int X { get; internal set; }
        public int Y { get; internal set; }
        public ButtonState LeftButton { get; internal set; }
        public ButtonState RightButton { get; internal set; }
    }

    public static class Keyboard
    {
        static readonly HashSet<Keys> down = new HashSet<Keys>();

        public static KeyboardState GetState() => new KeyboardState(down.ToArray());

        internal static void Set(Keys key, bool pressed)
        {
            if (pressed) down.Add(key);
            else down.Remove(key);
        }
    }

    public static class Mouse
    {
        static MouseState state;

        public static MouseState GetState() => state;

        internal static void Set(int x, int y, MouseButtons button, bool pressed)
        {
            state.X = x;
            state.Y = y;
            ButtonState buttonState = pressed ? ButtonState.Pressed : ButtonState.Released;
            if (button == MouseButtons.Left) state.LeftButton = buttonState;
            if (button == MouseButtons.Right) state.RightButton = buttonState;
        }
    }
}
