namespace project_w
{
    public class GUI
    {
        // The strip under the arena that holds the life bar and the cooldown buttons.
        public int Height = 50;
    }
}
