using System;
using Microsoft.Xna.Framework;
using Xunit;

namespace WorldCreator.Tests
{
    /// <summary>
    /// The one MonoGame Game of the test process (a second Game in one process crashes), made once and
    /// shared by every test class of the "Game" collection. RunOneFrame creates the graphics device and
    /// initialises the game without entering the blocking Run() loop.
    /// </summary>
    public class GameFixture : IDisposable
    {
        public class TestGame : Game
        {
            public GraphicsDeviceManager Graphics;

            public TestGame()
            {
                Graphics = new GraphicsDeviceManager(this);
                Graphics.PreferredBackBufferWidth = 1280;
                Graphics.PreferredBackBufferHeight = 720;
                Content.RootDirectory = "Content";
            }
        }

        public TestGame Game { get; private set; }

        public GameFixture()
        {
            Game = new TestGame();
            Game.RunOneFrame();
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
