/*
 * Handles the player's movement, shooting, boost and power-ups. input builds a velocity from WASD
 * in steps of 0.1, decays it on released axes and applies it, scaled more while boosting. It also
 * fires while Space is held and switches to scene 2 on Escape. Collision pushes the player back
 * into the first box and prunes bullets that leave it and powerups that have expired. Draw ticks
 * the powerup timers and moves the bullets.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Asteroids
{
    public class Player
    {
        public Texture2D Texture, BTexture;
        public List<bullet> Bullets;
        public List<powerup> Ups;
        public Rectangle Rect;
        public Vector2 force, pos;
        public int wait;
        public bool waitb;
        /// <summary>
        /// Stored so pred, which RemoveAll calls with a single argument, can reach the bounds; only
        /// Boxes[0] is read.
        /// </summary>
        public Rectangle[] Boxes;

        public float boost, maxboost;
        public bool boosting;
        public bool regboost;

        public int Health, maxHP;

        public Player(Texture2D Texture, Texture2D BTexture)
        {
            this.Texture = Texture;
            this.BTexture = BTexture;
            // The hitbox is half the texture size. The start is centred in the play area and 100
            // pixels above its bottom, so vars.PlayArea must be set before construction.
            Rect = new Rectangle(0, 0, Texture.Width/2, Texture.Height/2);

            pos = new Vector2(vars.PlayArea.X + vars.PlayArea.Width / 2 - Rect.Width / 2,
                vars.PlayArea.Y + vars.PlayArea.Height - 100);
            Rect = new Rectangle((int)pos.X, (int)pos.Y, Rect.Width, Rect.Height);

            Bullets = new List<bullet>();
            Ups = new List<powerup>();
            Health = 100;
            maxHP = Health;

            maxboost = 10;
            boost = maxboost / 2;
        }
        public void input(GameTime gameTime)
        {
            KeyboardState state = Keyboard.GetState();
            if (state.IsKeyDown(Keys.W))
            {
                force.Y -= 0.1f;
            }
            if (state.IsKeyDown(Keys.S))
            {
                force.Y += 0.1f;
            }
            if (state.IsKeyDown(Keys.A))
            {
                force.X -= 0.1f;
            }
            if (state.IsKeyDown(Keys.D))
            {
                force.X += 0.1f;
            }

            // After boost runs out, regboost blocks boosting until boost refills to maxboost. It
            // refills at 1 per second and drains at 3 per second only while moving, so a full tank
            // lasts about 3.3 seconds.
            if (state.IsKeyDown(Keys.LeftShift))
            {
                    if(!regboost)
                    boosting = true;
            }
            else
                boosting = false;

            if (state.IsKeyDown(Keys.Space))
            {
                // Releasing Space resets wait to 0, so a fresh press fires at once; holding it
                // fires every 10 input calls.
                wait--;
                if (wait <= 0)
                {
                    wait = 10;
                    bulletspawner();
                }
            }
            else
            {
                wait = 0;
            }

            // waitb turns true once Escape has been up, so a press after that switches to scene 2.
            if(state.IsKeyDown(Keys.Escape) && waitb)
            {
                vars.Scens.Scene = 2;
                vars.Scens.wait = false;
            }
            if(state.IsKeyUp(Keys.Escape))
            {
                waitb = true;
            }

            if(!boosting)
            boost += (float)gameTime.ElapsedGameTime.TotalSeconds;

            if(boost <= 0)
            {
                regboost = true;
                boosting = false;
                boost = 0;
            }
            if(boost >= maxboost)
            {
                regboost = false;
                boost = maxboost;
            }

            // Each axis is clamped to [-1, 1] and decays by 0.1 per call once its key is up.
            // Rounding to one decimal removes float drift so the value lands exactly on 0; for
            // example, 0.3 goes to 0.2, then 0.1, then 0. Reversing direction slows by 0.2 per
            // call, because the opposite key adds 0.1 and the decay takes another 0.1.
            if (force != Vector2.Zero)
            {
                force.X = MathHelper.Clamp(force.X, -1, 1);
                force.Y = MathHelper.Clamp(force.Y, -1, 1);
                if (force.Y > 0 && state.IsKeyUp(Keys.S))
                {
                    force.Y -= 0.1f;
                }
                if (force.Y < 0 && state.IsKeyUp(Keys.W))
                {
                    force.Y += 0.1f;
                }
                if (force.X > 0 && state.IsKeyUp(Keys.D))
                {
                    force.X -= 0.1f;
                }
                if (force.X < 0 && state.IsKeyUp(Keys.A))
                {
                    force.X += 0.1f;
                }
                force.Y = MathF.Round(force.Y, 1);
                force.X = MathF.Round(force.X,1);
                if (boosting)
                {
                    // At full force the player moves 5 pixels per call while boosting and 3
                    // otherwise.
                    pos += force * 5f;
                    boost -= (float)gameTime.ElapsedGameTime.TotalSeconds * 3;
                }
                else
                {
                    pos += force * 3f;
                }
            }
        }
        public void Draw(SpriteBatch _spriteBatch, GameTime gameTime)
        {
            foreach(powerup p in Ups)
            {
                p.Update(gameTime);
            }

            foreach (bullet b in Bullets)
            {
                b.Draw(_spriteBatch);
            }
            Rect = new Rectangle((int)pos.X, (int)pos.Y, Rect.Width, Rect.Height);
            _spriteBatch.Draw(Texture, Rect, null, Color.White);
        }
        /// <summary>
        /// The player is shifted back by how far each edge overhangs Boxes[0]; for example,
        /// Rect.Left 650 against a left edge of 660 adds 10 to pos.X. Rect itself catches up at the
        /// next Draw.
        /// </summary>
        public void Collision(Rectangle[] Boxes)
        {
            this.Boxes = Boxes;
            if (!Boxes[0].Contains(Rect))
            {
                if (Rect.Left < Boxes[0].Left)
                {
                    pos.X += Boxes[0].Left - Rect.Left;
                }
                if (Rect.Right > Boxes[0].Right)
                {
                    pos.X -= Rect.Right - Boxes[0].Right;
                }
                if (Rect.Top < Boxes[0].Top)
                {
                    pos.Y += Boxes[0].Top - Rect.Top;
                }
                if (Rect.Bottom > Boxes[0].Bottom)
                {
                    pos.Y -= Rect.Bottom - Boxes[0].Bottom;
                }
            }

            Bullets.RemoveAll(pred);
            Ups.RemoveAll(powPred);
        }
        /// <summary>
        /// A bullet is dropped as soon as any part of it crosses the edge of Boxes[0], since
        /// Contains requires the whole rectangle to lie inside.
        /// </summary>
        public bool pred(bullet b)
        {
            return b.Collision(Boxes);
        }
        public bool powPred(powerup P)
        {
            if(P.TimeLeft <= 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// One straight shot is centred on the player's top, plus one angled shot per angle of each
        /// active powerup.
        /// </summary>
        public void bulletspawner()
        {
            Bullets.Add(new bullet(BTexture, new Vector2(pos.X+(Rect.Width/2)-(BTexture.Width/2), pos.Y), 10f, 0, Color.White));
            foreach (powerup p in Ups)
            {
                p.bullets(Bullets, this);
            }
        }
    }
    public class bullet
    {
        public Texture2D Texture;
        public float Speed;
        public Vector2 pos;
        public Rectangle Rect;
        public float Rot;
        public Color C;
        public bullet(Texture2D Texture, Vector2 pos, float Speed, float rot, Color C)
        {
            this.Texture = Texture;
            this.pos = pos;
            this.Speed = Speed;
            Rot = rot;
            this.C = C;
            Rect = new Rectangle((int)pos.X, (int)pos.Y, Texture.Width, Texture.Height);
            AudioEn.playsound(2);
        }

        public void Draw(SpriteBatch _spriteBatch)
        {
            // Subtracting 90 degrees makes Rot 0 point up: the step is (0, -Speed), so a bullet at
            // speed 10 rises 10 pixels per Draw. The sprite rotates about its top-left corner.
            Vector2 F = new Vector2((float)Math.Cos(Rot - Math.PI / 2) * Speed,
                (float)Math.Sin(Rot - Math.PI / 2) * Speed);

            pos += F;
            Rect = new Rectangle((int)pos.X, (int)pos.Y, Texture.Width, Texture.Height);
            _spriteBatch.Draw(Texture, Rect, null, C, Rot, Vector2.Zero, SpriteEffects.None, 0);
        }

        public bool Collision(Rectangle[] Boxes)
        {
            if (!Boxes[0].Contains(Rect))
            {
                return true;
                
            }
            return false;
        }
    }

    public class powerup
    {
        public float TimeLeft;
        public float[] rots;

        public powerup()
        {
            Random r = new Random();
            // TimeLeft lasts 5 to 19 seconds. rots holds exactly one angle from -45 to 44 degrees,
            // since Next(1, 2) always returns 1.
            TimeLeft = r.Next(5,20);
            rots = new float[r.Next(1, 2)];
            for(int i =0; i < rots.Length; i ++)
            {
                rots[i] = r.Next(-45, 45);
            }
        }

        public void Update(GameTime gameTime)
        {
            // Player.Draw calls this each frame, and Player.powPred drops the powerup once the
            // value reaches 0 or below.
            TimeLeft -= (float)gameTime.ElapsedGameTime.TotalSeconds;
        }

        public void bullets(List<bullet>Bullets, Player PL)
        {
            foreach(float r in rots)
            {
                // Angled shots start from the same point as the main shot and are tinted so they
                // stand apart from it.
                Bullets.Add(new bullet(PL.BTexture, new Vector2(PL.pos.X + (PL.Rect.Width / 2) - (PL.BTexture.Width / 2), PL.pos.Y), 10f, MathHelper.ToRadians(r), Color.BlanchedAlmond));
            }
        }
    }
}
