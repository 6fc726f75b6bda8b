/*
 * Tests the session layer's find, join, ready, start and leave behaviour, using a host and a
 * client in this process over SystemLink on loopback. The constructor picks a new port for each
 * test. Host and Join add every session they make to a list, so Dispose can release them all and
 * clear the port variable. Join runs the blocking NetworkSession.Join on a worker thread while
 * Pump keeps updating the host. Tests then Pump until the events or flags they wait for arrive,
 * and fail after ten seconds.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using Xunit;

namespace WorldCreator.Tests.Net
{
    // A host and a client session of this one process, over loopback on a free port.
    [Collection("Game")]
    public class NetworkSessionTests : IDisposable
    {
        /// <summary>
        /// Every session the tests create, kept so Dispose releases them even when an assertion
        /// fails partway through.
        /// </summary>
        readonly List<NetworkSession> sessions = new List<NetworkSession>();

        public NetworkSessionTests()
        {
            Loopback.UseFreePort();
        }

        public void Dispose()
        {
            foreach (NetworkSession session in sessions)
                session.Dispose();
            Environment.SetEnvironmentVariable("WORLDCREATOR_NET_PORT", null);
        }

        static AvailableNetworkSessionCollection Find()
        {
            // Searches with a profile named "Guest"; the joined gamer later shows up as "Guest1".
            return NetworkSession.EndFind(NetworkSession.BeginFind(NetworkSessionType.SystemLink, Loopback.Gamers("Guest"), null, null, null));
        }

        NetworkSession Host()
        {
            // Allows 8 gamers with 0 private slots, so a found session shows 7 open public slots,
            // 8 minus the host.
            NetworkSession host = NetworkSession.EndCreate(NetworkSession.BeginCreate(NetworkSessionType.SystemLink, Loopback.Gamers("Host"), 8, 0, null, null, null));
            sessions.Add(host);
            return host;
        }

        // As the game does: on a worker thread, while the host's game keeps calling Update.
        NetworkSession Join(NetworkSession host, AvailableNetworkSession found)
        {
            Task<NetworkSession> joining = Task.Run(() => NetworkSession.Join(found));
            Loopback.Pump(() => joining.IsCompleted, host);
            // Result is safe to read without blocking here, because Pump has already asserted that
            // the task completed.
            sessions.Add(joining.Result);
            return joining.Result;
        }

        static string Describe(NetworkGamer gamer)
        {
            // Builds strings such as "Host1 local host" or "Guest1 local", so one list comparison
            // checks names, locality and host role.
            return gamer.Gamertag + (gamer.IsLocal ? " local" : "") + (gamer.IsHost ? " host" : "");
        }

        [Fact]
        public void FindListsTheHostsSessionOnlyWhileAHostListens()
        {
            // With no host created yet on this fresh port, the search must come back empty.
            Assert.Empty(Find());

            Host();
            AvailableNetworkSession found = Assert.Single(Find());

            Assert.Equal("Host1", found.HostGamertag);
            Assert.Equal(7, found.OpenPublicGamerSlots);
        }

        [Fact]
        public void JoiningRaisesGamerJoinedForEveryGamerOnBothSides()
        {
            NetworkSession host = Host();
            List<string> onHost = new List<string>(), onClient = new List<string>();
            host.GamerJoined += (s, e) => onHost.Add(Describe(e.Gamer));
            NetworkSession client = Join(host, Find()[0]);
            // Subscribed only after Join returns, yet the test expects both gamers here too, so
            // the client's joins are raised during its later updates.
            client.GamerJoined += (s, e) => onClient.Add(Describe(e.Gamer));

            Loopback.Pump(() => onHost.Count == 2 && onClient.Count == 2, host, client);

            // Both sides list the host first and then the guest; only the local and host markers
            // differ.
            Assert.Equal(new[] { "Host1 local host", "Guest1" }, onHost);
            Assert.Equal(new[] { "Host1 host", "Guest1 local" }, onClient);
        }

        [Fact]
        public void JoiningASessionWhoseHostHasGoneFailsWithAJoinError()
        {
            NetworkSession host = Host();
            AvailableNetworkSession found = Find()[0];
            // The session was found while the host existed, and the host is disposed before the
            // join, which is what makes Join fail with SessionNotFound.
            host.Dispose();

            // Join is called directly, not through the Join helper, because here it is expected to
            // throw.
            NetworkSessionJoinException error = Assert.Throws<NetworkSessionJoinException>(() => NetworkSession.Join(found));

            Assert.Equal(NetworkSessionJoinError.SessionNotFound, error.JoinError);
        }

        [Fact]
        public void ReadyFlagsAndTheStartOfTheGameReachTheOtherProcess()
        {
            NetworkSession host = Host();
            NetworkSession client = Join(host, Find()[0]);
            bool started = false;
            client.GameStarted += (s, e) => started = true;

            client.LocalGamers[0].IsReady = !client.LocalGamers[0].IsReady;
            host.LocalGamers[0].IsReady = true;
            host.StartGame();
            // Pumps both sides until the client has seen the start and the host has seen the
            // guest's ready flag.
            Loopback.Pump(() => started && host.AllGamers[1].IsReady, host, client);

            Assert.True(started);
            Assert.True(host.AllGamers[1].IsReady);
            Assert.True(client.AllGamers[0].IsReady);
            Assert.Equal(NetworkSessionState.Playing, client.SessionState);
        }

        [Fact]
        public void TheHostLeavingEndsTheSessionForTheClient()
        {
            NetworkSession host = Host();
            NetworkSession client = Join(host, Find()[0]);
            NetworkSessionEndedEventArgs ended = null;
            client.SessionEnded += (s, e) => ended = e;

            host.Dispose();
            // Only the client is pumped, since the host is already disposed.
            Loopback.Pump(() => ended != null, client);

            Assert.Equal(NetworkSessionEndReason.HostEndedSession, ended.EndReason);
        }

        [Fact]
        public void AClientLeavingRaisesGamerLeftOnTheHost()
        {
            NetworkSession host = Host();
            NetworkSession client = Join(host, Find()[0]);
            NetworkGamer left = null;
            host.GamerLeft += (s, e) => left = e.Gamer;

            client.Dispose();
            Loopback.Pump(() => left != null, host);

            Assert.Equal("Guest1", left.Gamertag);
            // After the guest leaves, the host itself is the only gamer still listed.
            Assert.Single(host.AllGamers);
        }
    }
}
