/*
 * Checks that a FrontBlock reallocated onto a world position takes the block id stored on layer 0
 * there and a BlockType matching the world's collision type for that id. Each case writes into the
 * shared Game1.gameWorld at the same coordinates before reallocating a fresh block, and the "Game"
 * collection keeps xUnit from running these tests in parallel with others touching that world.
 */
using Xunit;

namespace WorldCreator.Tests.Worlds
{
    using _2D_World_Creator_Online;

    [Collection("Game")]
    public class FrontBlockTests
    {
        // one id of each foreground range: empty, water, earth, grass, brick, window, platform, left slope,
        // right slope, the last right slope and a banister
        [Theory]
        [InlineData(0), InlineData(5), InlineData(11), InlineData(12), InlineData(14), InlineData(85), InlineData(104)]
        [InlineData(155), InlineData(205), InlineData(211), InlineData(213)]
        public void BlockTypeFollowsTheWorldsCollisionType(int id)
        {
            Game1.gameWorld.changeBlockReference(2, 2, 5, 5, 0, id);

            FrontBlock block = new FrontBlock();
            block.reallocate(2, 2, 5, 5);

            FrontBlock.BlockType expected;
            // The expected type comes from the world's own collision answer rather than a fixed
            // table per id, so the test checks the mapping and not the id ranges.
            switch (Game1.gameWorld.getFrontBlockCollisionType(2, 2, 5, 5))
            {
                case 1: expected = FrontBlock.BlockType.liquid; break;
                case 2: case 6: case 7: expected = FrontBlock.BlockType.solid; break;
                case 5: expected = FrontBlock.BlockType.platform; break;
                default: expected = FrontBlock.BlockType.none; break;
            }
            Assert.Equal(id, block.reference);
            Assert.Equal(expected, block.type);
        }

        [Fact]
        public void TheLastRightSlopeIsSolidLikeTheOthers()
        {
            Game1.gameWorld.changeBlockReference(2, 2, 5, 5, 0, ID.turquiseGlassRightSlope);

            FrontBlock block = new FrontBlock();
            block.reallocate(2, 2, 5, 5);

            // This slope reports collision type 7, which must still map to solid.
            Assert.Equal(7, Game1.gameWorld.getFrontBlockCollisionType(2, 2, 5, 5));
            Assert.Equal(FrontBlock.BlockType.solid, block.type);
        }
    }
}
