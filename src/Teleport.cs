using Microsoft.Xna.Framework.Audio;

namespace project_w
{
    public class Teleport : Sprite
    {
        // In Update ticks: the jump comes delay ticks after the click, and a new marker cd ticks after it.
        public static int lastUsed;
        public static int delay = 30;
        public static int cd = 180;
        public static SoundEffect sound;

        public bool Live, WasLive;
    }
}
