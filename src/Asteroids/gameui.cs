/*
 * Draws the playfield background and the side panels, alternating between them on successive
 * calls. A call with layer 0 draws two stacked copies of a background texture scrolling down
 * through PlayArea; the next call draws the left panel with power-up timers and the right panel
 * with points, health and boost bars and music progress. Callers must call draw exactly twice per
 * frame, first for the background and then for the panels, and Scenes draws its black border
 * between the two calls. bgY advances on both calls, so the background moves 2 px per frame.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Asteroids
{
    public class gameui
    {
        public Texture2D Background;
        /// <summary>
        /// Y of the lower background copy; it wraps from PlayArea.Bottom back to PlayArea.Y.
        /// </summary>
        float bgY;
        Player PL;

        /// <summary>
        /// 0 means the next call draws the background; the panel branch sets it back to 0.
        /// </summary>
        int layer;

        public gameui(Texture2D bg, Player PL)
        {
            Background = bg;
            this.PL = PL;
            bgY = vars.PlayArea.Y;
        }

        public void draw(SpriteBatch _spriteBatch)
        {
            int brightness = 30;
            var bgcolor = new Color(brightness, brightness, brightness);

            string[] tm = new string[PL.Ups.Count];
            for (int i = 0; i < tm.Length; i++)
            {
                tm[i] = PL.Ups[i].TimeLeft.ToString();
            }




            // Parallax background
            bgY += 1f;
            // With one copy at bgY and another one PlayArea.Height above it, the two always cover
            // the play area with no gap; the parts that spill below PlayArea are hidden by the
            // border drawn over them.
            if (bgY >= vars.PlayArea.Bottom) bgY = vars.PlayArea.Y;
            if (layer == 0)
            {
                _spriteBatch.Draw(
                    Background,
                    new Rectangle(vars.PlayArea.X, (int)bgY, vars.PlayArea.Width, vars.PlayArea.Height),
                    Color.White
                );
                _spriteBatch.Draw(
                    Background,
                    new Rectangle(vars.PlayArea.X, (int)bgY - vars.PlayArea.Height, vars.PlayArea.Width, vars.PlayArea.Height),
                    Color.White
                );
                layer += 1;
            }
            else
            {
                // Left panel, inset 50 px from the screen edges and from PlayArea.
                _spriteBatch.Draw(vars.ThePixel, new Rectangle(50, 50, vars.PlayArea.X - 100, (int)vars.ScreenSize.Y - 100), bgcolor);
                Rectangle Right = new Rectangle(vars.PlayArea.Right + 50, 50, (int)vars.ScreenSize.X - vars.PlayArea.Right - 100, (int)vars.ScreenSize.Y - 100);
                _spriteBatch.Draw(vars.ThePixel, Right, bgcolor);



                _spriteBatch.DrawString(vars.Font, "Power Up Times", new Vector2(100, 60), Color.RoyalBlue, 0, Vector2.Zero, 1, SpriteEffects.None, 0);

                for (int i = 0; i < tm.Length; i++)
                {
                    // Each timer is drawn at half scale, 50 px below the previous one, starting at
                    // y 130.
                    _spriteBatch.DrawString(vars.Font, tm[i], new Vector2(120, 130 + 50 * i), Color.RoyalBlue, 0, Vector2.Zero, .5f, SpriteEffects.None, 0);
                }


                _spriteBatch.DrawString(vars.Font, "Points", new Vector2(vars.PlayArea.Right + 100, 60), Color.RoyalBlue);
                _spriteBatch.Draw(vars.ThePixel, new Rectangle(vars.PlayArea.Right + 100, 130, (int)vars.ScreenSize.X - vars.PlayArea.Right - 200, 70), Color.Black);
                _spriteBatch.DrawString(vars.Font, vars.Points + "", new Vector2(vars.PlayArea.Right + 110, 130), Color.RoyalBlue);

                // Inner bar width: the 200 px narrower black frame minus 10 px on each side.
                int brW = (int)vars.ScreenSize.X - vars.PlayArea.Right - 220;
                // Casting to float keeps the division from truncating; Health 30 of maxHP 100 with
                // brW 400 gives a 120 px green fill.
                int fill = (int)((float)PL.Health / PL.maxHP * brW);
                _spriteBatch.DrawString(vars.Font, "Health: " + PL.Health, new Vector2(vars.PlayArea.Right + 100, 250), Color.RoyalBlue);
                _spriteBatch.Draw(vars.ThePixel, new Rectangle(vars.PlayArea.Right + 100, 320, (int)vars.ScreenSize.X - vars.PlayArea.Right - 200, 100), Color.Black);
                _spriteBatch.Draw(vars.ThePixel, new Rectangle(vars.PlayArea.Right + 110, 330, brW, 80), Color.Red);
                _spriteBatch.Draw(vars.ThePixel, new Rectangle(vars.PlayArea.Right + 110, 330, fill, 80), Color.Green);
                fill = (int)(PL.boost / PL.maxboost * brW);
                _spriteBatch.DrawString(vars.Font, "Boost: " + MathF.Round(PL.boost), new Vector2(vars.PlayArea.Right + 100, 460), Color.RoyalBlue);
                _spriteBatch.Draw(vars.ThePixel, new Rectangle(vars.PlayArea.Right + 100, 530, (int)vars.ScreenSize.X - vars.PlayArea.Right - 200, 100), Color.Black);
                _spriteBatch.Draw(vars.ThePixel, new Rectangle(vars.PlayArea.Right + 110, 540, brW, 80), new Color(60, 60, 60));
                _spriteBatch.Draw(vars.ThePixel, new Rectangle(vars.PlayArea.Right + 110, 540, fill, 80), Color.SkyBlue);

                // The music box starts at y 655 and ends 25 px above the right panel's bottom.
                Rectangle Music = new Rectangle(Right.X + 25, 655, Right.Width - 50, Right.Bottom - 680);
                _spriteBatch.Draw(vars.ThePixel, Music, new Color(brightness + 30, brightness + 30, brightness + 30));

                int width1 = Music.Width - 40;
                // The progress fill is the played fraction of the song times the inner track
                // width; 30 s of 120 s over 400 px gives 100 px.
                int fill1 = (int)((AudioEn.playedtime.TotalSeconds / AudioEn.songtime.TotalSeconds) * width1);
                _spriteBatch.Draw(vars.ThePixel, new Rectangle(Music.X + 10, Music.Bottom - 120, Music.Width - 20, 110), Color.Black);
                _spriteBatch.Draw(vars.ThePixel, new Rectangle(Music.X + 20, Music.Bottom - 110, Music.Width - 40, 90), Color.DarkGray);
                _spriteBatch.Draw(vars.ThePixel, new Rectangle(Music.X + 20, Music.Bottom - 110, fill1, 90), Color.Green);

                _spriteBatch.DrawString(vars.Font, "Music", new Vector2(Music.X + Music.Width / 2 - vars.Font.MeasureString("Music").X / 2, Music.Y + 25), Color.RoyalBlue);

                _spriteBatch.DrawString(vars.Font, "Current Nr: " + AudioEn.cursong, new Vector2(Music.Center.X - vars.Font.MeasureString("Current Nr: " + AudioEn.cursong).X / 2, Music.Center.Y - vars.Font.MeasureString("Current Nr: " + AudioEn.cursong).Y / 2), Color.RoyalBlue);

                // Each TimeSpan prints as hh:mm:ss with any fraction after it; dropping the first
                // 3 characters and keeping 5 leaves mm:ss, so 00:02:35.5 shows as 02:35.
                string s = AudioEn.playedtime.ToString().Remove(0, 3).Remove(5) + " / " + AudioEn.songtime.ToString().Remove(0, 3).Remove(5);
                _spriteBatch.DrawString(vars.Font, s, new Vector2(Music.Center.X - vars.Font.MeasureString(s).X / 2, Music.Bottom - vars.Font.MeasureString(s).Y - 25), Color.RoyalBlue);

                layer = 0;
            }
        }
    }
}
