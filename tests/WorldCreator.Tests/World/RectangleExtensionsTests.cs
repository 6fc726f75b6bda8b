using Microsoft.Xna.Framework;
using Xunit;

namespace WorldCreator.Tests.Worlds
{
    using _2D_World_Creator_Online;

    public class RectangleExtensionsTests
    {
        /// <summary>
        /// A 40 by 40 block at the origin.
        /// </summary>
        private static readonly Rectangle block = new Rectangle(0, 0, 40, 40);

        [Theory]
        [InlineData(10, -30, 20, 35, -30, -5)] // landing on top: pushed up 5
        [InlineData(10, 38, 20, 20, -30, 2)]   // head in the underside: pushed down 2
        [InlineData(-15, 10, 20, 20, -5, -30)] // walking into its left side: pushed left 5
        [InlineData(35, 10, 20, 20, 5, -30)]   // walking into its right side: pushed right 5
        [InlineData(40, 0, 20, 20, 0, 0)]      // only touching: no depth
        public void IntersectionDepthPushesOutAlongEachAxis(int x, int y, int width, int height, float depthX, float depthY)
        {
            // Depth is signed, negative pushing up or left. When the centres line up on an axis,
            // that axis gets the full negative minimum distance: 10 + 20 = 30, so -30.
            Vector2 depth = new Rectangle(x, y, width, height).GetIntersectionDepth(block);

            Assert.Equal(new Vector2(depthX, depthY), depth);
        }

        [Theory]
        [InlineData(true, -20, 20)]  // left slope, high on the left: surface at y 0 under the left side x 0
        [InlineData(false, -25, 0)]  // right slope: surface at y 20 under the right side x 20, the bottom (15) is above it
        [InlineData(false, -5, 15)]  // right slope, bottom at 35
        [InlineData(true, -45, 0)]   // above the slope
        [InlineData(true, 10, 0)]    // bottom below the block
        public void TriangleDepthIsHowFarTheBottomIsBelowTheSlope(bool leftSlope, int y, float depthY)
        {
            // The player is 20 wide and 40 tall, so its bottom is at y + 40.
            Rectangle player = new Rectangle(0, y, 20, 40);

            // Only the vertical depth is checked for slopes.
            Assert.Equal(depthY, player.GetIntersectionDepthTriangle(block, leftSlope).Y);
        }
    }
}
