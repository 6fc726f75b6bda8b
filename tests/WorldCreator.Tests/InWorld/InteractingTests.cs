/*
 * Tests what the action buttons do to items beside the player inside a local world. Each test
 * starts a game through LocalGame's Start, places blocks with Put at (k, l, layer) and reads them
 * back with Block after pressing buttons and letting frames pass with Play. Items sit on layer 1
 * and wires on layer 3. The InlineData pairs give a block id before and after an action, so a
 * change of id is how the tests see a door open, a light toggle or a wire carry current.
 */
using Microsoft.Xna.Framework.Input;
using Xunit;
using static WorldCreator.Tests.InWorld.LocalGame;

namespace WorldCreator.Tests.InWorld
{
    using _2D_World_Creator_Online;

    /// <summary>
    /// Shares the game with the front-end tests; all tests in the collection run one at a time.
    /// </summary>
    [Collection("Game")]
    public class InteractingTests
    {
        private readonly GameFixture fixture;

        public InteractingTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        // X on the item in front: a door opens away from the player, a light goes off, a trap door opens,
        // a switch flips, a chair turns round
        [Theory]
        [InlineData(260, 262)]
        [InlineData(279, 278)]
        [InlineData(270, 271)]
        [InlineData(287, 286)]
        [InlineData(298, 299)]
        public void XInteractsWithTheItemInFront(int item, int after)
        {
            fixture.Run(() =>
            {
                Start();
                // The item stands in column 11 on row Floor - 1.
                Put(Floor - 1, 11, 1, item);

                PressFacingRight(Buttons.X);

                Assert.Equal(after, Block(Floor - 1, 11, 1));
            });
        }

        // B: sit on a chair (A or B stands up again), change the TV channel, switch the stereo's music
        [Theory]
        [InlineData(298, 4)]
        [InlineData(427, 1)]
        [InlineData(429, 1)]
        public void BSitsOrSwitchesTheTelevisionAndStereo(int item, int state)
        {
            fixture.Run(() =>
            {
                LocalPlayer player = Start();
                Put(Floor - 1, 11, 1, item);

                PressFacingRight(Buttons.B);
                // Sitting puts the player in state 4, while the television and stereo leave the
                // player in state 1.
                Assert.Equal(state, player.state);

                // A returns the player to state 1 in every case.
                Press(Buttons.A);
                Assert.Equal(1, player.state);
            });
        }

        [Fact]
        public void ASwitchOnAWireTogglesTheDoorAndLightOnIt()
        {
            fixture.Run(() =>
            {
                Start();
                // A wire on layer 3 links columns 11 to 13, under the switch, light and door
                // placed next.
                for (int l = 11; l <= 13; l++)
                    Put(Floor - 1, l, 3, 769);
                Put(Floor - 1, 11, 1, 287);
                Put(Floor - 1, 12, 1, 279);
                Put(Floor - 1, 13, 1, 260);

                PressFacingRight(Buttons.X);
                // Five frames give the current time to travel along the wire.
                Play(5);

                Assert.Equal(new[] { 286, 278, 262 }, new[] { Block(6, 11, 1), Block(6, 12, 1), Block(6, 13, 1) });
                Assert.Equal(770, Block(6, 13, 3)); // the wire passed the current on

                // The second flip returns all three items to their first ids.
                PressFacingRight(Buttons.X);
                Play(5);
                Assert.Equal(new[] { 287, 279, 260 }, new[] { Block(6, 11, 1), Block(6, 12, 1), Block(6, 13, 1) });
            });
        }

        // Rule: a channel passes the current on only its way (774 right, 771 up), never to its other wires
        [Theory]
        [InlineData(774, 278, 279)]
        [InlineData(771, 279, 278)]
        public void AChannelSendsTheCurrentOneWay(int channel, int lightRight, int lightUp)
        {
            fixture.Run(() =>
            {
                Start();
                // A wire runs under the switch at (6, 11) to the channel at (6, 12), which has a
                // wire below it at (6, 13) and one beside it at (5, 12), each under a light.
                Put(6, 11, 3, 769);
                Put(6, 12, 3, channel);
                Put(6, 13, 3, 769);
                Put(5, 12, 3, 769);
                Put(6, 11, 1, 287);
                Put(6, 13, 1, 279);
                Put(5, 12, 1, 279);

                PressFacingRight(Buttons.X);
                Play(5);

                // Only the light on the channel's own way changes from 279 to 278; the other keeps
                // 279.
                Assert.Equal(lightRight, Block(6, 13, 1));
                Assert.Equal(lightUp, Block(5, 12, 1));
            });
        }

        [Fact]
        public void XOnATransporterCarriesThePlayerAlongTheWireToTheOtherAndTheLastPlacedIsTheSpawn()
        {
            fixture.Run(() =>
            {
                LocalPlayer player = Start();
                // The wire joins columns 11 to 15, with one transporter already at column 15.
                for (int l = 11; l <= 15; l++)
                    Put(Floor - 1, l, 3, 769);
                Put(Floor - 1, 15, 1, 314);
                Press(Buttons.DPadRight, Buttons.DPadRight, Buttons.LeftShoulder); // futuristic items
                for (int c = 0; c < 7; c++)
                    Press(Buttons.DPadDown);

                // The second transporter lands at column 11, and because it was placed last, the
                // world's spawn moves to it.
                Use(RightFloor, true);
                Assert.Equal(314, Block(Floor - 1, 11, 1));
                Assert.Equal(new[] { LocalGame.I, LocalGame.J, Floor - 1, 11 }, new[] { Game1.gameWorld.spawnI, Game1.gameWorld.spawnJ, Game1.gameWorld.spawnK, Game1.gameWorld.spawnL });

                PressFacingRight(Buttons.X);
                // State 5 is the player being carried; after 300 frames the state is back to 1.
                Assert.Equal(5, player.state);
                Play(300);

                Assert.Equal(1, player.state);
                // Column from the player's centre: take off the screen offset J * 800, then divide
                // by 40 per column, so a centre at J * 800 + 610 gives 15.
                Assert.Equal(15, (player.boundingRect.Center.X - LocalGame.J * 800) / 40);
            });
        }
    }
}
