/*
 * Opens a full-screen 1920x1080 window, loads assets into static holders, sends per-frame audio
 * work to AudioEn in Update and hands drawing to the scene object. Initialize fills AudioEn.Sounds
 * before AudioEn.Initialize runs. LoadContent sets vars.PlayArea before it builds Player, because
 * the player's start position is computed from that area.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Asteroids
{
    public class Game1 : Game
    {
        private GraphicsDeviceManager _graphics;
        private SpriteBatch _spriteBatch;
        public Player PL;
        public AllAst AS;

        public Game1()
        {
            AudioEn.MasterVolume = 0.5f;
            vars.ScreenSize = new Vector2(1920, 1080);
            _graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            IsMouseVisible = true;
            _graphics.IsFullScreen = true;
            _graphics.PreferredBackBufferHeight = (int)vars.ScreenSize.Y;
            _graphics.PreferredBackBufferWidth = (int)vars.ScreenSize.X;
            _graphics.ApplyChanges();
        }

        protected override void Initialize()
        {
            // Positions matter: AudioEn.Update takes the music volume from entry 1, each bullet
            // plays entry 2 and each asteroid hit plays entry 4.
            AudioEn.Sounds = new Sound[5] {
            new Sound(Content.Load<SoundEffect>("MenuMusic"),0.5f, "menu", false),
            new Sound(Content.Load<SoundEffect>("Hit"),0.5f, "Music", true),
            new Sound(Content.Load<SoundEffect>("shot"),0.5f, "Shot", true),
            new Sound(Content.Load<SoundEffect>("Explosion"),0.5f, "Explosion", true),
            new Sound(Content.Load<SoundEffect>("Hit"),0.5f, "Hit", true)};
            AudioEn.Initialize(this);

            base.Initialize();
        }

        protected override void LoadContent()
        {
            _spriteBatch = new SpriteBatch(GraphicsDevice);
            // This gives a 600-pixel-wide column centred on screen with 50-pixel margins; at
            // 1920x1080 it spans x 660 to 1260 and y 50 to 1030.
            vars.PlayArea = new Rectangle((int)vars.ScreenSize.X / 2 - 300, 50, 600, (int)vars.ScreenSize.Y - 100);
            PL = new Player(Content.Load<Texture2D>("player"), Content.Load<Texture2D>("bullet"));
            AS = new AllAst(PL);
            AS.asTextures = new Texture2D[1] { Content.Load<Texture2D>("asteroid") };
            vars.ThePixel = Content.Load<Texture2D>("ThePixel");
            vars.Font = Content.Load<SpriteFont>("Arial");
            vars.PowerUpTex = new Texture2D[1] { Content.Load<Texture2D>("Powerup") };
            vars.Scens = new Scenes(this, _spriteBatch);
            vars.explosionsheet = Content.Load<Texture2D>("ExplosionIMG");
        }

        protected override void Update(GameTime gameTime)
        {
            // Exits only when both keys are down in the same frame.
            if (Keyboard.GetState().IsKeyDown(Keys.LeftAlt) && Keyboard.GetState().IsKeyDown(Keys.F4))
                Exit();

            AudioEn.Update(gameTime);

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            // The scene object draws and also drives gameplay, so game logic runs at the frame
            // rate.
            vars.Scens.draw(gameTime);


            base.Draw(gameTime);
        }
    }
}
