using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Asteroids
{
    /// <summary>
    /// Plays one-shot sound effects and a looping music playlist read from Content/Music.
    /// </summary>
    public static class AudioEn
    {
        static List<SoundEffectInstance> SoundInstances = new List<SoundEffectInstance>();
        public static float MasterVolume;
        public static Sound[] Sounds;

        static string[] music;
        public static int cursong;
        public static SoundEffectInstance muse;
        public static SoundEffect nexmuse;
        static Task loading;
        public static TimeSpan songtime, playedtime;

        static KeyboardState old;

        static Game gam;

        public static void Initialize(Game Gam)
        {
            gam = Gam;

            music = Directory.GetFiles("Content/Music");

            for(int i = 0; i < music.Length; i ++)
            {
                // Strips the first 8 characters, the "Content/" prefix, so the name is relative to
                // the content root used by Content.Load.
                music[i] = music[i].Remove(0,8);
                // Drops the last 4 characters, a file extension such as ".xnb", because
                // Content.Load takes asset names without one.
                music[i] = music[i].Remove(music[i].Length-4,4);
            }

            // cursong is 0 here, so the first file found plays first; cursong is then advanced,
            // wrapping when there is one file, so loadnex preloads the next track.
            SoundEffect SEF = gam.Content.Load<SoundEffect>(music[cursong]);
            muse = SEF.CreateInstance();
            songtime = SEF.Duration;
            muse.Play();
            cursong = (cursong + 1) % music.Length;
            loadnex();
        }

        public static void playsound(int sound)
        {
            SoundInstances.Add(Sounds[sound].effect.CreateInstance());
            SoundInstances[SoundInstances.Count - 1].Volume = Sounds[sound].volume * MasterVolume;
            SoundInstances[SoundInstances.Count - 1].Play();
        }

        public static void Update(GameTime gameTime)
        {
            musein();
            SoundInstances.RemoveAll(pred);

            // The music volume follows Sounds[1], so that entry's volume acts as the music volume
            // setting.
            muse.Volume = Sounds[1].volume * MasterVolume;
            // A track ends either by finishing or by musein stopping it, and both cases advance to
            // the preloaded track.
            if(muse.State == SoundState.Stopped)
            {
                // Waits for the preload, which may still run if the track was skipped early.
                loading.Wait();
                playedtime = new TimeSpan();
                muse = nexmuse.CreateInstance();
                songtime = nexmuse.Duration;
                muse.Play();
                cursong++;
                // Wraps after incrementing, so the playlist loops back to the first file, and
                // before loadnex, whose worker thread reads cursong.
                if(cursong == music.Length)
                {
                    cursong = 0;
                }
                loadnex();
            }
            playedtime += gameTime.ElapsedGameTime;
        }

        static void musein()
        {
            KeyboardState key = Keyboard.GetState();

            // Acts only on the frame the key goes down, so holding Right skips one track.
            if (key.IsKeyDown(Keys.Right) && !old.IsKeyDown(Keys.Right))
            {
                muse.Stop();
            }

            old = key;
        }
        static void loadnex()
        {
            // Loads the next track on a worker thread so Update does not stall; Update waits for
            // this load before it reads nexmuse or changes cursong.
            loading = Task.Run(() => loadnexmuse());
        }
        static void loadnexmuse()
        {
            nexmuse = gam.Content.Load<SoundEffect>(music[cursong]);
        }

        /// <summary>
        /// Returns true for every instance no longer playing, so finished one-shot sounds are
        /// disposed and dropped from SoundInstances.
        /// </summary>
        static bool pred(SoundEffectInstance sei)
        {
            if (sei.State == SoundState.Playing)
            {
                return false;
            }
            sei.Dispose();
            return true;
        }
    }
    public class Sound
    {
        public SoundEffect effect;
        public float volume;
        public string name;
        public bool show;
        public Sound(SoundEffect effect, float volume,string name, bool show)
        {
            this.effect = effect;
            this.volume = volume;
            this.name = name;
            this.show = show;
        }
    }
    }
