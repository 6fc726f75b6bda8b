/*
 * Keeps a local copy of one remote gamer's character in a networked session. It decodes that
 * gamer's packets, moves the copy toward the last reported position, runs its own collision and
 * gravity against the world, and draws the layered body. activate resets the look and puts the
 * character in the customising state, where update only snaps the position to the target and draw
 * shows nothing; a ClothingData record switches it to moving. In the moving state each update
 * runs, in order, interpolation, collision, jump handling, then eye, torso, leg and held-item
 * animation, all working on shared position, rectangle, rotation and flag fields.
 * processIncomingData also applies remote block edits to Game1.gameWorld and Game1.screenRects and
 * answers world and clothing requests through the lobby network object.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Graphics.PackedVector;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace _2D_World_Creator_Online
{
    /// <summary>
    /// Holds all state for one remote character as instance fields, so scratch values, rectangles
    /// and animation timers carry over from frame to frame; only the eye texture and its frame
    /// width are static and shared by every instance.
    /// </summary>
    public class NetworkPlayer
    {
        //General
        public bool active;
        /// <summary>
        /// Starts in customising and activate sets it again; only a ClothingData record moves it to
        /// moving, so a character is never simulated or drawn before its clothing has arrived.
        /// </summary>
        private State state = State.customising;
        public string GamerTag;
        /// <summary>
        /// Latest position reported in a PlayerDataMain record. position chases it each frame
        /// instead of copying it, except while customising or when the gap grows past 32 blocks.
        /// </summary>
        public Vector2 targetPosition;
        /// <summary>
        /// Horizontal pixels moved per frame while the gap to the target is larger than this value;
        /// interpolateMovementAndSelectAnimation reloads it every frame from the water flag, so the
        /// initial value only lasts until the first moving update.
        /// </summary>
        private float walkingSpeed = Constants.baseWalkingSpeed;
        /// <summary>
        /// Feet point of the character in world pixels; torsoRect, headRect and the boot anchors
        /// are all built upward from it.
        /// </summary>
        public Vector2 position;
        public Vector2 movementVect;
        /// <summary>
        /// Collision box of the body, spanning from the head top to the torso bottom and about half
        /// the torso wide; every grid scan in HandleCollisionsWorld is sized and tested against it.
        /// </summary>
        public Rectangle boundingRect;
        /// <summary>
        /// Scratch block reused by the second collision pass, reallocated for each scanned cell
        /// instead of creating a new ItemBlock per cell.
        /// </summary>
        private ItemBlock itemCollisionBlock = new ItemBlock();
        /// <summary>
        /// i and j hold the screen row and column, k and l the block row and column, and m the
        /// extra byte of the block record just read; as fields they are overwritten by every block
        /// record and by nothing else.
        /// </summary>
        private int i;
        private int j;
        private int k;
        private int l;
        private int m;
        /// <summary>
        /// Receives the flags byte of a PlayerDataMain record; readFromBitfield consumes it one bit
        /// at a time by shifting it right after each read.
        /// </summary>
        private int bitfield;
        private float animationLagTimer;
        /// <summary>
        /// One-pixel strip under the body; a solid or platform cell touching it marks the character
        /// as standing.
        /// </summary>
        private Rectangle floorRect;
        private Rectangle wallRect;
        /// <summary>
        /// Bottom edge of boundingRect saved at the end of the last collision scan; a top contact
        /// only counts as floor when this was at or above the block's top, which lets a rising body
        /// pass through one-way platforms.
        /// </summary>
        private float previousBottom;
        private bool isOnFloor;
        /// <summary>
        /// Water flag of the previous frame, kept so the splash fires only on the frame the body
        /// first enters water.
        /// </summary>
        private bool wasInWater;
        private bool isInWater;
        /// <summary>
        /// Set from bit 0 of the flags byte and consumed by checkIfShouldJump on the next moving
        /// update, whether or not a jump is possible then.
        /// </summary>
        private bool shouldJump;
        /// <summary>
        /// Set when the target is more than a block below; the next collision scan clears it and,
        /// if the feet are on a one-way platform, nudges the body through.
        /// </summary>
        private bool jumpDown;
        /// <summary>
        /// True while update pulls position straight toward targetPosition by 25% per frame and
        /// skips collision; set when the gap exceeds 5 blocks and cleared once within 20 pixels
        /// horizontally and 5 vertically.
        /// </summary>
        private bool rubberBand;
        /// <summary>
        /// Milliseconds left before a nearly still character switches to the stationary pose;
        /// reloaded with 200 each time that switch happens.
        /// </summary>
        private float lagTimer;
        /// <summary>
        /// Set by the collision scan when a solid cell touches wallRect on that side and read the
        /// next frame to stop walking into it; a slope contact on the same side clears it again.
        /// </summary>
        private bool wallContactLeft = false;
        private bool wallContactRight = false;
        private bool slopeLeft = false;
        private bool slopeRight = false;
        /// <summary>
        /// Pixels that wallRect reaches past boundingRect on each side, so side contact is sensed
        /// before the boxes overlap.
        /// </summary>
        private int wallRectGap = 5;
        /// <summary>
        /// Push-out vector found by the collision scan. It is applied by updatePosition at the
        /// start of the next HandleCollisionsWorld call and then zeroed and rebuilt, so every
        /// correction lands one frame later.
        /// </summary>
        private Vector2 actualCollisionDistance;
        /// <summary>
        /// True when floorRect rests on a one-way platform this frame; only then does a pending
        /// jumpDown move the body through it.
        /// </summary>
        private bool floorRectIntersectPlatform;
        /// <summary>
        /// Screen and block indices of the scan's top-left cell, computed in HandleCollisionsWorld;
        /// update also uses the screen pair to ask whether this character is on an active screen.
        /// </summary>
        private int iScreenCoordinate;
        private int jScreenCoordinate;
        private int kBlockCoordinate;
        private int lBlockCoordinate;
        private int blocksDown;
        private int blocksRight;
        /// <summary>
        /// Cached at the end of each moving update and read by the swish and footstep code, so
        /// sounds follow the previous frame's value.
        /// </summary>
        private bool inActiveScreen;

        /// <summary>
        /// Counts frames spent falling at maxGravity; updateGravity resets it to 0 whenever the
        /// body is in water or on a floor.
        /// </summary>
        private int fallDamage;

        //Physics
        private float gravity;
        /// <summary>
        /// Upward speed in pixels per frame at jump start; screen Y grows downward, so startJump
        /// stores its negative in gravity, and at 0.5 added per frame a dry jump rises for 10 / 0.5
        /// = 20 frames.
        /// </summary>
        private int jumpStrength = 10;
        private int waterJumpStrength = 10;
        /// <summary>
        /// Air speed cap; falling from rest at 0.5 per frame it is reached after 40 frames, and
        /// from a jump start of -10 after 60.
        /// </summary>
        private float maxGravity = 20;
        /// <summary>
        /// Sinking speed cap in water; updateGravity clamps to it and does not count fall damage
        /// there.
        /// </summary>
        private float maxWaterGravity = 2;
        /// <summary>
        /// Radius passed to applyMovingLight; changeLightStrength sets it to 10 or 0 from the
        /// left-hand item, and 0 skips the moving light completely.
        /// </summary>
        private int lightRadius;

        //Animation
        public AnimationType animationType = AnimationType.stationary;
        /// <summary>
        /// Tint for the bare body layers; create sets one fixed light tone and nothing received
        /// over the network changes it.
        /// </summary>
        private Color skinColor;

        //Head
        public SpriteEffects headFlip;
        /// <summary>
        /// Bare head, fixed to reference 5001 by the constructor; its sourceRect sizes headRect and
        /// the head pivot.
        /// </summary>
        private GenericArmour baseHead = new GenericArmour();
        /// <summary>
        /// Worn head piece; a reference of 5001, the same as the bare head, means drawMoving draws
        /// no armour layer.
        /// </summary>
        private GenericArmour headArmour = new GenericArmour();

        /// <summary>
        /// Drawn head angle in radians, eased 20% per frame toward targetHeadRotation;
        /// processIncomingData may first move it by a full turn so the easing goes the short way
        /// round.
        /// </summary>
        private float headRotation;
        private float targetHeadRotation;
        /// <summary>
        /// Extra downward offset of the head pivot, three eighths of the bare head height with
        /// integer division done first.
        /// </summary>
        private int headSourceCentreMod;
        /// <summary>
        /// Pivot for the head and eyes: centred horizontally and headSourceCentreMod below the
        /// vertical middle, so turning swings the head about a point below its centre.
        /// </summary>
        private Vector2 headOriginVect;
        private Rectangle headRect;
        private Rectangle headArmourRect;
        /// <summary>
        /// Pivot for the head armour, built the same way from the armour's own size so both layers
        /// turn about matching points.
        /// </summary>
        private Vector2 headArmourSource;
        /// <summary>
        /// Shared sheet of ten equal eye frames in one row, loaded by loadContent and read by every
        /// instance.
        /// </summary>
        private static Texture2D eyes;
        private static int eyesFrameWidth;
        /// <summary>
        /// Window on the eye sheet; only X changes, set to frame index times frame width, so frame
        /// 4 with 20-pixel frames starts at X 80.
        /// </summary>
        private Rectangle eyesSource;
        private int eyeAnimation = 0; //0: open: 1:closed: 2: intense: 3: dead: 4:angry: 5:happy: 6: concentrating
        /// <summary>
        /// Milliseconds left in the current eye frame before updateEyeAnimation moves on.
        /// </summary>
        private float eyeCount;

        //Upper Body
        private GenericArmour baseTorso = new GenericArmour();
        public GenericArmour torsoArmour = new GenericArmour();
        /// <summary>
        /// Frame index chosen by updateTorsoAnimation: 8 when standing, 9 when jumping in air,
        /// otherwise copied from legFrame.
        /// </summary>
        private int torsoFrame;
        private Rectangle torsoRect;
        /// <summary>
        /// Top-left anchor of each arm; drawMoving adds half the arm width before its rotated draw
        /// and takes it off afterwards, so between frames the anchors keep their unshifted values.
        /// </summary>
        public Vector2 armVect;
        public Vector2 rearArmVect;
        /// <summary>
        /// Arm angles in radians; during a swing updateTorsoAnimation steps one of them by 0.25 per
        /// frame, and drawMoving also uses them, plus or minus a quarter turn, for the items held.
        /// </summary>
        public float armRotation;
        public float rearArmRotation;

        //Items etc
        private float hypotenuse;
        /// <summary>
        /// Left-hand item; create gives it 14, a ChangeLeftHandItem record replaces it, and its
        /// reference also decides the light radius.
        /// </summary>
        private InventoryItem placingItemLeft = new InventoryItem();
        private Vector2 placingItemLeftVect = new Vector2();

        /// <summary>
        /// Right-hand item; create gives it 1024 and a ChangeRightHandItem record replaces it.
        /// </summary>
        private InventoryItem placingItemRight = new InventoryItem();
        private Vector2 placingItemRightVect = new Vector2();
        /// <summary>
        /// True while a swing started by an action bit of PlayerDataMain is playing; further action
        /// bits are ignored until updateTorsoAnimation ends the swing.
        /// </summary>
        private bool nonWeaponAction;
        /// <summary>
        /// Which hand started the running swing; it picks the arm that moves and the eye frame
        /// chosen after a blink.
        /// </summary>
        private bool nonWeaponActionLeftHand;
        /// <summary>
        /// Facing of the legs and pelvis; headFlip faces the head, torso, arms and items. Both come
        /// from the flags byte, but interpolation also rewrites this one from the direction of
        /// travel.
        /// </summary>
        private SpriteEffects flip;

        //Lower Body
        private GenericArmour basePelvis = new GenericArmour();
        private GenericArmour pelvisArmour = new GenericArmour();
        private GenericArmour baseBoots = new GenericArmour();
        private GenericArmour bootArmour = new GenericArmour();
        /// <summary>
        /// Walk or swim cycle index 0 to 7, or 8 when standing; updateTorsoAnimation copies it so
        /// the arm swing stays in step with the legs.
        /// </summary>
        private int legFrame;
        /// <summary>
        /// Chosen together with animationType, except that a swing changes only animationType, so
        /// the legs keep their walking or standing pose while the arms swing.
        /// </summary>
        private AnimationType legAnimationType = AnimationType.stationary;
        /// <summary>
        /// Top-left anchors of the front and rear boots, rebuilt every frame by updateLegAnimation
        /// from the torso centre and position.Y.
        /// </summary>
        private Vector2 bootVect;
        private Vector2 rearBootVect;
        private float legRotation;
        private float rearLegRotation;
        /// <summary>
        /// Milliseconds left before legFrame advances; it is refilled from getAnimationSpeed.
        /// </summary>
        private float legCount;
        /// <summary>
        /// Holds the instance chosen by selectMovementSounds; as a SoundEffectInstance reference,
        /// setting its Pitch changes the instance that GameSoundEffects holds.
        /// </summary>
        private SoundEffectInstance movementSound;
        private SoundEffectInstance jumpSound;
        /// <summary>
        /// Flipped on every footstep so consecutive steps alternate between pitch 0 and 0.25.
        /// </summary>
        private bool movementPitchUP;

        //Animation types
        public enum AnimationType
        {
            /// <summary>
            /// stationary, walking and jumping are chosen by interpolation from movement and floor
            /// contact; action is chosen while a swing is running and sends updateTorsoAnimation
            /// down its swing branch.
            /// </summary>
            stationary, walking, jumping, action
        };

        /// <summary>
        /// customising hides the character and snaps it to the target; moving runs the full
        /// simulation and drawing.
        /// </summary>
        private enum State
        {
            customising, moving
        };

        /// <summary>
        /// Builds the bare body parts and the head and eye geometry; it reads the static eyes
        /// texture, so loadContent must have run first or eyes.Height throws a
        /// NullReferenceException. Clothing, items and light are set later by activate.
        /// </summary>
        public NetworkPlayer()
        {
            //Loaded at start
            baseHead.reallocateArmour(5001);
            // Division happens before the multiply: a 20-pixel head gives 20 / 8 = 2, times 3 = 6,
            // not 7.5; a 32-pixel head gives 12, putting the pivot at (16, 28).
            headSourceCentreMod = baseHead.sourceRect.Height / 8 * 3;
            headOriginVect = new Vector2(baseHead.sourceRect.Width / 2, baseHead.sourceRect.Height / 2 + headSourceCentreMod);
            // Starts on frame 0 of the eye sheet at full sheet height.
            eyesSource = new Rectangle(0, 0, eyesFrameWidth, eyes.Height);

            // The bare torso, pelvis and boots use the same references that the select methods
            // fall back to for 0, and drawMoving only draws an armour layer whose reference is
            // above these: torso above 6001, pelvis above 7001, boots above 8000.
            baseTorso.reallocateArmour(6001);
            torsoArmour.reallocateArmour(6001);
            basePelvis.reallocateArmour(7001);
            pelvisArmour.reallocateArmour(7001);
            baseBoots.reallocateArmour(8000);
            bootArmour.reallocateArmour(8000);
        }

        /// <summary>
        /// Must be called once before any NetworkPlayer is built, since the constructor reads both
        /// statics.
        /// </summary>
        public static void loadContent(ContentManager Content)
        {
            eyes = Content.Load<Texture2D>("eyes"); //10 eyes in a row
            // Integer division splits the sheet into ten frames, so a 205-pixel sheet gives
            // 20-pixel frames and the last 5 pixels are never shown.
            eyesFrameWidth = eyes.Width / 10;
        }

        /// <summary>
        /// Only clears active; state, position and clothing stay as they were until the next
        /// activate.
        /// </summary>
        public void deactivate()
        {
            active = false;
        }

        /// <summary>
        /// Reuses the instance for a new gamer: copies the gamertag, rebuilds default clothing,
        /// items and light, then waits in customising until a ClothingData record arrives.
        /// </summary>
        public void activate(NetworkGamer gamer)
        {
            active = true;
            GamerTag = gamer.Gamertag;

            create();
            state = State.customising; //Prevents player from moving before clothing is activated
            // Drops any pull left from a previous gamer, so the first moving frame uses normal
            // interpolation.
            rubberBand = false;
        }

        /// <summary>
        /// Resets the look to defaults; setUpArmourRects must come after initialiseClothing because
        /// the head armour rectangle and pivot are sized from the armour just selected.
        /// </summary>
        private void create()
        {
            //Set default clothing and head colour
            skinColor = new Color(255, 223, 196);

            initialiseClothing();
            setUpArmourRects();

            // Default hands are 14 on the left and 1024 on the right; changeLightStrength then
            // derives lightRadius from the left item.
            placingItemLeft.reallocateInventoryItem(14, 1);
            placingItemRight.reallocateInventoryItem(1024, 1);
            changeLightStrength();
        }

        /// <summary>
        /// Selects defaults through the same methods used for received clothing, and points both
        /// the movement and jump sounds at playerMovement until selectMovementSounds picks by
        /// torso.
        /// </summary>
        private void initialiseClothing()
        {
            //Head
            selectHeadArmour(5004);

            //Upper half
            selectTorsoArmour(6003);

            //Lower half
            selectPelvisArmour(7003);
            selectBootArmour(8001);

            movementSound = GameSoundEffects.playerMovement;
            jumpSound = GameSoundEffects.playerMovement;
        }

        /// <summary>
        /// Reads a sequence of tagged records from one packet, each a one-byte ID followed by its
        /// fields, and returns only on EndPacket. Fields must be read in exactly the sender's order
        /// and widths, so every case reads its full payload even when it then ignores it; an ID
        /// matching no case consumes only its own byte and the next byte is read as an ID.
        /// </summary>
        public void processIncomingData(NetworkGamer sender, PacketReader pr)
        {
            while (true)
            {
                //Read the first packet value to conform what kind of packet was sent
                byte packetID = pr.ReadByte();
                switch (packetID)
                {
                    // World transfer records are meant for a joining machine; here they are read
                    // in full and dropped, because a record left partly read would shift every
                    // later ID.
                    case Constants.WorldStatsDataPacket:
                        for (int c = 0; c < 7; c++) pr.ReadInt32(); //world stats are for a joining client: read past them
                        break;
                    case Constants.WorldScreenDataPacket:
                        pr.ReadInt32(); pr.ReadInt32(); new WorldScreen().readWorldScreenPackage(pr); //and past its world screens
                        break;
                    case Constants.WorldDataEnd:
                        break;
                    case Constants.WorldDataRequest:
                        // Another member asked for the world; the transfer is started toward that
                        // sender only.
                        Game1.titleScreen.gameLobbyNetwork.initialiseTransferWorldDataToSpecificRecipient(sender);
                        break;
                    case Constants.PlayerDataMain: //Player position
                        HalfVector2 targetPacked;
                        targetPacked = new HalfVector2();
                        // The position arrives as one 32-bit value holding two 16-bit half floats;
                        // ToVector2 unpacks them into X and Y.
                        targetPacked.PackedValue = pr.ReadUInt32();
                        targetPosition = targetPacked.ToVector2();
                        // The byte maps one full turn onto 256 steps: 64 becomes 64 * 2π / 256 =
                        // π/2, and 255 is just under 2π.
                        targetHeadRotation = (((float)pr.ReadByte()) * MathHelper.TwoPi / 256.0f);
                        // When the angles are more than half a turn apart, headRotation moves a
                        // full turn toward the target so the easing takes the short way; head 0.2
                        // and target 6.0 differ by 5.8, so head becomes about 6.48 and eases down
                        // by 0.48.
                        if (Math.Abs(headRotation - targetHeadRotation) > MathHelper.Pi)
                        {
                            headRotation += headRotation < targetHeadRotation ? MathHelper.TwoPi : -MathHelper.TwoPi;
                        }
                        // Flag bits from the lowest up: jump, right-hand swing, left-hand swing,
                        // leg facing, head facing; the reads must stay in this order since each
                        // one shifts the rest down. For 25 (binary 11001) jump is on, neither
                        // swing starts, and both facings are unflipped.
                        bitfield = pr.ReadByte();
                        shouldJump = (readFromBitfield(ref bitfield, 1) == 0 ? false : true);
                        if (readFromBitfield(ref bitfield, 1) > 0)
                        {
                            // A right-hand swing starts only when none is running; unflipped it
                            // sets rearArmRotation to -3, flipped armRotation to 3, and
                            // updateTorsoAnimation then steps that angle back toward 0 over 12
                            // frames.
                            if (!nonWeaponAction)
                            {
                                nonWeaponAction = true;
                                nonWeaponActionLeftHand = false;
                                if (headFlip == SpriteEffects.None)
                                    rearArmRotation = -3;
                                else
                                    armRotation = 3;

                                // Only a right-hand swing plays the swish, and only when the
                                // character was on an active screen as of the last update.
                                if (inActiveScreen)
                                    GameSoundEffects.weaponSwishPlayer.Play();
                            }
                        }
                        if (readFromBitfield(ref bitfield, 1) > 0)
                        {
                            // A left-hand swing starts the other arm at the same ±3, but
                            // updateTorsoAnimation then drives it outward to ±6 instead of back to
                            // 0, still 12 frames at 0.25 per frame.
                            if (!nonWeaponAction)
                            {
                                nonWeaponAction = true;
                                nonWeaponActionLeftHand = true;
                                if (headFlip == SpriteEffects.None)
                                    armRotation = 3;
                                else
                                    rearArmRotation = -3;
                            }
                        }
                        // A set bit means unflipped for both facings.
                        flip = ((readFromBitfield(ref bitfield, 1) > 0) ? (SpriteEffects.None) : (SpriteEffects.FlipHorizontally));
                        headFlip = ((readFromBitfield(ref bitfield, 1) > 0) ? (SpriteEffects.None) : (SpriteEffects.FlipHorizontally));
                        break;
                    case Constants.ChangeLeftHandItem: //Left weapon ID
                        // Only the left item affects light, so the radius is recomputed here and
                        // not when the right item changes.
                        placingItemLeft.reallocateInventoryItem(pr.ReadUInt16(), 1);
                        changeLightStrength();
                        break;
                    case Constants.ChangeRightHandItem: //Right weapon ID
                        placingItemRight.reallocateInventoryItem(pr.ReadUInt16(), 1);
                        break;
                    case Constants.ClothingData: //Complete clothing
                        // Four 16-bit references in head, torso, pelvis, boots order; 0 in any
                        // slot selects that slot's default.
                        selectHeadArmour(pr.ReadInt16());
                        selectTorsoArmour(pr.ReadInt16());
                        selectPelvisArmour(pr.ReadInt16());
                        selectBootArmour(pr.ReadInt16());
                        state = State.moving; //Can begin moving now all clothing is received
                        // Footstep and jump sounds follow the newly received torso, so this must
                        // come after selectTorsoArmour.
                        selectMovementSounds();
                        break;
                    case Constants.ClothingDataRequest: //Clothing transfer requested
                        // Answers with this machine's clothing, addressed to the member who asked.
                        Game1.titleScreen.gameLobbyNetwork.sendClothingData(sender);
                        break;
                    //Various placement and deletion of blocks
                    case Constants.AddWaterBlock: //Place water
                        // Each block record starts with screen row, screen column, block row and
                        // block column as single bytes; the range check runs after the whole
                        // record is read, so a record outside the world is skipped without leaving
                        // bytes behind.
                        i = pr.ReadByte();
                        j = pr.ReadByte();
                        k = pr.ReadByte();
                        l = pr.ReadByte();
                        if (!isBlockCoordinateInWorld(i, j, k, l))
                            break;
                        // Sets the cell's water value to 10 and wakes that water screen; the place
                        // sound plays only when the screen is active.
                        Game1.gameWorld.changeBlockRefWater(i, j, k, l, 0, 10);
                        Game1.screenRects.activateWaterScreen(i, j);
                        if (Game1.screenRects.inActiveScreen(i, j))
                            GameSoundEffects.place.Play();
                        break;
                    case Constants.AddRegularBlock: //Place block
                        i = pr.ReadByte();
                        j = pr.ReadByte();
                        k = pr.ReadByte();
                        l = pr.ReadByte();
                        m = pr.ReadByte();
                        // The reference arrives as 32 bits, but only its low 8 bits reach
                        // changeBlockRef, so 314 becomes 58; the comparison below still uses the
                        // full value.
                        int platformRef = pr.ReadInt32();
                        if (!isBlockCoordinateInWorld(i, j, k, l))
                            break;
                        Game1.gameWorld.changeBlockRef(i, j, k, l, m, (int)(byte)platformRef);
                        // Reference 314 updates the spawn point; any other placement on layer 1
                        // asks screenRects whether lighting must be recomputed.
                        if (platformRef == 314)
                        {
                            Game1.gameWorld.updateSpawnPoint(i, j, k, l);
                        }
                        else if (m == 1)
                        {
                            Game1.screenRects.checkIfLightingNeedsUpdatingRemote(i, j, k, l);
                        }
                        if (Game1.screenRects.inActiveScreen(i, j))
                            GameSoundEffects.place.Play();
                        break;
                    case Constants.RemoveWaterBlock: //Delete water
                        i = pr.ReadByte();
                        j = pr.ReadByte();
                        k = pr.ReadByte();
                        l = pr.ReadByte();
                        if (!isBlockCoordinateInWorld(i, j, k, l))
                            break;
                        // Damage is applied before the water is cleared, then any water directly
                        // above or beside the emptied cell is started flowing.
                        Game1.screenRects.tryDamageBlock(i, j, k, l, 0);
                        Game1.gameWorld.changeBlockRefWater(i, j, k, l, 0, 0);
                        checkForWaterMovement(i, j, k, l);
                        break;
                    case Constants.RemoveRegularBlock: //Delete block
                        i = pr.ReadByte();
                        j = pr.ReadByte();
                        k = pr.ReadByte();
                        l = pr.ReadByte();
                        m = pr.ReadByte();
                        if (!isBlockCoordinateInWorld(i, j, k, l))
                            break;
                        // Damage comes first; layer 1 then goes through tree-fall handling instead
                        // of a direct reference change.
                        Game1.screenRects.tryDamageBlock(i, j, k, l, m);
                        if (m == 1)
                        { //Do tree death
                            Game1.screenRects.checkTreeFall(i, j, k, l);
                        }
                        else
                        {
                            // Outside layer 1 the cell is reset to its layer's base value: 0 for
                            // layer 0, 512 for layer 2, and 768 for any higher layer.
                            Game1.gameWorld.changeBlockRef(i, j, k, l, m, m == 0 ? 0 : m == 1 ? 256 : m == 2 ? 512 : 768);
                            // Only clearing layer 0 opens a path for water and changes the ambient
                            // light, so those updates are limited to it.
                            if (m == 0)
                            { //Water handling if a block is deleted
                                checkForWaterMovement(i, j, k, l);
                                Game1.screenRects.updateAmbientLightingSingleBlockRemote(i, j, k, l);
                            }

                        }
                        break;
                    case Constants.DamageBlock: //Damage block
                        i = pr.ReadByte(); //screen i
                        j = pr.ReadByte(); //screen j
                        k = pr.ReadByte(); //block coord i
                        l = pr.ReadByte(); //block coord j
                        m = pr.ReadByte(); //foreground or background
                        if (!isBlockCoordinateInWorld(i, j, k, l))
                            break;
                        // Damage alone; removal arrives as its own record.
                        Game1.screenRects.tryDamageBlock(i, j, k, l, m);
                        break;
                    case Constants.EndPacket: //End of data
                        return;
                }
            }
        }

        /// <summary>
        /// Returns the lowest bitCount bits and shifts them off; with bitCount 1 the mask is 2^1 -
        /// 1 = 1, so 6 (binary 110) returns 0 and leaves 3. Callers pass the bitfield field by ref,
        /// so the field itself is what shrinks.
        /// </summary>
        private int readFromBitfield(ref int bitfield, int bitCount)
        {
            int toReturn = bitfield & (int)(Math.Pow(2, bitCount) - 1);
            bitfield = bitfield >> bitCount;
            return toReturn;
        }

        /// <summary>
        /// Used before any block edit, so a record whose screen or block indices fall outside
        /// Game1's world and screen sizes changes nothing.
        /// </summary>
        private bool isBlockCoordinateInWorld(int i, int j, int k, int l)
        {
            return i >= 0 && i < Game1.screensHigh
                && j >= 0 && j < Game1.screensWide
                && k >= 0 && k < Game1.blocksHigh
                && l >= 0 && l < Game1.blocksWide;
        }

        /// <summary>
        /// After a cell is emptied, starts the water update for any water (collision type 1)
        /// directly above it or to its left or right.
        /// </summary>
        private void checkForWaterMovement(int i, int j, int k, int l)
        { //Check if water becomes active in neighbouring blocks
            if (Game1.gameWorld.getFrontBlockCollisionType(i, j, k - 1, l) == 1)
            {
                Game1.screenRects.startWaterUpdate(i, j, k - 1, l);
            }
            if (Game1.gameWorld.getFrontBlockCollisionType(i, j, k, l + 1) == 1)
            {
                Game1.screenRects.startWaterUpdate(i, j, k, l + 1);
            }
            if (Game1.gameWorld.getFrontBlockCollisionType(i, j, k, l - 1) == 1)
            {
                Game1.screenRects.startWaterUpdate(i, j, k, l - 1);
            }
        }


        /// <summary>
        /// Called once per frame; in the moving state the order of the steps matters because each
        /// one reads fields the previous one wrote.
        /// </summary>
        public void update(GameTime gt)
        {
            switch (state)
            {
                case State.customising:
                    // While clothing is pending the character is only moved to the reported
                    // position, so it appears in place once moving begins.
                    position = targetPosition;
                    break;
                case State.moving:
                    if (rubberBand)
                    {
                        //Revert to buffer if departed to far from intended path. 'Rubber band' othe player back to their buffered movements
                        position = Vector2.Lerp(position, targetPosition, 0.25f);
                        // Collision is skipped while pulling, so only the rectangles are refreshed
                        // to follow the lerp.
                        updateRectPositions();

                        // Example: 100 pixels behind horizontally, 25% per frame leaves about 75,
                        // 56, 42, 32, 24 and 18, so the pull ends on the sixth frame if Y is
                        // already within 5.
                        if (Math.Abs(position.X - targetPosition.X) <= 20 && Math.Abs(position.Y - targetPosition.Y) <= 5)
                        {
                            rubberBand = false;
                        }
                    }
                    else
                    {
                        // Interpolation sets facing and animation using the previous frame's wall
                        // flags, collision then moves the body and refreshes those flags, and a
                        // jump request is applied last so its gravity takes effect in the next
                        // collision pass.
                        interpolateMovementAndSelectAnimation(gt);
                        HandleCollisionsWorld();
                        checkIfShouldJump();

                        // Distance is measured after this frame's movement: past 32 blocks the
                        // character is placed on the target at once, past 5 blocks the following
                        // frames pull it in. If blockWidthHeight is 40 these limits are 1280 and
                        // 200 pixels.
                        float dist = Vector2.Distance(position, targetPosition);
                        if (dist > Game1.blockWidthHeight * 32)
                        {
                            position = targetPosition;
                        } else if (dist > Game1.blockWidthHeight * 5)
                        {
                            rubberBand = true;
                        }
                    }

                    // Animation runs in both movement modes; the head bobs added by the leg and
                    // swim poses land after updatePosition or updateRectPositions has rebuilt
                    // headRect, so they never add up across frames.
                    updateEyeAnimation(gt);
                    updateTorsoAnimation(gt);
                    updateLegAnimation(gt);
                    updateHeldItems();

                    // Cached for next frame's sounds, using the screen indices from the latest
                    // collision pass.
                    inActiveScreen = Game1.screenRects.inActiveScreen(iScreenCoordinate, jScreenCoordinate);
                    break;
            }
        }

        /// <summary>
        /// Draws nothing while customising; in the moving state it calls Game1.spriteBatch.Draw, so
        /// a sprite batch must be begun by the caller.
        /// </summary>
        public void draw()
        {
            switch (state)
            {
                case State.customising:
                    break;
                case State.moving:
                    drawMoving();
                    break;
            }
        }

        /// <summary>
        /// Paints back to front: rear arm, rear-hand item, rear boot, pelvis, front boot, torso,
        /// head with eyes, head armour, front-hand item, front arm. Rear limbs get an extra pass in
        /// a shadow colour so they read as farther away. Anchors are shifted by half a size before
        /// rotated draws and shifted back after, so the fields stay top-left for the animation
        /// code.
        /// </summary>
        private void drawMoving()
        {
            // The draw rotates about appendageRotationVect, so half the arm width is added here
            // and the same amount is taken off after the draws.
            rearArmVect.X += baseTorso.appendageSourceRect.Width / 2;
            Game1.spriteBatch.Draw(baseTorso.appendageTexture, rearArmVect, baseTorso.appendageSourceRect, skinColor, rearArmRotation, baseTorso.appendageRotationVect, 1, headFlip, 0);
            Game1.spriteBatch.Draw(baseTorso.appendageTexture, rearArmVect, baseTorso.appendageSourceRect, Game1.shadowColorA, rearArmRotation, baseTorso.appendageRotationVect, 1, headFlip, 0);
            if (torsoArmour.reference > 6001)
            {
                Game1.spriteBatch.Draw(torsoArmour.appendageTexture, rearArmVect, torsoArmour.appendageSourceRect, Game1.shadowColor, rearArmRotation, torsoArmour.appendageRotationVect, 1, headFlip, 0);
            }
            rearArmVect.X -= baseTorso.appendageSourceRect.Width / 2;

            // Which hand's item sits behind the body depends on head facing: unflipped the right
            // item is at the rear arm, flipped the left one is.
            if (headFlip == SpriteEffects.None)
            {
                if (placingItemRight.getReference != 0)
                {
                    // The item angle is the arm angle plus a quarter turn (90 * π / 180) when
                    // unflipped and minus it when flipped; inside this unflipped branch the plus
                    // always applies.
                    placingItemRight.drawCarriedItem(Game1.spriteBatch, placingItemRightVect, Game1.shadowColor, rearArmRotation + ((int)headFlip == 0 ? 90 * MathHelper.Pi / 180 : -90f * MathHelper.Pi / 180), headFlip);
                }
            }
            else
            {
                if (placingItemLeft.getReference != 0)
                {
                    placingItemLeft.drawCarriedItem(Game1.spriteBatch, placingItemLeftVect, Game1.shadowColor, rearArmRotation + ((int)headFlip == 0 ? 90 * MathHelper.Pi / 180 : -90f * MathHelper.Pi / 180), headFlip);
                }
            }
            
            rearBootVect.X += baseBoots.sourceRect.Width / 2;
            rearBootVect.Y += baseBoots.sourceRect.Height / 2;
            // The bare rear boot is drawn in skin colour and then darkened by a shadow pass; its
            // armour, when above 8000, is drawn in shadow only, while the front boot's armour gets
            // Color.White.
            Game1.spriteBatch.Draw(baseBoots.texture, rearBootVect, baseBoots.sourceRect, skinColor, rearLegRotation, baseBoots.appendageRotationVect, 1, flip, 0);
            Game1.spriteBatch.Draw(baseBoots.texture, rearBootVect, baseBoots.sourceRect, Game1.shadowColor, rearLegRotation, baseBoots.appendageRotationVect, 1, flip, 0);
            if (bootArmour.reference > 8000)
            {
                Game1.spriteBatch.Draw(bootArmour.texture, rearBootVect, bootArmour.sourceRect, Game1.shadowColor, rearLegRotation, bootArmour.appendageRotationVect, 1, flip, 0);
            }
            rearBootVect.X -= baseBoots.sourceRect.Width / 2;
            rearBootVect.Y -= baseBoots.sourceRect.Height / 2;

            // The pelvis fills torsoRect and faces with flip, while the torso drawn later faces
            // with headFlip, so legs and upper body can face different ways.
            Game1.spriteBatch.Draw(basePelvis.texture, torsoRect, basePelvis.sourceRect, skinColor, 0, Vector2.Zero, flip, 0);
            if (pelvisArmour.reference > 7001)
            {
                Game1.spriteBatch.Draw(pelvisArmour.texture, torsoRect, pelvisArmour.sourceRect, Color.White, 0, Vector2.Zero, flip, 0);
            }

            bootVect.X += baseBoots.sourceRect.Width / 2;
            bootVect.Y += baseBoots.sourceRect.Height / 2;
            Game1.spriteBatch.Draw(baseBoots.texture, bootVect, baseBoots.sourceRect, skinColor, legRotation, baseBoots.appendageRotationVect, 1, flip, 0);
            if (bootArmour.reference > 8000)
            {
                Game1.spriteBatch.Draw(bootArmour.texture, bootVect, bootArmour.sourceRect, Color.White, legRotation, bootArmour.appendageRotationVect, 1, flip, 0);
            }
            bootVect.X -= baseBoots.sourceRect.Width / 2;
            bootVect.Y -= baseBoots.sourceRect.Height / 2;

            Game1.spriteBatch.Draw(baseTorso.texture, torsoRect, baseTorso.sourceRect, skinColor, 0, Vector2.Zero, (headFlip), 0);
            if (torsoArmour.reference > 6001)
            {
                Game1.spriteBatch.Draw(torsoArmour.texture, torsoRect, torsoArmour.sourceRect, Color.White, 0, Vector2.Zero, (headFlip), 0);
            }

            // The head is drawn into a destination rectangle rotated about headOriginVect, so its
            // corner is moved by half its size first and restored after; the eyes reuse the same
            // rectangle and pivot so they turn with the head.
            headRect.X += headRect.Width / 2;
            headRect.Y += headRect.Height / 2;
            Game1.spriteBatch.Draw(baseHead.texture, headRect, baseHead.sourceRect, skinColor, headRotation, headOriginVect, headFlip, 0);
            Game1.spriteBatch.Draw(eyes, headRect, eyesSource, skinColor, headRotation, headOriginVect, headFlip, 0);
            headRect.X -= headRect.Width / 2;
            headRect.Y -= headRect.Height / 2;

            // 5001 is the default head reference, for which no armour layer is drawn.
            if (headArmour.reference != 5001)
            {
                headArmourRect.X += headArmourRect.Width / 2;
                headArmourRect.Y += headArmourRect.Height / 2;
                Game1.spriteBatch.Draw(headArmour.texture, headArmourRect, headArmour.sourceRect, Color.White, headRotation, headArmourSource, headFlip, 0);
                headArmourRect.X -= headArmourRect.Width / 2;
                headArmourRect.Y -= headArmourRect.Height / 2;
            }

            if (headFlip == SpriteEffects.None)
            {
                if (placingItemLeft.getReference != 0)
                {
                    placingItemLeft.drawCarriedItem(Game1.spriteBatch, placingItemLeftVect, Color.White, armRotation + ((int)headFlip == 0 ? 90 * MathHelper.Pi / 180 : -90f * MathHelper.Pi / 180), headFlip);
                }
            }
            else
            {
                if (placingItemRight.getReference != 0)
                {
                    placingItemRight.drawCarriedItem(Game1.spriteBatch, placingItemRightVect, Color.White, armRotation + ((int)headFlip == 0 ? 90 * MathHelper.Pi / 180 : -90f * MathHelper.Pi / 180), headFlip);
                }
            }

            // The front arm is drawn last so it covers the item held in that hand.
            armVect.X += baseTorso.appendageSourceRect.Width / 2;
            Game1.spriteBatch.Draw(baseTorso.appendageTexture, armVect, baseTorso.appendageSourceRect, skinColor, armRotation, baseTorso.appendageRotationVect, 1, headFlip, 0);
            if (torsoArmour.reference > 6001)
            {
                Game1.spriteBatch.Draw(torsoArmour.appendageTexture, armVect, torsoArmour.appendageSourceRect, Color.White, armRotation, torsoArmour.appendageRotationVect, 1, headFlip, 0);
            }
            armVect.X -= baseTorso.appendageSourceRect.Width / 2;
        }

        /// <summary>
        /// Moves only X toward the target and chooses the animation; Y is left to gravity,
        /// collision and the distance checks in update. Facing turns toward the target even when a
        /// wall flag stops the step.
        /// </summary>
        private void interpolateMovementAndSelectAnimation(GameTime gt)
        {
            Vector2 originalPosition = position;
            walkingSpeed = isInWater ? Constants.waterBaseWalkingSpeed : Constants.baseWalkingSpeed;

            // Example: with walkingSpeed 3, X 100 and target 110, X becomes 103; once the gap is 2
            // it eases by 10% of the gap, 0.2, per frame instead.
            if (Math.Abs(position.X - targetPosition.X) > walkingSpeed)
            {
                if (position.X < targetPosition.X)
                {
                    if (!wallContactRight)
                        position.X += walkingSpeed;
                    flip = (SpriteEffects.None);
                }
                else
                {
                    if (!wallContactLeft)
                        position.X -= walkingSpeed;
                    flip = (SpriteEffects.FlipHorizontally);
                }
                animationType = (AnimationType.walking);
                legAnimationType = (AnimationType.walking);
            }
            else
            {
                position.X = MathHelper.Lerp(position.X, targetPosition.X, 0.1f);
                // Because of the &&, only frames that moved X by less than 1 pixel count lagTimer
                // down, and moving frames don't reload it; when it reaches 0 the stationary pose
                // is chosen and the timer restarts at 200 ms, so brief pauses between packets keep
                // the walk.
                if (Math.Abs(position.X - originalPosition.X) < 1 && (lagTimer -= gt.ElapsedGameTime.Milliseconds) <= 0)
                {
                    lagTimer = 200;
                    animationType = AnimationType.stationary;
                    legAnimationType = AnimationType.stationary;
                }
            }

            // Being off the floor overrides walking or standing for both halves; a running swing
            // overrides only the torso choice.
            if (!isOnFloor)
            {
                animationType = AnimationType.jumping;
                legAnimationType = AnimationType.jumping;
            }

            if (nonWeaponAction)
            {
                animationType = AnimationType.action;
            }
            // The head closes 20% of the remaining angle per frame; the wrap in
            // processIncomingData keeps that remaining angle within half a turn for angles inside
            // one turn.
            headRotation = MathHelper.Lerp(headRotation, targetHeadRotation, 0.2f);
        }

        /// <summary>
        /// A jump request is consumed whether or not startJump can act on it; without one, a target
        /// more than one block lower sets jumpDown, which the next collision pass turns into a drop
        /// through a one-way platform.
        /// </summary>
        private void checkIfShouldJump()
        {
            if (shouldJump)
            {
                shouldJump = false;
                startJump();
            }
            else if ((int)targetPosition.Y > (int)(position.Y + Game1.blockWidthHeight))
            {
                jumpDown = true;
            }
        }

        /// <summary>
        /// Jumps start only from the floor or in water; in mid-air the request is lost. Gravity
        /// goes negative because screen Y grows downward, and a dry jump also shows eye frame 4 for
        /// 2000 ms and plays the jump sound.
        /// </summary>
        private void startJump()
        {
            if (isOnFloor || isInWater)
            {
                if (!isInWater)
                {
                    gravity = -jumpStrength;
                    changeEyeAnimation(4, 2000);
                    jumpSound.Play();
                }
                else
                {
                    gravity = -waterJumpStrength;
                }
            }
        }

        /// <summary>
        /// Applies the push-out found by the previous scan, then gravity, and rebuilds every
        /// rectangle from position: torsoRect ends at the feet, and the head starts half its height
        /// above the torso top.
        /// </summary>
        private void updatePosition()
        {
            //Perform movement
            position.X += actualCollisionDistance.X; //Movement that differs from player box when moving horizontally
            position.Y += actualCollisionDistance.Y; //Movement that differs from player box when moving vertically
            // A downward push while gravity is negative zeroes it, so rising into a block ends the
            // rise instead of pressing on.
            if (actualCollisionDistance.Y > 0) //Reset gravity value if standing on floor
            {
                if (gravity < 0)
                {
                    gravity = 0;
                }
            }
            position.Y += gravity;

            //Update player rects in regards to position
            torsoRect.X = (int)position.X;
            torsoRect.Y = (int)(position.Y - torsoRect.Height);

            headRect.X = torsoRect.Center.X - baseHead.sourceRect.Width / 2;
            headRect.Y = (int)(torsoRect.Y - baseHead.sourceRect.Height * 0.5f);

            headArmourRect.X = headRect.Center.X - headArmour.sourceRect.Width / 2;
            headArmourRect.Y = headRect.Center.Y - headArmour.sourceRect.Height / 2;

            //player rects
            boundingRect.X = torsoRect.X + torsoRect.Width / 4 + torsoRect.Width / 20;
            boundingRect.Y = headRect.Y;
            wallRect.X = boundingRect.X - wallRectGap;
            wallRect.Y = boundingRect.Y;

            // Here floorRect takes the full bounding width, replacing the narrower centred strip
            // built in setUpArmourRects.
            floorRect.X = boundingRect.X;
            floorRect.Width = boundingRect.Width;
            floorRect.Y = boundingRect.Bottom;
        }

        /// <summary>
        /// The same rectangle rebuild as updatePosition without moving or touching gravity; update
        /// uses it while pulling the character, when collision is skipped.
        /// </summary>
        private void updateRectPositions()
        {
            //Update player rects in regards to position
            torsoRect.X = (int)position.X;
            torsoRect.Y = (int)(position.Y - torsoRect.Height);

            headRect.X = torsoRect.Center.X - baseHead.sourceRect.Width / 2;
            headRect.Y = (int)(torsoRect.Y - baseHead.sourceRect.Height * 0.5f);

            headArmourRect.X = headRect.Center.X - headArmour.sourceRect.Width / 2;
            headArmourRect.Y = headRect.Center.Y - headArmour.sourceRect.Height / 2;

            //player rects
            boundingRect.X = torsoRect.X + torsoRect.Width / 4 + torsoRect.Width / 20;
            boundingRect.Y = headRect.Y;
            wallRect.X = boundingRect.X - wallRectGap;
            wallRect.Y = boundingRect.Y;

            floorRect.X = boundingRect.X;
            floorRect.Width = boundingRect.Width;
            floorRect.Y = boundingRect.Bottom;
        }

        /// <summary>
        /// One physics step: move by last frame's results, clear the contact flags, scan the grid
        /// cells around the body twice (terrain by collision type, then layer-1 item blocks), then
        /// handle dropping through platforms and update gravity. When the body is above or below
        /// the world nothing is scanned and gravity is not updated; when it is left or right of it
        /// the method returns early; either way the flags stay cleared.
        /// </summary>
        public void HandleCollisionsWorld()
        {
            updatePosition();

            //Work out origintal collison distance from slopes and level blocks
            actualCollisionDistance = Vector2.Zero;

            //Reset player collision data each frame
            wasInWater = isInWater;

            // wasInWater keeps last frame's value before every contact flag is rebuilt from
            // nothing.
            isOnFloor = false;
            isInWater = false;
            floorRectIntersectPlatform = false;
            wallContactLeft = false;
            slopeLeft = false;
            wallContactRight = false;
            slopeRight = false;

            // Screen row from the head top, at 10 blocks per screen row; if blockWidthHeight is
            // 40, feet at Y 1000 with a 60-pixel body give (1000 - 60) / 40 / 10 = 23 / 10 = 2 by
            // integer division.
            iScreenCoordinate = (int)(position.Y - boundingRect.Height) / Game1.blockWidthHeight / 10;
            if (iScreenCoordinate < 0 || iScreenCoordinate > Game1.screensHigh - 1)
            {
                //Cannot be possible to collide as player is not on a screen
            }
            else
            {
                jScreenCoordinate = (int)position.X / Game1.blockWidthHeight / 20;
                if (jScreenCoordinate < 0 || jScreenCoordinate > Game1.screensWide - 1)
                {
                    return;
                }
                else
                {
                    // Block row and column within that screen, taking a screen as 400 pixels tall
                    // and 800 wide; continuing the example, (940 - 800) / 40 = 3, and X 1000 in
                    // screen column 1 gives (1000 - 800) / 40 = 5.
                    kBlockCoordinate = ((int)(position.Y - boundingRect.Height) - 400 * iScreenCoordinate) / Game1.blockWidthHeight;
                    lBlockCoordinate = ((int)position.X - 800 * jScreenCoordinate) / Game1.blockWidthHeight;
                    // Cells scanned across and down: the body size in blocks plus 2.99, truncated,
                    // covering partly touched cells on both sides; a 20-pixel width with 40-pixel
                    // blocks gives 0.5 + 2.99 = 3 columns, and a 61-pixel span (body plus floor
                    // strip) gives 1.525 + 2.99 = 4 rows.
                    blocksRight = (int)((boundingRect.Width / (Game1.blockWidthHeight * 1f)) + 2.99f);
                    blocksDown = (int)((floorRect.Bottom - boundingRect.Top) / (Game1.blockWidthHeight * 1f) + 2.99f);

                    int blocksDownTemp = blocksDown;
                    int kBlockCoordinateTemp = kBlockCoordinate;
                    int iScreenCoordinateTemp = iScreenCoordinate;
                    Rectangle blockRect = new Rectangle();
                    // With a positive radius, a light centred on the middle of boundingRect is
                    // applied every frame; its screen and block indices are worked out like the
                    // scan origin but from the centre point.
                    if (lightRadius > 0)
                    {
                        int iScreenLightCentre = boundingRect.Center.Y / Game1.blockWidthHeight / 10;
                        int jScreenLightCentre = boundingRect.Center.X / Game1.blockWidthHeight / 20;
                        int kBlockLightCentre = (boundingRect.Center.Y - Game1.blockWidthHeight * 10 * iScreenLightCentre) / Game1.blockWidthHeight;
                        int lBlockLightCentre = (boundingRect.Center.X - Game1.blockWidthHeight * 20 * jScreenLightCentre) / Game1.blockWidthHeight;

                        Game1.screenRects.applyMovingLight(iScreenLightCentre, jScreenLightCentre, kBlockLightCentre, lBlockLightCentre, lightRadius);

                    }
                    else
                    {

                    }

                    // Pass one walks rows downward from the head cell and columns rightward from
                    // the body's left cell, carrying into the next screen whenever an index passes
                    // the screen edge.
                    while (blocksDownTemp > 0)
                    {
                        int blocksRightTemp = blocksRight;
                        int lBlockCoordinateTemp = lBlockCoordinate;
                        int jScreenCoordinateTemp = jScreenCoordinate;
                        if (kBlockCoordinateTemp > Game1.blocksHigh - 1)
                        {
                            iScreenCoordinateTemp++; //Detected collision point lies on new screen
                            kBlockCoordinateTemp = 0;
                        }

                        while (blocksRightTemp > 0)
                        {

                            if (lBlockCoordinateTemp > Game1.blocksWide - 1)
                            {
                                jScreenCoordinateTemp++; //Detected collision point lies on new screen
                                lBlockCoordinateTemp = 0;
                            }

                            // Terrain types handled here are 1 (water), 2 (solid), 5 (one-way
                            // platform), 6 and 7 (slopes); any other value, including 0, adds
                            // nothing.
                            int foregroundBlockCollisionType = Game1.gameWorld.getFrontBlockCollisionType(iScreenCoordinateTemp, jScreenCoordinateTemp, kBlockCoordinateTemp, lBlockCoordinateTemp);
                            if (foregroundBlockCollisionType > 0)
                            {
                                // Cell rectangle in world pixels: the screen offset (screen index
                                // times blocks per screen times block size) plus the block offset.
                                blockRect = new Rectangle(jScreenCoordinateTemp * Game1.blockWidthHeight * Game1.blocksWide + lBlockCoordinateTemp * Game1.blockWidthHeight, iScreenCoordinateTemp * Game1.blockWidthHeight * Game1.blocksHigh + kBlockCoordinateTemp * Game1.blockWidthHeight, Game1.blockWidthHeight, Game1.blockWidthHeight);
                                if (foregroundBlockCollisionType == 2 || foregroundBlockCollisionType == 5)
                                {
                                    // Solid and platform cells push only when their overlap is
                                    // deeper than the push already stored, so the single deepest
                                    // overlap in the scan wins.
                                    Vector2 depthResult = boundingRect.GetIntersectionDepth(blockRect);
                                    if (depthResult.Length() > actualCollisionDistance.Length())
                                    {
                                        float absDepthX = Math.Abs(depthResult.X);
                                        float absDepthY = Math.Abs(depthResult.Y);
                                        // The shallower axis sets the direction: a smaller Y
                                        // overlap means top or bottom contact, a smaller X overlap
                                        // a side; platforms always count as top or bottom.
                                        if (absDepthY < absDepthX || foregroundBlockCollisionType == 5)
                                        {
                                            //On top or below
                                            if (previousBottom <= blockRect.Y)
                                            {
                                                // Floor needs the previous bottom at or above the
                                                // block's top, so a body that was already below the
                                                // top is not lifted onto it.
                                                isOnFloor = true;
                                                //Only go up/down if the player was above prior movement
                                            }
                                            // A platform with isOnFloor still false stores no
                                            // vertical push, so a body coming from below passes
                                            // through it.
                                            if (foregroundBlockCollisionType == 5 && isOnFloor == false)
                                            {
                                            }
                                            else
                                            {
                                                //Do not set gravity to 0 for a one way platform, player should continue falling until they hit floorRect
                                                actualCollisionDistance.Y = depthResult.Y;
                                            }
                                        }
                                        else if (foregroundBlockCollisionType == 2)
                                        {
                                            //Side
                                            actualCollisionDistance.X = depthResult.X;
                                        }
                                    }                                    
                                }
                                //3 Types of collision possible per block (corner: wall: floor)
                                if (foregroundBlockCollisionType == 2)
                                {
                                    //Test for floor collision
                                    if (blockRect.Intersects(floorRect))
                                    {
                                        // A solid cell touching the one-pixel floor strip marks
                                        // the body as standing even when it adds no push.
                                        isOnFloor = true;
                                        
                                    }

                                    //Test for wall collision
                                    if (blockRect.Intersects(wallRect))
                                    {
                                        // Side is decided by comparing wallRect's left edge with
                                        // the cell's: a cell starting right of that edge sets
                                        // right contact, any other left contact.
                                        if (wallRect.X < blockRect.X)
                                        {
                                            wallContactRight = true;
                                        }
                                        else
                                        {
                                            wallContactLeft = true;
                                        }
                                    }
                                }
                                else if (foregroundBlockCollisionType == 5)
                                {
                                    //Test for floor collision
                                    if (blockRect.Intersects(floorRect) && !blockRect.Intersects(boundingRect))
                                    {
                                        //Walking on a platform
                                        isOnFloor = true;
                                        // A platform counts as floor only when it touches
                                        // floorRect but not the body, so only feet resting on its
                                        // top stand on it; the same test arms dropping through.
                                        floorRectIntersectPlatform = true;
                                    }
                                }
                                else if (foregroundBlockCollisionType == 1 && blockRect.Intersects(boundingRect))
                                {
                                    // Water needs the body to overlap the cell; the first such
                                    // cell this frame sets isInWater and, when the previous frame
                                    // was dry, spawns ten splash particles and starts the liquid
                                    // sound unless it is already playing.
                                    if (!isInWater)
                                    {
                                        isInWater = true;
                                        //Spawn splash particles
                                        if (1 <= foregroundBlockCollisionType && foregroundBlockCollisionType <= 10)
                                        {
                                            if (!wasInWater)
                                            {
                                                for (int pTemp = 0; pTemp < 10; pTemp++)
                                                {
                                                    // Each particle gets a random velocity with X from
                                                    // -5 to 5 and Y from -3 to -1, since Next excludes
                                                    // its upper bound, so the splash goes upward.
                                                    Game1.particleList.addParticle(3, new Vector2(Game1.random.Next(-5, 6), Game1.random.Next(-3, 0)), 0.5f, position);
                                                }
                                                if (GameSoundEffects.liquid.State != SoundState.Playing)
                                                {
                                                    GameSoundEffects.liquid.Play();
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (foregroundBlockCollisionType == 6)
                                {
                                    //Left slopes
                                    if (blockRect.Intersects(boundingRect))
                                    {
                                        // Slopes use a triangle overlap and only its vertical
                                        // part; the stored push is minus (depth - 1), so a depth
                                        // of 10 lifts the body by 9, and the deepest slope cell
                                        // wins.
                                        Vector2 depthResult = RectangleExtensions.GetIntersectionDepthTriangle(boundingRect, blockRect, true); //Pass in slope test
                                        if (Math.Abs(depthResult.Y) > Math.Abs(actualCollisionDistance.Y))
                                        {
                                            //Ensure to only take the farthest distance possible; resolve only smallest degree of boxes colliding
                                            actualCollisionDistance.Y = -(depthResult.Y - 1); //Inaccuracies arrive from max collision depth of 15 - player height of 16
                                            slopeLeft = true;
                                            isOnFloor = true;
                                        }
                                    }
                                }
                                else if (foregroundBlockCollisionType == 7)
                                {
                                    //Right slopes
                                    if (blockRect.Intersects(boundingRect))
                                    {
                                        // Right slopes mirror the left ones, with false passed to
                                        // the triangle test.
                                        Vector2 depthResult = RectangleExtensions.GetIntersectionDepthTriangle(boundingRect, blockRect, false); //Pass in slope test
                                        if (Math.Abs(depthResult.Y) > Math.Abs(actualCollisionDistance.Y))
                                        {
                                            //Ensure to only take the farthest distance possible; resolve only smallest degree of boxes colliding
                                            actualCollisionDistance.Y = -(depthResult.Y - 1); //Inaccuracies arrive from max collision depth of 15 - player height of 16
                                            slopeRight = true;
                                            isOnFloor = true;
                                        }
                                    }
                                }
                            }

                            lBlockCoordinateTemp++;
                            blocksRightTemp--;
                        }
                        blocksDownTemp--;
                        kBlockCoordinateTemp++;
                    }

                    // Standing on a slope clears the wall flag on the same side, so interpolation
                    // can keep walking up it.
                    if (slopeLeft)
                        wallContactLeft = false;
                    if (slopeRight)
                        wallContactRight = false;

                    // Pass two scans one more row and starts one column further left, over layer-1
                    // references wrapped in itemCollisionBlock, so placed items of solid or
                    // platform type collide like terrain.
                    blocksDownTemp = blocksDown + 1;
                    kBlockCoordinateTemp = kBlockCoordinate;
                    iScreenCoordinateTemp = iScreenCoordinate;
                    while (blocksDownTemp > 0)
                    {
                        int blocksRightTemp = blocksRight;
                        int lBlockCoordinateTemp = lBlockCoordinate - 1;
                        int jScreenCoordinateTemp = jScreenCoordinate;
                        if (kBlockCoordinateTemp > Game1.blocksHigh - 1)
                        {
                            iScreenCoordinateTemp++; //Detected collision point lies on new screen
                            kBlockCoordinateTemp = 0;
                        }

                        while (blocksRightTemp > 0)
                        {

                            if (lBlockCoordinateTemp > Game1.blocksWide - 1)
                            {
                                jScreenCoordinateTemp++; //Detected collision point lies on new screen
                                lBlockCoordinateTemp = 0;
                            }

                            // reallocate rebuilds the scratch block from the cell's layer-1
                            // reference and indices; its type and getRect drive every check below.
                            itemCollisionBlock.reallocate((int)Game1.gameWorld.getBlockReference(iScreenCoordinateTemp, jScreenCoordinateTemp, kBlockCoordinateTemp, lBlockCoordinateTemp, 1), iScreenCoordinateTemp, jScreenCoordinateTemp, kBlockCoordinateTemp, lBlockCoordinateTemp);
                            int foregroundBlockCollisionType = Game1.gameWorld.getFrontBlockCollisionType(iScreenCoordinateTemp, jScreenCoordinateTemp, kBlockCoordinateTemp, lBlockCoordinateTemp);
                            if (itemCollisionBlock.type == ItemBlock.BlockType.platform || itemCollisionBlock.type ==ItemBlock.BlockType.solid)
                            {
                                blockRect = itemCollisionBlock.getRect;
                                Vector2 depthResult = RectangleExtensions.GetIntersectionDepth(boundingRect, blockRect);
                                if (depthResult.Length() > actualCollisionDistance.Length())
                                {
                                    float absDepthX = Math.Abs(depthResult.X);
                                    float absDepthY = Math.Abs(depthResult.Y);
                                    // The same deepest-overlap rule as pass one, except that a
                                    // platform item sets the vertical push only when the previous
                                    // bottom was at or above its top, while a solid item sets it
                                    // in every top or bottom case.
                                    if (absDepthY < absDepthX || itemCollisionBlock.type == ItemBlock.BlockType.platform)
                                    {
                                        //On top or below
                                        if (previousBottom <= blockRect.Y)
                                        {
                                            actualCollisionDistance.Y = depthResult.Y;
                                            isOnFloor = true;
                                            //Only go up if the player was above prior movement
                                            
                                        }

                                        if (itemCollisionBlock.type == ItemBlock.BlockType.solid)
                                        {
                                            //Do not set gravity to 0 for a one way platform, player should continue falling until they hit floorRect
                                            actualCollisionDistance.Y = depthResult.Y;
                                        }
                                    }
                                    else if (itemCollisionBlock.type == ItemBlock.BlockType.solid)
                                    {
                                        //Side
                                        actualCollisionDistance.X = depthResult.X;
                                    }
                                }                                
                            }
                            // Solid items report floor and wall contact like solid terrain;
                            // platform items count as floor only under the feet and not
                            // overlapping the body.
                            if (itemCollisionBlock.type == ItemBlock.BlockType.solid)
                            {
                                //Test for floor collision
                                if (blockRect.Intersects(floorRect))
                                {
                                    isOnFloor = true;

                                }

                                //Test for wall collision
                                if (blockRect.Intersects(wallRect))
                                {
                                    if (wallRect.X < blockRect.X)
                                    {
                                        wallContactRight = true;
                                    }
                                    else
                                    {
                                        wallContactLeft = true;
                                    }
                                }
                            }
                            else if (itemCollisionBlock.type == ItemBlock.BlockType.platform)
                            {
                                //Test for floor collision
                                if (blockRect.Intersects(floorRect) && !blockRect.Intersects(boundingRect))
                                {
                                    //Walking on a platform
                                    isOnFloor = true;
                                    floorRectIntersectPlatform = true;
                                }
                            }

                            lBlockCoordinateTemp++;
                            blocksRightTemp--;
                        }
                        blocksDownTemp--;
                        kBlockCoordinateTemp++;
                    }

                    //Update previousY Position
                    previousBottom = boundingRect.Bottom;

                    // previousBottom is stored after both passes so the next frame compares
                    // against this frame's bottom. A pending drop moves the body 1 pixel down and
                    // raises previousBottom by 1 only when standing on a platform, so the next
                    // scan neither counts it as floor nor lifts the body; jumpDown is cleared
                    // either way.
                    if (jumpDown)
                    {
                        if (floorRectIntersectPlatform) //If platform is separated from player by a gap, still go ahead with the movement if analog stick signals
                        {
                            position.Y += 1;
                            previousBottom++;
                            jumpDown = false;
                        }
                        else
                        {
                            jumpDown = false;
                        }
                    }


                    // Gravity is updated from this frame's flags but added to position by
                    // updatePosition at the start of the next call.
                    updateGravity();
                }
            }
        }

        /// <summary>
        /// Speed grows 0.5 per frame: in air up to maxGravity, in water up to maxWaterGravity, and
        /// on any floor it is zeroed. At the air cap fallDamage counts frames; water and floor
        /// reset it. From a jump start of -10 the air cap of 20 is reached after 60 frames.
        /// </summary>
        private void updateGravity()
        {
            if (!isOnFloor && !isInWater)
            {
                if (gravity < maxGravity)
                {
                    gravity += 0.5f;
                }
                else
                {
                    fallDamage++;
                }
            }
            else if (isInWater && !isOnFloor)
            {
                if (gravity < maxWaterGravity)
                {
                    gravity += 0.5f;
                }
                else
                {
                    gravity = maxWaterGravity;
                }
                fallDamage = 0;
            }
            else
            {
                gravity = 0;
                fallDamage = 0;
            }
        }

        /// <summary>
        /// Only the left-hand item gives light: references 277, 279, 281 and 283 give radius 10 and
        /// any other 0, which HandleCollisionsWorld checks before applying a moving light.
        /// </summary>
        public void changeLightStrength()
        {
            if (placingItemLeft.getReference == 277 || placingItemLeft.getReference == 279 || placingItemLeft.getReference == 281 || placingItemLeft.getReference == 283)
            {
                lightRadius = 10;
            }
            else
            {
                lightRadius = 0;
            }
        }

        //General
        private float getAnimationSpeed()
        {
            // Milliseconds per leg frame, scaled with block size: 40-pixel blocks give 48 ms, so
            // an eight-frame cycle lasts 384 ms.
            return (Game1.blockWidthHeight * 1.2f);
        }

        //:::SRECTS:::
        private void setUpArmourRects()
        {
            // Lays out every body rectangle and limb anchor around position, the feet point; later
            // frames move these, but the widths and heights set here stay.
            torsoRect = new Rectangle((int)position.X, (int)(position.Y - torsoRect.Height), baseTorso.sourceRect.Width, baseTorso.sourceRect.Height);
            // Arm anchors sit near the torso centre with the front arm on the side headFlip faces:
            // unflipped at centre minus the torso width plus 4, flipped at centre minus 3, and the
            // rear arm takes the other spot.
            armVect.X = ((int)headFlip == 0 ? torsoRect.Center.X - baseTorso.sourceRect.Width + 4 : torsoRect.Center.X - 3);
            armVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
            rearArmVect.X = ((int)headFlip == 0 ? torsoRect.Center.X - 3 : torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 4);
            rearArmVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;

            headRect = new Rectangle(torsoRect.Center.X - baseHead.sourceRect.Width / 2, (int)(torsoRect.Y - baseHead.sourceRect.Height * 0.5f), baseHead.sourceRect.Width, baseHead.sourceRect.Height);
            headArmourRect = new Rectangle(headRect.Center.X - headArmour.sourceRect.Width / 2, headRect.Center.Y - headArmour.sourceRect.Height / 2, headArmour.sourceRect.Width, headArmour.sourceRect.Height);
            headArmourSource.X = headArmour.sourceRect.Width / 2;
            headArmourSource.Y = headArmour.sourceRect.Height / 2 + headSourceCentreMod;

            // boundingRect is half the torso width, starts a quarter plus a twentieth in from the
            // torso's left, and spans from the head top to the torso bottom; a 40-pixel torso
            // gives offset 12 and width 20.
            boundingRect = new Rectangle(torsoRect.X + torsoRect.Width / 4 + torsoRect.Width / 20, headRect.Y, torsoRect.Width / 2, torsoRect.Bottom - headRect.Y);
            // wallRect is wallRectGap wider on both sides (width plus 10), and floorRect starts as
            // a one-pixel strip under the middle half of boundingRect.
            wallRect = new Rectangle(boundingRect.X - wallRectGap, boundingRect.Y, boundingRect.Width + wallRectGap * 2, boundingRect.Height);
            floorRect = new Rectangle(boundingRect.X + boundingRect.Width / 4, boundingRect.Y + boundingRect.Height, boundingRect.Width / 2, 1);

            // Standing boot anchors: unflipped the front boot starts three quarters of a boot
            // width left of the torso centre and the rear boot a quarter, flipped the other way
            // round.
            bootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * (0.75f) : torsoRect.Center.X - baseBoots.sourceRect.Width * (0.25f));
            bootVect.Y = position.Y - baseBoots.sourceRect.Height;
            rearBootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * (0.25f) : torsoRect.Center.X - baseBoots.sourceRect.Width * (0.75f));
            rearBootVect.Y = bootVect.Y;
        }

        /// <summary>
        /// Maps 0 to the default 5001, for which drawMoving draws no head armour; any other value
        /// is used as given.
        /// </summary>
        private void selectHeadArmour(int reference)
        {
            if (reference == 0)
            {
                headArmour.reallocateArmour(5001);
            }
            else
            {
                headArmour.reallocateArmour(reference);
            }
        }

        /// <summary>
        /// Blink cycle: any frame other than closed (1) lasts until eyeCount runs out and is
        /// followed by closed for 160 ms; after closed a frame is chosen for 160 to 2999 ms: 4
        /// during a left-hand swing, 2 during a right-hand swing, 6 in water, otherwise 0.
        /// </summary>
        private void updateEyeAnimation(GameTime gameTime)
        {
            eyeCount -= gameTime.ElapsedGameTime.Milliseconds;
            if (eyeCount <= 0)
            {
                if (eyeAnimation == 1)
                {//Opened
                    eyeCount = Game1.random.Next(160, 3000);
                    if (nonWeaponAction)
                    { //If using a weapon from left or right, use look left or right eyes. Else, walk in place up and down
                        eyeAnimation = nonWeaponActionLeftHand ? 4 : 2;
                    }
                    else if (isInWater)
                    {
                        eyeAnimation = 6;
                    }
                    else eyeAnimation = 0;
                }
                else
                {
                    eyeAnimation = 1;
                    eyeCount = 160;
                }
                eyesSource.X = eyesFrameWidth * eyeAnimation;
            }
        }

        /// <summary>
        /// Forces a frame for a given time; when it runs out updateEyeAnimation blinks and then
        /// chooses again, as after the 2000 ms of frame 4 set by a dry jump.
        /// </summary>
        private void changeEyeAnimation(int animation, float time)
        {
            eyeCount = time;
            eyeAnimation = animation;
            eyesSource.X = eyesFrameWidth * eyeAnimation;
        }

        /// <summary>
        /// Sets arm angles and anchors for animationType. Standing and air jumping use fixed poses;
        /// walking and swimming follow legFrame so the arms swing in step with the legs; action
        /// advances the running swing. Every pose is mirrored by headFlip, which swaps the arms'
        /// offsets and negates the angles.
        /// </summary>
        private void updateTorsoAnimation(GameTime gameTime)
        {
            switch (animationType)
            {
                // Standing: both arms hang at angle 0 at their base anchors.
                case AnimationType.stationary:
                    torsoFrame = 8;
                    armRotation = 0;
                    rearArmRotation = 0;
                    armVect.X = ((int)headFlip == 0 ? torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 4 : torsoRect.Center.X - 3);
                    armVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                    rearArmVect.X = ((int)headFlip == 0 ? torsoRect.Center.X - 3 : torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 4);
                    rearArmVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                    break;
                case AnimationType.walking:
                    torsoFrame = legFrame;
                    // Walk cycle: across frames 0 to 7 the front arm goes 0.5, 0.25, 0, -0.25,
                    // -0.5, -0.25, 0, 0.25 radians (negated when flipped), the rear arm the
                    // opposite, and the anchors slide up to 8 pixels with the swing.
                    switch (torsoFrame)
                    {
                        case 0:
                            armRotation = (int)headFlip == 0 ? 0.5f : -0.5f;
                            rearArmRotation = (int)headFlip == 0 ? -0.5f : 0.5f;
                            armVect.X = ((int)headFlip == 0 ? torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 4 : torsoRect.Center.X - 2);
                            armVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                            rearArmVect.X = ((int)headFlip == 0 ? torsoRect.Center.X - 3 : torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 4);
                            rearArmVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                            break;
                        case 1:
                            armRotation = (int)headFlip == 0 ? 0.25f : -0.25f;
                            rearArmRotation = (int)headFlip == 0 ? -0.25f : 0.25f;
                            armVect.X = ((int)headFlip == 0 ? torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 6 : torsoRect.Center.X - 4);
                            armVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                            rearArmVect.X = ((int)headFlip == 0 ? torsoRect.Center.X - 4 : torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 6);
                            rearArmVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                            break;
                        case 2:
                            armRotation = (int)headFlip == 0 ? 0 : 0;
                            rearArmRotation = (int)headFlip == 0 ? 0 : 0;
                            armVect.X = ((int)headFlip == 0 ? torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 8 : torsoRect.Center.X - 6);
                            armVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                            rearArmVect.X = ((int)headFlip == 0 ? torsoRect.Center.X - 5 : torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 8);
                            rearArmVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                            break;
                        case 3:
                            armRotation = (int)headFlip == 0 ? -0.25f : 0.25f;
                            rearArmRotation = (int)headFlip == 0 ? 0.25f : -0.25f;
                            armVect.X = ((int)headFlip == 0 ? torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 10 : torsoRect.Center.X - 8);
                            armVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                            rearArmVect.X = ((int)headFlip == 0 ? torsoRect.Center.X - 6 : torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 10);
                            rearArmVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                            break;
                        case 4:
                            armRotation = (int)headFlip == 0 ? -0.5f : 0.5f;
                            rearArmRotation = (int)headFlip == 0 ? 0.5f : -0.5f;
                            armVect.X = ((int)headFlip == 0 ? torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 12 : torsoRect.Center.X - 10);
                            armVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                            rearArmVect.X = ((int)headFlip == 0 ? torsoRect.Center.X - 7 : torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 12);
                            rearArmVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                            break;
                        case 5:
                            armRotation = (int)headFlip == 0 ? -0.25f : 0.25f;
                            rearArmRotation = (int)headFlip == 0 ? 0.25f : -0.25f;
                            armVect.X = ((int)headFlip == 0 ? torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 10 : torsoRect.Center.X - 8);
                            armVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                            rearArmVect.X = ((int)headFlip == 0 ? torsoRect.Center.X - 6 : torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 10);
                            rearArmVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                            break;
                        case 6:
                            armRotation = (int)headFlip == 0 ? 0 : 0;
                            rearArmRotation = (int)headFlip == 0 ? 0 : 0;
                            armVect.X = ((int)headFlip == 0 ? torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 8 : torsoRect.Center.X - 6);
                            armVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                            rearArmVect.X = ((int)headFlip == 0 ? torsoRect.Center.X - 5 : torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 8);
                            rearArmVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                            break;
                        case 7:
                            armRotation = (int)headFlip == 0 ? 0.25f : -0.25f;
                            rearArmRotation = (int)headFlip == 0 ? -0.25f : 0.25f;
                            armVect.X = ((int)headFlip == 0 ? torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 6 : torsoRect.Center.X - 4);
                            armVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                            rearArmVect.X = ((int)headFlip == 0 ? torsoRect.Center.X - 4 : torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 6);
                            rearArmVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                            break;
                    }
                    break;
                // In air both arms go up to ±2 radians; in water they paddle between 1 and 1.5
                // radians in step with legFrame, and on most frames the head bobs by 2 or 4
                // pixels.
                case AnimationType.jumping:
                    torsoFrame = 9;
                    if (!isInWater)
                    {
                        armRotation = (int)headFlip == 0 ? 2 : -2;
                        rearArmRotation = -armRotation;
                    }
                    else
                    {
                        torsoFrame = legFrame;
                        switch (torsoFrame)
                        {
                            case 0:
                                headRect.Y += 4;
                                headArmourRect.Y += 4;
                                armRotation = (int)headFlip == 0 ? 1.5f : -1.5f;
                                rearArmRotation = (int)headFlip == 0 ? -1.5f : 1.5f;
                                break;
                            case 1:
                                headRect.Y += 2;
                                headArmourRect.Y += 2;
                                armRotation = (int)headFlip == 0 ? 1.375f : -1.375f;
                                rearArmRotation = (int)headFlip == 0 ? -1.375f : 1.375f;
                                break;
                            case 2:
                                armRotation = (int)headFlip == 0 ? 1.25f : -1.25f;
                                rearArmRotation = (int)headFlip == 0 ? -1.25f : 1.25f;
                                break;
                            case 3:
                                headRect.Y += 2;
                                headArmourRect.Y += 2;
                                armRotation = (int)headFlip == 0 ? 1.125f : -1.125f;
                                rearArmRotation = (int)headFlip == 0 ? -1.125f : 1.125f;
                                break;
                            case 4:
                                headRect.Y += 4;
                                headArmourRect.Y += 4;
                                armRotation = (int)headFlip == 0 ? 1f : -1f;
                                rearArmRotation = (int)headFlip == 0 ? -1f : 1f;
                                break;
                            case 5:
                                headRect.Y += 2;
                                headArmourRect.Y += 2;
                                armRotation = (int)headFlip == 0 ? 1.125f : -1.125f;
                                rearArmRotation = (int)headFlip == 0 ? -1.125f : 1.125f;
                                break;
                            case 6:
                                armRotation = (int)headFlip == 0 ? 1.25f : -1.25f;
                                rearArmRotation = (int)headFlip == 0 ? -1.25f : 1.25f;
                                break;
                            case 7:
                                headRect.Y += 2;
                                headArmourRect.Y += 2;
                                armRotation = (int)headFlip == 0 ? 1.375f : -1.375f;
                                rearArmRotation = (int)headFlip == 0 ? -1.375f : 1.375f;
                                break;
                        }
                    }
                    // After either jumping pose the anchors go back to their base positions.
                    armVect.X = ((int)headFlip == 0 ? torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 4 : torsoRect.Center.X - 3);
                    armVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                    rearArmVect.X = ((int)headFlip == 0 ? torsoRect.Center.X - 3 : torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 4);
                    rearArmVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                    break;
                // Each frame of a swing adds or subtracts 0.25 radians, starting from the ±3 set
                // by processIncomingData, and the swing ends after 12 frames at ±6 for the left
                // hand or at 0 for the right; with no swing running the state falls back to
                // stationary with both arms at 0.
                case AnimationType.action:
                    torsoFrame = legFrame;
                    if (nonWeaponAction)
                    {//Swings a weapon around
                        if (nonWeaponActionLeftHand)
                        {
                            if (headFlip == SpriteEffects.None)
                            {
                                armRotation += 0.25f;
                                // Places the item on a circle of radius hypotenuse around the arm
                                // anchor, a quarter turn ahead of the arm angle.
                                placingItemLeftVect.X = armVect.X + (float)(Math.Cos(armRotation + 90 * MathHelper.Pi / 180f) * hypotenuse);
                                placingItemLeftVect.Y = armVect.Y + (float)(Math.Sin(armRotation + 90 * MathHelper.Pi / 180f) * hypotenuse);
                                if (armRotation >= 6)
                                {
                                    nonWeaponAction = false;
                                }
                            }
                            else
                            {
                                rearArmRotation -= 0.25f;
                                placingItemLeftVect.X = rearArmVect.X + (float)(Math.Cos(rearArmRotation + 90 * MathHelper.Pi / 180f) * hypotenuse);
                                placingItemLeftVect.Y = rearArmVect.Y + (float)(Math.Sin(rearArmRotation + 90 * MathHelper.Pi / 180f) * hypotenuse);
                                if (rearArmRotation <= -6)
                                {
                                    nonWeaponAction = false;
                                }
                            }
                        }
                        else
                        {
                            if (headFlip == SpriteEffects.None)
                            {
                                rearArmRotation += 0.25f;
                                placingItemRightVect.X = rearArmVect.X + (float)(Math.Cos(rearArmRotation + 90 * MathHelper.Pi / 180f) * hypotenuse);
                                placingItemRightVect.Y = rearArmVect.Y + (float)(Math.Sin(rearArmRotation + 90 * MathHelper.Pi / 180f) * hypotenuse);
                                if (rearArmRotation >= 0)
                                {
                                    nonWeaponAction = false;
                                }
                            }
                            else
                            {
                                armRotation -= 0.25f;
                                placingItemRightVect.X = armVect.X + (float)(Math.Cos(armRotation + 90 * MathHelper.Pi / 180f) * hypotenuse);
                                placingItemRightVect.Y = armVect.Y + (float)(Math.Sin(armRotation + 90 * MathHelper.Pi / 180f) * hypotenuse);
                                if (armRotation <= -0)
                                {
                                    nonWeaponAction = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        // animationType is reset here directly; interpolation may choose it again
                        // next frame.
                        animationType = AnimationType.stationary;
                        armRotation = (int)headFlip == 0 ? 0 : 0;
                        rearArmRotation = -armRotation;
                    }
                    armVect.X = ((int)headFlip == 0 ? torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 4 : torsoRect.Center.X - 3);
                    armVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                    rearArmVect.X = ((int)headFlip == 0 ? torsoRect.Center.X - 3 : torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 4);
                    rearArmVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                    break;
            }
        }

        /// <summary>
        /// Maps 0 to the default 6001, for which no torso or arm armour is drawn;
        /// selectMovementSounds reads the result.
        /// </summary>
        private void selectTorsoArmour(int reference)
        {
            if (reference == 0)
            {
                torsoArmour.reallocateArmour(6001);
            }
            else
            {
                torsoArmour.reallocateArmour(reference);
            }
        }

        /// <summary>
        /// Positions each held item from the arm holding it: unflipped the left item follows the
        /// front arm and the right item the rear arm, flipped the reverse. The offset (cos a, sin
        /// a) times a radius of 6 minus the armour arm height is turned a quarter turn by using its
        /// Y for X and minus its X for Y, then shifted up and left by one block.
        /// </summary>
        private void updateHeldItems()
        {
            if (placingItemLeft.getReference != 0)
            { //item held is to the left of the players torso
                hypotenuse = torsoArmour.appendageSourceRect.Height;
                float angleExtra;
                Vector2 vect;
                if (headFlip == SpriteEffects.None)
                {
                    angleExtra = armRotation + 90 * MathHelper.Pi / 180f;
                    hypotenuse = -torsoArmour.appendageSourceRect.Height + 6;
                    // At angle 0 with a 20-pixel arm the radius is -14 and vect is (-14, 0): item
                    // X is the anchor minus one block plus half the arm width, and item Y is the
                    // anchor plus 14 minus one block.
                    vect = new Vector2((float)(Math.Cos(armRotation) * hypotenuse), (float)(Math.Sin(armRotation) * hypotenuse));
                    placingItemLeftVect.X = armVect.X + vect.Y - Game1.blockWidthHeight + baseTorso.appendageSourceRect.Width / 2;
                    placingItemLeftVect.Y = armVect.Y - vect.X - Game1.blockWidthHeight;
                }
                else
                {
                    angleExtra = rearArmRotation - 90 * MathHelper.Pi / 180f;
                    hypotenuse = -torsoArmour.appendageSourceRect.Height + 6;
                    vect = new Vector2((float)(Math.Cos(rearArmRotation) * hypotenuse), (float)(Math.Sin(rearArmRotation) * hypotenuse));
                    placingItemLeftVect.X = rearArmVect.X + vect.Y - Game1.blockWidthHeight + baseTorso.appendageSourceRect.Width / 2;
                    placingItemLeftVect.Y = rearArmVect.Y - vect.X - Game1.blockWidthHeight;
                }
            }
            if (placingItemRight.getReference != 0)
            {//item held is to the left of the players torso
                hypotenuse = torsoArmour.appendageSourceRect.Height;
                float angleExtra;
                Vector2 vect;
                if (headFlip == SpriteEffects.None)
                {
                    angleExtra = rearArmRotation + 90 * MathHelper.Pi / 180f;
                    hypotenuse = -torsoArmour.appendageSourceRect.Height + 6;
                    vect = new Vector2((float)(Math.Cos(rearArmRotation) * hypotenuse), (float)(Math.Sin(rearArmRotation) * hypotenuse));
                    placingItemRightVect.X = rearArmVect.X + vect.Y - Game1.blockWidthHeight + baseTorso.appendageSourceRect.Width / 2;
                    placingItemRightVect.Y = rearArmVect.Y - vect.X - Game1.blockWidthHeight;
                }
                else
                {
                    angleExtra = armRotation - 90 * MathHelper.Pi / 180f;
                    hypotenuse = -torsoArmour.appendageSourceRect.Height + 6;
                    vect = new Vector2((float)(Math.Cos(armRotation) * hypotenuse), (float)(Math.Sin(armRotation) * hypotenuse));
                    placingItemRightVect.X = armVect.X + vect.Y - Game1.blockWidthHeight + baseTorso.appendageSourceRect.Width / 2;
                    placingItemRightVect.Y = armVect.Y - vect.X - Game1.blockWidthHeight;
                }
            }
        }

        /// <summary>
        /// Maps 0 to the default 7001, for which no pelvis armour is drawn.
        /// </summary>
        private void selectPelvisArmour(int reference)
        {
            if (reference == 0)
            {
                pelvisArmour.reallocateArmour(7001);
            }
            else
            {
                pelvisArmour.reallocateArmour(reference);
            }
        }

        /// <summary>
        /// Maps 0 to the default 8000, for which no boot armour is drawn.
        /// </summary>
        private void selectBootArmour(int reference)
        {
            if (reference == 0)
            {
                bootArmour.reallocateArmour(8000);
            }
            else
            {
                bootArmour.reallocateArmour(reference);
            }
        }

        /// <summary>
        /// Picks the footstep and jump sound from the torso reference in groups of four: 6007 to
        /// 6010 use knightMove, 6015 to 6018 robotMove, 6003 to 6006 and 6011 to 6014
        /// playerMovement; any other reference keeps the current sounds.
        /// </summary>
        private void selectMovementSounds()
        {
            int torsoReference = torsoArmour.reference;
            if (6003 <= torsoReference && torsoReference <= 6006)
            {
                movementSound = GameSoundEffects.playerMovement;
                jumpSound = GameSoundEffects.playerMovement;
            }
            else if (6007 <= torsoReference && torsoReference <= 6010)
            {
                movementSound = GameSoundEffects.knightMove;
                jumpSound = GameSoundEffects.knightMove;
            }
            else if (6011 <= torsoReference && torsoReference <= 6014)
            {
                movementSound = GameSoundEffects.playerMovement;
                jumpSound = GameSoundEffects.playerMovement;
            }
            else if (6015 <= torsoReference && torsoReference <= 6018)
            {
                movementSound = GameSoundEffects.robotMove;
                jumpSound = GameSoundEffects.robotMove;
            }
        }

        /// <summary>
        /// Sets leg angles and boot anchors for legAnimationType and adds the head bob while
        /// walking. Boots are placed relative to the torso centre and position.Y, flip picks the
        /// side, and a raised boot is lifted 3 or 6 pixels.
        /// </summary>
        private void updateLegAnimation(GameTime gameTime)
        {
            switch (legAnimationType)
            {
                case AnimationType.stationary:
                    legFrame = 8;
                    legRotation = 0;
                    rearLegRotation = 0;
                    bootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * (0.75f) : torsoRect.Center.X - baseBoots.sourceRect.Width * (0.25f));
                    bootVect.Y = position.Y - baseBoots.sourceRect.Height;
                    rearBootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * (0.25f) : torsoRect.Center.X - baseBoots.sourceRect.Width * (0.75f));
                    rearBootVect.Y = bootVect.Y;
                    break;
                case AnimationType.walking:
                    // Every getAnimationSpeed milliseconds the walk advances one of eight frames,
                    // wrapping 7 to 0; the standing frame 8 also wraps, so a walk always begins at
                    // frame 0.
                    legCount -= gameTime.ElapsedGameTime.Milliseconds;
                    if (legCount < 0)
                    {
                        legFrame += 1;
                        if (legFrame > 7) legFrame = 0;
                        legCount = getAnimationSpeed();
                        // legRotation still holds the previous frame's angle here, so a step
                        // sounds when leaving a zero-angle frame (2, 6 or standing), twice per
                        // cycle, only on an active screen and with alternating pitch.
                        if (legRotation == 0 && inActiveScreen)
                        {
                            movementSound.Pitch = movementPitchUP ? 0f : 0.25f;
                            movementPitchUP = !movementPitchUP;
                            movementSound.Play();
                        }
                    }


                    // Keeps legFrame inside 0 to 7 when another mode left it outside.
                    if (legFrame < 0 || legFrame > 7)
                    {
                        legFrame = 0;
                        legCount = getAnimationSpeed();
                    }

                    // Frame table: the front leg runs -0.5, -0.25, 0, 0.25, 0.5, 0.25, 0, -0.25
                    // radians (sign swapped when flip is set), the boots slide between the torso
                    // centre and one boot width left of it, one boot lifts on alternate frames,
                    // and the head bobs 4 pixels on frames 0 and 4 and 2 on frames 1, 3, 5 and 7.
                    if (legFrame == 0)
                    {
                        headRect.Y += 4;
                        headArmourRect.Y += 4;
                        legRotation = (int)flip == 0 ? -0.5f : 0.5f;
                        bootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * (0) : torsoRect.Center.X - baseBoots.sourceRect.Width * (1));
                        bootVect.Y = position.Y - baseBoots.sourceRect.Height;
                        rearBootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * (1) : torsoRect.Center.X - baseBoots.sourceRect.Width * (0));
                        rearBootVect.Y = position.Y - baseBoots.sourceRect.Height - 3;
                    }
                    else if (legFrame == 1)
                    {
                        headRect.Y += 2;
                        headArmourRect.Y += 2;
                        legRotation = (int)flip == 0 ? -0.25f : 0.25f;
                        bootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * (0.25f) : torsoRect.Center.X - baseBoots.sourceRect.Width * (0.75f));
                        bootVect.Y = position.Y - baseBoots.sourceRect.Height;
                        rearBootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * (0.75f) : torsoRect.Center.X - baseBoots.sourceRect.Width * (0.25f));
                        rearBootVect.Y = position.Y - baseBoots.sourceRect.Height - 6;
                    }
                    else if (legFrame == 2)
                    {
                        legRotation = (int)flip == 0 ? 0 : 0;
                        bootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * (0.5f) : torsoRect.Center.X - baseBoots.sourceRect.Width * (0.5f));
                        bootVect.Y = position.Y - baseBoots.sourceRect.Height;
                        rearBootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * (0.5f) : torsoRect.Center.X - baseBoots.sourceRect.Width * (0.5f));
                        rearBootVect.Y = position.Y - baseBoots.sourceRect.Height - 3;
                    }
                    else if (legFrame == 3)
                    {
                        headRect.Y += 2;
                        headArmourRect.Y += 2;
                        legRotation = (int)flip == 0 ? 0.25f : -0.25f;
                        bootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * (0.75f) : torsoRect.Center.X - baseBoots.sourceRect.Width * (0.25f));
                        bootVect.Y = position.Y - baseBoots.sourceRect.Height;
                        rearBootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * (0.25f) : torsoRect.Center.X - baseBoots.sourceRect.Width * (0.75f));
                        rearBootVect.Y = position.Y - baseBoots.sourceRect.Height;
                    }
                    else if (legFrame == 4)
                    {
                        headRect.Y += 4;
                        headArmourRect.Y += 4;
                        legRotation = (int)flip == 0 ? 0.5f : -0.5f;
                        bootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * (1) : torsoRect.Center.X - baseBoots.sourceRect.Width * (0));
                        bootVect.Y = position.Y - baseBoots.sourceRect.Height - 3;
                        rearBootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * (0) : torsoRect.Center.X - baseBoots.sourceRect.Width * (1));
                        rearBootVect.Y = position.Y - baseBoots.sourceRect.Height;
                    }
                    else if (legFrame == 5)
                    {
                        headRect.Y += 2;
                        headArmourRect.Y += 2;
                        legRotation = (int)flip == 0 ? 0.25f : -0.25f;
                        bootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * (0.75f) : torsoRect.Center.X - baseBoots.sourceRect.Width * (0.25f));
                        bootVect.Y = position.Y - baseBoots.sourceRect.Height - 6;
                        rearBootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * (0.25f) : torsoRect.Center.X - baseBoots.sourceRect.Width * (0.75f));
                        rearBootVect.Y = position.Y - baseBoots.sourceRect.Height;
                    }
                    else if (legFrame == 6)
                    {
                        legRotation = (int)flip == 0 ? 0 : 0;
                        bootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * (0.5f) : torsoRect.Center.X - baseBoots.sourceRect.Width * (0.5f));
                        bootVect.Y = position.Y - baseBoots.sourceRect.Height - 3;
                        rearBootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * (0.5f) : torsoRect.Center.X - baseBoots.sourceRect.Width * (0.5f));
                        rearBootVect.Y = position.Y - baseBoots.sourceRect.Height;
                    }
                    else if (legFrame == 7)
                    {
                        headRect.Y += 2;
                        headArmourRect.Y += 2;
                        legRotation = (int)flip == 0 ? -0.25f : 0.25f;
                        bootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * (0.25f) : torsoRect.Center.X - baseBoots.sourceRect.Width * (0.75f));
                        bootVect.Y = position.Y - baseBoots.sourceRect.Height;
                        rearBootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * (0.75f) : torsoRect.Center.X - baseBoots.sourceRect.Width * (0.25f));
                        rearBootVect.Y = position.Y - baseBoots.sourceRect.Height;
                    }
                    // In the walk the rear leg always mirrors the front leg's angle.
                    rearLegRotation = -legRotation;
                    break;
                // In air the legs hold one spread pose; in water they kick through frames 0 to 7
                // on the same timer, with each leg's angle set separately.
                case AnimationType.jumping:
                    if (!isInWater)
                    {
                        legFrame = 0;
                        legRotation = (int)flip == 0 ? 0.25f : -0.25f;
                        rearLegRotation = -legRotation;
                        bootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * (1) : torsoRect.Center.X - baseBoots.sourceRect.Width * (0));
                        bootVect.Y = position.Y - baseBoots.sourceRect.Height;
                        rearBootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * (0) : torsoRect.Center.X - baseBoots.sourceRect.Width * (1));
                        rearBootVect.Y = bootVect.Y;
                    }
                    else
                    {
                        legCount -= gameTime.ElapsedGameTime.Milliseconds;
                        if (legCount < 0)
                        {
                            legFrame += 1;
                            legCount = getAnimationSpeed();
                        }

                        if (legFrame < 0 || legFrame > 7)
                        {
                            legFrame = 0;
                            legCount = getAnimationSpeed();
                        }

                        if (legFrame < 0 || legFrame > 7)
                        {
                            legFrame = 0;
                            legCount = getAnimationSpeed();
                        }

                        if (legFrame == 0)
                        {
                            legRotation = (int)flip == 0 ? 0.25f : -0.25f;
                            // When flipped, boot X is mirrored about the torso centre as centre +
                            // w*f - w instead of centre - w*f; with f 0.25 and a 16-pixel boot
                            // that is centre - 12 instead of centre - 4.
                            bootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * (0.25f) : torsoRect.Center.X + baseBoots.sourceRect.Width * (0.25f) - baseBoots.sourceRect.Width);
                            bootVect.Y = position.Y - baseBoots.sourceRect.Height;
                            rearLegRotation = (int)flip == 0 ? 1.25f : -1.25f;
                            rearBootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * ((0.25f + 1)) : torsoRect.Center.X + baseBoots.sourceRect.Width * ((0.25f + 1)) - baseBoots.sourceRect.Width);
                            rearBootVect.Y = position.Y - baseBoots.sourceRect.Height - 6;
                        }
                        else if (legFrame == 1)
                        {
                            legRotation = (int)flip == 0 ? 0.5f : -0.5f;
                            bootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * (0.5f) : torsoRect.Center.X + baseBoots.sourceRect.Width * (0.5f) - baseBoots.sourceRect.Width);
                            bootVect.Y = position.Y - baseBoots.sourceRect.Height;
                            rearLegRotation = (int)flip == 0 ? 1f : -1f;
                            rearBootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * ((0.5f + 0.5f)) : torsoRect.Center.X + baseBoots.sourceRect.Width * ((0.5f + 0.5f)) - baseBoots.sourceRect.Width);
                            rearBootVect.Y = position.Y - baseBoots.sourceRect.Height - 3;
                        }
                        else if (legFrame == 2)
                        {
                            legRotation = (int)flip == 0 ? 0.75f : -0.75f;
                            bootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * (0.75f) : torsoRect.Center.X + baseBoots.sourceRect.Width * (0.75f) - baseBoots.sourceRect.Width);
                            bootVect.Y = position.Y - baseBoots.sourceRect.Height;
                            rearLegRotation = (int)flip == 0 ? 0.75f : -0.75f;
                            rearBootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * ((0.75f)) : torsoRect.Center.X + baseBoots.sourceRect.Width * ((0.75f)) - baseBoots.sourceRect.Width);
                            rearBootVect.Y = position.Y - baseBoots.sourceRect.Height;
                        }
                        else if (legFrame == 3)
                        {
                            legRotation = (int)flip == 0 ? 1f : -1f;
                            bootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * ((1)) : torsoRect.Center.X + baseBoots.sourceRect.Width * ((1)) - baseBoots.sourceRect.Width);
                            bootVect.Y = position.Y - baseBoots.sourceRect.Height - 3;
                            rearLegRotation = (int)flip == 0 ? 0.5f : -0.5f;
                            rearBootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * ((0 + 0.5f)) : torsoRect.Center.X + baseBoots.sourceRect.Width * ((0 + 0.5f)) - baseBoots.sourceRect.Width);
                            rearBootVect.Y = position.Y - baseBoots.sourceRect.Height;
                        }
                        else if (legFrame == 4)
                        {
                            legRotation = (int)flip == 0 ? 1.25f : -1.25f;
                            bootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * ((0.25f + 1)) : torsoRect.Center.X + baseBoots.sourceRect.Width * ((0.25f + 1)) - baseBoots.sourceRect.Width);
                            bootVect.Y = position.Y - baseBoots.sourceRect.Height - 6;
                            rearLegRotation = (int)flip == 0 ? 0.25f : -0.25f;
                            rearBootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * ((0.25f)) : torsoRect.Center.X + baseBoots.sourceRect.Width * ((0.25f)) - baseBoots.sourceRect.Width);
                            rearBootVect.Y = position.Y - baseBoots.sourceRect.Height;
                        }
                        else if (legFrame == 5)
                        {
                            legRotation = (int)flip == 0 ? 1f : -1f;
                            bootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * ((1)) : torsoRect.Center.X + baseBoots.sourceRect.Width * ((1)) - baseBoots.sourceRect.Width);
                            bootVect.Y = position.Y - baseBoots.sourceRect.Height - 3;
                            rearLegRotation = (int)flip == 0 ? 0.5f : -0.5f;
                            rearBootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * ((0.5f)) : torsoRect.Center.X + baseBoots.sourceRect.Width * ((0.5f)) - baseBoots.sourceRect.Width);
                            rearBootVect.Y = position.Y - baseBoots.sourceRect.Height;
                        }
                        else if (legFrame == 6)
                        {
                            legRotation = (int)flip == 0 ? 0.75f : -0.75f;
                            bootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * ((0.75f)) : torsoRect.Center.X + baseBoots.sourceRect.Width * ((0.75f)) - baseBoots.sourceRect.Width);
                            bootVect.Y = position.Y - baseBoots.sourceRect.Height;
                            rearLegRotation = (int)flip == 0 ? 0.75f : -0.75f;
                            rearBootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * ((0.75f)) : torsoRect.Center.X + baseBoots.sourceRect.Width * ((0.75f)) - baseBoots.sourceRect.Width);
                            rearBootVect.Y = position.Y - baseBoots.sourceRect.Height;
                        }
                        else if (legFrame == 7)
                        {
                            legRotation = (int)flip == 0 ? 0.5f : -0.5f;
                            bootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * ((0.5f)) : torsoRect.Center.X + baseBoots.sourceRect.Width * ((0.5f)) - baseBoots.sourceRect.Width);
                            bootVect.Y = position.Y - baseBoots.sourceRect.Height;
                            rearLegRotation = (int)flip == 0 ? 1f : -1f;
                            rearBootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * ((1)) : torsoRect.Center.X + baseBoots.sourceRect.Width * ((1)) - baseBoots.sourceRect.Width);
                            rearBootVect.Y = position.Y - baseBoots.sourceRect.Height - 3;
                        }
                    }
                    break;
                case AnimationType.action:
                    legFrame = 0;
                    //Still
                    bootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * (0.75f) : torsoRect.Center.X - baseBoots.sourceRect.Width * (0.25f));
                    bootVect.Y = position.Y - baseBoots.sourceRect.Height;
                    rearBootVect.X = ((int)flip == 0 ? torsoRect.Center.X - baseBoots.sourceRect.Width * (0.25f) : torsoRect.Center.X - baseBoots.sourceRect.Width * (0.75f));
                    rearBootVect.Y = bootVect.Y;
                    break;
            }
        }
    }
}
