/*
 * Runs a small state machine of screens: 0 menu, 1 gameplay, 2 pause, and 3 or 4 options. Each
 * frame draw calls the current screen's update method and then its draw method. All buttons live
 * in one list, and each screen handles only the buttons whose Key matches it. The constructor
 * pre-renders a black frame around PlayArea that gameplay and pause draw over the playfield. The
 * wait and mwait flags keep a held key or mouse button from acting again on the screen it switched
 * to. The constructor calls Begin and End on the sprite batch itself, so it must not run while
 * that batch is already begun.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Asteroids
{
    public class Scenes
    {
        /// <summary>
        /// Values outside 0 to 4 are set back to 0 by draw.
        /// </summary>
        public int Scene;
        gameui GU;
        SpriteBatch _spriteBatch;
        Game1 Game;
        List<Button> Buttons;

        /// <summary>
        /// U2 sets this once it sees Escape up; while it is false, Escape on the pause screen is
        /// ignored.
        /// </summary>
        public bool wait;
        /// <summary>
        /// While true, U0 ignores every menu button until the left mouse button is released, so a
        /// click that returned to the menu does not also press a menu button.
        /// </summary>
        bool mwait;

        /// <summary>
        /// Screen-sized texture that is transparent inside PlayArea and black around it.
        /// </summary>
        RenderTarget2D blackborder;
        public Scenes(Game1 Game, SpriteBatch _spriteBatch)
        {
            GU = new gameui(Game.Content.Load<Texture2D>("background"), Game.PL);


            this._spriteBatch = _spriteBatch;

            this.Game = Game;

            Buttons = new List<Button>();
            blackborder = new RenderTarget2D(_spriteBatch.GraphicsDevice, (int)vars.ScreenSize.X, (int)vars.ScreenSize.Y);
            // The four strips are the areas above, left of, below and right of PlayArea; they
            // overlap at the corners, which is harmless since all are black.
            var rects = new[]
            {
                new Rectangle(0, 0, (int)vars.ScreenSize.X, vars.PlayArea.Y),  // Top
                new Rectangle(0, 0,vars.PlayArea.X, (int)vars.ScreenSize.Y),  // Left
                new Rectangle(0, vars.PlayArea.Bottom, (int)vars.ScreenSize.X,(int)vars.ScreenSize.Y - vars.PlayArea.Bottom), // Bottom
                new Rectangle(vars.PlayArea.Right, 0,(int)vars.ScreenSize.X- vars.PlayArea.Right,(int)vars.ScreenSize.Y) // Right
            };
            _spriteBatch.GraphicsDevice.SetRenderTarget(blackborder);
            // Clearing to transparent is what leaves the play area see-through when the texture is
            // drawn on top.
            _spriteBatch.GraphicsDevice.Clear(Color.Transparent);
            _spriteBatch.Begin();
            foreach (var r in rects)
                _spriteBatch.Draw(vars.ThePixel, r, Color.Black); _spriteBatch.End();
            // Switches drawing back to the screen, which every later frame depends on.
            _spriteBatch.GraphicsDevice.SetRenderTarget(null);

            initscenes();
        }



        /// <summary>
        /// Update runs before drawing, so a screen change made by an update method still draws the
        /// old screen this frame, and the new one starts on the next call.
        /// </summary>
        public void draw(GameTime gameTime)
        {
            switch (Scene)
            {
                case 0:
                    U0();
                    S0();
                    break;

                case 1:
                    U1(gameTime);
                    S1(gameTime);
                    break;
                case 2:
                    U2();
                    S2();

                    break;
                case 3:
                case 4:
                    U3();
                    S3();
                    break;

                default:
                    Scene = 0; break;
            }
        }


        /// <summary>
        /// Key groups buttons by the scene that shows them (0 menu, 2 pause, 3 options); id is unique
        /// across all buttons and selects the action.
        /// </summary>
        public void initscenes()
        {
            //menu
            Buttons.Add(new Button(0, new Rectangle((int)vars.ScreenSize.X / 2 - 250, 200, 500, 150), Color.Gray, Color.DarkGray, 0, "Start"));
            Buttons.Add(new Button(0, new Rectangle((int)vars.ScreenSize.X / 2 - 250, 400, 500, 150), Color.Gray, Color.DarkGray, 1, "Options"));
            Buttons.Add(new Button(0, new Rectangle((int)vars.ScreenSize.X / 2 - 250, 600, 500, 150), Color.Gray, Color.DarkGray, 2, "Exit"));
            // Pause buttons are sized from PlayArea, leaving a 20 px margin on each side.
            Buttons.Add(new Button(2, new Rectangle(vars.PlayArea.X + 20, vars.PlayArea.Y + 100, vars.PlayArea.Width - 40, 150), Color.Gray, Color.DarkGray, 3, "Continue"));
            Buttons.Add(new Button(2, new Rectangle(vars.PlayArea.X + 20, vars.PlayArea.Y + 300, vars.PlayArea.Width - 40, 150), Color.Gray, Color.DarkGray, 4, "Options"));
            Buttons.Add(new Button(2, new Rectangle(vars.PlayArea.X + 20, vars.PlayArea.Y + 500, vars.PlayArea.Width - 40, 150), Color.Gray, Color.DarkGray, 5, "Exit to menu"));
            //options: Back lies below every menu and pause button, so the held click presses none of them
            Buttons.Add(new Button(3, new Rectangle((int)vars.ScreenSize.X / 2 - 250, 850, 500, 150), Color.Gray, Color.DarkGray, 6, "Back"));
        }


        public void S0()
        {
            Game.GraphicsDevice.Clear(Color.Black);
            _spriteBatch.Begin();
            _spriteBatch.DrawString(vars.Font, "Asteroids", new Vector2(vars.ScreenSize.X / 2 - vars.Font.MeasureString("Asteroids").X / 2, 40), Color.White);
            foreach (var b in Buttons)
            {
                if (b.Key == 0) b.draw(_spriteBatch);
            }
            _spriteBatch.End();
        }
        public void U0()
        {
            // The flag is cleared before it is tested, so buttons respond again on the first frame
            // the mouse is seen released.
            if (Mouse.GetState().LeftButton == ButtonState.Released) mwait = false;
            if (mwait) return;
            foreach (var b in Buttons)
            {
                if (b.Key == 0)
                {
                    b.Update();
                    if (b.clicked)
                    {
                        switch (b.id)
                        {
                            case 0:
                                Scene = 1; break;
                            case 1:
                                // Options opened from the menu use scene 4, which tells U3 to
                                // return to the menu.
                                Scene = 4; break;
                            case 2:
                                Game.Exit(); break;

                        }
                    }
                }
            }
        }

        public void S1(GameTime gameTime)
        {
            Game.GraphicsDevice.Clear(Color.Black);
            _spriteBatch.Begin();
            // gameui alternates what it draws on each call: this first call draws the scrolling
            // background.
            GU.draw(_spriteBatch);
            Game.PL.Draw(_spriteBatch, gameTime);
            Game.AS.Draw(_spriteBatch, gameTime);
            // The border is drawn after the player and asteroids, so anything outside PlayArea is
            // covered; the second gameui call then draws the side panels on top of it.
            _spriteBatch.Draw(blackborder, Vector2.Zero, Color.White);
            GU.draw(_spriteBatch);

            _spriteBatch.End();
        }

        public void U1(GameTime gameTime)
        {
            Game.PL.input(gameTime);
            // Collision is given an array holding only the play area rectangle.
            Rectangle[] screen = { vars.PlayArea };
            Game.PL.Collision(screen);
            Game.AS.Update(_spriteBatch);
        }
        public void S2()
        {
            Game.GraphicsDevice.Clear(Color.Black);
            _spriteBatch.Begin();
            GU.draw(_spriteBatch);
            // This dark fill covers the background that the first gameui call just drew inside the
            // play area.
            _spriteBatch.Draw(vars.ThePixel, vars.PlayArea, new Color(20, 20, 20));
            _spriteBatch.DrawString(vars.Font, "Pause", new Vector2(vars.PlayArea.X + vars.PlayArea.Width / 2 - vars.Font.MeasureString("Pause").X / 2, vars.PlayArea.Y + 20), Color.White);
            foreach (Button b in Buttons)
            {
                if (b.Key == 2)
                    b.draw(_spriteBatch);
            }
            _spriteBatch.Draw(blackborder, Vector2.Zero, Color.White);
            GU.draw(_spriteBatch);
            _spriteBatch.End();
        }
        public void U2()
        {
            // The test comes before wait is set below, so a release must have been seen on an
            // earlier frame before Escape can resume play.
            if (Keyboard.GetState().IsKeyDown(Keys.Escape) && wait) { vars.Scens.Scene = 1; Game.PL.waitb = false; }
            if (Keyboard.GetState().IsKeyUp(Keys.Escape)) wait = true;
            foreach (Button b in Buttons)
            {
                if (b.Key == 2)
                {
                    b.Update();
                    if (b.clicked)
                    {
                        switch (b.id)
                        {
                            case 3:
                                Scene = 1; break;
                            case 4:
                                Scene = 3; break;
                            case 5:
                                // mwait keeps the still-held click from pressing a menu button on
                                // arrival.
                                Scene = 0; mwait = true; break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The volume bar of a row of the options screen: row 0 is MasterVolume, then one row for
        /// each Sound whose show is set. The bars lie right of the menu and pause buttons, so the
        /// held click that opened the screen sets no volume.
        /// </summary>
        Rectangle volbar(int row)
        {
            // Bars are 130 px apart: row 0 spans y 150 to 250, row 1 starts at 280 and row 2 at
            // 410, all at the same x and width.
            return new Rectangle((int)vars.ScreenSize.X / 2 + 300, 150 + 130 * row, 500, 100);
        }
        void drawvol(string name, float volume, int row)
        {
            Rectangle bar = volbar(row);
            _spriteBatch.DrawString(vars.Font, name, new Vector2(vars.ScreenSize.X / 2 - 400, bar.Y + 25), Color.RoyalBlue);
            _spriteBatch.Draw(vars.ThePixel, bar, Color.Black);
            _spriteBatch.Draw(vars.ThePixel, new Rectangle(bar.X + 10, bar.Y + 10, bar.Width - 20, 80), Color.DarkGray);
            // The green fill grows from the track's left edge; volume 0.5 gives (500 - 20) * 0.5 =
            // 240 px of the 480 px track.
            _spriteBatch.Draw(vars.ThePixel, new Rectangle(bar.X + 10, bar.Y + 10, (int)((bar.Width - 20) * volume), 80), Color.Green);
        }
        public void S3()
        {
            Game.GraphicsDevice.Clear(Color.Black);
            _spriteBatch.Begin();
            _spriteBatch.DrawString(vars.Font, "Options", new Vector2(vars.ScreenSize.X / 2 - vars.Font.MeasureString("Options").X / 2, 40), Color.White);
            int row = 0;
            drawvol("Master", AudioEn.MasterVolume, row);
            foreach (Sound s in AudioEn.Sounds)
            {
                // row advances only for shown sounds, the same counting U3 uses, so each drawn bar
                // matches the bar U3 tests for a press.
                if (s.show) drawvol(s.name, s.volume, ++row);
            }
            foreach (Button b in Buttons)
            {
                if (b.Key == 3)
                    b.draw(_spriteBatch);
            }
            _spriteBatch.End();
        }
        /// <summary>
        /// Scene 4 is opened from the menu and scene 3 from the pause screen; Back returns there.
        /// </summary>
        public void U3()
        {
            MouseState ms = Mouse.GetState();
            if (ms.LeftButton == ButtonState.Pressed)
            {
                // A press or drag on a bar sets its volume to the pressed fraction of the bar.
                int row = 0;
                // All bars share X and width, so one fraction serves every row; a press 250 px
                // right of the bar's left edge gives (250 - 10) / 480 = 0.5, and presses on the 10
                // px frame clamp to 0 or 1.
                float v = MathHelper.Clamp((ms.X - volbar(0).X - 10) / (float)(volbar(0).Width - 20), 0, 1);
                if (volbar(row).Contains(ms.Position)) AudioEn.MasterVolume = v;
                foreach (Sound s in AudioEn.Sounds)
                {
                    // Because && stops early, row advances only for shown sounds, matching S3's
                    // numbering.
                    if (s.show && volbar(++row).Contains(ms.Position)) s.volume = v;
                }
            }
            foreach (Button b in Buttons)
            {
                if (b.Key == 3)
                {
                    b.Update();
                    if (b.clicked)
                    {
                        // Scene 4 returns to the menu with mwait set; scene 3 returns to the pause
                        // screen.
                        if (Scene == 4) { Scene = 0; mwait = true; }
                        else Scene = 2;
                    }
                }
            }
        }
    }
}
