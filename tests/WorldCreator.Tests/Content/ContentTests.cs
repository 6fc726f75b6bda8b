/*
 * Checks that every asset in the game's asset list loads through the shared game fixture, using
 * the loader for its kind, and that the blur effect takes fifteen sample weights and offsets. Each
 * load runs inside fixture.Run rather than directly on the test thread.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace WorldCreator.Tests.Content
{
    /// <summary>Every asset the game loads (001_2DWorldCreatorOnline/Content/assets.txt) loads from the built Content folder.</summary>
    [Collection("Game")]
    public class ContentTests
    {
        private readonly GameFixture fixture;

        public ContentTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        public static IEnumerable<object[]> Assets()
        {
            string folder = System.AppContext.BaseDirectory;
            // Walks up from the test binaries to the folder holding the solution file; if no
            // folder has it, GetDirectoryName eventually gives null and Path.Combine throws.
            while (!File.Exists(Path.Combine(folder, "2DWorldCreatorOnline.sln")))
                folder = Path.GetDirectoryName(folder);
            // Text after '#' is dropped and the rest is split on whitespace into kind then name,
            // so "texture grass # ground" yields {texture, grass}; blank and comment-only lines
            // are skipped.
            return File.ReadLines(Path.Combine(folder, "001_2DWorldCreatorOnline", "Content", "assets.txt"))
                .Select(line => line.Split('#')[0].Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries))
                .Where(fields => fields.Length > 0)
                .Select(fields => new object[] { fields[0], fields[1] });
        }

        [Theory]
        [MemberData(nameof(Assets))]
        public void ListedAssetLoads(string kind, string name)
        {
            var content = fixture.Game.Content;
            object asset = null;
            // Any kind other than font, texture, sound or song is loaded as an Effect.
            fixture.Run(() => asset = kind == "font" ? content.Load<SpriteFont>(name)
                : kind == "texture" ? content.Load<Texture2D>(name)
                : kind == "sound" ? content.Load<SoundEffect>(name)
                : kind == "song" ? content.Load<Song>(name)
                : (object)content.Load<Effect>(name));
            Assert.NotNull(asset);
        }

        [Fact]
        public void GaussianBlurTakesTheFifteenSamplesGame1Sets()
        {
            fixture.Run(() =>
            {
                Effect blur = fixture.Game.Content.Load<Effect>("GaussianBlur");

                // Checks the shader's declared array length first, then sets both arrays at that
                // length.
                Assert.Equal(15, blur.Parameters["SampleWeights"].Elements.Count);
                blur.Parameters["SampleWeights"].SetValue(new float[15]);
                blur.Parameters["SampleOffsets"].SetValue(new Vector2[15]);
            });
        }
    }
}
