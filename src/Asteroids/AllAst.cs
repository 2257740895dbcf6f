/*
 * Runs the falling asteroids, the power-up boxes they drop and their explosions for one player.
 * Update first checks each asteroid against the player's bullets and takes one bullet and one
 * health point for each asteroid hit. It then prunes the three lists through predicates that also
 * award points, spawn boxes and explosions, and dispose each removed asteroid's health-bar
 * texture. Last, a countdown spawns new asteroids at intervals that shrink as points approach
 * 1000. The objects move inside their Draw methods, so positions advance once per draw call.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Asteroids
{
    public class AllAst
    {
        public List<asteroid> As;
        private List<Explosion> EX;
        public List<powerupbox> Pow;
        public Texture2D[] asTextures;
        Player PL;
        /// <summary>
        /// Updates left before the next asteroid spawns; it starts at 0, so the first Update spawns
        /// one at once.
        /// </summary>
        int wait;
        public AllAst(Player PL)
        {
            this.PL = PL;
            As = new List<asteroid>();
            Pow = new List<powerupbox>();
            EX = new List<Explosion>();
        }

        public void Update(SpriteBatch _spriteBatch)
        {
            foreach (asteroid ast in As)
            {
                // Only the first overlapping bullet is taken, so an asteroid loses at most one
                // health per Update; the bullet is removed after the inner loop because removing
                // it during the foreach over PL.Bullets would throw.
                bullet B = null;
                foreach (bullet b in PL.Bullets)
                {
                    if (ast.Rect.Intersects(b.Rect))
                    {
                        ast.Health--;
                        AudioEn.playsound(4);
                        B = b;
                        break;
                    }
                }
                if (B != null)
                {
                    PL.Bullets.Remove(B);
                }
            }

            // Asteroids are pruned first because pred adds to Pow and EX, so the boxes and
            // explosions it creates are included in the pruning that follows.
            As.RemoveAll(pred);
            Pow.RemoveAll(PowPred);
            EX.RemoveAll(EXpred);
            wait--;
            if(wait <= 0)
            {
                Random r = new Random();
                float maxpoints = 1000;
                // The points fraction is capped at 1. For example, 500 points gives curp 0.5 and a
                // wait drawn from Next(65, 180); at 0 points the range is 120 to 299, and from
                // 1000 points on it is 10 to 59.
                float curp = MathHelper.Min(vars.Points / maxpoints, 1);
                wait = r.Next((int)MathHelper.Lerp(120, 10, curp), (int)MathHelper.Lerp(300, 60, curp));
                As.Add(new asteroid(asTextures[r.Next(asTextures.Length)], _spriteBatch));
            }
        }

        /// <summary>
        /// Branches are tested in order, so a destroyed asteroid that also touches the player
        /// scores instead of dealing damage. A kill gives a 1-in-10 box drop and an explosion, and
        /// contact costs the player one health. Leaving the play area removes the asteroid with no
        /// explosion. Each branch disposes the asteroid's own bar texture.
        /// </summary>
        bool pred(asteroid ase)
        {
            if (ase.Health <= 0)
            {
                vars.Points++;
                Random rand = new Random();
                if (rand.Next(0,10) == 2)
                {
                    Pow.Add(new powerupbox(ase.pos));
                }
                EX.Add(new Explosion(ase.Rect));
                ase.bar.ThePixel.Dispose();
                return true;
            }
            else if (ase.Rect.Intersects(PL.Rect))
            {
                PL.Health--;
                EX.Add(new Explosion(ase.Rect));
                ase.bar.ThePixel.Dispose();
                return true;
            }
            else if (!ase.Rect.Intersects(vars.PlayArea))
            {
                ase.bar.ThePixel.Dispose();
                return true;
            }
            return false;
        }
        /// <summary>
        /// A box is dropped once its top reaches the play area's bottom. If the player catches it
        /// first, the player gains a powerup and 5 points.
        /// </summary>
        bool PowPred(powerupbox PO)
        {
            if(PO.Rect.Top >= vars.PlayArea.Bottom)
            {
                return true;
            }
            else if (PO.Rect.Intersects(PL.Rect))
            {
                PL.Ups.Add(new powerup());
                vars.Points += 5;
                return true;
            }
            return false;
        }
        bool EXpred(Explosion E)
        {
            if (E.frame == E.mframe)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Drawing also moves asteroids and boxes, because their Draw methods advance their
        /// positions.
        /// </summary>
        public void Draw(SpriteBatch _spriteBatch, GameTime gameTime)
        {
            foreach (asteroid ast in As)
            {
                ast.Draw(_spriteBatch);
            }
            foreach (powerupbox PB in Pow)
            {
                PB.Draw(_spriteBatch);
            }
            foreach (Explosion E in EX)
            {
                E.draw(_spriteBatch, gameTime);
            }
        }
    }
    public class asteroid
    {
        public Texture2D Texture;
        public Rectangle Rect;
        public Vector2 pos;
        public float speed, rot, rots;
        public int Health;
        public hpbar bar;
        float size;
        int flydir;

        public asteroid(Texture2D Texture, SpriteBatch _spriteBatch)
        {
            this.Texture = Texture;
            Random r = new Random();
            // Speed and spin range from 0.5 to 2.9 per draw. flydir is an offset of -25 to 24
            // degrees from straight down. Health is 5 to 14, and the scale is 0.5 to 2.99.
            speed = (float)r.Next(5, 30) / 10;
            rots = (float)r.Next(5, 30) / 10;
            flydir = r.Next(-25, 25);
            pos = new Vector2(r.Next(vars.PlayArea.X,vars.PlayArea.Right-Texture.Width), 100);
            Health = r.Next(5, 15);
            size = (float)r.Next(50, 300) / 100;
            Rect = new Rectangle((int)pos.X, (int)pos.Y, (int)(Texture.Width * size), (int)(Texture.Height * size));
            bar = new hpbar(Health, _spriteBatch.GraphicsDevice);
        }

        public void Draw(SpriteBatch _spriteBatch)
        {
            // Adding 90 degrees makes flydir 0 point down: cos(90°) = 0 and sin(90°) = 1, so the
            // asteroid moves down by speed pixels per Draw.
            Vector2 F = new Vector2((float)Math.Cos(MathHelper.ToRadians(flydir) + MathHelper.PiOver2) * speed, 
                (float)Math.Sin(MathHelper.ToRadians(flydir) + MathHelper.PiOver2) * speed);
            rot += rots;
            pos += F;

            bar.pos = new Vector2(Rect.Center.X, Rect.Center.Y);

            // Rect keeps its scaled size. The sprite is drawn at Rect's centre with the texture
            // centre as origin, so it spins about its middle.
            Rect = new Rectangle((int)pos.X,(int)pos.Y,Rect.Width,Rect.Height);
            _spriteBatch.Draw(Texture, Rect.Center.ToVector2(), null, Color.White, MathHelper.ToRadians(rot),
                new Vector2(Texture.Width / 2, Texture.Height / 2), new Vector2(size, size), SpriteEffects.None, 0);

            // The bar stays hidden until the asteroid first takes damage.
            if (bar.max != Health)
                bar.Draw(_spriteBatch, Health);
        }
    }

    public class hpbar
    {
        public Texture2D ThePixel;
        public float max;
        public Vector2 pos;

        public hpbar(float max, GraphicsDevice gd)
        {
            this.max = max;
            ThePixel = new Texture2D(gd, 1, 1);
            ThePixel.SetData(new Color[1] { Color.White });
        }

        public void Draw(SpriteBatch _spriteBatch, float v)
        {
            // The green fill is the health share of 38 pixels; 5 of 10 health gives 19. The black,
            // red and green rectangles are drawn in that order, each over the one before.
            int calc = (int)(v / max * 38);
            Rectangle[] rAr = new Rectangle[3]{new Rectangle((int)pos.X-20, (int)pos.Y+20, 40, 10),
            new Rectangle((int)pos.X-19, (int)pos.Y+20, 38, 8),
            new Rectangle((int)pos.X-19, (int)pos.Y+20, calc, 8)};
            Color[] cAr = new Color[3] { Color.Black, Color.Red, Color.Green };

            for (int i = 0; i < rAr.Length; i++)
            {
                _spriteBatch.Draw(ThePixel, rAr[i], null, cAr[i]);
            }
        }
    }

    public class powerupbox
    {
        public Texture2D Texture;
        public Vector2 pos;
        public Rectangle Rect;
        public powerupbox(Vector2 pos)
        {
            this.pos = pos;
            Random rand = new Random();
            Texture = vars.PowerUpTex[rand.Next(0, vars.PowerUpTex.Length)];
            Rect = new Rectangle((int)pos.X, (int)pos.Y, Texture.Width, Texture.Height);
        }

        public void Draw(SpriteBatch _spriteBatch)
        {
            // Boxes fall 1 pixel per Draw, and Rect follows them so PowPred tests the current
            // position.
            pos.Y += 1;
            Rect = new Rectangle((int)pos.X, (int)pos.Y, Rect.Width, Rect.Height);
            _spriteBatch.Draw(Texture, pos, null, Color.White);
        }
    }
}
