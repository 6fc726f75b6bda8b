using System;
using Microsoft.Xna.Framework;

namespace _2D_World_Creator_Online
{
    public static class RectangleExtensions
    {
        /// <summary>
        /// How far rectA has gone into rectB on each axis: moving rectA by the result takes it out again.
        /// Zero when they do not intersect.
        /// </summary>
        public static Vector2 GetIntersectionDepth(this Rectangle rectA, Rectangle rectB)
        {
            float halfWidthA = rectA.Width / 2.0f;
            float halfHeightA = rectA.Height / 2.0f;
            float halfWidthB = rectB.Width / 2.0f;
            float halfHeightB = rectB.Height / 2.0f;

            Vector2 centreA = new Vector2(rectA.Left + halfWidthA, rectA.Top + halfHeightA);
            Vector2 centreB = new Vector2(rectB.Left + halfWidthB, rectB.Top + halfHeightB);

            float distanceX = centreA.X - centreB.X;
            float distanceY = centreA.Y - centreB.Y;
            float minDistanceX = halfWidthA + halfWidthB;
            float minDistanceY = halfHeightA + halfHeightB;

            // Rectangles whose edges only touch count as not intersecting.
            if (Math.Abs(distanceX) >= minDistanceX || Math.Abs(distanceY) >= minDistanceY)
                return Vector2.Zero;

            // The sign shows which side rectA is on, and equal centres take the negative branch.
            // Example: A (0,0,40,40) and B (30,0,40,40) give distanceX -30 and depthX = -40 + 30 =
            // -10, so moving A 10 pixels left clears it.
            float depthX = distanceX > 0 ? minDistanceX - distanceX : -minDistanceX - distanceX;
            float depthY = distanceY > 0 ? minDistanceY - distanceY : -minDistanceY - distanceY;
            return new Vector2(depthX, depthY);
        }

        /// <summary>
        /// How far the bottom of rectA has gone below the slope of rectB at the highest point of the slope
        /// under rectA (Y only), so a player walking up a slope steps level onto the block beside its top.
        /// A left slope is high on its left side, a right slope high on its right side.
        /// Zero when rectA's bottom is above the slope or below the block.
        /// </summary>
        public static Vector2 GetIntersectionDepthTriangle(this Rectangle rectA, Rectangle rectB, bool leftSlope)
        {
            float x = MathHelper.Clamp(leftSlope ? rectA.Left : rectA.Right, rectB.Left, rectB.Right);
            float drop = leftSlope ? x - rectB.Left : rectB.Right - x;
            // Example for a left slope: B (0,0,40,40), A.Left 10 and A.Bottom 30 give slopeY 10,
            // so the depth is 20.
            float slopeY = rectB.Top + drop * rectB.Height / rectB.Width;

            if (rectA.Bottom <= slopeY || rectA.Bottom > rectB.Bottom)
                return Vector2.Zero;

            return new Vector2(0, rectA.Bottom - slopeY);
        }

        /// <summary>
        /// Distance in pixels between the centres of the two rectangles.
        /// </summary>
        public static float GetDistance(Rectangle rectA, Rectangle rectB)
        {
            // Rectangle.Center is an integer point, so an odd width rounds the centre down: X 0
            // with width 41 gives 20.
            return Vector2.Distance(new Vector2(rectA.Center.X, rectA.Center.Y), new Vector2(rectB.Center.X, rectB.Center.Y));
        }
    }
}
