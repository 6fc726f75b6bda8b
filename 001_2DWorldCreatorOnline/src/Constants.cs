using Microsoft.Xna.Framework;
using System.Linq;

namespace _2D_World_Creator_Online
{
    /// <summary>
    /// all the constant values used within this library and the rest of the program
    /// </summary>
    public static class Constants
    {
        #region Sizes

        /// <summary>the scale value for message boxes used within this library</summary>
        public const float messageScale = 0.75f;

        /// <summary>the max number of local players allowed to sign-in to this program</summary>
        public const int maxLocalPlayers = 4;

        /// <summary>the max number of network players that will be supported by this library</summary>
        public const int maxNetworkPlayers = 8;

        #endregion

        #region Network

        /// <summary>the number of data packets that this program will send per second</summary>
        public const int packetsPerSecond = 10;

        /// <summary>the amount of time (in ms) between the sending of data packets</summary>
        public const float timeBetweenPackets = 1000f / packetsPerSecond;

        /// <summary>the maximum world screens that this program can download per second</summary>
        public const int maxWorldScreensPerSecond = 10;

        /// <summary>data packet type value for the world stats transfer packets</summary>
        public const byte WorldStatsDataPacket = 0;

        /// <summary>data packet type value for the world screen transfer packets</summary>
        public const byte WorldScreenDataPacket = 1;

        /// <summary>data packet type value for the final world packet</summary>
        public const byte WorldDataEnd = 2;

        /// <summary>data packet type value for the displaying of a choice to download a game world</summary>
        public const byte WorldDataRequest = 3;

        /// <summary>data packet type value for the main Player data</summary>
        public const byte PlayerDataMain = 4;

        /// <summary>data packet type value for changing a character's left-hand item</summary>
        public const byte ChangeLeftHandItem = 5;

        /// <summary>data packet type value for changing a character's right-hand item</summary>
        public const byte ChangeRightHandItem = 6;

        /// <summary>data packet type value for character clothing data</summary>
        public const byte ClothingData = 7;

        /// <summary>data packet type value for damaging a block on the foreground layer</summary>
        public const byte DamageBlock = 8;

        /// <summary>data packet type value for adding a block to the water layer</summary>
        public const byte AddWaterBlock = 9;

        /// <summary>data packet type value for adding a block from any layer but the water layer</summary>
        public const byte AddRegularBlock = 10;

        /// <summary>data packet type value for removing a block from the water layer</summary>
        public const byte RemoveWaterBlock = 11;

        /// <summary>data packet type value for removing a block from any layer but the water layer</summary>
        public const byte RemoveRegularBlock = 12;

        /// <summary>data packet type value for a request from another player for character clothing data</summary>
        public const byte ClothingDataRequest = 13;

        /// <summary>data packet type value for ending a net session packet</summary>
        public const byte EndPacket = 255;

        #endregion

        #region Physics

        /// <summary>the base movement speed of the character when moving on the surface (or using the 'b' key to move with movement modification)</summary>
        public const float baseWalkingSpeed = 5f;

        /// <summary>the base movement speed of the character when moving in the water (or using the 'b' key to move with movement modification)</summary>
        public const float waterBaseWalkingSpeed = 2.5f;

        /// <summary>the base movement speed of the character when running on the surface (or using the 'n' key to move with movement modification)</summary>
        public const float baseRunningSpeed = 10f;

        #endregion
    }

    /// <summary>
    /// an enumeration of the types of games available: local, system-link and xbox-live
    /// </summary>
    public enum GameType
    {
        // what type of game this is
        local,
        /// <summary>
        /// systemLink has no explicit value, so it takes the next number after local: local is 0
        /// and systemLink is 1. Inserting or reordering members above this line changes that
        /// number, so anything that saves a GameType as an integer or casts it to one would then
        /// read a different game type.
        /// </summary>
        systemLink,
        /// <summary>
        /// xboxLive is implicitly 2 as the last member. Adding new members after it keeps all three
        /// existing values unchanged, while adding one before it shifts it up by one.
        /// </summary>
        xboxLive
    }

    #region Item IDs

    /// <summary>
    /// this is a static class containing the id codes for all item types
    /// </summary>
    public static class ID
    {
        #region foreground item ids

        /// <summary>the empty block foreground layer value in the game world items arrays</summary>
        public const int emptyFrontLayer = 0;

        /// <summary>the width (and height) of an inter-screen border of water</summary>
        public const int water1 = 1;

        /// <summary>the width (and height) of 2 blocks of inter-screen border of water</summary>
        public const int water2 = 2;

        /// <summary>the width (and height) of 3 blocks of inter-screen border of water</summary>
        public const int water3 = 3;

        /// <summary>the width (and height) of 4 blocks of inter-screen border of water</summary>
        public const int water4 = 4;

        /// <summary>the width (and height) of 5 blocks of inter-screen border of water</summary>
        public const int water5 = 5;

        /// <summary>the width (and height) of 6 blocks of inter-screen border of water</summary>
        public const int water6 = 6;

        /// <summary>the width (and height) of 7 blocks of inter-screen border of water</summary>
        public const int water7 = 7;

        /// <summary>the width (and height) of 8 blocks of inter-screen border of water</summary>
        public const int water8 = 8;

        /// <summary>the width (and height) of 9 blocks of inter-screen border of water</summary>
        public const int water9 = 9;

        /// <summary>the width (and height) of 10 blocks of inter-screen border of water</summary>
        public const int water10 = 10;

        /// <summary>standard earthern block</summary>
        public const int earth = 11;

        /// <summary>earthern block with grass across top</summary>
        public const int grass = 12;

        /// <summary>medieval set brick block</summary>
        public const int woodBrick = 13;

        /// <summary>contemporary set brick block</summary>
        public const int stoneBrick = 14;

        /// <summary>medieval set second brick block</summary>
        public const int redBrick = 15;

        /// <summary>futuristic set brick block</summary>
        public const int futureBrick = 16;

        /// <summary>medieval set roof block</summary>
        public const int set1RoofFront = 17;

        /// <summary>contemporary set roof block</summary>
        public const int set2RoofFront = 18;

        /// <summary>medieval set second roof block</summary>
        public const int set3RoofFront = 19;

        /// <summary>futuristic set roof block</summary>
        public const int set4RoofFront = 20;

        /// <summary>normal, wooden window pane block</summary>
        public const int set1WindowFront = 80;

        /// <summary>normal, stone window pane block</summary>
        public const int set2WindowFront = 81;

        /// <summary>blue set window pane block</summary>
        public const int blueWindowFront = 82;

        /// <summary>red set window pane block</summary>
        public const int redWindowFront = 83;

        /// <summary>yellow set window pane block</summary>
        public const int yellowGlassFront = 84;

        /// <summary>green set window pane block</summary>
        public const int greenGlassFront = 85;

        /// <summary>purple set window pane block</summary>
        public const int purpleGlassFront = 86;

        /// <summary>black set window pane block</summary>
        public const int blackGlassFront = 87;

        /// <summary>white set window pane block</summary>
        public const int whiteGlassFront = 88;

        /// <summary>turquoise set window pane block</summary>
        public const int turquiseGlassFront = 89;

        /// <summary>the medieval set platform block</summary>
        public const int woodBrickPlatform = 100;

        /// <summary>the contemporary set platform block</summary>
        public const int stoneBrickPlatform = 101;

        /// <summary>the medieval set second platform block</summary>
        public const int redBrickPlatform = 102;

        /// <summary>the futuristic set platform block</summary>
        public const int futureBrickPlatform = 103;

        /// <summary>the medieval set shelf (platform) block</summary>
        public const int set1Shelf = 104;

        /// <summary>the contemporary set shelf (platform) block</summary>
        public const int set2Shelf = 105;

        /// <summary>the medieval set second shelf (platform) block</summary>
        public const int set3Shelf = 106;

        /// <summary>the futuristic set shelf (platform) block</summary>
        public const int set4Shelf = 107;

        /// <summary>the left-most third of the medieval set stairs</summary>
        public const int set2StairsLeft = 108;

        /// <summary>the left-most third of the contemporary set stairs</summary>
        public const int set3StairsLeft = 109;

        /// <summary>the left-most third of the medieval set second stairs</summary>
        public const int set4StairsLeft = 110;

        /// <summary>the right-most third of the medieval set stairs</summary>
        public const int set2StairsRight = 111;

        /// <summary>the right-most third of the contemporary set stairs</summary>
        public const int set3StairsRight = 112;

        /// <summary>the right-most third of the medieval set second stairs</summary>
        public const int set4StairsRight = 113;

        /// <summary>medieval set left-hand two-block-slope tile where the slope is at the character end</summary>
        public const int set1LeftSlope = 150;

        /// <summary>contemporary set left-hand two-block-slope tile where the slope is at the character end</summary>
        public const int set2LeftSlope = 151;

        /// <summary>medieval set second left-hand two-block-slope tile where the slope is at the character end</summary>
        public const int set3LeftSlope = 152;

        /// <summary>futuristic set left-hand two-block-slope tile where the slope is at the character end</summary>
        public const int set4LeftSlope = 153;

        /// <summary>medieval set left-hand two-block-slope tile (with window) where the slope is at the character end</summary>
        public const int set3WindowLeftSlope = 154;

        /// <summary>futuristic set left-hand two-block-slope tile (with window) where the slope is at the character end</summary>
        public const int set4WindowLeftSlope = 155;

        /// <summary>yellow set left-hand two-block-slope tile where the slope is at the character end</summary>
        public const int yellowGlassLeftSlope = 156;

        /// <summary>green set left-hand two-block-slope tile where the slope is at the character end</summary>
        public const int greenGlassLeftSlope = 157;

        /// <summary>purple set left-hand two-block-slope tile where the slope is at the character end</summary>
        public const int purpleGlassLeftSlope = 158;

        /// <summary>black set left-hand two-block-slope tile where the slope is at the character end</summary>
        public const int blackGlassLeftSlope = 159;

        /// <summary>white set left-hand two-block-slope tile where the slope is at the character end</summary>
        public const int whiteGlassLeftSlope = 160;

        /// <summary>turquoise set left-hand two-block-slope tile where the slope is at the character end</summary>
        public const int turquiseGlassLeftSlope = 161;

        /// <summary>medieval set right-hand two-block-slope tile where the slope is at the character end</summary>
        public const int set1RightSlope = 200;

        /// <summary>contemporary set right-hand two-block-slope tile where the slope is at the character end</summary>
        public const int set2RightSlope = 201;

        /// <summary>medieval set second right-hand two-block-slope tile where the slope is at the character end</summary>
        public const int set3RightSlope = 202;

        /// <summary>futuristic set right-hand two-block-slope tile where the slope is at the character end</summary>
        public const int set4RightSlope = 203;

        /// <summary>medieval set right-hand two-block-slope tile (with window) where the slope is at the character end</summary>
        public const int set3WindowRightSlope = 204;

        /// <summary>futuristic set right-hand two-block-slope tile (with window) where the slope is at the character end</summary>
        public const int set4WindowRightSlope = 205;

        /// <summary>yellow set right-hand two-block-slope tile where the slope is at the character end</summary>
        public const int yellowGlassRightSlope = 206;

        /// <summary>green set right-hand two-block-slope tile where the slope is at the character end</summary>
        public const int greenGlassRightSlope = 207;

        /// <summary>purple set right-hand two-block-slope tile where the slope is at the character end</summary>
        public const int purpleGlassRightSlope = 208;

        /// <summary>black set right-hand two-block-slope tile where the slope is at the character end</summary>
        public const int blackGlassRightSlope = 209;

        /// <summary>white set right-hand two-block-slope tile where the slope is at the character end</summary>
        public const int whiteGlassRightSlope = 210;

        /// <summary>turquoise set right-hand two-block-slope tile where the slope is at the character end</summary>
        public const int turquiseGlassRightSlope = 211;

        /// <summary>contemporary set banister tile</summary>
        public const int set2Banister = 212;

        /// <summary>medieval set second banister tile</summary>
        public const int set3Banister = 213;

        /// <summary>futuristic set banister tile</summary>
        public const int set4Banister = 214;

        #endregion

        #region the Item Layer IDs

        /// <summary>the empty block item layer value in the game world items arrays</summary>
        public const int emptyItemLayer = 256;

        /// <summary>the medieval set door in its closed position</summary>
        public const int set1DoorClosed = 257;

        /// <summary>the medieval set door in its open position to the left</summary>
        public const int set1DoorOpenLeft = 258;

        /// <summary>the medieval set door in its open position to the right</summary>
        public const int set1DoorOpenRight = 259;

        /// <summary>the contemporary set door in its closed position</summary>
        public const int set2DoorClosed = 260;

        /// <summary>the contemporary set door in its open position to the left</summary>
        public const int set2DoorOpenLeft = 261;

        /// <summary>the contemporary set door in its open position to the right</summary>
        public const int set2DoorOpenRight = 262;

        /// <summary>the medieval set second door in its closed position</summary>
        public const int set3DoorClosed = 263;

        /// <summary>the medieval set second door in its open position to the left</summary>
        public const int set3DoorOpenLeft = 264;

        /// <summary>the medieval set second door in its open position to the right</summary>
        public const int set3DoorOpenRight = 265;

        /// <summary>the futuristic set door in its closed position</summary>
        public const int set4DoorClosed = 266;

        /// <summary>the futuristic set door in its open position</summary>
        public const int set4DoorOpen = 267;

        /// <summary>the medieval set trap door in its closed position</summary>
        public const int set1TrapDoorClosed = 268;

        /// <summary>the medieval set trap door in its opened position upwards</summary>
        public const int set1TrapDoorOpenUp = 269;

        /// <summary>the contemporary set trap door in its closed position</summary>
        public const int set2TrapDoorClosed = 270;

        /// <summary>the contemporary set trap door in its opened position upwards</summary>
        public const int set2TrapDoorOpenUp = 271;

        /// <summary>the medieval set second trap door in its closed position</summary>
        public const int set3TrapDoorClosed = 272;

        /// <summary>the medieval set second trap door in its opened position upwards</summary>
        public const int set3TrapDoorOpenUp = 273;

        /// <summary>the futuristic set trap door in its closed position</summary>
        public const int set4TrapDoorClosed = 274;

        /// <summary>the futuristic set trap door in its opened position upwards</summary>
        public const int set4TrapDoorOpenUp = 275;

        /// <summary>the medieval set on-light block</summary>
        public const int set1LightOn = 276;

        /// <summary>the medieval set off-light block</summary>
        public const int set1LightOff = 277;

        /// <summary>the contemporary set on-light block</summary>
        public const int set2LightOn = 278;

        /// <summary>the contemporary set off-light block</summary>
        public const int set2LightOff = 279;

        /// <summary>the medieval set second on-light block</summary>
        public const int set3LightOn = 280;

        /// <summary>the medieval set second off-light block</summary>
        public const int set3LightOff = 281;

        /// <summary>the futuristic set on-light block</summary>
        public const int set4LightOn = 282;

        /// <summary>the futuristic set off-light block</summary>
        public const int set4LightOff = 283;

        /// <summary>the medieval set switch in its on position</summary>
        public const int set1SwitchOn = 284;

        /// <summary>the medieval set switch in its off position</summary>
        public const int set1SwitchOff = 285;

        /// <summary>the contemporary set switch in its on position</summary>
        public const int set2SwitchOn = 286;

        /// <summary>the contemporary set switch in its off position</summary>
        public const int set2SwitchOff = 287;

        /// <summary>the medieval set second switch in its on position</summary>
        public const int set3SwitchOn = 288;

        /// <summary>the medieval set second switch in its off position</summary>
        public const int set3SwitchOff = 289;

        /// <summary>the futuristic set switch in its on position</summary>
        public const int set4SwitchOn = 290;

        /// <summary>the futuristic set switch in its off position</summary>
        public const int set4SwitchOff = 291;

        /// <summary>the medieval set table piece</summary>
        public const int set1Table = 292;

        /// <summary>the contemporary set table piece</summary>
        public const int set2Table = 293;

        /// <summary>the medieval set second table piece</summary>
        public const int set3Table = 294;

        /// <summary>the futuristic set table piece</summary>
        public const int set4Table = 295;

        /// <summary>the left half of a medieval set chair piece</summary>
        public const int set1ChairL = 296;

        /// <summary>the right half of a medieval set chair piece</summary>
        public const int set1ChairR = 297;

        /// <summary>the left half of a contemporary set chair piece</summary>
        public const int set2ChairL = 298;

        /// <summary>the right half of a contemporary set chair piece</summary>
        public const int set2ChairR = 299;

        /// <summary>the left half of a medieval set second chair piece</summary>
        public const int set3ChairL = 300;

        /// <summary>the right half of a medieval set second chair piece</summary>
        public const int set3ChairR = 301;

        /// <summary>the left half of a futuristic set chair piece</summary>
        public const int set4ChairL = 302;

        /// <summary>the right half of a futuristic set chair piece</summary>
        public const int set4ChairR = 303;

        /// <summary>the left half of a medieval set bed</summary>
        public const int set1BedL = 304;

        /// <summary>the left half of a contemporary set bed</summary>
        public const int set2BedL = 305;

        /// <summary>the left half of a medieval set second bed</summary>
        public const int set3BedL = 306;

        /// <summary>the left half of a futuristic set bed</summary>
        public const int set4BedL = 307;

        /// <summary>the right half of a medieval set bed</summary>
        public const int set1BedR = 308;

        /// <summary>the right half of a contemporary set bed</summary>
        public const int set2BedR = 309;

        /// <summary>the right half of a medieval set second bed</summary>
        public const int set3BedR = 310;

        /// <summary>the right half of a futuristic set bed</summary>
        public const int set4BedR = 311;

        /// <summary>the solid block type tile of the drawbridge item</summary>
        public const int drawBridgeSolid = 312;

        /// <summary>the empty (non-solid/zero-data) block type tile of the drawbridge item</summary>
        public const int drawBridgeEmpty = 313;

        /// <summary>the item type tile of a transporter item</summary>
        public const int transporter = 314;

        /// <summary>the solid block type tile of the ladder item</summary>
        public const int ladderSolid = 315;

        /// <summary>the empty (non-solid/zero-data) block type tile of the ladder item</summary>
        public const int ladderEmpty = 316;

        /// <summary>the left half of the medieval set Cooker item</summary>
        public const int set1CookerL = 319;

        /// <summary>the left half of the contemporary set Cooker item</summary>
        public const int set2CookerL = 320;

        /// <summary>the left half of the medieval set second Cooker item</summary>
        public const int set3CookerL = 321;

        /// <summary>the left half of the futuristic set Cooker item</summary>
        public const int set4CookerL = 322;

        /// <summary>the right half of the medieval set Cooker item</summary>
        public const int set1CookerR = 323;

        /// <summary>the right half of the contemporary set Cooker item</summary>
        public const int set2CookerR = 324;

        /// <summary>the right half of the medieval set second Cooker item</summary>
        public const int set3CookerR = 325;

        /// <summary>the right half of the futuristic set Cooker item</summary>
        public const int set4CookerR = 326;

        /// <summary>the left half of the medieval set Fridge item</summary>
        public const int set1FridgeL = 327;

        /// <summary>the left half of the contemporary set Fridge item</summary>
        public const int set2FridgeL = 328;

        /// <summary>the left half of the medieval set second Fridge item</summary>
        public const int set3FridgeL = 329;

        /// <summary>the left half of the futuristic set Fridge item</summary>
        public const int set4FridgeL = 330;

        /// <summary>the right half of the medieval set Fridge item</summary>
        public const int set1FridgeR = 331;

        /// <summary>the right half of the contemporary set Fridge item</summary>
        public const int set2FridgeR = 332;

        /// <summary>the right half of the medieval set second Fridge item</summary>
        public const int set3FridgeR = 333;

        /// <summary>the right half of the futuristic set Fridge item</summary>
        public const int set4FridgeR = 334;

        /// <summary>the left half of the medieval set Sink item</summary>
        public const int set1SinkL = 335;

        /// <summary>the left half of the contemporary set Sink item</summary>
        public const int set2SinkL = 336;

        /// <summary>the left half of the medieval set second Sink item</summary>
        public const int set3SinkL = 337;

        /// <summary>the left half of the futuristic set Sink item</summary>
        public const int set4SinkL = 338;

        /// <summary>the right half of the medieval set Sink item</summary>
        public const int set1SinkR = 339;

        /// <summary>the right half of the contemporary set Sink item</summary>
        public const int set2SinkR = 340;

        /// <summary>the right half of the medieval set second Sink item</summary>
        public const int set3SinkR = 341;

        /// <summary>the right half of the futuristic set Sink item</summary>
        public const int set4SinkR = 342;

        /// <summary>the left half of the medieval set Cabinet item</summary>
        public const int set1CabinetL = 343;

        /// <summary>the left half of the contemporary set Cabinet item</summary>
        public const int set2CabinetL = 344;

        /// <summary>the left half of the medieval set second Cabinet item</summary>
        public const int set3CabinetL = 345;

        /// <summary>the left half of the futuristic set Cabinet item</summary>
        public const int set4CabinetL = 346;

        /// <summary>the right half of the medieval set Cabinet item</summary>
        public const int set1CabinetR = 347;

        /// <summary>the right half of the contemporary set Cabinet item</summary>
        public const int set2CabinetR = 348;

        /// <summary>the right half of the medieval set second Cabinet item</summary>
        public const int set3CabinetR = 349;

        /// <summary>the right half of the futuristic set Cabinet item</summary>
        public const int set4CabinetR = 350;

        /// <summary>the left-half of the medieval set Draws piece</summary>
        public const int set1DrawsL = 351;

        /// <summary>the left-half of the contemporary set Draws piece</summary>
        public const int set2DrawsL = 352;

        /// <summary>the left-half of the medieval set second Draws piece</summary>
        public const int set3DrawsL = 353;

        /// <summary>the left-half of the futuristic set Draws piece</summary>
        public const int set4DrawsL = 354;

        /// <summary>the right-half of the medieval set Draws piece</summary>
        public const int set1DrawsR = 355;

        /// <summary>the right-half of the contemporary set Draws piece</summary>
        public const int set2DrawsR = 356;

        /// <summary>the right-half of the medieval set second Draws piece</summary>
        public const int set3DrawsR = 357;

        /// <summary>the right-half of the futuristic set Draws piece</summary>
        public const int set4DrawsR = 358;

        /// <summary>the left-half of the medieval set Dresser piece</summary>
        public const int set1DresserL = 359;

        /// <summary>the left-half of the contemporary set Dresser piece</summary>
        public const int set2DresserL = 360;

        /// <summary>the left-half of the medieval set second Dresser piece</summary>
        public const int set3DresserL = 361;

        /// <summary>the left-half of the futuristic set Dresser piece</summary>
        public const int set4DresserL = 362;

        /// <summary>the right-half of the medieval set Dresser piece</summary>
        public const int set1DresserR = 363;

        /// <summary>the right-half of the contemporary set Dresser piece</summary>
        public const int set2DresserR = 364;

        /// <summary>the right-half of the medieval set second Dresser piece</summary>
        public const int set3DresserR = 365;

        /// <summary>the right-half of the futuristic set Dresser piece</summary>
        public const int set4DresserR = 366;

        /// <summary>the left-half of the medieval set CoffeeTable piece</summary>
        public const int set1CoffeeTable = 367;

        /// <summary>the left-half of the contemporary set CoffeeTable piece</summary>
        public const int set2CoffeeTable = 368;

        /// <summary>the left-half of the medieval set second CoffeeTable piece</summary>
        public const int set3CoffeeTable = 369;

        /// <summary>the left-half of the futuristic set CoffeeTable piece</summary>
        public const int set4CoffeeTable = 370;

        /// <summary>the left-half of the medieval set Sofa piece</summary>
        public const int set1SofaL = 371;

        /// <summary>the left-half of the contemporary set Sofa piece</summary>
        public const int set2SofaL = 372;

        /// <summary>the left-half of the medieval set second Sofa piece</summary>
        public const int set3SofaL = 373;

        /// <summary>the left-half of the futuristic set Sofa piece</summary>
        public const int set4SofaL = 374;

        /// <summary>the right-half of the medieval set Sofa piece</summary>
        public const int set1SofaR = 375;

        /// <summary>the right-half of the contemporary set Sofa piece</summary>
        public const int set2SofaR = 376;

        /// <summary>the right-half of the medieval set second Sofa piece</summary>
        public const int set3SofaR = 377;

        /// <summary>the right-half of the futuristic set Sofa piece</summary>
        public const int set4SofaR = 378;

        /// <summary>the left-half of the medieval set Bookcase piece</summary>
        public const int set1BookcaseL = 379;

        /// <summary>the left-half of the contemporary set Bookcase piece</summary>
        public const int set2BookcaseL = 380;

        /// <summary>the left-half of the medieval set second Bookcase piece</summary>
        public const int set3BookcaseL = 381;

        /// <summary>the left-half of the futuristic set Bookcase piece</summary>
        public const int set4BookcaseL = 382;

        /// <summary>the right-half of the medieval set Bookcase piece</summary>
        public const int set1BookcaseR = 383;

        /// <summary>the right-half of the contemporary set Bookcase piece</summary>
        public const int set2BookcaseR = 384;

        /// <summary>the right-half of the medieval set second Bookcase piece</summary>
        public const int set3BookcaseR = 385;

        /// <summary>the right-half of the futuristic set Bookcase piece</summary>
        public const int set4BookcaseR = 386;

        /// <summary>the left-half of the medieval set Bath piece</summary>
        public const int set1BathL = 387;

        /// <summary>the left-half of the contemporary set Bath piece</summary>
        public const int set2BathL = 388;

        /// <summary>the left-half of the medieval set second Bath piece</summary>
        public const int set3BathL = 389;

        /// <summary>the left-half of the futuristic set Bath piece</summary>
        public const int set4BathL = 390;

        /// <summary>the right-half of the medieval set Bath piece</summary>
        public const int set1BathR = 391;

        /// <summary>the right-half of the contemporary set Bath piece</summary>
        public const int set2BathR = 392;

        /// <summary>the right-half of the medieval set second Bath piece</summary>
        public const int set3BathR = 393;

        /// <summary>the right-half of the futuristic set Bath piece</summary>
        public const int set4BathR = 394;

        /// <summary>the left-half of the medieval set BathSink piece</summary>
        public const int set1BathSinkL = 395;

        /// <summary>the left-half of the contemporary set BathSink piece</summary>
        public const int set2BathSinkL = 396;

        /// <summary>the left-half of the medieval set second BathSink piece</summary>
        public const int set3BathSinkL = 397;

        /// <summary>the left-half of the futuristic set BathSink piece</summary>
        public const int set4BathSinkL = 398;

        /// <summary>the right-half of the medieval set BathSink piece</summary>
        public const int set1BathSinkR = 399;

        /// <summary>the right-half of the contemporary set BathSink piece</summary>
        public const int set2BathSinkR = 400;

        /// <summary>the right-half of the medieval set second BathSink piece</summary>
        public const int set3BathSinkR = 401;

        /// <summary>the right-half of the futuristic set BathSink piece</summary>
        public const int set4BathSinkR = 402;

        /// <summary>the left-half of the medieval set Toilet piece</summary>
        public const int set1ToiletL = 403;

        /// <summary>the left-half of the contemporary set Toilet piece</summary>
        public const int set2ToiletL = 404;

        /// <summary>the left-half of the medieval set second Toilet piece</summary>
        public const int set3ToiletL = 405;

        /// <summary>the left-half of the futuristic set Toilet piece</summary>
        public const int set4ToiletL = 406;

        /// <summary>the right-half of the medieval set Toilet piece</summary>
        public const int set1ToiletR = 407;

        /// <summary>the right-half of the contemporary set Toilet piece</summary>
        public const int set2ToiletR = 408;

        /// <summary>the right-half of the medieval set second Toilet piece</summary>
        public const int set3ToiletR = 409;

        /// <summary>the right-half of the futuristic set Toilet piece</summary>
        public const int set4ToiletR = 410;

        /// <summary>the blue set CurtainsOpen piece</summary>
        public const int blueCurtainsOpen = 411;

        /// <summary>the red set CurtainsOpen piece</summary>
        public const int redCurtainsOpen = 412;

        /// <summary>the yellow set CurtainsOpen piece</summary>
        public const int yellowCurtainsOpen = 413;

        /// <summary>the green set CurtainsOpen piece</summary>
        public const int greenCurtainsOpen = 414;

        /// <summary>the purple set CurtainsOpen piece</summary>
        public const int purpleCurtainsOpen = 415;

        /// <summary>the black set CurtainsOpen piece</summary>
        public const int blackCurtainsOpen = 416;

        /// <summary>the white set CurtainsOpen piece</summary>
        public const int whiteCurtainsOpen = 417;

        /// <summary>the turquoise set CurtainsOpen piece</summary>
        public const int turquioseCurtainsOpen = 418;

        /// <summary>the blue set CurtainsClosed piece</summary>
        public const int blueCurtainsClosed = 419;

        /// <summary>the red set CurtainsClosed piece</summary>
        public const int redCurtainsClosed = 420;

        /// <summary>the yellow set CurtainsClosed piece</summary>
        public const int yellowCurtainsClosed = 421;

        /// <summary>the green set CurtainsClosed piece</summary>
        public const int greenCurtainsClosed = 422;

        /// <summary>the purple set CurtainsClosed piece</summary>
        public const int purpleCurtainsClosed = 423;

        /// <summary>the black set CurtainsClosed piece</summary>
        public const int blackCurtainsClosed = 424;

        /// <summary>the white set CurtainsClosed piece</summary>
        public const int whiteCurtainsClosed = 425;

        /// <summary>the turquoise set CurtainsClosed piece</summary>
        public const int turquioseCurtainsClosed = 426;

        /// <summary>the left-half of the TV piece</summary>
        public const int tvLeft = 427;

        /// <summary>the right-half of the TV piece</summary>
        public const int tvRight = 428;

        /// <summary>the left-half of the Stereo piece</summary>
        public const int stereoLeft = 429;

        /// <summary>the right-half of the Stereo piece</summary>
        public const int stereoRight = 430;

        /// <summary>the terracotta plant pot piece</summary>
        public const int terracottaPlantPot = 431;

        /// <summary>the blue Vase piece</summary>
        public const int blueVase = 432;

        /// <summary>the red Vase piece</summary>
        public const int redVase = 433;

        /// <summary>the yellow Vase piece</summary>
        public const int yellowVase = 434;

        /// <summary>the first, coral Figurine piece</summary>
        public const int figurine1 = 435;

        /// <summary>the second, shiny Figurine piece</summary>
        public const int figurine2 = 436;

        /// <summary>the third, round Figurine piece</summary>
        public const int figurine3 = 437;

        /// <summary>the fourth, star Figurine piece</summary>
        public const int figurine4 = 438;

        /// <summary>the first, mushroom Sculpture piece</summary>
        public const int sculpture1 = 439;

        /// <summary>the second, angular Sculpture piece</summary>
        public const int sculpture2 = 440;

        /// <summary>the third, ball Sculpture piece</summary>
        public const int sculpture3 = 441;

        /// <summary>the fourth, twin Sculpture piece</summary>
        public const int sculpture4 = 442;

        /// <summary>the blue flag piece</summary>
        public const int blueFlag = 443;

        /// <summary>the red flag piece</summary>
        public const int redFlag = 444;

        /// <summary>the yellow flag piece</summary>
        public const int yellowFlag = 445;

        /// <summary>the green flag piece</summary>
        public const int greenFlag = 446;

        /// <summary>the clock piece</summary>
        public const int wallClock = 447;

        /// <summary>the photo frame piece</summary>
        public const int photoFrame = 448;

        /// <summary>the first of the small, square paintings</summary>
        public const int smallSquarePainting1 = 449;

        /// <summary>the second of the small, square paintings</summary>
        public const int smallSquarePainting2 = 450;

        /// <summary>the third of the small, square paintings</summary>
        public const int smallSquarePainting3 = 451;

        /// <summary>the first of the small, rectangular paintings</summary>
        public const int smallRectPainting1 = 452;

        /// <summary>the first of the large, rectangular paintings</summary>
        public const int largeRectPainting1 = 453;

        /// <summary>the second of the large, rectangular paintings</summary>
        public const int largeRectPainting2 = 454;

        /// <summary>the first of the large, square paintings</summary>
        public const int largeSquarePainting1 = 455;

        /// <summary>the second of the large, square paintings</summary>
        public const int largeSquarePainting2 = 456;

        /// <summary>the left-half of the tall Grandfather Clock piece</summary>
        public const int grandfatherClockLeft = 457;

        /// <summary>the right-half of the tall Grandfather Clock piece</summary>
        public const int grandfatherClockRight = 458;

        #endregion

        #region Forest item ids

        /// <summary>the forest Tree item</summary>
        public const int forestTree = 501;

        /// <summary>the forest TreeCap item</summary>
        public const int forestTreeCap = 502;

        /// <summary>the forest Branch item</summary>
        public const int forestBranch = 503;

        /// <summary>the forest WildGrass item</summary>
        public const int wildGrass = 504;

        /// <summary>the forest WhiteFlower item</summary>
        public const int whiteFlower = 505;

        /// <summary>the forest YellowFlower item</summary>
        public const int yellowFlower = 506;

        /// <summary>the forest BlueFlower item</summary>
        public const int blueFlower = 507;

        /// <summary>the forest PinkFlower item</summary>
        public const int pinkFlower = 508;

        #endregion

        #region background item ids

        /// <summary>the empty background block piece (which is transparent)</summary>
        public const int emptyBackgroundLayer = 512;

        /// <summary>standard Rear earthern block</summary>
        public const int earthRear = 513;

        /// <summary>medieval Rear wood brick block</summary>
        public const int woodBrickRear = 514;

        /// <summary>contemporary Rear stone brick block</summary>
        public const int stoneBrickRear = 515;

        /// <summary>medieval Rear second brick block</summary>
        public const int redBrickRear = 516;

        /// <summary>futuristic Rear brick block</summary>
        public const int futureBrickRear = 517;

        /// <summary>medieval set Rear window pane block</summary>
        public const int set1GlassRear = 518;

        /// <summary>contemporary set Rear window pane block</summary>
        public const int set2GlassRear = 519;

        /// <summary>blue set Rear window pane block</summary>
        public const int blueGlassRear = 520;

        /// <summary>red set Rear window pane block</summary>
        public const int redGlassRear = 521;

        /// <summary>yellow set Rear window pane block</summary>
        public const int yellowGlassRear = 522;

        /// <summary>green set Rear window pane block</summary>
        public const int greenGlassRear = 523;

        /// <summary>purple set Rear window pane block</summary>
        public const int purpleGlassRear = 524;

        /// <summary>black set Rear window pane block</summary>
        public const int blackGlassRear = 525;

        /// <summary>white set Rear window pane block</summary>
        public const int whiteGlassRear = 526;

        /// <summary>turquoise set Rear window pane block</summary>
        public const int turquioseGlassRear = 527;

        /// <summary>medieval set Rear roof block</summary>
        public const int set1RoofRear = 528;

        /// <summary>contemporary set Rear roof block</summary>
        public const int set2RoofRear = 529;

        /// <summary>medieval set second Rear roof block</summary>
        public const int set3RoofRear = 530;

        /// <summary>futuristic set Rear roof block</summary>
        public const int set4RoofRear = 531;

        /// <summary>blue medieval set Rear wallPaper block</summary>
        public const int blueWallPaper = 532;

        /// <summary>red medieval set Rear wallPaper block</summary>
        public const int redWallPaper = 533;

        /// <summary>yellow medieval set Rear wallPaper block</summary>
        public const int yellowWallPaper = 534;

        /// <summary>green medieval set Rear wallPaper block</summary>
        public const int greenWallPaper = 535;

        /// <summary>purple medieval set Rear wallPaper block</summary>
        public const int purpleWallPaper = 536;

        /// <summary>black medieval set Rear wallPaper block</summary>
        public const int blackWallPaper = 537;

        /// <summary>white medieval set Rear wallPaper block</summary>
        public const int whiteWallPaper = 538;

        /// <summary>turquoise medieval set Rear wallPaper block</summary>
        public const int turquioseWallPaper = 539;

        /// <summary>orange medieval set Rear wallPaper block</summary>
        public const int orangeWallPaper = 540;

        /// <summary>brown medieval set Rear wallPaper block</summary>
        public const int brownWallPaper = 541;

        /// <summary>heart medieval set Rear wallPaper block</summary>
        public const int heartWallPaper = 542;

        /// <summary>flower medieval set Rear wallPaper block</summary>
        public const int flowerWallPaper = 543;

        /// <summary>leaf medieval set Rear wallPaper block</summary>
        public const int leafWallPaper = 544;

        /// <summary>rainbow medieval set Rear wallPaper block</summary>
        public const int rainbowWallPaper = 545;

        /// <summary>star medieval set Rear wallPaper block</summary>
        public const int starWallPaper = 546;

        /// <summary>rocket medieval set Rear wallPaper block</summary>
        public const int rocketWallPaper = 547;

        /// <summary>stripey medieval set second Rear wallPaper block</summary>
        public const int stripeyWallPaper = 548;

        /// <summary>embossed medieval set second Rear wallPaper block</summary>
        public const int embossedWallPaper = 549;

        /// <summary>flower medieval set second Rear wallPaper block</summary>
        public const int flower2WallPaper = 550;

        /// <summary>stripe medieval set second Rear wallPaper block</summary>
        public const int stripe2WallPaper = 551;

        /// <summary>white medieval set Rear SkirtingBoard block</summary>
        public const int whiteSkirtingBoard = 552;

        /// <summary>wood medieval set Rear SkirtingBoard block</summary>
        public const int woodSkirtingBoard = 553;

        /// <summary>the last SkirtingBoard piece</summary>
        public const int lastSkirtingBoard = 560;

        #endregion

        #region mechanic layer ids

        /// <summary>the empty mechanic layer piece (which is transparent)</summary>
        public const int emptyMechanicLayer = 768;

        /// <summary>the red wire textured tile</summary>
        public const int redWire = 769;

        /// <summary>the second red wire variation textured tile</summary>
        public const int redWire2 = 770;

        /// <summary>the Up-only channel edit tile</summary>
        public const int upChannel = 771;

        /// <summary>the Down-only channel edit tile</summary>
        public const int downChannel = 772;

        /// <summary>the Left-only channel edit tile</summary>
        public const int leftChannel = 773;

        /// <summary>the Right-only channel edit tile</summary>
        public const int rightChannel = 774;

        #endregion

        #region weapon ids

        /// <summary>the premium pick-axe item</summary>
        public const int pickAxe = 1024;

        /// <summary>the premium axe item</summary>
        public const int axe = 1035;

        /// <summary>the premium hammer item</summary>
        public const int hammer = 1045;

        /// <summary>the premium wire cutters item</summary>
        public const int wireCutters = 1055;

        /// <summary>end of weapons constants</summary>
        public const int lastWeapon = 5000;

        #endregion

        #region player clothing ids

        /// <summary>the character head base for males</summary>
        public const int baseHeadMan = 5001;

        /// <summary>the character head base for females</summary>
        public const int baseHeadWoman = 5002;

        /// <summary>the character head base for children</summary>
        public const int baseHeadChild = 5003;

        /// <summary>the first of the hat style 1 patterns</summary>
        public const int hat1Color1 = 5004;

        /// <summary>the second of the hat style 1 patterns</summary>
        public const int hat1Color2 = 5005;

        /// <summary>the third of the hat style 1 patterns</summary>
        public const int hat1Color3 = 5006;

        /// <summary>the fourth of the hat style 1 patterns</summary>
        public const int hat1Color4 = 5007;

        /// <summary>the first of the hat style 2 patterns</summary>
        public const int hat2Color1 = 5008;

        /// <summary>the second of the hat style 2 patterns</summary>
        public const int hat2Color2 = 5009;

        /// <summary>the third of the hat style 2 patterns</summary>
        public const int hat2Color3 = 5010;

        /// <summary>the fourth of the hat style 2 patterns</summary>
        public const int hat2Color4 = 5011;

        /// <summary>the first of the hat style 3 patterns</summary>
        public const int hat3Color1 = 5012;

        /// <summary>the second of the hat style 3 patterns</summary>
        public const int hat3Color2 = 5013;

        /// <summary>the third of the hat style 3 patterns</summary>
        public const int hat3Color3 = 5014;

        /// <summary>the fourth of the hat style 3 patterns</summary>
        public const int hat3Color4 = 5015;

        /// <summary>the first of the hat style 4 patterns</summary>
        public const int hat4Color1 = 5016;

        /// <summary>the second of the hat style 4 patterns</summary>
        public const int hat4Color2 = 5017;

        /// <summary>the third of the hat style 4 patterns</summary>
        public const int hat4Color3 = 5018;

        /// <summary>the fourth of the hat style 4 patterns</summary>
        public const int hat4Color4 = 5019;

        /// <summary>end of head constants/first armour piece</summary>
        public const int headAmour1 = 5501;

        /// <summary>end of head constants</summary>
        public const int lastHead = 6000;

        /// <summary>the character torso base for females</summary>
        public const int baseTorso = 6001;

        /// <summary>the character torso base for children</summary>
        public const int baseTorsoChild = 6002;

        /// <summary>the first of the vest style 1 patterns</summary>
        public const int top1Color1 = 6003;

        /// <summary>the second of the vest style 1 patterns</summary>
        public const int top1Color2 = 6004;

        /// <summary>the third of the vest style 1 patterns</summary>
        public const int top1Color3 = 6005;

        /// <summary>the fourth of the vest style 1 patterns</summary>
        public const int top1Color4 = 6006;

        /// <summary>the first of the vest style 2 patterns</summary>
        public const int top2Color1 = 6007;

        /// <summary>the second of the vest style 2 patterns</summary>
        public const int top2Color2 = 6008;

        /// <summary>the third of the vest style 2 patterns</summary>
        public const int top2Color3 = 6009;

        /// <summary>the fourth of the vest style 2 patterns</summary>
        public const int top2Color4 = 6010;

        /// <summary>the first of the vest style 3 patterns</summary>
        public const int top3Color1 = 6011;

        /// <summary>the second of the vest style 3 patterns</summary>
        public const int top3Color2 = 6012;

        /// <summary>the third of the vest style 3 patterns</summary>
        public const int top3Color3 = 6013;

        /// <summary>the fourth of the vest style 3 patterns</summary>
        public const int top3Color4 = 6014;

        /// <summary>the first of the vest style 4 patterns</summary>
        public const int top4Color1 = 6015;

        /// <summary>the second of the vest style 4 patterns</summary>
        public const int top4Color2 = 6016;

        /// <summary>the third of the vest style 4 patterns</summary>
        public const int top4Color3 = 6017;

        /// <summary>the fourth of the vest style 4 patterns</summary>
        public const int top4Color4 = 6018;

        /// <summary>end of torso constants/first armour piece</summary>
        public const int torsoArmour1 = 6501;

        /// <summary>end of torso constants</summary>
        public const int lastTorso = 7000;

        /// <summary>the character pelvis base for females</summary>
        public const int basePelvis = 7001;

        /// <summary>the character pelvis base for children</summary>
        public const int basePelvisChild = 7002;

        /// <summary>the first of the skirt style 1 patterns</summary>
        public const int bottom1Color1 = 7003;

        /// <summary>the second of the skirt style 1 patterns</summary>
        public const int bottom1Color2 = 7004;

        /// <summary>the third of the skirt style 1 patterns</summary>
        public const int bottom1Color3 = 7005;

        /// <summary>the fourth of the skirt style 1 patterns</summary>
        public const int bottom1Color4 = 7006;

        /// <summary>the first of the skirt style 2 patterns</summary>
        public const int bottom2Color1 = 7007;

        /// <summary>the second of the skirt style 2 patterns</summary>
        public const int bottom2Color2 = 7008;

        /// <summary>the third of the skirt style 2 patterns</summary>
        public const int bottom2Color3 = 7009;

        /// <summary>the fourth of the skirt style 2 patterns</summary>
        public const int bottom2Color4 = 7010;

        /// <summary>the first of the skirt style 3 patterns</summary>
        public const int bottom3Color1 = 7011;

        /// <summary>the second of the skirt style 3 patterns</summary>
        public const int bottom3Color2 = 7012;

        /// <summary>the third of the skirt style 3 patterns</summary>
        public const int bottom3Color3 = 7013;

        /// <summary>the fourth of the skirt style 3 patterns</summary>
        public const int bottom3Color4 = 7014;

        /// <summary>the first of the skirt style 4 patterns</summary>
        public const int bottom4Color1 = 7015;

        /// <summary>the second of the skirt style 4 patterns</summary>
        public const int bottom4Color2 = 7016;

        /// <summary>the third of the skirt style 4 patterns</summary>
        public const int bottom4Color3 = 7017;

        /// <summary>the fourth of the skirt style 4 patterns</summary>
        public const int bottom4Color4 = 7018;

        /// <summary>end of pelvis constants/first armour piece</summary>
        public const int pelvisArmour1 = 7501;

        /// <summary>end of pelvis constants</summary>
        public const int lastPelvis = 8000;

        /// <summary>the character boots base</summary>
        public const int baseBoots = 8000;

        /// <summary>the first of the boot style 1 patterns</summary>
        public const int boots1Color1 = 8001;

        /// <summary>the second of the boot style 1 patterns</summary>
        public const int boots1Color2 = 8002;

        /// <summary>the third of the boot style 1 patterns</summary>
        public const int boots1Color3 = 8003;

        /// <summary>the fourth of the boot style 1 patterns</summary>
        public const int boots1Color4 = 8004;

        /// <summary>the first of the boot style 2 patterns</summary>
        public const int boots2Color1 = 8005;

        /// <summary>the second of the boot style 2 patterns</summary>
        public const int boots2Color2 = 8006;

        /// <summary>the third of the boot style 2 patterns</summary>
        public const int boots2Color3 = 8007;

        /// <summary>the fourth of the boot style 2 patterns</summary>
        public const int boots2Color4 = 8008;

        /// <summary>the first of the boot style 3 patterns</summary>
        public const int boots3Color1 = 8009;

        /// <summary>the second of the boot style 3 patterns</summary>
        public const int boots3Color2 = 8010;

        /// <summary>the third of the boot style 3 patterns</summary>
        public const int boots3Color3 = 8011;

        /// <summary>the fourth of the boot style 3 patterns</summary>
        public const int boots3Color4 = 8012;

        /// <summary>the first of the boot style 4 patterns</summary>
        public const int boots4Color1 = 8013;

        /// <summary>the second of the boot style 4 patterns</summary>
        public const int boots4Color2 = 8014;

        /// <summary>the third of the boot style 4 patterns</summary>
        public const int boots4Color3 = 8015;

        /// <summary>the fourth of the boot style 4 patterns</summary>
        public const int boots4Color4 = 8016;

        /// <summary>end of boots constants/first armour piece</summary>
        public const int bootArmour1 = 8501;

        /// <summary>end of boots constants</summary>
        public const int lastBoots = 9000;

        #endregion
        #endregion

        #region Particle Bits

        /// <summary>no particles value for altering tile displays</summary>
        public const int noParticle = 0;

        /// <summary>earthen tile particle</summary>
        public const int earthParticle = 1;

        /// <summary>wildGrass tile particle</summary>
        public const int wildGrassParticle = 2;

        /// <summary>water tile particle</summary>
        public const int waterParticle = 3;

        /// <summary>medieval wood tile particle</summary>
        public const int set1WoodParticle = 4;

        /// <summary>medieval brick tile particle</summary>
        public const int medievalBrickParticle = 5;

        /// <summary>contemporary brick tile particle</summary>
        public const int contemporaryBrickParticle = 6;

        /// <summary>futuristic brick tile particle</summary>
        public const int futuristicBrickParticle = 7;

        /// <summary>medieval window tile particle</summary>
        public const int medievalWindowParticle = 8;

        /// <summary>contemporary window tile particle</summary>
        public const int contemporaryWindowParticle = 9;

        /// <summary>futuristic window tile particle</summary>
        public const int futuristicWindowParticle = 10;

        /// <summary>medieval roof tile particle</summary>
        public const int set1RoofParticle = 11;

        /// <summary>contemporary roof tile particle</summary>
        public const int set2RoofParticle = 12;

        /// <summary>futuristic roof tile particle</summary>
        public const int set3RoofParticle = 13;

        /// <summary>wire tile particle</summary>
        public const int wireParticle = 14;

        /// <summary>contemporary wood tile particle</summary>
        public const int set2WoodParticle = 15;

        /// <summary>airBubble tile particle</summary>
        public const int airBubbleParticle = 16;

        /// <summary>magicDust tile particle</summary>
        public const int magicDustParticle = 17;

        /// <summary>sky screen type</summary>
        public const int skyScreen = 0;

        /// <summary>sea screen type</summary>
        public const int seaScreen = 1;

        /// <summary>forest screen type</summary>
        public const int forestScreen = 2;

        /// <summary>cave screen type</summary>
        public const int caveScreen = 3;

        /// <summary>other non-interactable screen type</summary>
        public const int nonInteractableScreen = 4;

        #endregion
    }
}
