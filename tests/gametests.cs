/*
 * Runs the game's own objects under xUnit through the shared gamefixture, with each test body
 * passed to F.run so it executes on the fixture's thread. There is one Game1, and vars is static,
 * so their state carries from test to test. Most tests therefore first empty the asteroid, bullet,
 * power-up or explosion lists. They then call Update, Draw, Collision or a scene's draw directly,
 * and check health, points, list contents, music position or scene number.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Asteroids;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

[Collection("game")]
public class gametests
{
    gamefixture F;
    /// <summary>
    /// One sixtieth of a second elapsed, with zero total time.
    /// </summary>
    GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1 / 60.0));

    public gametests(gamefixture F)
    {
        this.F = F;
    }

    /// <summary>
    /// Empties the asteroid list so that only this rock can collide, then places it at the given
    /// rectangle.
    /// </summary>
    asteroid rock(SpriteBatch sb, Rectangle at)
    {
        F.Game.AS.As.Clear();
        var r = new asteroid(F.Game.AS.asTextures[0], sb);
        r.Rect = at;
        F.Game.AS.As.Add(r);
        return r;
    }

    [Fact]
    public void bullets_lower_health_and_a_destroyed_rock_gives_a_point()
    {
        F.run(() =>
        {
            var sb = new SpriteBatch(F.Game.GraphicsDevice);
            asteroid r = rock(sb, new Rectangle(vars.PlayArea.X + 100, 500, 50, 50));
            r.Health = 2;
            F.Game.PL.Bullets.Clear();
            for (int i = 0; i < 2; i++)
                F.Game.PL.Bullets.Add(new bullet(F.Game.PL.BTexture, new Vector2(r.Rect.X, r.Rect.Y), 10, 0, Color.White));
            int points = vars.Points;

            // First update: the test expects one bullet to hit, health to drop from 2 to 1, that
            // bullet to be removed and no point to be given yet.
            F.Game.AS.Update(sb);
            Assert.Equal(1, r.Health);
            Assert.Single(F.Game.PL.Bullets);
            Assert.Equal(points, vars.Points);

            // Second update: the remaining bullet brings health to zero, so the rock should be
            // removed and one point added.
            F.Game.AS.Update(sb);
            Assert.DoesNotContain(r, F.Game.AS.As);
            Assert.Empty(F.Game.PL.Bullets);
            Assert.Equal(points + 1, vars.Points);
        });
    }

    [Fact]
    public void a_rock_hitting_the_ship_costs_one_health()
    {
        F.run(() =>
        {
            var sb = new SpriteBatch(F.Game.GraphicsDevice);
            // The rock uses the ship's own rectangle, so the two overlap on the first update.
            asteroid r = rock(sb, F.Game.PL.Rect);
            int health = F.Game.PL.Health;
            F.Game.AS.Update(sb);
            Assert.Equal(health - 1, F.Game.PL.Health);
            Assert.DoesNotContain(r, F.Game.AS.As);
        });
    }

    [Fact]
    public void an_explosion_reaches_its_last_frame_and_is_dropped()
    {
        F.run(() =>
        {
            var sb = new SpriteBatch(F.Game.GraphicsDevice);
            // EX is private, so it is read by reflection.
            var EX = (List<Explosion>)typeof(AllAst).GetField("EX", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(F.Game.AS);
            EX.Clear();
            // Health 0 makes the next Update replace the rock with an explosion.
            rock(sb, new Rectangle(vars.PlayArea.X + 100, 500, 50, 50)).Health = 0;
            F.Game.AS.Update(sb);
            Explosion E = Assert.Single(EX);

            // A long frame still steps one frame a draw, so it lands on mframe.
            var slow = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1));
            // mframe is sheet width over height. For example, a 512 by 64 sheet gives 8 draws,
            // which end with frame equal to 8.
            for (int i = 0; i < E.mframe; i++)
            {
                sb.Begin();
                F.Game.AS.Draw(sb, slow);
                sb.End();
            }
            Assert.Equal(E.mframe, E.frame);
            // Once frame has reached mframe, this Update should drop the explosion.
            F.Game.AS.Update(sb);
            Assert.Empty(EX);
        });
    }

    [Fact]
    public void a_collected_box_gives_points_and_an_angled_shot_until_it_runs_out()
    {
        F.run(() =>
        {
            var sb = new SpriteBatch(F.Game.GraphicsDevice);
            Player PL = F.Game.PL;
            PL.Ups.Clear();
            F.Game.AS.As.Clear();
            // The box sits at the ship's position, so the first Update collects it for 5 points.
            F.Game.AS.Pow.Add(new powerupbox(PL.pos));
            int points = vars.Points;
            F.Game.AS.Update(sb);
            Assert.Equal(points + 5, vars.Points);
            powerup P = Assert.Single(PL.Ups);

            PL.Bullets.Clear();
            // With the power-up active, one call is expected to add two bullets, the second turned
            // by rots[0] degrees converted to radians.
            PL.bulletspawner();
            Assert.Equal(2, PL.Bullets.Count);
            Assert.Equal(MathHelper.ToRadians(P.rots[0]), PL.Bullets[1].Rot);

            // Zero time left should make the next Collision discard the power-up.
            P.TimeLeft = 0;
            PL.Collision(new[] { vars.PlayArea });
            Assert.Empty(PL.Ups);
        });
    }

    [Fact]
    public void the_ship_stays_in_the_play_area_and_bullets_leaving_it_vanish()
    {
        F.run(() =>
        {
            Player PL = F.Game.PL;
            F.Game.AS.As.Clear();
            PL.Bullets.Clear();
            // This bullet starts 20 pixels above the play area.
            PL.Bullets.Add(new bullet(PL.BTexture, new Vector2(vars.PlayArea.X + 100, vars.PlayArea.Y - 20), 10, 0, Color.White));
            // The ship starts left of and below the play area, and two draws of scene 1 must bring
            // it inside.
            PL.pos = new Vector2(vars.PlayArea.X - 100, vars.PlayArea.Bottom + 50);
            vars.Scens.Scene = 1;
            vars.Scens.draw(frame);
            vars.Scens.draw(frame);
            Assert.True(vars.PlayArea.Contains(PL.Rect));
            Assert.Empty(PL.Bullets);
        });
    }

    [Fact]
    public void the_music_moves_on_and_loops()
    {
        F.run(() =>
        {
            // The two tracks differ in length, so songtime tells which one plays. Right is pressed
            // twice in a row, before the next track has surely been loaded.
            TimeSpan first = AudioEn.songtime;
            var played = new TimeSpan[2];
            for (int i = 0; i < 2; i++)
            {
                // Stopping the song is what makes Update move on to the next track.
                AudioEn.muse.Stop();
                AudioEn.Update(frame);
                played[i] = AudioEn.songtime;
            }
            Assert.NotEqual(first, played[0]);
            Assert.Equal(first, played[1]);

            // A music folder with one track plays it again and again.
            string dir = Directory.CreateTempSubdirectory().FullName, cwd = Environment.CurrentDirectory;
            // Only Track2 is copied, so Initialize sees a single track.
            Directory.CreateDirectory(Path.Combine(dir, "Content/Music"));
            File.Copy("Content/Music/Track2.xnb", Path.Combine(dir, "Content/Music/Track2.xnb"));
            // The current directory is swapped so that Initialize reads from the temporary folder.
            // It is restored before the folder is deleted.
            Environment.CurrentDirectory = dir;
            AudioEn.cursong = 0;
            AudioEn.Initialize(F.Game);
            Environment.CurrentDirectory = cwd;
            Directory.Delete(dir, true);
            TimeSpan one = AudioEn.songtime;
            AudioEn.muse.Stop();
            AudioEn.Update(frame);
            Assert.Equal(one, AudioEn.songtime);
        });
    }

    [Fact]
    public void the_options_screen_holds_for_menu_and_pause()
    {
        F.run(() =>
        {
            // Scenes 3 and 4 must stay unchanged after a draw.
            foreach (int scene in new[] { 3, 4 })
            {
                vars.Scens.Scene = scene;
                vars.Scens.draw(frame);
                Assert.Equal(scene, vars.Scens.Scene);
            }
        });
    }
}
