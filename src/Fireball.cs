using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace project_w
{
    public class Fireball : Sprite
    {
        public const int maxFb = 5;

        // The slot that the next shot takes, and the shared cooldown in Update ticks.
        public static int currFb;
        public static int lastUsed;
        public static int cd = 30;

        public static float speed = 8;
        public static int damage = 10;

        // Whether each slot's launch has already dealt its damage.
        public static bool[] dealt = new bool[maxFb];
        public static SoundEffect sound;

        public bool Live, WasLive;
        public Vector2 Direction;
    }
}
