using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Asteroids
{
    /// <summary>
    /// Values shared by every part of the game, set up by Game1.
    /// </summary>
    public static class vars
    {
        public static Vector2 ScreenSize;
        public static Rectangle PlayArea;
        public static Texture2D ThePixel, explosionsheet;
        public static Texture2D[] PowerUpTex;
        public static SpriteFont Font;
        public static Scenes Scens;
        public static int Points;
    }
}
