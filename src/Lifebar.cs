using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace project_w
{
    public class Lifebar
    {
        public Vector2 Position;
        public int maxLength = 100;
        public int Length;
        Texture2D texture;

        public void Load(Texture2D texture)
        {
            this.texture = texture;
        }

        /// <summary>
        /// The texture is stretched to Length pixels wide, and never wider than maxLength.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, new Rectangle((int)Position.X, (int)Position.Y, Math.Min(Length, maxLength), texture.Height), Color.White);
        }
    }
}
