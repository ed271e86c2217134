/*
 * Checks that Sparkles reuses dead particles and stops on a clear request, and that heat turns a
 * Tree to burning and steps a Water's frames, each on a fresh TestGame.
 */
using System.Linq;
using Quadaza.ObjectSystem;
using Xunit;

namespace Quadaza.Tests
{
    public class HeatAndParticleTests
    {
        [Fact]
        public void ParticlesSpawnArePooledWhenDeadAndClearOnRequest()
        {
            TestGame game = new TestGame();
            Sparkles sparkles = new Sparkles(game, "Images/Particles/Sparkle");
            sparkles.Initialize();
            sparkles.d_LifeMin_Particle = 2;
            sparkles.d_LifeMax_Particle = 2;
            // Physics bodies are counted before spawning; with emitting off, ten updates must add
            // none.
            int bodies = game.PhysicsSimulator.BodyList.Count;
            sparkles.Emitting = false;
            for (int i = 0; i < 10; i++)
                sparkles.Update(TestGame.Frame);
            Assert.Equal(bodies, game.PhysicsSimulator.BodyList.Count);
            sparkles.Emitting = true;
            for (int i = 0; i < 30; i++)
                sparkles.Update(TestGame.Frame);
            // One spawns each update, but dead ones are reused instead of made anew.
            Assert.InRange(game.PhysicsSimulator.BodyList.Count - bodies, 3, 6);

            // The emitter never ages out, so only the clear request stops its spawning.
            sparkles.RequestClear = true;
            // One update after the request the emitter is not yet dead; five more are expected to
            // finish it, leaving it inactive.
            sparkles.Update(TestGame.Frame);
            Assert.False(sparkles.Dead);
            for (int i = 0; i < 5; i++)
                sparkles.Update(TestGame.Frame);
            Assert.True(sparkles.Dead);
            Assert.False(sparkles.Active);
        }

        [Fact]
        public void ATreeBurnsOnlyOnceHeatHasDrainedItsColour()
        {
            TestGame game = new TestGame();
            Tree tree = game.Components.OfType<Tree>().First();
            // 69 heats leave the tree healthy and three more, 72 in all, set it burning.
            for (int i = 0; i < 69; i++)
                tree.AddHeat();
            Assert.Equal(Tree.TreeState.Healthy, tree.m_State);
            for (int i = 0; i < 3; i++)
                tree.AddHeat();
            Assert.Equal(Tree.TreeState.Burning, tree.m_State);
        }

        [Fact]
        public void AWaterfallAdvancesAFrameEveryFourHeatsUpToFourteen()
        {
            TestGame game = new TestGame();
            Water water = game.Components.OfType<Water>().First();
            // Three heats keep frame 0 and the fourth gives frame 1; 104 heats would reach 26
            // frames at one per four, so 14 is expected as the cap.
            for (int i = 0; i < 3; i++)
                water.AddHeat();
            Assert.Equal(0, water.FrameNum);
            water.AddHeat();
            Assert.Equal(1, water.FrameNum);
            for (int i = 0; i < 100; i++)
                water.AddHeat();
            Assert.Equal(14, water.FrameNum);
        }
    }
}
