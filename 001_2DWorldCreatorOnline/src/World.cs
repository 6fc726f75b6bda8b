/*
 * Stores a world as a grid of screens, each 10 rows by 20 columns by 4 layers of byte block codes,
 * and handles its generation, saving, network transfer, block access and gradual plant growth.
 * Generation (createNewWorldPerlin, or the layered createNewWorld) reseeds random from a seed and
 * fills the screens from a sine-wave terrain contour and Perlin noise. Saving and syncing send
 * only the seed, width, spawn and the screens flagged altered; loading regenerates from the seed
 * and then lays those screens over the result. Block reads and writes go through accessors that
 * carry a row or column overflowing by one screen into the neighbouring screen, and that offset
 * codes on layers above 0 by 256 per layer. The growth methods step a cursor kept in the fields i
 * and j across the screens and change blocks through changeBlockRef, which marks the screen
 * altered and has Game1.screenRects refresh textures.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using System.Threading;


#pragma warning disable 162

namespace _2D_World_Creator_Online
{
    /// <summary>
    /// Owns the screen grid and the random generator that generation and growth share. The active
    /// extent comes from the static Game1 values screensHigh, screensWide and iUndergroundStart;
    /// the generators pass the new width to Game1.modifyWorldStats before reading those values.
    /// </summary>
    public class World
    {
		/// <summary>
		/// Active width in screens, written by the generators; it is saved and sent with the seed,
		/// and getScreenRef clamps columns to it.
		/// </summary>
		public int screensWide;
        /// <summary>
        /// Indexed [screen row, screen column] and sized to the maximum. Only the first
        /// Game1.screensHigh rows and screensWide columns are generated and reached through the
        /// block accessors. Each WorldScreen holds blockRefs[row 0–9, column 0–19, layer 0–3].
        /// </summary>
        public WorldScreen[,] worldScreens;
        /// <summary>
        /// Seed of the last generation. saveWorld and packetBaseWorld send it so the receiver can
        /// rebuild every screen that is not flagged altered.
        /// </summary>
        int worldSeed;

        //Used for saving/ loading multiplayer maps
        public int totalChunksToDowload;
        /// <summary>
        /// Together with totalChunksToDowload, tracks a network download. loadBaseWorld sets the
        /// total to the host's altered-screen count and zeroes this counter, and each
        /// loadWorldScreen call adds one, even for screens whose indices it rejects.
        /// </summary>
        public int chunksDownloaded;

        //Spawn Points
        public int spawnI;
        /// <summary>
        /// With spawnI, the spawn position: screen row (spawnI), screen column (spawnJ), row inside
        /// the screen (spawnK, 0–9) and column inside the screen (spawnL, 0–19).
        /// </summary>
        public int spawnJ;
        public int spawnK;
        public int spawnL;

        //Used for abstracy
        protected int i;
        /// <summary>
        /// With i, the growth cursor: the screen row and column that UpdateWorld and UpdateWorld2
        /// work on next. createSky, createGroundLevel and createBelowGroundLevel also use these
        /// fields as loop counters, so generating with createNewWorld moves the cursor.
        /// </summary>
        protected int j;
        /// <summary>
        /// Holds one entry per block column across the world (screensWide * 20). Each entry is the
        /// global block row of the surface, counted from the top of screen row 0. Rows above it are
        /// air and the row itself is the top ground row.
        /// </summary>
        int[] terrainContour; //a range of numbers between 0 and 200 * height
            
            //Used for Updates:
            public bool initiatePlantGrowth = true;
        /// <summary>
        /// Step 0–4 of UpdateWorld's five-call cycle for each screen.
        /// </summary>
        int growthPhase = 0;

        //Used for makign worlds:
        int[] worldOrder = new int[20];
        /// <summary>
        /// Replaced by a generator seeded with worldSeed at each generation, so a given seed
        /// produces the same sequence of draws. The growth methods keep drawing from it afterwards.
        /// </summary>
        Random random = new Random();

        //Used in creating layers:
        public int stage = 0;
        public bool stageComplete = false;

        /// <summary>
        /// Allocates a screen for every slot of the maximum grid, not just the active width.
        /// Accessors therefore never meet a null screen, and a later world of any width up to
        /// maxScreensWide needs no reallocation.
        /// </summary>
        public World()
        {
            screensWide = Game1.screensWide;
            worldScreens = new WorldScreen[Game1.maxScreensHigh, Game1.maxScreensWide];
            for (int i = 0; i < Game1.maxScreensHigh; i++)
            {
                for (int j = 0; j < Game1.maxScreensWide; j++)
                {
                    worldScreens[i, j] = new WorldScreen();
                }
            }
        }

        /// <summary>
        /// Reads the layout written by saveWorld: seed and width, then a count of altered screens,
        /// each preceded by its row and column, then the four spawn values. C# evaluates arguments
        /// and indices left to right, so the first ReadInt32 is the seed, the second is the width,
        /// and in the index the row is read before the column.
        /// </summary>
        public void loadWorld(System.IO.BinaryReader br)
        {
            // Rebuilds the unaltered base world from the seed. This call also sets its own spawn,
            // and the saved spawn read below overwrites it, so it must come first.
            createNewWorldPerlin(br.ReadInt32(), br.ReadInt32());
            int screensToRead = br.ReadInt32();
            for (int i = 0; i < screensToRead; i++)
            {
                // Each record replaces one regenerated screen with its saved content.
                // realocateWorldScreen is handed the same reader and has to read exactly that
                // screen's data before the next row and column are read.
                worldScreens[br.ReadInt32(), br.ReadInt32()].realocateWorldScreen(br);
            }
            spawnI = br.ReadInt32();
            spawnJ = br.ReadInt32();
            spawnK = br.ReadInt32();
            spawnL = br.ReadInt32();

            Game1.yearCycle.reset();
        }

        /// <summary>
        /// Writes only screens whose altered flag is set, because every other screen can be rebuilt
        /// from the seed and width. The count goes first so loadWorld knows how many records
        /// follow. Example: with two changed screens the output is seed, width, 2, two records of
        /// (row, column, screen data), then the spawn.
        /// </summary>
        public void saveWorld(System.IO.BinaryWriter bw)
        {
            // Unaltered screens are rebuilt from this seed on load. Changing the order or number
            // of random draws in createNewWorldPerlin therefore changes those screens in existing
            // saves.
            bw.Write(worldSeed);
            bw.Write(screensWide);
            int alteredScreens = 0;
            // Counts over the whole allocated grid, the same range the writing loop below walks,
            // so the count matches the number of records written.
            for (int i = 0; i < worldScreens.GetLength(0); i++)
            {
                for (int j = 0; j < worldScreens.GetLength(1); j++)
                {
                    if (worldScreens[i, j].altered) alteredScreens++;
                }
            }
            bw.Write(alteredScreens);
            for (int i = 0; i < worldScreens.GetLength(0); i++)
            {
                for (int j = 0; j < worldScreens.GetLength(1); j++)
                {
                    if (worldScreens[i, j].altered)
                    {
                        // Row first, then column, in the order loadWorld reads them back.
                        bw.Write(i);
                        bw.Write(j);
                        worldScreens[i, j].saveWorldScreen(bw);
                    }
                }
            }
            bw.Write(spawnI);
            bw.Write(spawnJ);
            bw.Write(spawnK);
            bw.Write(spawnL);
        }

        //For Multiplayer: 
        public void packetBaseWorld(PacketWriter pw)
        {
            // Sends the world header that loadBaseWorld reads: seed, width, altered-screen count
            // and spawn. The count becomes the receiver's totalChunksToDowload, the number of
            // screen records it then expects through loadWorldScreen.
            pw.Write(Constants.WorldStatsDataPacket);
            pw.Write(worldSeed);
            pw.Write(screensWide);
            // Counted the same way as in saveWorld, so the total the receiver expects matches the
            // screens flagged altered here.
            int alteredScreens = 0;
            for (int i = 0; i < worldScreens.GetLength(0); i++)
            {
                for (int j = 0; j < worldScreens.GetLength(1); j++)
                {
                    if (worldScreens[i, j].altered) alteredScreens++;
                }
            }
            pw.Write(alteredScreens);
            pw.Write(spawnI);
            pw.Write(spawnJ);
            pw.Write(spawnK);
            pw.Write(spawnL);
            pw.Write(Constants.EndPacket); //Create new world is zero...
        }

        /// <summary>
        /// Reads every field before validating anything, so the reader moves past the whole header
        /// even when the width is rejected. A width below 1 or wider than the allocated grid leaves
        /// the current world untouched.
        /// </summary>
        public void loadBaseWorld(PacketReader pr)
        {
            int seed = pr.ReadInt32();
            int wide = pr.ReadInt32();
            int chunks = pr.ReadInt32();
            int readSpawnI = pr.ReadInt32();
            int readSpawnJ = pr.ReadInt32();
            int readSpawnK = pr.ReadInt32();
            int readSpawnL = pr.ReadInt32();
            if (wide < 1 || wide > worldScreens.GetLength(1))
            {
                return;
            }
            // Generation sets its own spawn. The host's spawn, assigned after this call, replaces
            // it.
            createNewWorldPerlin(seed, wide);
            // Download progress restarts at 0 of the host's altered-screen count.
            totalChunksToDowload = chunks;
            chunksDownloaded = 0;
            spawnI = readSpawnI;
            spawnJ = readSpawnJ;
            spawnK = readSpawnK;
            spawnL = readSpawnL;
            Game1.yearCycle.reset();
        }

        /// <summary>
        /// Counts the screen before validating it, so progress still reaches the total when a
        /// record names a screen outside the grid. Example: if the grid has 8 rows, a record for
        /// row 8 is read into a discarded WorldScreen and the next record still starts in the right
        /// place.
        /// </summary>
        public void loadWorldScreen(PacketReader pr)
        {
            chunksDownloaded++;
            int screenI = pr.ReadInt32();
            int screenJ = pr.ReadInt32();
            if (screenI < 0 || screenI >= worldScreens.GetLength(0) || screenJ < 0 || screenJ >= worldScreens.GetLength(1))
            {
                new WorldScreen().readWorldScreenPackage(pr); //read past the screen data so the packet stays aligned
                return;
            }
            worldScreens[screenI, screenJ].readWorldScreenPackage(pr);
        }


        /// <summary>
        /// Layered generator: sky screens, a row of forest screens at iUndergroundStart - 1, and
        /// cave screens below. Spawn goes on row 8 of the middle ground screen, the plant row just
        /// above the dirt on row 9.
        /// </summary>
        public void createNewWorld(int seed, int ScreensWide)
        {
            worldSeed = seed;
            random = new Random(worldSeed);
            screensWide = ScreensWide;
            // The create methods below use Game1.screensWide, screensHigh and iUndergroundStart
            // after this call has been given the new width.
            Game1.modifyWorldStats(screensWide);
            createSky();
            createGroundLevel();
            createBelowGroundLevel();
            spawnI = Game1.iUndergroundStart - 1;
            spawnJ = Game1.screensWide / 2;
            spawnK = 8;
            spawnL = 10;
        }

        /// <summary>
        /// The loop bound includes screen row iUndergroundStart - 1. createGroundLevel runs next
        /// and replaces that row with ground screens, so the two calls must stay in this order.
        /// </summary>
        private void createSky()
        {
            for (int i = 0; i < Game1.iUndergroundStart; i++)
            {
                for (j = 0; j < Game1.screensWide; j++)
                {
                    createSkyScreen(i, j);
                }
            }
        }

        private void createGroundLevel()
        {
            // Fills the single screen row just above the underground with forest screens. These
            // replace the sky screens createSky wrote there.
            i = Game1.iUndergroundStart - 1;
            for (j = 0; j < Game1.screensWide; j++)
            {
                createGroundLevelScreen(i, j);
            }
        }

        //If the spawn point is incorrect, it will automatically be adjusted to be where it should be.
        public void updateSpawnPoint(int i, int j, int k, int l)
        {
            // Moves a row or column that overflows by one screen into the neighbouring screen.
            // Example: k = -1 on screen row 3 becomes k = 9 on row 2, and l = 20 on column 4
            // becomes l = 0 on column 5. Only one screen of overflow is handled, and never past
            // the world edge.
            if (k < 0 && i > 0) //can interpret into screen above
            {
                k += 10;
                i--;
            }
            if (k >= 10 && i < Game1.screensHigh - 1) //can interpret into screen below
            {
                k -= 10;
                i++;
            }
            if (l < 0 && j > 0) //can interpret into screen to left
            {
                l += 20;
                j--;
            }
            if (l >= 20 && j < Game1.screensWide - 1) //can interpret into screen above
            {
                l -= 20;
                j++;
            }

            // The spawn changes only when the adjusted position lies inside a screen. Otherwise,
            // for example k = -1 on screen row 0 or k = 25, the old spawn stays.
            if (k >= 0 && k < 10 && l >= 0 && l < 20)
            {

                spawnI = i;
                spawnJ = j;
                spawnK = k;
                spawnL = l;
            }
        }

        /// <summary>
        /// Covers screen rows from iUndergroundStart to the bottom of the active height.
        /// </summary>
        private void createBelowGroundLevel()
        {
            for (int i = Game1.iUndergroundStart; i < Game1.screensHigh; i++)
            {
                for (j = 0; j < Game1.screensWide; j++)
                {
                    createUndergroundScreen(i, j);
                }
            }
        }

        /// <summary>
        /// Clears all four layers and marks the screen unaltered, so it is not saved or sent until
        /// something changes it.
        /// </summary>
        private void createSkyScreen(int i, int j)
        {
            worldScreens[i, j].screenRef = ID.skyScreen;
            worldScreens[i, j].altered = false;

            for (int k = 0; k < 10; k++)
            {
                for (int l = 0; l < 20; l++)
                {
                    for (int m = 0; m < 4; m++)
                    {
                        worldScreens[i, j].blockRefs[k, l, m] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a flat forest screen: dirt on row 9, plants on layer 1, and layers 2 and 3 empty.
        /// It marks the screen unaltered.
        /// </summary>
        private void createGroundLevelScreen(int i, int j)
        {
            worldScreens[i, j].screenRef = ID.forestScreen;
            worldScreens[i, j].altered = false;

            // treeXLocation is 0–17 and treeHeightOff is 0–4. The trunk fills the tree column from
            // treeHeightOff + 1 down to row 8, under a cap at treeHeightOff. Example:
            // treeHeightOff 2 puts the cap on row 2 and the trunk on rows 3–8.
            int treeXLocation = random.Next(0, 18);
            int treeHeightOff = random.Next(0, 5);

            for (int k = 0; k < 10; k++)
            {
                for (int l = 0; l < 20; l++)
                {
                    for (int m = 0; m < 4; m++)
                    {
                        if (m == 0) //for ground only
                        {
                            if (k == 9)
                            {
                                worldScreens[i, j].blockRefs[k, l, m] = 12; //Dirt block is where k = 9
                            }
                            else
                            {
                                worldScreens[i, j].blockRefs[k, l, m] = 0;
                            }

                        }
                        else if (m == 1) //for plants only
                        {
                            if (k == 9)
                            {
                                worldScreens[i, j].blockRefs[k, l, m] = 0; //Dirt Block Underneath!
                            }
                            else if (k == 8) //Grass is placed on k == 8 ALWAYS
                            {
                                // Row 8 is the surface plant row: the tree base, empty cells
                                // directly beside it, and a 1-in-10 bush coded 504 elsewhere. The
                                // byte cast keeps the low eight bits, so 504 is stored as 248 and
                                // reads back as 504 through getBlockReference's +256 for layer 1.
                                worldScreens[i, j].blockRefs[k, l, m] = (byte)(l == treeXLocation ? ID.forestTree :
                                    (l == treeXLocation - 1 || l == treeXLocation + 1) ? (ushort)0 : (random.Next(0, 10) == 0 ? (ushort)504 : (ushort)0));
                            }
                            else
                            {
                                if (l == treeXLocation - 1)
                                {
                                    // Side columns get a 1-in-8 leaf coded 503 (stored as 247)
                                    // only on rows strictly between treeHeightOff + 1 and 6.
                                    // Example: rows 4 and 5 when treeHeightOff is 2. With
                                    // treeHeightOff 4, no row qualifies and no leaves appear.
                                    if (k > treeHeightOff + 1 && k < 6)
                                    {
                                        worldScreens[i, j].blockRefs[k, l, m] = (byte)(random.Next(0, 8) == 0 ? 503 : 0);
                                    }
                                    else
                                    {
                                        worldScreens[i, j].blockRefs[k, l, m] = 0;
                                    }
                                }
                                else if (l == treeXLocation)
                                {
                                    worldScreens[i, j].blockRefs[k, l, m] = (byte)(k == treeHeightOff ? ID.forestTreeCap :
                                        (k > treeHeightOff) ? ID.forestTree : 0);
                                }
                                else if (l == treeXLocation + 1)
                                {
                                    if (k > treeHeightOff + 1 && k < 6)
                                    {
                                        worldScreens[i, j].blockRefs[k, l, m] = (byte)(random.Next(0, 8) == 0 ? 503 : 0);
                                    }
                                    else
                                    {
                                        worldScreens[i, j].blockRefs[k, l, m] = 0;
                                    }
                                }

                                else
                                {
                                    worldScreens[i, j].blockRefs[k, l, m] = 0;
                                }
                            }
                        }
                        else
                        {
                            worldScreens[i, j].blockRefs[k, l, m] = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the foreground with code 11. Layer 2 gets code 513 in about 24 of 25 cells,
        /// because Next(0, 25) is above 0 except when it returns 0. The byte cast stores 513 as 1,
        /// and getBlockReference adds 2 * 256 back on layer 2.
        /// </summary>
        private void createUndergroundScreen(int i, int j)
        {
            worldScreens[i, j].screenRef = ID.caveScreen;
            worldScreens[i, j].altered = false;

            for (int k = 0; k < 10; k++)
            {
                for (int l = 0; l < 20; l++)
                {
                    for (int m = 0; m < 4; m++)
                    {
                        if (m == 0) //for ground only
                        {
                            worldScreens[i, j].blockRefs[k, l, m] = 11;
                        }
                        else if (m == 2) //for plants only
                        {
                            worldScreens[i, j].blockRefs[k, l, m] = (byte)(random.Next(0, 25) > 0 ? 513 : 0);
                        }
                        else
                        {
                            worldScreens[i, j].blockRefs[k, l, m] = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Main generator. It draws a surface contour, then a Perlin noise map for caves, then
        /// fills every screen layer by layer. Afterwards it places the spawn just above the surface
        /// in the middle screen column.
        /// </summary>
        public void createNewWorldPerlin(int seed, int ScreensWide)
        {
            worldSeed = seed;
            random = new Random(worldSeed);
            screensWide = ScreensWide;
            Game1.modifyWorldStats(screensWide);
            // The contour's five random draws come first, then the noise seed, then the per-screen
            // tree and bush draws. This order fixes the world produced by a given seed.
            Generate1DTerrainContour();


            // bigness divides block coordinates to get noise coordinates. At 1 the map has one
            // sample per block: Game1.screensWide * 20 by Game1.screensHigh * 10, indexed [global
            // column, global row].
            int bigness = 1;
            // Cells whose noise falls strictly between 0.5 - chance and 0.5 + chance, that is
            // 0.485 to 0.515, are carved out below the surface.
            float chance = .015f; //chance for dirt to exist;

            float[,] perlinMap = MyFirstLibrary.PerlinNoise.generate2DPerlinNoise(Game1.screensWide * 20 / bigness, Game1.screensHigh * 10 / bigness, random.Next(), 7, .25f);
            //Dirt: denotes places where dirt can exist. Dirt exists in actual map where not all blocks are dirt. 

            for (int i = 0; i < Game1.screensWide; i++)
            {
                // In this loop i is the screen column and j the screen row, the reverse of
                // worldScreens[row, column]; that is why cells are written as worldScreens[j, i].
                // One tree column, 2–17, is drawn per screen column. The tree is planted only on
                // the screen row that contains the surface there.
                int treexlocationpoint = random.Next(2, 18);
                for (int j = 0; j < Game1.screensHigh; j++) //for every screen
                {
                    for (int l = 0; l < 10; l++)
                    {
                        for (int m = 0; m < 20; m++)
                        {
                            //Foreground and ground: foreground most present
                            //if foreground not placed, then place ground
                            for (int n = 0; n < 4; n++)
                            {
                                switch (n)
                                {
                                    case 0: //foreground;
                                        // j * 10 + l is the cell's global row and i * 20 + m its
                                        // global column. Cells above the contour are air.
                                        if (j * 10 + l < terrainContour[i * 20 + m])
                                        {
                                            worldScreens[j, i].blockRefs[l, m, 0] = (byte)0;
                                        }
                                        else if (j * 10 + l > terrainContour[i * 20 + m])
                                        {
                                        // Below the surface the noise band carves caves, and all
                                        // other cells become code 11.
                                        if (perlinMap[(i * 20 + m)/bigness, (j * 10 + l)/bigness] > .5f - chance && perlinMap[(i * 20 + m)/bigness, (j * 10 + l)/bigness] < .5f + chance)
                                            {
                                                worldScreens[j, i].blockRefs[l, m, 0] = (byte)0;
                                            }
                                            else //ignore perlin noise...
                                            {
                                                worldScreens[j, i].blockRefs[l, m, 0] = (byte)11;
                                            }
                                        }
                                        else
                                        {
                                            // On the surface row, a cell inside the noise band is
                                            // cleared only if the plant layer directly above it in
                                            // the same screen is empty, which keeps the ground
                                            // under a tree or bush. The top row of a screen (l =
                                            // 0) keeps its ground, as does any surface cell
                                            // outside the band.
                                            if (perlinMap[(i * 20 + m) / bigness, (j * 10 + l) / bigness] > .5f - chance && perlinMap[(i * 20 + m) / bigness, (j * 10 + l) / bigness] < .5f + chance)
                                            {
                                                if ((l > 0) && worldScreens[j, i].blockRefs[l - 1, m, 1] == 0) worldScreens[j, i].blockRefs[l, m, 0] = (byte)0;
                                                else worldScreens[j, i].blockRefs[l, m, 0] = (byte)12;
                                            }
                                            else
                                            {
                                                worldScreens[j, i].blockRefs[l, m, 0] = (byte)12;
                                            }
                                        }
                                        break;
                                    case 1: //plants
                                        // Plants sit on the row just above the surface (contour -
                                        // 1).
                                        if (j * 10 + l == terrainContour[i * 20 + m] - 1)
                                        {
                                            if (m == treexlocationpoint)
                                            {
                                                // createForestTree builds upward from this cell,
                                                // possibly into the screen row above. Rows and
                                                // screen rows above were filled earlier, because l
                                                // and j both ascend, so the tree is not overwritten
                                                // later in this pass.
                                                createForestTree(j, i, l, m);
                                            }
                                            else if (random.Next(0, 10) == 0) //1/10 chance of creating a bush
                                            {
                                                if (m != (treexlocationpoint - 1) && m != (treexlocationpoint + 1))
                                                {
                                                    worldScreens[j, i].blockRefs[l, m, n] = (byte)248;
                                                }
                                                else
                                                {
                                                    worldScreens[j, i].blockRefs[l, m, n] = (byte)0;
                                                }
                                            }
                                            else
                                            {
                                                worldScreens[j, i].blockRefs[l, m, n] = (byte)0;
                                            }
                                        }
                                        else
                                        {
                                            worldScreens[j, i].blockRefs[l, m, n] = (byte)0;
                                        }

                                        break;
                                    case 2: //background; background most present
                                        // Background is empty above the surface and on the surface
                                        // row. Below it the code is 1, read as 513 on layer 2,
                                        // except that 1 in 10 cells inside the noise band are left
                                        // empty.
                                        if (j * 10 + l < terrainContour[i * 20 + m])
                                        {
                                            worldScreens[j, i].blockRefs[l, m, 2] = (byte)0; //always delete above back wall. 
                                        }
                                        else if (j * 10 + l > terrainContour[i * 20 + m])
                                        {
                                            if (perlinMap[(i * 20 + m) / bigness, (j * 10 + l) / bigness] > .5f - chance && perlinMap[(i * 20 + m) / bigness, (j * 10 + l) / bigness] < .5f + chance)
                                            {
                                                worldScreens[j, i].blockRefs[l, m, 2] = (byte)(random.Next(0, 10) == 0 ? 0 : 1);
                                            }
                                            else //ignore perlin noise...
                                            {
                                                worldScreens[j, i].blockRefs[l, m, 2] = (byte)1;
                                            }
                                        }
                                        else
                                        {
                                            worldScreens[j, i].blockRefs[l, m, 2] = (byte)0;
                                        }
                                        break;
                                    case 3: //always water on top


                                        worldScreens[j, i].blockRefs[l, m, n] = (byte)0;

                                        break;
                                }
                            }
                        }
                    }
                }
            }

            //Create Spawn point!
            spawnJ = Game1.screensWide / 2;
            // The spawn goes to column 10 of the middle screen column, on the row just above the
            // surface there. Example: contour 45 gives screen row 4 and row 4 inside it; contour
            // 40 gives k = -1, which wraps to row 9 of screen row 3.
            spawnL = 10;
            spawnI = terrainContour[spawnJ * 20 + spawnL] / 10; //play around with this. 
            spawnK = (terrainContour[spawnJ * 20 + spawnL] % 10) - 1;
            if (spawnK < 0) //ie: the spawn point = 0 + 5 = 5.
            {
                spawnK += 10;
                spawnI--;
                // A contour of 0 would push the spawn above the world, so the screen row is held
                // at 0 with spawnK at 9.
                if (spawnI < 0) spawnI = 0;
            }
        }


        /// <summary>
        /// Computes the surface row for every block column as the sum of three sine waves plus an
        /// offset.
        /// </summary>
        void Generate1DTerrainContour()
        {
            terrainContour = new int[Game1.screensWide * 20];
            //grand equation of y = Aamax sin(2pi * n, t) + Bbmax sin(2pi * n, t) + Cc max sin(2pi * n, t) 

            //Choose max frequency: x amount of blocks tall to wide.
            double a = (random.NextDouble()) + 1; double b = random.NextDouble() + 2; double c = random.NextDouble() + 3;

            //Choose max height:
            //5 blocks
            //it must be minimum .1? into the ground... 
            float d = (Game1.iUndergroundStart) * 10;
            // heightMax falls in [1, 11). d is the global row at the top of screen row
            // iUndergroundStart, the level the waves swing around.
            float heightMax = (float)(10 * (random.NextDouble() + .1f));


            //Choose x anagle for entire terrain? Max change of amplitude: 1000 amplitude for entire world

            //y += maxAmplitude * sin(i*n)
            float wide = (float)(20 * (random.NextDouble() + .5));

            //Evaluate Terrain Contour function for all i!
            for (int i = 0; i < terrainContour.Length; i++) //200.
            {
                // Each wave has amplitude heightMax divided by its frequency and a phase equal to
                // its frequency; wide, 10 to 30, stretches them horizontally. The sum stays within
                // heightMax * (1/a + 1/b + 1/c) of d, which is under 11 * (1 + 1/2 + 1/3), about
                // 20 rows or two screens.
                double y = heightMax / a * (Math.Sin(((i / wide) * a) + a)); y += heightMax / b * (Math.Sin(((i / wide) * b) + b)); y += heightMax / c * (Math.Sin(((i / wide) * c) + c));
                y += d;

                // The int cast truncates toward zero.
                terrainContour[i] = (int)y;
            }
        }

        /// <summary>
        /// Takes (screen row, screen column, row, column) and builds a tree whose lowest block is
        /// that cell.
        /// </summary>
        private void createForestTree(int i, int j, int k, int l)
        {
            // treeSize is 5–8, and the tree spans treeSize + 1 rows: a cap coded 246 (read as 502)
            // on top and trunk 245 (read as 501) below. Example: treeSize 6 from row 8 starts at
            // row 2, with the cap on 2 and the trunk on 3–8.
            int treeSize = random.Next(5, 9);
            k -= treeSize;
            // A top above the screen moves to the screen row above. With no screen row above, no
            // tree is placed. One screen of carry is enough because k - treeSize is never below
            // -8.
            if (k < 0)
            {
                k += 10;
                i--;
                if (i < 0) return; //don't create tree if off world
            }
            for (int m = 0; m <= treeSize; m++)
            {
                if (m == 0) { worldScreens[i, j].blockRefs[k, l, 1] = (byte)246; }
                else
                {
                    worldScreens[i, j].blockRefs[k, l, 1] = (byte)245;
                    // Leaves (247, read as 503) may appear on each side with a 1-in-8 chance, on
                    // the first treeSize - 3 trunk rows below the cap. The l - 1 > 0 test keeps
                    // column 0 free of leaves.
                    if (m < treeSize - 2) //leaves
                    {
                        if (l - 1 > 0 && random.Next(0, 8) == 0) {
                            worldScreens[i, j].blockRefs[k, l-1, 1] = (byte)247;
                        }
                        if (l + 1 < 20 && random.Next(0, 8) == 0)
                        {
                            worldScreens[i, j].blockRefs[k, l + 1, 1] = (byte)247;
                        }
                    }
                }

                k++;
                // Walking down may cross into the screen row below when the top started in the
                // screen above.
                if (k >= 10)
                {
                    k -= 10;
                    i++;
                }
            }
        }

        /// <summary>
        /// Spreads growth over five calls per screen: grass on phase 0, tree growth on phase 3, and
        /// a new tree on phase 4, which also moves the cursor along the row of screens and then
        /// down. Example: a world 10 screens wide and 6 high takes 5 * 10 * 6 = 300 calls to visit
        /// every screen.
        /// </summary>
        public void UpdateWorld()
        {
            initiatePlantGrowth = true;
            if (initiatePlantGrowth)
            {
                switch(growthPhase)
                {
                    case 0:
                        growGrass(i, j);
                        growthPhase++;
                        break;
                    case 1:
                        growthPhase++;
                        break;
                    case 2:
                        growthPhase++;
                        break;
                    case 3:
                        growTrees(i, j);
                        growthPhase++;
                        break;
                    case 4:
                        growNewTree(i, j);
                        growthPhase = 0;
                        //advance!
                        j++;
                        if (j >= Game1.screensWide)
                        {
                            j = 0;
                            i++;
                        }
                        if (i >= Game1.screensHigh)
                        {
                            i = 0;
                            initiatePlantGrowth = false;
                        }
                        break;

                }
            }
        }


        //Replicate
        public void UpdateWorld2()
        {
            // Runs all three growth passes on one screen per call, then advances the same cursor
            // UpdateWorld uses. The thread is pinned to processor 4, and
            // Game1.backgroundThreadOccupiedProcessor4 is cleared at the end to mark that
            // processor free again.
            Thread.CurrentThread.SetProcessorAffinity(new[] { 4 });
            //Intensity: number of times to evaluate every screens...

            for (int intensity = 0; intensity < 1; intensity++)
            {

                //do we wan't to evaluate the very current i, j, this time?
                growGrass(i, j);
                growTrees(i, j);
                growNewTree(i, j);
            }

            //advance!
            j++;
            if (j >= Game1.screensWide)
            {
                j = 0;
                i++;
            }
            if (i >= Game1.screensHigh)
            {
                i = 0;
                initiatePlantGrowth = false;
            }

            Game1.backgroundThreadOccupiedProcessor4 = false;
        }
        private void growGrass(int i, int j)
        {
            // Turns foreground code 11 into ID.grass wherever the foreground cell above reads 10
            // or lower. On row 0 the check reads the screen above through getBlockReference.
            // Outside the world it reads 0, so code 11 along the top edge also grows grass.
            for (int k = 0; k < 10; k++)
            {
                for (int l = 0; l < 20; l++)
                {
                    if (getBlockReference(i, j, k, l, 0) == 11 && (getBlockReference(i, j, k - 1, l, 0) <= 10)) //Check if valid grass growth
                    {
                        changeBlockRef(i, j, k, l, 0, ID.grass); //If so, grow grass
                        Game1.screenRects.updateBlockTexture(i, j, k, l, 0); //and update textuers, YEAH...
                        Game1.screenRects.updateSurroundingBlockTextures(i, j, k, l, 0);
                    }
                }
            }
        }
        private void growNewTree(int i, int j)
        {
            // Tries one random column per row, 2–16, and returns as soon as it plants one
            // seedling.
            for (int k = 0; k < 10; k++)
            {
                int l = random.Next(2, 17); //Potential X location of a newborn tree.
                // A seedling needs grass here, a screen row no deeper than iUndergroundStart, and
                // an empty plant cell above. The next test also needs the three cells on each side
                // of that cell empty in both the foreground and plant layers. Example: at column 5
                // it checks columns 2–4 and 6–8 of the row above.
                if (getBlockReference(i, j, k, l, 0) == ID.grass && ((i) <= Game1.iUndergroundStart) && getBlockReference(i, j, k-1, l, 1) == 0) //if a plant is required to live on top of the ground: 
                {
                    if (getBlockReference(i, j, k - 1, l - 1, 1) == 0 && getBlockReference(i, j, k - 1, l - 1, 0) == 0 && getBlockReference(i, j, k - 1, l - 2, 1) == 0 && getBlockReference(i, j, k - 1, l - 2, 0) == 0 && getBlockReference(i, j, k - 1, l - 3, 1) == 0 && getBlockReference(i, j, k - 1, l - 3, 0) == 0 && getBlockReference(i, j, k - 1, l + 1, 1) == 0 && getBlockReference(i, j, k - 1, l + 1, 0) == 0 && getBlockReference(i, j, k - 1, l + 2, 1) == 0 && getBlockReference(i, j, k - 1, l + 2, 0) == 0 && getBlockReference(i, j, k - 1, l + 3, 1) == 0 && getBlockReference(i, j, k - 1, l + 3, 0) == 0)
                            {
                            // Picks 501 or 504 evenly using Game1.random, not this world's random.
                            // changeBlockRef stores them as 245 or 248.
                            changeBlockRef(i, j, k - 1, l, 1, Game1.random.Next(0, 2) == 0 ? 501 : 504); //create a new tree, at grass, obeying above instructions.
                                return;
                            }
                }
                else if (getBlockReference(i, j, k, l, 1) == 0 && ((getBlockReference(i, j, k, l, 0) == 0) || (getFrontBlockCollisionType(i, j, k, l) == 1))) //If backgournd empty, and free space at beginning of block)
                {
                    if (getBlockReference(i, j, k-1, l, 0) == ID.grass)
                    {
                        return;
                    }
                    else if (getBlockReference(i, j, k+1, l, 0) == ID.grass)
                    {
                        return;
                    }
                }
            }
        }

        //Public!!!!
        public void growTrees(int i, int j)
        {
            for (int k = 0; k < 10; k++)
            {
                for (int l = 0; l < 20; l++)
                {
                    // A growing tip is a trunk block (501) with both layers empty above it and no
                    // plant one or two columns to either side in the row above.
                    if (getBlockReference(i, j, k, l, 1) == 501 && getBlockReference(i, j, k-1, l, 1) == 0 && getBlockReference(i, j, k - 1, l, 0) == 0)
                    {
                        if (getBlockReference(i, j, k-1, l-1, 1) == 0 && getBlockReference(i, j, k - 1, l + 1, 1) == 0 && getBlockReference(i, j, k - 1, l - 2, 1) == 0 && getBlockReference(i, j, k - 1, l + 2, 1) == 0)
                        {
                            // countPlantSize counts the 501 run from the tip downward, which is
                            // the trunk height. Below 4 the trunk simply grows. From 4 to 9 each
                            // growth has a 1-in-8 chance of a cap (502) and adds a branch, and at
                            // 10 or more a cap is forced. A cap ends growth, because the 501
                            // beneath it no longer has empty space above.
                            int treeSize = countPlantSize(i, j, k, l, 501);
                            // On row 0, i and k move to the screen above with k = 10, so k - 1
                            // lands on row 9 there. The check after the growth moves them back, so
                            // the loops continue on the same screen. Rows are scanned downward, so
                            // the block added at k - 1 is not revisited and each trunk grows at
                            // most one block per call.
                            if (k-1 < 0 && i > 0)
                            {
                                i--;
                                k = 10;
                            }
                            if (treeSize < 4)
                            {
                                changeBlockRef(i, j, k - 1, l, 1, 501); //Add on
                            }
                            else if (treeSize < 10)
                            {

                                if (random.Next(0, 8) == 0)
                                {
                                    changeBlockRef(i, j, k - 1, l, 1, 502);
                                }
                                else //add regular tree.
                                {
                                    changeBlockRef(i, j, k - 1, l, 1, 501); //Add on
                                }
                                addTreeBranch(treeSize, i, j, k - 1, l);
                            }
                            else
                            {
                                changeBlockRef(i, j, k - 1, l, 1, 502); //Add on
                                addTreeBranch(treeSize, i, j, k - 1, l);
                            }
                            if (k == 10 && i < Game1.screensHigh - 1)
                            {
                                i++;
                                k = 0;
                            }
                        }
                    }
                }
            }
        }
        public int countPlantSize(int i, int j, int k, int l, int plantID)
        {
            // Counts matching plant-layer cells from (k, l) downward, carrying into the screen
            // below once. At k = 20 the cell is out of range and reads 0, which ends the run for
            // any nonzero plantID.
            int size = 0;
            while (getBlockReference(i, j, k, l, 1) == plantID)
            {
                size += 1;
                k++;
            }
            return size;
        }
        //Used to be countPlantSize... 
        public int countPlantSizeUp(int i, int j, int k, int l, int plantID)
        {
            // Same count upward, carrying into the screen above once.
            int size = 0;
            while (getBlockReference(i, j, k, l, 1) == plantID)
            {
                size += 1;
                k--;
            }
            return size;
        }

        private void addTreeBranch(int treeSize, int i, int j, int k, int l)
        {
            // size is drawn from [1, treeSize - 3). growTrees calls this only with treeSize 4 or
            // more, and for 4 Random.Next(1, 1) returns 1. The branch point walks that many rows
            // down the trunk from the new tip, then one column left or right. Example: treeSize 7
            // puts the branch 1–3 rows below the tip.
            int size = random.Next(1, treeSize-3);
            while (size > 0)
            {
                k++;
                if (k == 10 && i < Game1.screensHigh -1)
                {
                    k = 0;
                    i++;
                }
                size--;
            }
            if (random.Next(0, 2) == 0)
            {
                l++;
            }
            else
            {
                l--;
            }
            // A branch (503, stored as 247) is placed only if the chosen cell and the cells above
            // and below it have no plant.
            if (getBlockReference(i, j, k-1, l, 1) == 0 && getBlockReference(i, j, k+1, l, 1) == 0 && getBlockReference(i, j, k, l, 1) == 0)
            {
                changeBlockRef(i, j, k, l, 1, 503);
            }
        }

        public int getScreenRef(int i, int j)
        {
            // Clamps instead of rejecting: a row or column outside the world returns the type of
            // the nearest edge screen, so column -1 reads column 0.
            i = MathHelper.Clamp(i, 0, Game1.screensHigh - 1);
            j = MathHelper.Clamp(j, 0, screensWide - 1);
            return worldScreens[i, j].screenRef;
        }

        /// <summary>
        /// Same lookup as getBlockReference, but returns -1 outside the world instead of 0, so a
        /// caller can tell the world edge from an empty cell.
        /// </summary>
        public int getBlockReferenceWater(int i, int j, int k, int l, int m)
        {
            if (k < 0 && i > 0) //can interpret into screen above
            {
                k += 10;
                i--;
            }
            if (k >= 10 && i < Game1.screensHigh - 1) //can interpret into screen below
            {
                k -= 10;
                i++;
            }
            if (l < 0 && j > 0) //can interpret into screen to left
            {
                l += 20;
                j--;
            }
            if (l >= 20 && j < Game1.screensWide - 1) //can interpret into screen above
            {
                l -= 20;
                j++;
            }


            if (k < 0 || k >= 10 || l < 0 || l >= 20 || i < 0 || i >= Game1.screensHigh || j < 0 || j >= Game1.screensWide)
            {
                return -1;
            }
            else
            {
                if (m > 0)
                {
                    return worldScreens[i, j].blockRefs[k, l, m] > 0 ? (ushort)(worldScreens[i, j].blockRefs[k, l, m] + 256 * m) : worldScreens[i, j].blockRefs[k, l, m];
                }
                else
                {
                    return worldScreens[i, j].blockRefs[k, l, m];
                }
            }
        }

        public bool changeBlockReference(int i, int j, int k, int l, int m, int newBlockRef)
        {
            // Writes a block without any texture refresh. Codes on layers above 0 are shifted down
            // by 256 per layer before storing, so 503 on layer 1 is stored as 247, and 0 stays 0.
            // It returns true, and flags the screen altered so saveWorld and packetBaseWorld
            // include it, only when the stored value actually changes.
            if (m > 0 && newBlockRef != 0)
            {
                newBlockRef -= 256 * m;
            }
            if (k < 0 && i > 0) //can interpret into screen above
            {
                k += 10;
                i--;
            }
            if (k >= 10 && i < Game1.screensHigh - 1) //can interpret into screen below
            {
                k -= 10;
                i++;
            }
            if (l < 0 && j > 0) //can interpret into screen to left
            {
                l += 20;
                j--;
            }
            if (l >= 20 && j < Game1.screensWide - 1) //can interpret into screen above
            {
                l -= 20;
                j++;
            }


            // Rows and columns that are still out of range after one screen of carry are rejected
            // with false.
            if (k < 0 || k >= 10 || l < 0 || l >= 20)
            {
                return false;
            }
            else
            {
                if(worldScreens[i,j].blockRefs[k,l,m] != newBlockRef)
                {
                    worldScreens[i, j].altered = true;
                    worldScreens[i,j].blockRefs[k,l,m] = (byte)newBlockRef;
                    return true;
                }
                return false;
            }
        }

        public ushort getBlockReference(int i, int j, int k, int l, int m)
        {
            // Main read used by growth and gameplay. An overflowing row or column is carried into
            // the adjacent screen once: (screen row 2, k 10) reads (screen row 3, k 0), and l = -1
            // reads column 19 of the screen to the left. Anything still outside, including past
            // the world edge, reads as 0.
            if (k < 0 && i > 0) //can interpret into screen above
            {
                k += 10;
                i--;
            }
            if (k >= 10 && i < Game1.screensHigh - 1) //can interpret into screen below
            {
                k -= 10;
                i++;
            }
            if (l < 0 && j > 0) //can interpret into screen to left
            {
                l += 20;
                j --;
            }
            if (l >= 20 && j < Game1.screensWide - 1) //can interpret into screen above
            {
                l -= 20;
                j++;
            }


            if (k < 0 || k >= 10 || l < 0 || l >= 20 || i < 0 || i >= Game1.screensHigh || j < 0 || j >= Game1.screensWide)
            {
                return 0;
            }
            else
            {
                if (m > 0)
                {
                    // Layer 0 returns the raw byte. On other layers a nonzero byte b reads as b +
                    // 256 * m, so a stored 245 on layer 1 reads as 501 and a stored 1 on layer 2
                    // reads as 513, keeping plant and background codes apart from foreground ones.
                    return worldScreens[i, j].blockRefs[k, l, m] > 0 ? (ushort)(worldScreens[i, j].blockRefs[k, l, m] + 256 * m) : worldScreens[i, j].blockRefs[k, l, m];
                }
                else
                {
                    return worldScreens[i, j].blockRefs[k, l, m];
                }
            }
        }

        public bool changeBlockRefWater(int i, int j, int k, int l, int m, int newBlockRef)
        {
            // Like changeBlockRef, but after a change it refreshes this cell's texture and, when
            // the foreground below reads 10 or lower, the cell below on the same layer. Other
            // neighbours are left alone.
            if (m > 0 && newBlockRef != 0)
            {
                newBlockRef -= 256 * m;
            }
            if (k < 0 && i > 0) //can interpret into screen above
            {
                k += 10;
                i--;
            }
            if (k >= 10 && i < Game1.screensHigh - 1) //can interpret into screen below
            {
                k -= 10;
                i++;
            }
            if (l < 0 && j > 0) //can interpret into screen to left
            {
                l += 20;
                j--;
            }
            if (l >= 20 && j < Game1.screensWide - 1) //can interpret into screen above
            {
                l -= 20;
                j++;
            }


            if (k < 0 || k >= 10 || l < 0 || l >= 20)
            {
                return false;
            }
            else
            {
                if (worldScreens[i, j].blockRefs[k, l, m] != newBlockRef)
                {
                    worldScreens[i, j].altered = true; worldScreens[i, j].blockRefs[k, l, m] = (byte)newBlockRef;
                    Game1.screenRects.updateBlockTexture(i, j, k, l, m); //immediately update textures...
                    if (getBlockReference(i, j, k + 1, l, 0) <= 10) Game1.screenRects.updateBlockTexture(i, j, k + 1, l, m); //update below for water...
                    return true;
                }
                return false;
            }
        }

        public bool changeBlockRef(int i, int j, int k, int l, int m, int newBlockRef)
        {
            // Write path used by growth: stores the code the same way changeBlockReference does
            // and, on a change, refreshes this cell's texture and then its neighbours'.
            if (m > 0 && newBlockRef != 0)
            {
                newBlockRef -= 256 * m;
            }
            if (k < 0 && i > 0) //can interpret into screen above
            {
                k += 10;
                i--;
            }
            if (k >= 10 && i < Game1.screensHigh - 1) //can interpret into screen below
            {
                k -= 10;
                i++;
            }
            if (l < 0 && j > 0) //can interpret into screen to left
            {
                l += 20;
                j--;
            }
            if (l >= 20 && j < Game1.screensWide - 1) //can interpret into screen above
            {
                l -= 20;
                j++;
            }


            if (k < 0 || k >= 10 || l < 0 || l >= 20)
            {
                return false;
            }
            else
            {
                if (worldScreens[i, j].blockRefs[k, l, m] != newBlockRef)
                {
                    worldScreens[i, j].altered = true; worldScreens[i, j].blockRefs[k, l, m] = (byte)newBlockRef;
                    Game1.screenRects.updateBlockTexture(i, j, k, l, m); //immediately update textures...
                    // Foreground codes 212–214 refresh their neighbours through
                    // updateSurroundingBlockTextures8 instead of updateSurroundingBlockTextures.
                    if (m == 0 && newBlockRef <= 214 && newBlockRef >= 212) Game1.screenRects.updateSurroundingBlockTextures8(i, j, k, l, m); //update surroudning only textures...
                    else Game1.screenRects.updateSurroundingBlockTextures(i, j, k, l, m); //update surroudning textures...
                    return true;
                }
                return false;
            }
        }

        public void changeBlockRef(int i, int j, int k, int l, int m, int newBlockRef, bool changeSurroundingTextures) //use for relighting
        {
            // Same storing rules as changeBlockRef but returns nothing. The cell's own texture and
            // the altered flag are always updated on a change, and the neighbour refresh only when
            // changeSurroundingTextures is true.
            if (m > 0 && newBlockRef != 0)
            {
                newBlockRef -= 256 * m;
            }
            if (k < 0 && i > 0) //can interpret into screen above
            {
                k += 10;
                i--;
            }
            if (k >= 10 && i < Game1.screensHigh - 1) //can interpret into screen below
            {
                k -= 10;
                i++;
            }
            if (l < 0 && j > 0) //can interpret into screen to left
            {
                l += 20;
                j--;
            }
            if (l >= 20 && j < Game1.screensWide - 1) //can interpret into screen above
            {
                l -= 20;
                j++;
            }


            if (k < 0 || k >= 10 || l < 0 || l >= 20)
            {
                return;
            }
            else
            {
                if (worldScreens[i, j].blockRefs[k, l, m] != newBlockRef)
                {
                    worldScreens[i, j].altered = true; worldScreens[i, j].blockRefs[k, l, m] = (byte)newBlockRef;
                    Game1.screenRects.updateBlockTexture(i, j, k, l, m); //immediately update textures...
                    if (changeSurroundingTextures) Game1.screenRects.updateSurroundingBlockTextures(i, j, k, l, m); //update surroudning textures...
                }
            }
        }

        /// <summary>
        /// Maps the foreground code to a collision class by range: 0 gives 0, 1–10 give 1, 11–99
        /// give 2, 100–149 give 5, 150–199 give 6, 200–211 give 7, and 212 and above give 0. Cells
        /// outside the world give 0. Example: code 12 gives 2.
        /// </summary>
        public int getFrontBlockCollisionType(int i, int j, int k, int l)
        {
            if (k < 0 && i > 0) //can interpret into screen above
            {
                k += 10;
                i--;
            }
            if (k >= 10 && i < Game1.screensHigh - 1) //can interpret into screen below
            {
                k -= 10;
                i++;
            }
            if (l < 0 && j > 0) //can interpret into screen to left
            {
                l += 20;
                j--;
            }
            if (l >= 20 && j < Game1.screensWide - 1) //can interpret into screen above
            {
                l -= 20;
                j++;
            }


            int blockRef;
            if (k < 0 || k >= 10 || l < 0 || l >= 20 || i < 0 || i >= Game1.screensHigh || j < 0 || j >= Game1.screensWide)
            {
                blockRef = 0;
            }
            else
            {
                blockRef = worldScreens[i, j].blockRefs[k, l, 0];
            }
            if (blockRef == 0)
            {
                return 0;
            }
            else if (blockRef < 11)
            {
                return 1;
            }
            else if (blockRef < 100)
            {
                return 2;
            }
            else if (blockRef < 150)
            {
                return 5;
            }
            else if (blockRef < 200)
            {
                return 6;
            }
            else if (blockRef < 212)
            {
                return 7;
            }
            return 0;
        }

        /// <summary>
        /// Foreground codes give 0 when empty, 1 for 1–10 and 2 for everything else. Plant codes
        /// are read with the +256 offset and give 0 when empty, 3 below 501 and 4 from 501 up, so
        /// the tree, leaf and bush codes 501–504 all give 4. Other layers give 0.
        /// </summary>
        public int getBlockTypePlayerHit(int i, int j, int k, int l, int m)
        {
            if (k < 0 && i > 0) //can interpret into screen above
            {
                k += 10;
                i--;
            }
            if (k >= 10 && i < Game1.screensHigh - 1) //can interpret into screen below
            {
                k -= 10;
                i++;
            }
            if (l < 0 && j > 0) //can interpret into screen to left
            {
                l += 20;
                j--;
            }
            if (l >= 20 && j < Game1.screensWide - 1) //can interpret into screen above
            {
                l -= 20;
                j++;
            }


            int blockRef;
            if (k < 0 || k >= 10 || l < 0 || l >= 20 || i < 0 || i >= Game1.screensHigh || j < 0 || j >= Game1.screensWide)
            {
                blockRef = 0;
            }
            else
            {
                if (m == 1)
                {
                    blockRef = worldScreens[i, j].blockRefs[k, l, m] > 0 ? (ushort)(worldScreens[i, j].blockRefs[k, l, m] + 256) : worldScreens[i, j].blockRefs[k, l, m];
                }
                else
                {
                    blockRef = worldScreens[i, j].blockRefs[k, l, m];
                }
            }
            if (m == 0)
            {
                if (blockRef == 0)
                {
                    return 0;
                }
                else if (blockRef < 11)
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }
            else if (m == 1)
            {
                if (blockRef == 0)
                {
                    return 0;
                }
                else if (blockRef < 501)
                {
                    return 3;
                }
                else
                {
                    return 4;
                }
            }
            return 0;
        }
        /// <summary>
        /// Same as getBlockTypePlayerHit, except that foreground codes are split further: 11–99
        /// give 2 and 100 and above give 5, the same 100 boundary getFrontBlockCollisionType uses.
        /// </summary>
        public int getBlockTypeLighting(int i, int j, int k, int l, int m)
        {
            if (k < 0 && i > 0) //can interpret into screen above
            {
                k += 10;
                i--;
            }
            if (k >= 10 && i < Game1.screensHigh - 1) //can interpret into screen below
            {
                k -= 10;
                i++;
            }
            if (l < 0 && j > 0) //can interpret into screen to left
            {
                l += 20;
                j--;
            }
            if (l >= 20 && j < Game1.screensWide - 1) //can interpret into screen above
            {
                l -= 20;
                j++;
            }


            int blockRef;
            if (k < 0 || k >= 10 || l < 0 || l >= 20 || i < 0 || i >= Game1.screensHigh || j < 0 || j >= Game1.screensWide)
            {
                blockRef = 0;
            }
            else
            {
                if (m == 1)
                {
                    blockRef = worldScreens[i, j].blockRefs[k, l, m] > 0 ? (ushort)(worldScreens[i, j].blockRefs[k, l, m] + 256) : worldScreens[i, j].blockRefs[k, l, m];
                }
                else
                {
                    blockRef = worldScreens[i, j].blockRefs[k, l, m];
                }
            }
            if (m == 0)
            {
                if (blockRef == 0)
                {
                    return 0;
                }
                else if (blockRef < 11)
                {
                    return 1;
                }
                else if (blockRef < 100)
                {
                    return 2;
                }
                else
                {
                    return 5;
                }
            }
            else if (m == 1)
            {
                if (blockRef == 0)
                {
                    return 0;
                }
                else if (blockRef < 501)
                {
                    return 3;
                }
                else
                {
                    return 4;
                }
            }
            return 0;
        }
    }
}
