using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Threading;
using _2D_World_Creator_Online;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace WorldCreator.Tests
{
    /// <summary>
    /// The one MonoGame Game of the test process (a second Game in one process crashes): the game
    /// itself, running its own loop on a thread of its own, shared by every test class of the "Game"
    /// collection. It is ready once the game has shown its logo, loaded its content and reached the
    /// title. Tests hand their steps to the game's thread with Run, between two of the game's frames.
    /// </summary>
    public class GameFixture : IDisposable
    {
        public Game1 Game { get; private set; }

        private readonly BlockingCollection<Action> steps = new BlockingCollection<Action>();
        private readonly ManualResetEventSlim ready = new ManualResetEventSlim(false);
        private readonly Thread thread;

        public GameFixture()
        {
            // Game.Run blocks its thread for the game's whole life, so the game gets its own
            // thread and the constructor only waits.
            thread = new Thread(() =>
            {
                Game = new Game1();
                Game.Components.Add(new Stepper(this));
                Game.Run();
            });
            thread.Start();
            // Set by Stepper once the game reaches the title.
            ready.Wait();
        }

        /// <summary>
        /// Queues the step for the game's next update and blocks until it has run. An exception is
        /// rethrown on the test's thread with its original stack trace. done is set even after a
        /// failure, so the wait always ends.
        /// </summary>
        public void Run(Action step)
        {
            ExceptionDispatchInfo failure = null;
            ManualResetEventSlim done = new ManualResetEventSlim(false);
            steps.Add(() =>
            {
                try { step(); }
                catch (Exception e) { failure = ExceptionDispatchInfo.Capture(e); }
                done.Set();
            });
            done.Wait();
            failure?.Throw();
        }

        /// <summary>Lets the game run its frames until done holds.</summary>
        public void WaitFor(Func<bool> done, int seconds = 120)
        {
            Stopwatch watch = Stopwatch.StartNew();
            bool reached = false;
            while (!reached && watch.Elapsed.TotalSeconds < seconds)
            {
                Thread.Sleep(20);
                Run(() => reached = done());
            }
            Assert.True(reached, "the game did not get there in time");
        }

        /// <summary>This frame the slot's pad holds the buttons, last frame it held none.</summary>
        public static void Press(int slot, params Buttons[] buttons)
        {
            // Only this slot changes. An empty old state makes the buttons count as newly pressed.
            Game1.controllingPlayers.old[slot] = new GamePadState();
            Game1.controllingPlayers.current[slot] = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, buttons);
        }

        public void Dispose()
        {
            // Exit is called on the game's thread. Join then waits at most 10 s for the loop to
            // end.
            Run(() => Game.Exit());
            thread.Join(10000);
        }

        private class Stepper : GameComponent
        {
            private readonly GameFixture fixture;

            public Stepper(GameFixture fixture) : base(fixture.Game) { this.fixture = fixture; }

            /// <summary>
            /// Runs inside the game's update, so every queued step sees the game between two
            /// frames. All waiting steps are drained in one frame.
            /// </summary>
            public override void Update(GameTime gameTime)
            {
                if (Game1.gameState == Game1.GameState.title)
                    fixture.ready.Set();
                while (fixture.steps.TryTake(out Action step))
                    step();
            }
        }
    }

    /// <summary>
    /// xUnit makes one GameFixture for all the classes in this collection and does not run their
    /// tests in parallel.
    /// </summary>
    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
