/*
 * Checks StandardMenuScreen on its own: the codes that its update returns for moving, choosing and
 * going back, and where its option strings are placed for each alignment value.
 */
using _2D_World_Creator_Online;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using MyFirstLibrary;
using Xunit;

namespace WorldCreator.Tests.Library
{
    // The game's menu font: a SpriteFont needs the game's graphics device.
    [Collection("Game")]
    public class StandardMenuScreenTests
    {
        private readonly GameFixture fixture;

        public StandardMenuScreenTests(GameFixture fixture) { this.fixture = fixture; }

        [Fact]
        public void MenuWithoutANavigationSoundMovesChoosesAndGoesBack()
        {
            fixture.Run(() =>
            {
                // The menu starts on ONE, and the assertions below trace its codes: moving returns
                // -1, Start returns the highlighted index (1 after one down press), and Back
                // returns -2.
                StandardMenuScreen menu = new StandardMenuScreen(new[] { "ONE", "TWO" }, Game1.menuFont, 1f, 1.5f, new Vector2(640, 300), 1);
                GameFixture.Press(0, Buttons.DPadDown);
                Assert.Equal(-1, menu.update(Game1.controllingPlayers, 0));
                GameFixture.Press(0, Buttons.Start);
                Assert.Equal(1, menu.update(Game1.controllingPlayers, 0));
                GameFixture.Press(0, Buttons.Back);
                Assert.Equal(-2, menu.update(Game1.controllingPlayers, 0));
            });
        }

        [Fact]
        public void OptionStringsStandLeftCentredOrRightOfThePosition()
        {
            fixture.Run(() =>
            {
                string[] strings = { "OPTIONS" };
                float width = Game1.menuFont.MeasureString("OPTIONS").X;
                Vector2 position = new Vector2(640, 300);

                // With width as the measured text width, alignment 0 puts the left edge at x =
                // 640, alignment 1 puts it at 640 − width/2 to centre the text, and alignment 2
                // puts it at 640 − width so the text ends at the position.
                Assert.Equal(640, StandardMenuScreen.setUpOptionStringVects(Game1.menuFont, 1f, position, 0, strings)[0].X);
                Assert.Equal(640 - width / 2, StandardMenuScreen.setUpOptionStringVects(Game1.menuFont, 1f, position, 1, strings)[0].X);
                Assert.Equal(640 - width, StandardMenuScreen.setUpOptionStringVects(Game1.menuFont, 1f, position, 2, strings)[0].X);
            });
        }
    }
}
