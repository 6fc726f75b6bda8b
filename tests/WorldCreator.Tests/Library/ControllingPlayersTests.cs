/*
 * Exercises ControllingPlayers on its own, with the current and old arrays filled by hand.
 * initialiseControllingPlayer and initialiseNewPlayer claim slots for pads showing START. update
 * carries this frame's state into old, and buttonPressed tells a new press apart from one held
 * since that update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using MyFirstLibrary;
using Xunit;

namespace WorldCreator.Tests.Library
{
    // No pad is attached here: GamePad.GetState reads nothing, so each "frame" sets the states on the arrays.
    public class ControllingPlayersTests
    {
        static GamePadState pad(params Buttons[] buttons)
        {
            return new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, buttons);
        }

        /// <summary>
        /// Returns a players object whose slot 0 is claimed by the pad at index padSlot.
        /// </summary>
        static ControllingPlayers claimSlot0(int padSlot)
        {
            ControllingPlayers players = new ControllingPlayers();
            players.current[padSlot] = pad(Buttons.Start);
            Assert.True(players.initialiseControllingPlayer());
            return players;
        }

        [Fact]
        public void StartClaimsSlot0AndAHeldButtonIsPressedOnlyOnce()
        {
            ControllingPlayers players = new ControllingPlayers();
            // No pad shows START, so slot 0 stays free.
            Assert.False(players.initialiseControllingPlayer());

            players.current[2] = pad(Buttons.Start);
            Assert.True(players.initialiseControllingPlayer());
            // The pad at index 2 is PlayerIndex.Three, and it takes slot 0.
            Assert.Equal(PlayerIndex.Three, players.returnControllingPlayer[0]);

            players.update();
            players.current[0] = pad(Buttons.Start, Buttons.A);
            // START was already down before update, so it counts as held; A is new, so it counts
            // as pressed.
            Assert.False(players.buttonPressed(0, Buttons.Start));
            Assert.True(players.buttonPressed(0, Buttons.A));

            players.update();
            players.current[0] = pad(Buttons.A);
            Assert.False(players.buttonPressed(0, Buttons.A));
            Assert.True(players.buttonHeld(0, Buttons.A));
        }

        [Fact]
        public void SecondPadDropsIntoSlot1ButThePadInSlot0CannotTakeIt()
        {
            ControllingPlayers players = claimSlot0(0);

            players.update(); // START released
            players.update();
            players.current[0] = pad(Buttons.Start);
            // The pad already bound to slot 0 is refused for slot 1, even with START down.
            Assert.False(players.initialiseNewPlayer(1, 4, false, true));

            players.current[3] = pad(Buttons.Start);
            // The fourth pad's START takes slot 1, while slot 0 keeps pad One.
            Assert.True(players.initialiseNewPlayer(1, 4, false, true));
            Assert.Equal(PlayerIndex.One, players.returnControllingPlayer[0]);
            Assert.Equal(PlayerIndex.Four, players.returnControllingPlayer[1]);

            // Game1 copies old into current after a drop-in: the joining START must not count next frame
            players.current[1] = players.old[1];
            players.update();
            players.current[1] = pad(Buttons.Start);
            Assert.False(players.buttonPressed(1, Buttons.Start));
        }

        [Fact]
        public void ClearPlayerFreesThePadForAnotherSlot()
        {
            ControllingPlayers players = claimSlot0(0);
            players.current[2] = pad(Buttons.Start);
            Assert.True(players.initialiseNewPlayer(1, 4, false, true));

            // Clearing slot 1 frees pad Three and leaves no gamer on that slot, so the same pad
            // can then claim slot 3.
            players.clearPlayer(1);
            players.update(); // START released
            players.update();
            players.current[1] = pad(Buttons.Start);
            Assert.True(players.initialiseNewPlayer(3, 4, false, true));
            Assert.Equal(PlayerIndex.Three, players.returnControllingPlayer[3]);
            Assert.Null(players.returnGamer[1]);
        }

        [Theory]
        [InlineData(0f, 1f, Buttons.LeftThumbstickUp)]
        [InlineData(0f, -1f, Buttons.LeftThumbstickDown)]
        [InlineData(-1f, 0f, Buttons.LeftThumbstickLeft)]
        [InlineData(1f, 0f, Buttons.LeftThumbstickRight)]
        public void ThumbstickDirectionsActAsButtons(float x, float y, Buttons direction)
        {
            // A full tilt on one axis stands for the matching direction button.
            GamePadState pushed = new GamePadState(new Vector2(x, y), Vector2.Zero, 0, 0, new Buttons[0]);
            ControllingPlayers players = new ControllingPlayers();
            players.current[0] = pushed;
            Assert.True(players.buttonPressed(0, direction));
            Assert.True(players.buttonHeld(0, direction));

            // After update the same tilt counts as held, not as pressed.
            players.update();
            players.current[0] = pushed;
            Assert.False(players.buttonPressed(0, direction));
        }
    }
}
