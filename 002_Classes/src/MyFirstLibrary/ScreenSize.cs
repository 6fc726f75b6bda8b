using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MyFirstLibrary
{
    /// <summary>
    /// Holds one global drawable area; screenBounds changes only through the methods below, which
    /// recompute it whenever the base size or scale changes.
    /// </summary>
    public static class ScreenSize
    {
        /// <summary>
        /// Width of the base screen size.
        /// Must be entered by the user.
        /// </summary>
        static int baseWidth;

        /// <summary>
        /// Height of the base screen size.
        /// Must be entered by the user.
        /// </summary>
        static int baseHeight;

        /// <summary>
        /// The current scale at which to draw to the screen.
        /// Cannot be lower than 80%.
        /// Maximum 100% (full base size).
        /// </summary>
        static byte screenScale = 100;
        public static byte getScreenScale
        {
            get { return screenScale; }
        }

        /// <summary>
        /// The resulting drawable area of the screen.
        /// Will be a rectangle with the same ratio as the base size.
        /// </summary>
        public static Rectangle screenBounds;

        /// <summary>
        /// Method for instiating the base screen size.
        /// </summary>
        /// <param name="width">Width of base size</param>
        /// <param name="height">Height of base size</param>
        public static void setBaseScreenSize(int width, int height)
        {
            baseWidth = width;
            baseHeight = height;

            // The scale stays at its current value (100 unless changed), so the bounds are rebuilt
            // from the new base size and the existing scale.
            setScreenBounds();
        }

        /// <summary>
        /// Method for instantiaing the base screen size.
        /// </summary>
        /// <param name="width">Width of base size.</param>
        /// <param name="height">Height of base size.</param>
        /// <param name="scale">Scale in which to draw screen at.</param>
        public static void setBaseScreenSize(int width, int height, byte scale)
        {
            baseWidth = width;
            baseHeight = height;

            // setScreenScale clamps the scale and then rebuilds the bounds, so no separate
            // setScreenBounds call is needed here.
            setScreenScale(scale);
        }

        /// <summary>
        /// Method sets the screen bounds based on the current scale.
        /// </summary>
        private static void setScreenBounds()
        {
            // The scaled area is centred: half the unused margin goes on each side. For base
            // 1280x720 at scale 90, X = 1280 * 0.05 = 64, Y = 36, Width = 1152, Height = 648.
            screenBounds.X = (int)(baseWidth * ((1f - ((float)screenScale / 100f)) / 2f));
            screenBounds.Y = (int)(baseHeight * ((1f - ((float)screenScale / 100f)) / 2f));
            screenBounds.Width = (int)(baseWidth * ((float)screenScale / 100f));
            screenBounds.Height = (int)(baseHeight * ((float)screenScale / 100f));
        }

        /// <summary>
        /// Method to manipulate bounds of the screen size.
        /// </summary>
        /// <param name="scale">Scale of the screen.</param>
        public static void setScreenScale(byte scale)
        {
            screenScale = scale;

            //bounds check
            if (screenScale < 80)
                screenScale = 80;
            // Above 100 the offset would turn negative and the area would be larger than the base
            // size. Being a byte, the scale can never be below zero.
            if (screenScale > 100)
                screenScale = 100;

            setScreenBounds();
        }

        /// <summary>
        /// Reduces the screen scale by 1%. (staggered to draw performance)
        /// MINIMUM: 80%
        /// </summary>
        public static void reduceScreenScale()
        {
            // Stepping stops at the same 80..100 limits that setScreenScale enforces, and the
            // bounds are only recomputed when the scale actually changes.
            if (screenScale > 80)
            {
                screenScale--;
                setScreenBounds();
            }
        }

        /// <summary>
        /// Increases the screen scale by 1%. (staggered to draw performance)
        /// MAXIMUM: 100%
        /// </summary>
        public static void increaseScreenScale()
        {
            if (screenScale < 100)
            {
                screenScale++;
                setScreenBounds();
            }
        }
    }
}
