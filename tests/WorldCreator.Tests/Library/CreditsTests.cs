/*
 * Checks when Credits.update reports leaving. It does so only for B down in this frame and up in
 * the last, so a B held over from the previous frame and a newly pressed A both keep the credits
 * open.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using MyFirstLibrary;
using Xunit;

namespace WorldCreator.Tests.Library
{
    public class CreditsTests
    {
        [Theory]
        [InlineData(Buttons.B, false, true)]
        [InlineData(Buttons.B, true, false)]
        [InlineData(Buttons.A, false, false)]
        public void CreditsAreLeftWhenBIsPressed(Buttons button, bool heldLastFrame, bool leaves)
        {
            ControllingPlayers players = new ControllingPlayers();
            players.old[0] = heldLastFrame ? new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, button) : new GamePadState();
            players.current[0] = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, button);

            Credits credits = new Credits(null, 1f, new Rectangle(0, 0, 1280, 720));
            Assert.Equal(leaves, credits.update(new GameTime(), players));
        }
    }
}
