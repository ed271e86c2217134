/*
 * Tests the fire and wind spells, aiming and mana through mouse states set before each frame. Cast
 * holds the left button at y 300 for the given number of frames and then releases it at the same
 * x. SwitchSpell presses and releases the right button over two frames, so one click changes the
 * spell. Each test starts with PlayAt at an x that puts the tree, waterfall or flower field within
 * reach.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Quadaza.ObjectSystem;
using Xunit;
using FlowerState = Quadaza.FlowerField.FlowerField.FlowerState;

namespace Quadaza.Tests
{
    public class SpellTests
    {
        static void Cast(TestGame game, int frames)
        {
            // Sets the mouse directly so the left button is held while the x from the last frame
            // stays the same.
            Mouse.SetState(new MouseState(Mouse.GetState().X, 300, ButtonState.Pressed, ButtonState.Released));
            game.Steps(frames);
            game.SetMouse(Mouse.GetState().X);
        }

        static void SwitchSpell(TestGame game)
        {
            game.SetMouse(Mouse.GetState().X, right: true);
            game.Step();
            game.SetMouse(Mouse.GetState().X);
            game.Step();
        }

        [Fact]
        public void TheMouseTurnsTheAimAndTheTargetCirclesTheLych()
        {
            TestGame game = TestGame.PlayAt(328);
            float before = game.Lych.AimAngle;
            game.Turn(30);
            // Comparing cosine and sine instead of the raw angle still matches if the angle wraps
            // past a full turn; 30 pixels of movement give π/6.
            Assert.Equal(Math.Cos(before + Math.PI / 6), Math.Cos(game.Lych.AimAngle), 3);
            Assert.Equal(Math.Sin(before + Math.PI / 6), Math.Sin(game.Lych.AimAngle), 3);
            Vector2 shoulder = new Vector2(game.Lych.XPosition, game.Lych.YPosition - 50);
            // The target sits 180 away from a point 50 above the Lych's position.
            Assert.Equal(180, (game.Get<CircleTarget>().CenterPosition - shoulder).Length(), 1);

            // After a frame the game shifts the mouse x by 300 toward the middle: 650 reads back
            // as 350 and 150 as 450.
            game.SetMouse(650);
            game.Step();
            Assert.Equal(350, Mouse.GetState().X);
            game.SetMouse(150);
            game.Step();
            Assert.Equal(450, Mouse.GetState().X);
        }

        [Fact]
        public void FireDrainsManaWhileHeldAndTheRightButtonSwitchesToWind()
        {
            TestGame game = TestGame.PlayAt(328);
            game.AimAt(270);
            Assert.True(TestGame.IsRgb(game.DrawAndRead(190, 120), 0, 0, 255));
            float full = game.Lych.Mana;
            Cast(game, 200);
            float drained = game.Lych.Mana;
            // Holding fire for 200 frames loses 2400 to 2403 mana, about 12 per frame net.
            Assert.InRange(drained, full - 2403, full - 2400);
            Assert.False(TestGame.IsRgb(game.DrawAndRead(190, 120), 0, 0, 255));
            game.Steps(10);
            // After release, mana comes back at 3 per frame, so 10 frames give 30.
            Assert.Equal(drained + 30, game.Lych.Mana, 0);

            Vector2 target = game.Camera.GetScreenPos(game.Get<CircleTarget>().CenterPosition);
            Assert.True(TestGame.IsRgb(game.DrawAndRead((int)target.X, (int)target.Y), 255, 0, 0));
            SwitchSpell(game);
            Assert.Equal(Lych.Spell.Wind, game.Lych.CurrentSpell);
            Assert.True(TestGame.IsRgb(game.DrawAndRead((int)target.X, (int)target.Y), 255, 255, 255));

            // Wind costs 100 and casts once in 40 frames.
            float mana = game.Lych.Mana;
            Cast(game, 30);
            // Thirty held frames give one cast at 100 plus 30 × 3 regained, so mana ends 10 below
            // where it started.
            Assert.Equal(mana - 100 + 30 * 3, game.Lych.Mana, 0);
            SwitchSpell(game);
            Assert.Equal(Lych.Spell.Fire, game.Lych.CurrentSpell);
        }

        [Fact]
        public void FireBurnsTheLastTreeAndItsSmokeMakesACloud()
        {
            TestGame game = TestGame.PlayAt(6800);
            Tree tree4 = game.Components.OfType<Tree>().Last();
            game.AimAt(0);
            // Sixty frames of fire leave the tree Healthy and 30 more make it Burning, so it
            // catches somewhere between 60 and 90 frames.
            Cast(game, 60);
            Assert.Equal(Tree.TreeState.Healthy, tree4.m_State);
            Cast(game, 30);
            Assert.Equal(Tree.TreeState.Burning, tree4.m_State);
            // While the tree burns, exactly one cloud exists after 310 frames, and the tree is
            // Burned 200 frames after that.
            game.Steps(310);
            Assert.Single(game.Components.OfType<Cloud2>());
            game.Steps(200);
            Assert.Equal(Tree.TreeState.Burned, tree4.m_State);
        }

        [Fact]
        public void FireOnAWaterfallOpensItsBlockerAndACloudForms()
        {
            TestGame game = TestGame.PlayAt(1850);
            // Holding D stops between 1840 and 1866, the same stop at the waterfall that WalkTests
            // reaches.
            game.Steps(30, Keys.D);
            Assert.InRange(game.Lych.XPosition, 1840, 1866);
            Water water1 = game.Components.OfType<Water>().First();
            game.AimAt(90);
            Cast(game, 60);
            // Sixty frames of fire aimed below the Lych set the first waterfall to frame 14, after
            // which D carries the Lych past 1950.
            Assert.Equal(14, water1.FrameNum);

            game.Steps(100, Keys.D);
            Assert.True(game.Lych.XPosition > 1950);
            game.Steps(300);
            Assert.Single(game.Components.OfType<Cloud2>());
        }

        [Fact]
        public void HayFeverStopsTheLychUntilFireBurnsTheField()
        {
            TestGame game = TestGame.PlayAt(6500);
            FlowerField.FlowerField field = game.Get<FlowerField.FlowerField>();
            game.Steps(30, Keys.D);
            // While the field is Healthy, 30 frames of D leave x at 6500.
            Assert.Equal(6500, game.Lych.XPosition, 0);

            game.AimAt(45);
            // Five frames of fire are not enough; 20 in all set the field Burning and create four
            // fire components.
            Cast(game, 5);
            Assert.Equal(FlowerState.Healthy, field.m_State);
            Cast(game, 15);
            Assert.Equal(FlowerState.Burning, field.m_State);
            Assert.Equal(4, game.Components.OfType<FlowerField.FlowerFieldFire>().Count());
            game.Steps(30, Keys.D);
            Assert.True(game.Lych.XPosition > 6550);
            game.Steps(280);
            Assert.Equal(FlowerState.BurnedOut, field.m_State);
        }

        [Fact]
        public void WindPushesACloudAndAimedBelowLaunchesTheLych()
        {
            TestGame game = TestGame.PlayAt(328);
            game.AimAt(0);
            Cloud2 cloud = new Cloud2(game, 600, 478, 5000);
            cloud.FadeIn();
            SwitchSpell(game);
            float cloudX = cloud.Position.X;
            Cast(game, 1);
            game.Steps(30);
            Assert.True(cloud.Position.X > cloudX + 100);

            float ground = game.Lych.YPosition;
            game.AimAt(90);
            // Waiting 40 frames lets the wind's one-cast-in-40-frames limit pass before the second
            // cast.
            game.Steps(40);
            Cast(game, 1);
            float highest = ground;
            // y grows downward, so the smallest y over 40 frames is the highest point, and it must
            // be more than 100 above the ground y.
            for (int i = 0; i < 40; i++)
            {
                game.Step();
                highest = Math.Min(highest, game.Lych.YPosition);
            }
            Assert.True(highest < ground - 100);
        }
    }
}
