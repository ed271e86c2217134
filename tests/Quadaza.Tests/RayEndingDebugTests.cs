/*
 * Tests the light rays, clouds, the ending and the Tab outline view by placing the Lych with
 * PlayAt and then reading health, positions and drawn pixels. The death test runs frames until
 * health reaches zero and then checks the respawn. The cloud test builds a static Farseer body and
 * geometry in the game's own simulator, so it can call UnderLight directly without the Lych.
 */
using System.Linq;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Quadaza.Tests
{
    public class RayEndingDebugTests
    {
        [Fact]
        public void TheLastRayBurnsTheLychToDeathAndItComesBackToTheLeft()
        {
            TestGame game = TestGame.PlayAt(8400);
            float health = game.Lych.Health;
            game.Step();
            // After PlayAt's 30 settling frames, one frame under the last ray costs exactly 10
            // health.
            Assert.Equal(health - 10, game.Lych.Health);
            Assert.True(TestGame.IsRgb(game.DrawAndRead(60, 60), 255, 0, 0));

            // The loop stops on the first frame where health is at or below zero, and died records
            // x there.
            while (game.Lych.Health > 0)
                game.Step();
            float died = game.Lych.XPosition;
            game.Step();
            // The dead frame (90, 60, 60) under the ray's white at alpha 60.
            System.Drawing.Color dead = game.LychPixel();
            // Blending gives roughly 90 + (255 − 90) × 60 / 255 ≈ 128.8 for red and 60 + 195 × 60
            // / 255 ≈ 105.9 for green, so the ranges allow for rounding.
            Assert.InRange(dead.R, 126, 132);
            Assert.InRange(dead.G, 103, 109);
            Assert.False(TestGame.IsRgb(game.DrawAndRead(60, 60), 255, 0, 0));
            game.Steps(40);
            // Forty frames after death, the Lych is 200 to the left of where it died and its
            // health is 100.
            Assert.Equal(died - 200, game.Lych.XPosition, 0);
            Assert.Equal(100, game.Lych.Health);
        }

        [Fact]
        public void ACloudOverTheRayShadesWhatStandsUnderIt()
        {
            TestGame game = new TestGame();
            LightRay ray = game.Components.OfType<LightRay>().First();
            // A static 30 by 160 rectangle; only its position changes between the UnderLight
            // checks.
            Body body = BodyFactory.Instance.CreateRectangleBody(game.PhysicsSimulator, 30, 160, 1);
            body.IsStatic = true;
            Geom geom = GeomFactory.Instance.CreateRectangleGeom(game.PhysicsSimulator, body, 30, 160);
            body.Position = new Vector2(1000, 600);
            Assert.False(ray.UnderLight(geom));
            body.Position = new Vector2(1385, 600);
            Assert.True(ray.UnderLight(geom));

            // A cloud at x 1425, faded in and updated for one frame, stops the ray from reaching
            // the same geometry at 1385.
            new Cloud2(game, 1425, 70, 5000).FadeIn();
            game.Step();
            Assert.False(ray.UnderLight(geom));
        }

        [Fact]
        public void PastTheEndTheTomeGivesWayToDarknessAndTheWinPose()
        {
            TestGame game = TestGame.PlayAt(8700);
            // Maps the tome's world point (8800, 250) to the screen; the pixel 10 right and 10
            // down from it is read before and after the Lych reaches x 8900.
            Vector2 tome = game.Camera.GetScreenPos(new Vector2(8800, 250));
            Assert.True(TestGame.IsRgb(game.DrawAndRead((int)tome.X + 10, (int)tome.Y + 10), 120, 70, 30));

            game.Lych.XPosition = 8900;
            game.Step();
            Assert.True(TestGame.IsRgb(game.DrawAndRead((int)tome.X + 10, (int)tome.Y + 10), 60, 200, 100));
            game.Steps(60);
            Assert.True(TestGame.IsRgb(game.DrawAndRead((int)tome.X + 60, (int)tome.Y + 50), 255, 215, 0));
            Assert.InRange(game.DrawAndRead(10, 400).B, 100, 130);
        }

        [Fact]
        public void TabShowsAndHidesThePhysicsOutlines()
        {
            TestGame game = TestGame.PlayAt(328);
            Assert.True(TestGame.IsRgb(game.LychPixel(), 230, 230, 200));
            // Tab switches the Lych's pixel to the outline colour and draws white at offset (15,
            // 80) from its position; a second Tab brings the sprite colour back.
            game.Press(Keys.Tab);
            Assert.True(TestGame.IsRgb(game.LychPixel(), 255, 0, 0));
            Vector2 corner = game.Camera.GetScreenPos(new Vector2(game.Lych.XPosition + 15, game.Lych.YPosition + 80));
            Assert.True(TestGame.IsRgb(game.DrawAndRead((int)corner.X, (int)corner.Y), 255, 255, 255));
            game.Press(Keys.Tab);
            Assert.True(TestGame.IsRgb(game.LychPixel(), 230, 230, 200));
        }
    }
}
