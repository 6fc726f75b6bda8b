/*
 * Checks the network lobby's session search with nobody listening. The search is started through
 * the private enterFindSession, and the lobby must stay in findingSession during that Run and show
 * findSession on a later one. The lobby's private state is read through Hidden and compared by its
 * name. The port variable is cleared in finally.
 */
using System;
using System.Reflection;
using System.Threading;
using _2D_World_Creator_Online;
using WorldCreator.Tests.Net;
using Xunit;
using static WorldCreator.Tests.Frontend.FrontendSteps;

namespace WorldCreator.Tests.Network
{
    // The network lobby's JOIN / Y search, with no host listening.
    [Collection("Game")]
    public class SessionSearchTests
    {
        readonly GameFixture fixture;

        public SessionSearchTests(GameFixture fixture) { this.fixture = fixture; }

        [Fact]
        public void ASearchThatFailsAtOnceComesBackToTheSessionsListOnTheGamesNextFrame()
        {
            GameLobbyNetwork lobby = Game1.titleScreen.gameLobbyNetwork;
            Loopback.UseFreePort();
            try
            {
                fixture.Run(() =>
                {
                    lobby.gameType = GameType.systemLink;
                    typeof(GameLobbyNetwork).GetMethod("enterFindSession", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lobby, null);
                    // nobody listens, so the search itself ends at once; the lobby hears of it next frame
                    SpinWait.SpinUntil(() => Hidden(lobby, "state").ToString() != "findingSession", 2000);
                    Assert.Equal("findingSession", Hidden(lobby, "state").ToString());
                });
                // A separate Run, after the game has had a frame, sees the lobby back at the
                // sessions list.
                fixture.Run(() => Assert.Equal("findSession", Hidden(lobby, "state").ToString()));
            }
            finally
            {
                Environment.SetEnvironmentVariable("WORLDCREATOR_NET_PORT", null);
            }
        }
    }
}
