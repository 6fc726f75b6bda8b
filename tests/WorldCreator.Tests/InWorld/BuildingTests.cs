using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static WorldCreator.Tests.InWorld.LocalGame;

namespace WorldCreator.Tests.InWorld
{
    using _2D_World_Creator_Online;

    [Collection("Game")]
    public class BuildingTests
    {
        private readonly GameFixture fixture;

        public BuildingTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        // LT places the left hand's block on its layer: front, item (a door standing on the floor), background, mechanic
        [Theory]
        [InlineData(0, 0, 5, 14)]
        [InlineData(1, 1, 6, 260)]
        [InlineData(2, 2, 5, 515)]
        [InlineData(3, 3, 5, 769)]
        public void LeftTriggerPlacesTheBlockInHandOnItsLayer(int leftBumpers, int layer, int k, int id)
        {
            fixture.Run(() =>
            {
                Start();
                // Cleared first so the assert shows that placing marked the screen as changed.
                Game1.gameWorld.worldScreens[LocalGame.I, LocalGame.J].altered = false;
                for (int c = 0; c < leftBumpers; c++)
                    Press(Buttons.LeftShoulder);

                Use(k == 5 ? Right : RightFloor, true);

                Assert.Equal(id, Block(k, 11, layer));
                Assert.True(Game1.gameWorld.worldScreens[LocalGame.I, LocalGame.J].altered);
            });
        }

        // Rules: no front block where a player stands; an item needs its connection (a door, a floor under it)
        [Theory]
        [InlineData(0, 0, 0f, 0.3f, 5, 10)]
        [InlineData(1, 1, 1f, 1f, 3, 11)]
        public void NothingIsPlacedWhereItsRuleFails(int leftBumpers, int layer, float aimX, float aimY, int k, int l)
        {
            fixture.Run(() =>
            {
                LocalPlayer player = Start();
                for (int c = 0; c < leftBumpers; c++)
                    Press(Buttons.LeftShoulder);

                Use(new Vector2(aimX, aimY), true);

                Assert.Equal(new[] { LocalGame.I, LocalGame.J, k, l }, player.activeBlockRef[0..4]);
                Assert.Equal(0, Block(k, l, layer));
            });
        }

        // RT uses the right hand's tool on a block of its layer: pickaxe, axe, hammer, wire cutters
        [Theory]
        [InlineData(0, 0, 14)]
        [InlineData(1, 1, 279)]
        [InlineData(2, 2, 515)]
        [InlineData(3, 3, 769)]
        public void RightTriggerToolRemovesABlockOfItsLayer(int rightBumpers, int layer, int id)
        {
            fixture.Run(() =>
            {
                Start();
                // The block is put down first. The bumpers then pick the tool of its layer.
                Put(6, 11, layer, id);
                for (int c = 0; c < rightBumpers; c++)
                    Press(Buttons.RightShoulder);

                Use(RightFloor, false);

                Assert.Equal(0, Block(6, 11, layer));
            });
        }

        // Rule: what stands on a dug-out block goes with it (a door), unless it is a tree trunk, which keeps its ground
        [Theory]
        [InlineData(260, 0, 0)]
        [InlineData(501, 14, 501)]
        public void DiggingUnderAnItemTakesTheItemUnlessATrunkStandsThere(int item, int floorAfter, int itemAfter)
        {
            fixture.Run(() =>
            {
                Start();
                Put(Floor - 1, 11, 1, item);

                // Right + Down aims at the floor cell under the item.
                Use(Right + Down, false);

                // Under a door the floor goes (0). Under a trunk it keeps block 14.
                Assert.Equal(floorAfter, Block(Floor, 11, 0));
                Assert.Equal(itemAfter, Block(Floor - 1, 11, 1));
            });
        }

        [Fact]
        public void TheAxeFellsATreeAboveTheChoppedTrunk()
        {
            fixture.Run(() =>
            {
                Start();
                // Row 3 holds 502 and rows 4 to 6 hold trunk 501. Chopping row 5 clears rows 3 to
                // 5 and leaves row 6.
                for (int k = 3; k <= 6; k++)
                    Put(k, 11, 1, k == 3 ? 502 : 501);
                Press(Buttons.RightShoulder);

                int blows = 0;
                // At most 15 blows, 30 frames apart, stopping once row 5 changes.
                for (; blows < 15 && Block(5, 11, 1) == 501; blows++)
                {
                    Use(Right, false);
                    Play(30);
                }

                Assert.True(blows >= 10); // a trunk takes ten blows
                Assert.Equal(new[] { 0, 0, 0, 501 }, new[] { Block(3, 11, 1), Block(4, 11, 1), Block(5, 11, 1), Block(6, 11, 1) });
            });
        }
    }
}
