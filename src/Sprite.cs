using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace project_w
{
    /// <summary>
    /// What Player, Fireball, Teleport and Crosshair share: a texture drawn at Position, and the
    /// rectangle that Game.UpdateRectangles keeps for collisions.
    /// </summary>
    public class Sprite
    {
        public Vector2 Position;
        public Rectangle rec;
        Texture2D texture;

        public float X { get => Position.X; set => Position.X = value; }
        public float Y { get => Position.Y; set => Position.Y = value; }
        public int Width => texture.Width;
        public int Height => texture.Height;

        public void Load(Texture2D texture)
        {
            this.texture = texture;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, Position, Color.White);
        }
    }
}
