using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Asteroids
{
    /// <summary>
    /// Plays the frames of vars.explosionsheet, one row of square frames, over a rock's rectangle;
    /// AllAst drops it once frame reaches mframe.
    /// </summary>
    public class Explosion
    {
        public int frame, mframe;
        Rectangle Rect;
        float time;

        public Explosion(Rectangle Rect)
        {
            this.Rect = Rect;
            mframe = vars.explosionsheet.Width / vars.explosionsheet.Height;
            AudioEn.playsound(3);
        }

        public void draw(SpriteBatch _spriteBatch, GameTime gameTime)
        {
            int size = vars.explosionsheet.Height;
            _spriteBatch.Draw(vars.explosionsheet, Rect, new Rectangle(frame * size, 0, size, size), Color.White);
            // Steps at most one frame a draw, so frame lands on mframe exactly.
            time += (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (time >= 0.05f)
            {
                time = 0;
                frame++;
            }
        }
    }
}
