/*
 * A Sprite that adds no members of its own.
 */
namespace project_w
{
    public class Crosshair : Sprite
    {
    }
}
