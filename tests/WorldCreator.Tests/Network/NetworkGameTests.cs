/*
 * Runs the game's own packet handling against a second session in this process. GameLobbyNetwork
 * is given one side's session, Game1.gameWorld is swapped for a test World, and remote player 0 is
 * bound to the other side's gamer. The constructor creates the host, finds it, and joins on a
 * worker thread while pumping the host, so each test starts with a connected pair. Packets are
 * built by hand with PacketWriter and sent with SendData; ReceiveUntil then calls
 * lobby.updateRemotePlayers inside fixture.Run until the expected effect shows. Dispose restores
 * the lobby's session and the world captured at construction and deactivates the remote player,
 * then disposes both sessions.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading.Tasks;
using _2D_World_Creator_Online;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Graphics.PackedVector;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using WorldCreator.Tests.Net;
using Xunit;

namespace WorldCreator.Tests.Network
{
    // The game's own packet code (GameLobbyNetwork, World, NetworkPlayer) on one side of a session,
    // the other process played by a second session of this test process, over loopback.
    [Collection("Game")]
    public class NetworkGameTests : IDisposable
    {
        readonly GameFixture fixture;
        /// <summary>
        /// The lobby, world and session are captured when the test is constructed, so Dispose can
        /// put the game back the way it found it.
        /// </summary>
        readonly GameLobbyNetwork lobby = Game1.titleScreen.gameLobbyNetwork;
        readonly World world = Game1.gameWorld;
        readonly NetworkSession held = Game1.titleScreen.gameLobbyNetwork.networkSession;
        readonly NetworkSession host, client;

        public NetworkGameTests(GameFixture fixture)
        {
            this.fixture = fixture;
            Loopback.UseFreePort();

            host = NetworkSession.Create(NetworkSessionType.SystemLink, Loopback.Gamers("Host"), 8, 0, null);
            // Takes the first session found; the fresh port from UseFreePort is what ties this
            // search to the host just created.
            AvailableNetworkSession found = NetworkSession.Find(NetworkSessionType.SystemLink, Loopback.Gamers("Guest"), null)[0];
            Task<NetworkSession> joining = Task.Run(() => NetworkSession.Join(found));
            // The host is pumped while the worker thread joins.
            Loopback.Pump(() => joining.IsCompleted, host);
            client = joining.Result;
        }

        public void Dispose()
        {
            fixture.Run(() =>
            {
                lobby.networkSession = held;
                Game1.gameWorld = world;
                // Remote player 0 was activated by Play, so it is deactivated here before the
                // sessions go away.
                Game1.remotePlayers[0].deactivate();
            });
            host.Dispose();
            client.Dispose();
            Environment.SetEnvironmentVariable("WORLDCREATOR_NET_PORT", null);
        }

        // The game plays one side: its lobby holds that side's session (the game then updates it
        // every frame) and a remote player stands for the other side's gamer.
        void Play(NetworkSession side, NetworkGamer other, World sideWorld)
        {
            fixture.Run(() =>
            {
                lobby.networkSession = side;
                Game1.gameWorld = sideWorld;
                Game1.remotePlayers[0].activate(other);
            });
        }

        // As the game reads what arrives in a network game, until the remote player shows it.
        void ReceiveUntil(Func<bool> shown)
        {
            Stopwatch waited = Stopwatch.StartNew();
            bool done = false;
            // Each round is a single Run that reads the arrived packets once and then checks the
            // condition; after ten seconds the assert fails the test.
            while (!done && waited.Elapsed < TimeSpan.FromSeconds(10))
            {
                fixture.Run(() =>
                {
                    lobby.updateRemotePlayers(new GameTime());
                    done = shown();
                });
            }
            Assert.True(done);
        }

        [Fact]
        public void AClientJoiningInProgressDownloadsTheHostsWorld()
        {
            // Two screens of the hosted world are changed, (42,7) and (42,8), and a spawn point is
            // set; all of these are compared after the download.
            World hosted = new World();
            hosted.changeBlockReference(42, 7, 9, 19, 0, 12);
            hosted.changeBlockReference(42, 8, 0, 0, 1, 300);
            hosted.updateSpawnPoint(42, 7, 8, 3);
            // The game plays the host, and remote player 0 stands for the client, which is
            // AllGamers[1] on the host.
            Play(host, host.AllGamers[1], hosted);

            // GameLobbyNetwork.requestWorldDataFromHost
            PacketWriter request = new PacketWriter();
            // The request is byte 3 followed by 255, the byte that ends a packet in the reading
            // loop below.
            request.Write((byte)3);
            request.Write((byte)255);
            client.LocalGamers[0].SendData(request, SendDataOptions.Reliable, client.Host);
            Loopback.Pump(() => host.LocalGamers[0].IsDataAvailable, client);
            // One game update on the host side reads the request and starts the transfer.
            fixture.Run(() => lobby.updateRemotePlayers(new GameTime()));

            // as GameLobbyNetwork.recieveWorldData reads the host's packets, until packet 2
            World downloaded = new World();
            PacketReader reader = new PacketReader();
            bool done = false;
            // Packets are read one at a time; an id of 255 ends a packet and the next one is read,
            // until id 2 ends the whole transfer.
            while (!done)
            {
                Loopback.Pump(() => client.LocalGamers[0].IsDataAvailable, client);
                client.LocalGamers[0].ReceiveData(reader, out NetworkGamer sender);
                Assert.True(sender.IsHost);
                for (byte id = reader.ReadByte(); id != 255 && !done; id = reader.ReadByte())
                {
                    // Id 0 carries the base world and id 1 one world screen, each read straight
                    // into the downloaded World.
                    if (id == 0) downloaded.loadBaseWorld(reader);
                    else if (id == 1) downloaded.loadWorldScreen(reader);
                    else done = id == 2;
                }
            }
            // The transfer runs while requesterThreadActive is true, so the test waits for it to
            // clear; otherwise Dispose could swap the world while the lobby is still sending.
            FieldInfo sending = typeof(GameLobbyNetwork).GetField("requesterThreadActive", BindingFlags.NonPublic | BindingFlags.Instance);
            Loopback.Pump(() => !(bool)sending.GetValue(lobby), client);

            // Both counts are 2 because exactly two screens, (42,7) and (42,8), were changed in
            // the hosted world.
            Assert.Equal(2, downloaded.chunksDownloaded);
            Assert.Equal(2, downloaded.totalChunksToDowload);
            Assert.Equal(hosted.worldScreens[42, 7].blockRefs, downloaded.worldScreens[42, 7].blockRefs);
            Assert.Equal(hosted.worldScreens[42, 8].blockRefs, downloaded.worldScreens[42, 8].blockRefs);
            Assert.Equal(new[] { 42, 7, 8, 3 }, new[] { downloaded.spawnI, downloaded.spawnJ, downloaded.spawnK, downloaded.spawnL });
        }

        [Fact]
        public void TheOtherPlayersMovesClothesAndBlockEditsAppear()
        {
            // Block (42,7,3,5,0) starts as 11, so the id-12 edit below can be seen to clear it to
            // 0.
            World played = new World();
            played.changeBlockReference(42, 7, 3, 5, 0, 11);
            // The game plays the client, and remote player 0 stands for the host.
            Play(client, client.Host, played);
            PacketWriter writer = new PacketWriter();

            // block edits queued as LocalPlayer.addBlockArray and ScreenManager write them, then LocalPlayer.sendData
            writer.Write((byte)10);
            // Id 10 carries five coordinate bytes and then an int block reference, 12, which the
            // test later reads back at (42,7,4,5,0).
            writer.Write(new byte[] { 42, 7, 4, 5, 0 });
            writer.Write(12);
            writer.Write((byte)12);
            // Id 12 carries only five coordinate bytes, and the block there is expected to read 0
            // afterwards.
            writer.Write(new byte[] { 42, 7, 3, 5, 0 });
            writer.Write((byte)4);
            // Id 4 carries the position packed as a HalfVector2, which the test expects back as
            // the target position (1000, 500).
            writer.Write(new HalfVector2(new Vector2(1000, 500)).PackedValue);
            writer.Write((byte)64);
            writer.Write((byte)0x09); // body faces right, head left, jumped
            writer.Write((byte)6);
            writer.Write((ushort)1024);
            writer.Write((byte)255);
            // With no recipient given, the packet goes to every gamer in the session; the same
            // writer is then reused to build the next packet.
            host.LocalGamers[0].SendData(writer, SendDataOptions.Reliable);
            // LocalPlayer.updateClothingSelection
            writer.Write((byte)7);
            foreach (ushort clothing in new ushort[] { 5006, 6007, 7008, 8009 })
                writer.Write(clothing);
            writer.Write((byte)255);
            host.LocalGamers[0].SendData(writer, SendDataOptions.Reliable);

            NetworkPlayer remote = Game1.remotePlayers[0];
            // Waits on the value from the clothing packet, the second packet sent.
            ReceiveUntil(() => remote.torsoArmour.reference == 6007);

            Assert.Equal(new Vector2(1000, 500), remote.targetPosition);
            // Expected from the head bit of the 0x09 flags byte.
            Assert.Equal(SpriteEffects.FlipHorizontally, remote.headFlip);
            Assert.Equal(12, played.getBlockReference(42, 7, 4, 5, 0));
            Assert.Equal(0, played.getBlockReference(42, 7, 3, 5, 0));
        }

        // World data (packets 0 and 1, as GameLobbyNetwork.transferWorldDataToSpecificRecipient writes
        // them for a client joining in progress) that reaches a player in the game is read past.
        [Fact]
        public void WorldDataForAnotherClientIsReadPastInTheGame()
        {
            World played = new World();
            Play(client, client.Host, played);
            World hosted = new World();
            hosted.changeBlockReference(42, 7, 9, 19, 0, 12);
            PacketWriter writer = new PacketWriter();

            // The base world and one screen are sent as in a transfer to another client, followed
            // by a position packet.
            hosted.packetBaseWorld(writer);
            host.LocalGamers[0].SendData(writer, SendDataOptions.ReliableInOrder);
            writer.Write((byte)1);
            writer.Write(42);
            writer.Write(7);
            hosted.worldScreens[42, 7].packageWorldScreen(writer);
            writer.Write((byte)2);
            writer.Write((byte)255);
            host.LocalGamers[0].SendData(writer, SendDataOptions.ReliableInOrder);
            writer.Write((byte)4);
            writer.Write(new HalfVector2(new Vector2(1000, 500)).PackedValue);
            writer.Write((byte)0);
            writer.Write((byte)0);
            writer.Write((byte)255);
            // The position packet goes last, so seeing its position on the remote player means the
            // world packets before it have been read.
            host.LocalGamers[0].SendData(writer, SendDataOptions.InOrder);

            ReceiveUntil(() => Game1.remotePlayers[0].targetPosition == new Vector2(1000, 500));

            // The screen stays unaltered, which shows that packet 1 was read past and not applied
            // to the world in play.
            Assert.False(played.worldScreens[42, 7].altered);
        }

        [Fact]
        public void StartInTheLobbyStartsTheGameOnceWithTwoPlayersOnTheHost()
        {
            int started = 0;
            host.GameStarted += (s, e) => started++;
            fixture.Run(() =>
            {
                // Both local players' active flags are saved and restored inside the same Run, so
                // other tests keep their own players.
                bool[] active = { Game1.localPlayers[0].active, Game1.localPlayers[1].active };
                lobby.networkSession = host;
                Game1.localPlayers[0].active = Game1.localPlayers[1].active = true;
                GameFixture.Press(0, Buttons.Start);
                // The private lobby update is called directly after the press; host.Update then
                // raises the GameStarted event.
                typeof(GameLobbyNetwork).GetMethod("updateGameLobby", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lobby, null);
                host.Update();
                Game1.localPlayers[0].active = active[0];
                Game1.localPlayers[1].active = active[1];
            });

            // Exactly one start even with two local players active on the host.
            Assert.Equal(1, started);
        }

        [Fact]
        public void TheHostLeavingEndsTheSessionAndBringsTheClientBackToTheTitle()
        {
            Play(client, client.Host, world);
            fixture.Run(() =>
            {
                MethodInfo ended = typeof(GameLobbyNetwork).GetMethod("networkSession_SessionEnded", BindingFlags.NonPublic | BindingFlags.Instance);
                // The lobby's private SessionEnded handler is attached to the client by hand, so
                // the session ending runs the game's own handling.
                client.SessionEnded += (EventHandler<NetworkSessionEndedEventArgs>)ended.CreateDelegate(typeof(EventHandler<NetworkSessionEndedEventArgs>), lobby);
                Game1.titleScreen.state = TitleScreen.State.gameLobbyNetwork;
            });

            host.Dispose();
            // No session is passed to Pump: the game updates the lobby's client session every
            // frame, and the test only waits until the client is disposed.
            Loopback.Pump(() => client.IsDisposed);

            fixture.Run(() =>
            {
                Assert.Equal(Game1.GameState.title, Game1.gameState);
                Assert.Equal(TitleScreen.State.title, Game1.titleScreen.state);
            });
        }
    }
}
