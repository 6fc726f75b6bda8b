using Microsoft.Xna.Framework.Input;
using Xunit;
using static WorldCreator.Tests.InWorld.LocalGame;

namespace WorldCreator.Tests.InWorld
{
    using _2D_World_Creator_Online;

    /// <summary>
    /// Every class of the "Game" collection shares one GameFixture and Game1's static state, so
    /// xUnit runs them one after another, never side by side.
    /// </summary>
    [Collection("Game")]
    public class InventoryTests
    {
        private readonly GameFixture fixture;

        public InventoryTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Id of the item active in the left hand; the theory reads the right hand directly.
        /// </summary>
        private static int Left(LocalPlayer player)
        {
            return player.inventory.getActiveItemLeft().getReference;
        }

        // The starting hands: left on a stone brick of the medieval tile set (2), right on the pickaxe
        [Theory]
        [InlineData(new[] { Buttons.LeftShoulder }, 260, 1024, false)]                      // left hand: item slot, a door
        [InlineData(new[] { Buttons.LeftShoulder, Buttons.LeftShoulder, Buttons.LeftShoulder }, 769, 1024, true)] // wire: the mechanic layer shows
        [InlineData(new[] { Buttons.RightShoulder, Buttons.RightShoulder, Buttons.RightShoulder }, 14, 1055, true)] // wire cutters
        [InlineData(new[] { Buttons.RightShoulder, Buttons.RightShoulder, Buttons.RightShoulder, Buttons.RightShoulder, Buttons.RightShoulder }, 14, 1024, false)] // back round to the pickaxe
        [InlineData(new[] { Buttons.DPadDown }, 101, 1024, false)]                          // next block of the category: a platform
        [InlineData(new[] { Buttons.DPadUp }, 212, 1024, false)]                            // round to the last: a banister
        [InlineData(new[] { Buttons.DPadRight }, 15, 1024, false)]                          // contemporary tile set
        [InlineData(new[] { Buttons.DPadLeft, Buttons.DPadLeft, Buttons.DPadLeft }, 10, 1024, false)] // natural tile set (0, no further): water
        public void BumpersAndDPadChooseTheHandsBlocksAndTileSet(Buttons[] buttons, int left, int right, bool mechanics)
        {
            fixture.Run(() =>
            {
                LocalPlayer player = Start();
                // Start always hands over the stone brick, id 14, so every row of the theory
                // begins from the same hand.
                Assert.Equal(14, Left(player));

                Press(buttons);

                Assert.Equal(left, Left(player));
                Assert.Equal(right, player.inventory.getActiveItemRight().getReference);
                Assert.Equal(mechanics, player.mechanics);
            });
        }

        [Fact]
        public void YShowsTheInfoCardOfTheLeftHandItemUntilAPress()
        {
            fixture.Run(() =>
            {
                LocalPlayer player = Start();

                Press(Buttons.Y);
                // State 6 is the info card, and it describes the left hand's item.
                Assert.Equal(6, player.state);
                Assert.Equal("Stone Brick", player.inventory.getSelectedItem.title);

                Press(Buttons.A);
                Assert.Equal(1, player.state);
                Assert.False(player.inventory.getInventoryActive);
            });
        }

        [Fact]
        public void MainInventoryMovesAnItemToAnotherSlot()
        {
            fixture.Run(() =>
            {
                LocalPlayer player = Start();
                // The flag is set directly; after that the open inventory is driven by the pad
                // alone.
                player.inventory.getInventoryActive = true; // the open inventory (player state 2)

                Press(Buttons.DPadRight, Buttons.A, Buttons.A); // on the stone brick: options, Move
                Press(Buttons.DPadDown, Buttons.A);             // dropped one row down
                Assert.Equal(2, player.state);

                // mainInventoryItems is indexed [column, row]: DPadDown moved the stone brick from
                // [1, 0] to [1, 1] and left id 0 behind.
                Assert.Equal(0, player.inventory.mainInventoryItems[1, 0].getReference);
                Assert.Equal(14, player.inventory.mainInventoryItems[1, 1].getReference);
                // B closes the inventory and returns the player to state 1, the plain game.
                Press(Buttons.B);
                Assert.Equal(1, player.state);
            });
        }
    }
}
