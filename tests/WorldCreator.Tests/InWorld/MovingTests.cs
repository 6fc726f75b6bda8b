/*
 * Drives a local game and checks movement, platform drops, slope steps, the camera scale and the
 * aim cursor. Each test starts a fresh game with Start, sets the sticks with Hold, advances frames
 * with Play, and asserts pixel positions or block references.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static WorldCreator.Tests.InWorld.LocalGame;

namespace WorldCreator.Tests.InWorld
{
    using _2D_World_Creator_Online;

    [Collection("Game")]
    public class MovingTests
    {
        private readonly GameFixture fixture;

        public MovingTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void LeftStickWalksAndAJumps()
        {
            fixture.Run(() =>
            {
                LocalPlayer player = Start();
                float x = player.position.X, floor = player.position.Y;

                Hold(leftStick: Right);
                Play(10);
                // Ten frames with the stick to the right move the player 50 px, so walking speed
                // is 5 px a frame and the player stays on the floor.
                Assert.Equal(x + 50, player.position.X);
                Assert.Equal(floor, player.position.Y);
                Assert.True(player.isOnFloor);

                Hold();
                // Holding A for 5 frames lifts the player more than 30 px, and 60 more frames are
                // enough to land back at the starting Y.
                Play(5, Buttons.A);
                Assert.True(player.position.Y < floor - 30);
                Play(60);
                Assert.Equal(floor, player.position.Y);
            });
        }

        [Fact]
        public void TheCameraKeepsItsSplitScreenScaleAndZoomsOutStepByStep()
        {
            fixture.Run(() =>
            {
                Start();
                Camera camera = Game1.cameraArray[0];
                try
                {
                    camera.setViewportSize(4, 1); // a quarter of the screen, at half scale
                    camera.update(0);
                    Assert.Equal(0.5f, camera.scale);

                    // Going back to one full-screen view with a gradual change makes the scale
                    // step by 0.01 each update: 0.99 after one update, 0.9 after nine more, and
                    // the remaining updates hold it at 0.9.
                    camera.setViewportSize(1, 1);
                    camera.changeScaleGradual();
                    camera.update(0);
                    Assert.Equal(0.99f, camera.scale, 3);
                    for (int c = 0; c < 20; c++)
                    {
                        camera.update(0);
                    }
                    Assert.Equal(0.9f, camera.scale, 3);
                    // 1280 / 0.9 is about 1422.2, and the width is whole pixels, so 1422.
                    Assert.Equal(1422, camera.getCameraArea.Width); // 1280 / 0.9
                }
                finally
                {
                    // Cameras are shared through Game1, so they are reset even when an assertion
                    // fails.
                    Game1.resetPlayerCameras();
                }
            });
        }

        [Fact]
        public void LeftStickDownDropsThroughAPlatform()
        {
            fixture.Run(() =>
            {
                LocalPlayer player = Start();
                Put(Floor, 10, 0, 101); // a platform under the feet, over a hole
                // A second block two rows down stands under the hole, so a drop through the
                // platform has somewhere to land.
                Put(Floor + 2, 10, 0, 14);
                Play(5);
                float platform = player.position.Y;

                Hold(leftStick: Down);
                Play(30);

                // The settled Y is checked against the platform row, at 400 px per LocalGame.I and
                // 40 px per floor row, before the drop is tested.
                Assert.Equal(LocalGame.I * 400 + Floor * 40, platform);
                Assert.True(player.position.Y > platform + 30);
            });
        }

        // Rule: walking up a slope (150 is high on its left, 200 high on its right) onto the block beside its top
        [Theory]
        [InlineData(150, -1)]
        [InlineData(200, 1)]
        public void WalkingUpASlopeStepsOntoTheBlockAtItsTop(int slope, int direction)
        {
            fixture.Run(() =>
            {
                LocalPlayer player = Start();
                float x = player.position.X, floor = player.position.Y;
                // The slope sits in the next column in the walking direction, and the loop fills
                // the same row from the column after it to the end of columns 0 to 19, so the top
                // of the slope leads straight onto blocks.
                Put(Floor - 1, 10 + direction, 0, slope);
                for (int l = 10 + 2 * direction; l >= 0 && l < 20; l += direction)
                    Put(Floor - 1, l, 0, 14);

                Hold(leftStick: new Vector2(direction, 0));
                Play(30);

                // The player ends 40 px higher, one row up, compared to 0 decimal places.
                Assert.Equal(floor - 40, player.position.Y, 0);
                Assert.True(System.Math.Abs(player.position.X - x) > 100); // not held at the top of the slope
            });
        }

        [Fact]
        public void RightStickAimsAndR3TogglesTheFreeCursor()
        {
            fixture.Run(() =>
            {
                LocalPlayer player = Start();

                Hold(rightStick: Right);
                Play(1);
                // One frame of right stick in auto-aim mode aims at column 11 of row 5 in the
                // player's area.
                Assert.Equal(new[] { LocalGame.I, LocalGame.J, 5, 11 }, player.activeBlockRef[0..4]);
                Hold();
                Play(1);
                // With auto aim on, releasing the stick turns the action guide off.
                Assert.False(player.getActionGuide.active);

                Press(Buttons.RightStick);
                Assert.False(player.getActionGuide.getAutoAimMode);
                Hold(rightStick: Right);
                // At 4 px a frame, 20 frames move the free cursor 80 px, which is far enough to
                // reach column 12.
                Play(20); // 4 px a frame
                Hold();
                Play(1);
                // In free-cursor mode the guide stays active after the stick is released.
                Assert.True(player.getActionGuide.active);
                Assert.Equal(new[] { LocalGame.I, LocalGame.J, 5, 12 }, player.activeBlockRef[0..4]);

                Press(Buttons.RightStick);
                Assert.True(player.getActionGuide.getAutoAimMode);
            });
        }
    }
}
