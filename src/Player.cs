/*
 * A Sprite that adds speed, life, points and its last position.
 */
using Microsoft.Xna.Framework;

namespace project_w
{
    public class Player : Sprite
    {
        public Vector2 LastPosition;
        public float Speed = 3;
        public int Life = 100;
        public int Points;
    }
}
