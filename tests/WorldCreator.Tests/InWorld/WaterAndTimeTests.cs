/*
 * Checks water flow, the player in water, and the year cycle's clock. The first two tests start
 * the prepared room with Start, change it with Put and read cells back with Block. The clock test
 * drives Game1.yearCycle directly and resets it in finally, so that later tests find it as a new
 * game leaves it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static WorldCreator.Tests.InWorld.LocalGame;

namespace WorldCreator.Tests.InWorld
{
    using _2D_World_Creator_Online;

    [Collection("Game")]
    public class WaterAndTimeTests
    {
        private readonly GameFixture fixture;

        public WaterAndTimeTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void PlacedWaterFallsToTheFloorAndSpreadsKeepingItsVolume()
        {
            fixture.Run(() =>
            {
                Start();
                Put(Floor - 1, 7, 0, 14); // a basin of cells 8 to 14
                Put(Floor - 1, 15, 0, 14);
                Press(Buttons.DPadLeft, Buttons.DPadLeft); // natural tile set: water in the left hand

                // Aiming up and right with the left trigger places the left hand's water over the
                // basin, and 120 frames let it settle.
                Use(Right + Up, true);
                Play(120);

                int volume = 0, above = 0;
                for (int k = 0; k < 10; k++)
                    for (int l = 0; l < 20; l++)
                    {
                        int id = Block(k, l, 0);
                        // Only ids 1 to 10 count as water, so stone (14) and empty cells (0) add
                        // nothing; a full block of water is 10.
                        if (id > 0 && id <= 10) // water: tenths of a block
                        {
                            volume += id;
                            above += k < Floor - 1 ? id : 0;
                        }
                    }
                Assert.Equal(10, volume);
                Assert.Equal(0, above);
                // Cell 11 holding less than a full block shows that the water spread across the
                // basin.
                Assert.True(Block(Floor - 1, 11, 0) < 10);
            });
        }

        [Fact]
        public void InWaterThePlayerWadesSwimsUpAndDrownsWithoutAir()
        {
            fixture.Run(() =>
            {
                LocalPlayer player = Start();
                // Full water (10) fills rows 0 to 6 over cells 8 to 13, which includes the
                // player's cell 10.
                for (int k = 0; k < Floor; k++) // deeper than a swim up
                    for (int l = 8; l <= 13; l++)
                        Put(k, l, 0, 10);
                Play(1);
                float x = player.position.X, floor = player.position.Y;

                Hold(leftStick: Right);
                Play(10);
                Assert.True(player.isInWater);
                // 25 px in ten frames is half the 5 px a frame walked on dry floor.
                Assert.Equal(x + 25, player.position.X);

                Hold();
                Play(5, Buttons.A);
                Assert.True(player.position.Y < floor - 20);

                // With one unit of air left, up to 80 frames of 16 ms give him time to run out;
                // the loop stops as soon as he leaves state 1.
                player.currentO2 = 1;
                for (int c = 0; c < 80 && player.state == 1; c++)
                    Play(1); // a second with the head under water takes a breath
                Assert.Equal(0, player.state);
            });
        }

        // One second is a game minute; the hour that follows decides the time of day and its light
        [Theory]
        [InlineData(18, YearCycle.TimeOfDay.dusk, 0)]
        [InlineData(19, YearCycle.TimeOfDay.night, 0)]
        [InlineData(23, YearCycle.TimeOfDay.night, 1)]
        [InlineData(6, YearCycle.TimeOfDay.dawn, 0)]
        [InlineData(7, YearCycle.TimeOfDay.day, 0)]
        public void AMinuteAfterHourFiftyNineTheNextHourBegins(int hour, YearCycle.TimeOfDay timeOfDay, int days)
        {
            fixture.Run(() =>
            {
                YearCycle year = Game1.yearCycle;
                try
                {
                    year.reset(); // as a new game begins
                    year.getTimeHour = hour;
                    year.getTimeMin = 59;

                    // Each call adds half a second, so a game minute passes every two calls; the
                    // cap of ten calls (five seconds) ends the loop if minute 1 never comes.
                    for (int c = 0; c < 10 && year.getTimeMin != 1; c++)
                        year.updateYearCycle(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(500)));

                    // For hour 23 this gives 0, and only that case moves the day count to 1.
                    Assert.Equal((hour + 1) % 24, year.getTimeHour);
                    Assert.Equal(1, year.getTimeMin);
                    Assert.Equal(timeOfDay, year.timeOfDay);
                    Assert.Equal(days, year.getdayCount);
                    // Dusk and dawn are checked only for their time of day, not for their light.
                    if (timeOfDay == YearCycle.TimeOfDay.day || timeOfDay == YearCycle.TimeOfDay.night)
                        Assert.Equal(timeOfDay == YearCycle.TimeOfDay.day ? Color.White : Color.Black, year.grandColor);
                }
                finally
                {
                    year.reset();
                }
            });
        }
    }
}
