/*
 * Simulates, animates and draws one gamepad-driven player. Each frame, updateLocalGame or
 * updateNetworkGame switches on state: 0 death, 1 play, 2 inventory, 3 pause, 4 seated, 5
 * transporter, 6 item info, 7 clothing selection. In play, the order is input,
 * HandleCollisionsWorld, item selection, animation, item use, held-item placement, then oxygen.
 * Position is in world pixels with the feet at position.Y. Grid queries use screen indexes i/j
 * (800x400 screens) and block indexes k/l (40-pixel blocks, 20x10 per screen). Several fields are
 * scratch shared between methods, so call order within a frame matters.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Graphics.PackedVector;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using System;
using System.Linq;

namespace _2D_World_Creator_Online
{
    /// <summary>
    /// Construct only after the static loadTextures has run, because the constructor reads the eyes
    /// texture's size. The index given to the constructor becomes multiplayerindex. That index
    /// selects this player's entry in Game1.localPlayers and Game1.cameraArray, its controller
    /// state, its gamer and its per-controller selection flags. Most methods read or write shared
    /// Game1 state such as the world, screenRects, particleList and the network packet writer.
    /// </summary>
    public class LocalPlayer
    {
        //torso animation speed in millisecs
        protected const float torsoAnimationSpeed = 60;

        /// <summary>
        /// FOR REFERENCE:
        /// activeBlockRef[0] = i;
        /// activeBlockRef[1] = j;
        /// activeBlockRef[2] = k;
        /// activeBlockRef[3] = l;
        /// activeBlockRef[4] = type;
        /// </summary>
        public bool active;
        /// <summary>
        /// Chooses which branch runs in both update methods and in draw. The values are 0 dying or
        /// respawning, 1 play, 2 inventory open, 3 pause menu, 4 seated, 5 transporter sequence, 6
        /// item info panel and 7 clothing selection. Besides the input branches, the shown entry
        /// points are killPlayer (0), sit (4), transport and setSpawnTransporter (5), and
        /// enterCustomisation (7).
        /// </summary>
        public int state;
        /// <summary>
        /// Screen index pair with an in-use flag. resetActiveScreenLog marks all nine entries as
        /// empty by setting their indexes to -1 and the flag to false.
        /// </summary>
        public struct ActiveScreenLog
        {
            public int i,j;
            public bool active;
        }

        //sound varibale
        protected SoundEffectInstance jumpSound;
        /// <summary>
        /// Sound instances are assigned in the constructor, and the movement and jump sounds again
        /// in enterGame and selectMovementSounds. The jump sound is the same instance as the
        /// movement sound unless the torso reference picks another set.
        /// </summary>
        protected SoundEffectInstance hitSound;
        protected SoundEffectInstance placingItemSound;
        protected SoundEffectInstance talkSound;
        protected SoundEffectInstance movementSound;
        protected SoundEffectInstance liquidSound;

        /// <summary>
        /// World-pixel anchor of the body. torsoRect.X equals position.X and the torso's bottom
        /// edge sits at position.Y, so position.Y is the foot level used by every grid conversion.
        /// loadSetSpawnPoint, updatePosition, clampPlayer, updateSitting and the transporter code
        /// are its writers.
        /// </summary>
        public Vector2 position;
        /// <summary>
        /// X is the horizontal step with its sign inverted. Pushing the stick right stores
        /// -walkingSpeed, and updatePosition subtracts it, so the player moves toward +X. Y is
        /// written only while airborne, as gravity minus jumpPower.
        /// </summary>
        public Vector2 movementVect;

        /// <summary>
        /// Grid indexes of the body's top edge: i is the screen row and j the screen column
        /// (800x400-pixel screens). k is the block row 0-9 and l the block column 0-19 within that
        /// screen (40-pixel blocks). HandleCollisionsWorld writes all four each frame.
        /// updateWorldItemSelect then overwrites i and k using a point 20 pixels above the feet.
        /// </summary>
        public int iScreenCoordinate, jScreenCoordinate, kBlockCoordinate, lBlockCoordinate;
        /// <summary>
        /// Collision box: half the torso width, inset from the torso's left edge, and spanning from
        /// the head top to the torso bottom. All block and item overlap depths are measured against
        /// it.
        /// </summary>
        public Rectangle boundingRect;
        /// <summary>
        /// One-pixel strip directly under boundingRect. A solid or platform cell touching it sets
        /// isOnFloor even when no push is needed.
        /// </summary>
        public Rectangle floorRect;
        /// <summary>
        /// boundingRect.Bottom saved at the end of each collision pass. A block whose top is at or
        /// below this value is treated as landed on from above, not hit from the side. Drop-through
        /// works by nudging it one pixel lower.
        /// </summary>
        protected float previousBottom;
        /// <summary>
        /// Columns and rows scanned around the body each collision pass. They are recomputed every
        /// frame from the box size, padded by almost three cells so cells partly overlapped at
        /// either edge are included.
        /// </summary>
        protected int blocksRight;
        protected int blocksDown;
        public const int arraySize = 9;

        protected int maxHealth;
        /// <summary>
        /// Kept within 0..maxHealth by updateHealth. Reaching 0 there calls killPlayer.
        /// </summary>
        public int health;

        public Rectangle headRect, torsoRect;

        public Vector2 headOriginVect, armVect, rearArmVect, bootVect, rearBootVect; //vectors to set the rotation point
        //torso position is referenced by this for arms., rotation is done via these rotations
        public float armRotation, rearArmRotation, headRotation;
        //and board walk :¬)to know how quickly the frames should change to animate the boots, gotta calculate that torsoAnimationSpeed / legCount, * movementVect.X
        public float legCount, legRotation, rearLegRotation;
        /// <summary>
        /// Values 0-7 index the walk or swim cycle. legFrame and torsoFrame 8 mark the standing
        /// pose, and torsoFrame 9 the airborne pose. The walking torso copies legFrame so upper and
        /// lower body change frame together.
        /// </summary>
        public int torsoFrame, legFrame;
        /// <summary>
        /// legAnimationType drives updateLegAnimation and animationType drives
        /// updateTorsoAnimation. playerInputAnimationSelection picks both each frame, and action
        /// can override only the torso type.
        /// </summary>
        public enum AnimationType
        {
            stationary,
            walking,
            jumping,
            action,
        }
        public AnimationType animationType = AnimationType.stationary;
        protected AnimationType legAnimationType = AnimationType.stationary;

        /// <summary>
        /// Read in HandleCollisionsWorld only. When its X is within 1000 pixels, it pans and scales
        /// the water-entry sound, e.g. X 500 gives pan -0.5 and volume 0.5.
        /// </summary>
        public Vector2 playerDistance;

        protected ActionGuide actionGuide;
        public Inventory inventory;
        /// <summary>
        /// Weapon held in each hand. A reference of 0 means the hand shows placingItemLeft or
        /// placingItemRight instead, which updateWeaponsAndHeldItems and drawNormal both check.
        /// </summary>
        protected GenericWeapon activeWeaponLeft;
        protected GenericWeapon activeWeaponRight;
        /// <summary>
        /// usingLeftWeapon records which hand fired last in useItem.
        /// </summary>
        public bool weaponEquipped, usingLeftWeapon;

        //animation modification vectors
        protected Color color = Color.White;
        public Color skinColor;
        protected SpriteEffects flip = SpriteEffects.None;
        /// <summary>
        /// Facing of head, torso and arms, set by rotateHead or weaponRotateHead. flip is the body
        /// facing taken from the stick and used for pelvis and boots. The two can differ while
        /// aiming the other way.
        /// </summary>
        public SpriteEffects headFlip = SpriteEffects.None;
        private Rectangle headArmourRect;
        private Vector2 headArmourSource;
        /// <summary>
        /// Vertical shift of the head's rotation origin toward the torso, fixed in the constructor
        /// from the base head size.
        /// </summary>
        private int headSourceCentreMod;

        //weapon animation
        public int armRotationPointDistance;

        //player location update
        private float baseYCoordinate;

        //player physics
        public bool isOnFloor = false;
        /// <summary>
        /// isInWater is rebuilt by every collision scan. wasInWater keeps the previous frame's
        /// value, so the splash effect plays only on the frame the body enters water.
        /// </summary>
        public bool isInWater = false;
        public bool wasInWater = false;
        /// <summary>
        /// While knockBack is true, updatePosition shifts X by knockBackStrength pixels each frame,
        /// toward +X when knockBackLeft is set. spawnPlayer and enterGame clear it.
        /// </summary>
        public bool knockBack = false;
        protected bool knockBackLeft = false;
        protected int knockBackStrength = 4;
        /// <summary>
        /// Set by pushing the stick down while on the floor. HandleCollisionsWorld consumes it in
        /// the same frame and drops the player through only if the feet rest on a platform.
        /// </summary>
        public bool jumpDown = false;
        /// <summary>
        /// Set by a jump in updateNetworkGame. sendData writes it as bit 0 and clears it, so each
        /// jump is reported in exactly one packet.
        /// </summary>
        private bool hasJumped = false;
        /// <summary>
        /// True when the floor strip rests on a platform-type cell or item with the body clear of
        /// it. Only then does jumpDown move the player down.
        /// </summary>
        public bool floorRectIntersectPlatform = false;
        /// <summary>
        /// boundingRect widened by wallRectGap pixels on each side. Solid cells touching it set
        /// wallContactLeft or wallContactRight, and the next updatePosition blocks horizontal input
        /// toward that side.
        /// </summary>
        private Rectangle wallRect = new Rectangle();
        /// <summary>
        /// Push chosen by this frame's collision scan. It is applied at the start of the next
        /// HandleCollisionsWorld through updatePosition, then reset to zero before the next scan.
        /// </summary>
        public Vector2 actualCollisionDistance = Vector2.Zero;
        private bool wallContactLeft = false;
        private bool wallContactRight = false;
        /// <summary>
        /// Set when a slope cell pushes the body up. At the end of the block scan they clear wall
        /// contact on the same side, so walking along the slope is not blocked.
        /// </summary>
        private bool slopeLeft = false;
        private bool slopeRight = false;
        private int wallRectGap = 5;
        /// <summary>
        /// Counts airborne frames spent at maximum fall speed (applyGravity). Landing or being in
        /// water resets it to 0.
        /// </summary>
        protected int fallDamage = 0;
        public int fallCount = 0;
        public int uniqueJumpStrength = 5;
        /// <summary>
        /// Airborne frames set movementVect.Y to gravity minus jumpPower. spawnPlayer and enterGame
        /// restore jumpPower from uniqueJumpStrength.
        /// </summary>
        public int jumpPower = 5;
        /// <summary>
        /// Upward start speed in pixels per frame. A land jump sets gravity to -10, and
        /// applyGravity adds 0.5 per airborne frame, so vertical speed reaches zero after 20
        /// frames.
        /// </summary>
        private int jumpStrength = 10;
        private int waterJumpStrength = 10;
        /// <summary>
        /// Terminal fall speed on land in pixels per frame. From rest it is reached after 40
        /// airborne frames, and every later airborne frame adds to fallDamage.
        /// </summary>
        private float maxGravity = 20f;
        /// <summary>
        /// Maximum sinking speed in water. applyGravity clamps gravity to this while swimming, so
        /// the body sinks slowly.
        /// </summary>
        private float maxWaterGravity = 2f;
        /// <summary>
        /// The constructor and enterGame overwrite both to 100. playerUnderWater lowers currentO2
        /// by one per tick while the head is submerged and raises it by one per frame otherwise.
        /// Reaching 0 kills the player.
        /// </summary>
        public int maxO2 = 50;
        public int currentO2 = 50;
        /// <summary>
        /// updatePerks copies waterConst into playerWaterConst, the millisecond interval between
        /// oxygen ticks. waterTime counts down toward the next tick and restarts from
        /// playerWaterConst.
        /// </summary>
        public float waterConst = 1000;
        protected float waterTime = 1000;
        public float playerWaterConst = 200;
        /// <summary>
        /// Perk flags. updatePerks resets them all to their defaults whenever defence is
        /// recalculated.
        /// </summary>
        public bool canBreathUnderWater = true;
        public bool dontTakefallDamage = true;
        public bool noKnockBack = false;
        protected bool opensDoors = false;
        protected int defence = 0;
        /// <summary>
        /// Radius applied through applyMovingLight on every collision pass while above 0.
        /// changeLightStrength sets it to 10 or 0 from the left-hand item.
        /// </summary>
        protected byte lightRadius = 0;
        protected bool dropsParticles = false;
        protected int particleType = 0;
        protected int deflectCoolDownTime = 2500;
        protected int regularCoolDownTime = 500;
        public bool useChain = false;

        //player tile collision
        public ItemBlock itemCollisionBlock = new ItemBlock();
        /// <summary>
        /// Item that updateWorldItemSelect found this frame, or null when none. It keeps its last
        /// value through the sitting and transporter states, because the selection scan runs only
        /// in state 1. updateSitting and updateTransport read it there.
        /// </summary>
        private ItemBlock itemInteractionBlock = new ItemBlock();
        private InventoryItem tempItem = new InventoryItem();
        //block placement facilitator
        public bool disableAction = false;
        private bool nonWeaponAction;
        private bool nonWeaponActionLeftHand;
        private bool placingBlock;
        /// <summary>
        /// Scratch ItemBlock used by the interaction scan and by placement checks in useItem. While
        /// state is 5 it instead holds the transporter destination. The uses never overlap, because
        /// selection and item use run only in state 1.
        /// </summary>
        public ItemBlock itemPlacementBlock = new ItemBlock();
        /// <summary>
        /// Arm length for placing carried items. updateWeaponsAndHeldItems, positionHeldItems and
        /// the swing start in useItem write it. The swing in updateTorsoAnimation reads whatever
        /// value was stored last.
        /// </summary>
        protected int hypotenuse;
        /// <summary>
        /// Reach counts used by updateWorldItemSelect: three columns in front and three rows upward
        /// from the aimed row.
        /// </summary>
        private int itemInteractionReachX = 3, itemInteractionReachY = 3; // number of blocks away from the player they can interact.

        //player items to be selected from the inventory, so you can only have one and dedicated to a single button press.
        protected int activeItem = 0;
        //player item placing perameters for just how they protrude
        protected InventoryItem placingItemLeft = new InventoryItem(), placingItemRight = new InventoryItem();
        protected Vector2 placingItemLeftVect = new Vector2(), placingItemRightVect = new Vector2();
        /// <summary>
        /// Carried item shown in each hand when that hand has no weapon, with its drawing position.
        /// The changed flags are raised by changeLeftItem and changeRightItem and cleared when
        /// sendData writes the matching change message.
        /// </summary>
        private bool leftItemChanged, rightItemChanged;
        
        //Clothing perameters
        private GenericArmour  baseHead = new GenericArmour(), baseTorso = new GenericArmour(), basePelvis = new GenericArmour(), baseBoots = new GenericArmour(),
                               headArmour = new GenericArmour(), legArmour = new GenericArmour(), bootArmour = new GenericArmour();
        /// <summary>
        /// Worn torso armour; the other worn pieces and the bare base parts are declared just
        /// above. Base parts are drawn in skinColor and provide the sizes of all body rectangles.
        /// Worn pieces are drawn over them and summed by updateDefence. A slot left empty holds a
        /// default reference that the draw methods skip.
        /// </summary>
        public GenericArmour torsoArmour = new GenericArmour();
        protected float torsoRotation = 0;

        //player movement speed
        protected float torsoCount = torsoAnimationSpeed;
        /// <summary>
        /// Reset to the land or water base every frame in play state, and set to 0 when no
        /// direction is held. updatePerks also resets it to the land base.
        /// </summary>
        public float walkingSpeed = Constants.baseWalkingSpeed;
        private bool running = false;
        
        // *********RemotePlayers*********:

        public LocatingPointer[] localPlayerLocations = new LocatingPointer[Constants.maxLocalPlayers]; // render the local locating pointers for all previous local players
        /// <summary>
        /// One pointer per remote player slot, indexed like Game1.remotePlayers. They are updated
        /// only by updateNetworkGame.
        /// </summary>
        public LocatingPointer[] networkPlayerLocations = new LocatingPointer[Constants.maxNetworkPlayers];// render the local locating pointers for all previous local players
        // variable to determine whether multiplayer
        public int multiplayerindex = 0;
        public bool mechanics = false;

        /// <summary>
        /// Latches written by getActiveItem. The first trigger pressed past halfway keeps priority
        /// until it is released, and the other trigger cannot take over while it is held.
        /// </summary>
        public bool leftTriggerActive = false;
        public bool rightTriggerActive = false;
        /// <summary>
        /// Fixed 40x40 rectangle passed to the auto-aim drawing in drawActivatedBlock.
        /// </summary>
        public Rectangle activeRect;

        /// <summary>
        /// Target cell for placement as i, j, k, l plus a fifth slot. useItem and addBlockArray
        /// read only the first four entries.
        /// </summary>
        public int[] activeBlockRef = new int[5];
        /// <summary>
        /// Nine screen log entries; resetActiveScreenLog marks them all empty.
        /// </summary>
        public ActiveScreenLog[] activeScreenLog = new ActiveScreenLog[9];

        /// <summary>
        /// INTERACTABLE FURNITURE TRANSPORTING ETC
        /// /// </summary>
        private static Texture2D eyes;
        private Rectangle eyesSource;
        /// <summary>
        /// eyesFrameWidth is one tenth of the eyes sheet's width, set by loadTextures. eyesSource.X
        /// is moved in multiples of it to pick the eye frame.
        /// </summary>
        private static int eyesFrameWidth;
        /// <summary>
        /// Wrapped grid coordinates of the last interactable item found by updateWorldItemSelect.
        /// transport reads them to check the item's layer 3 reference.
        /// </summary>
        public int itemI,itemJ,itemK,itemL;

        //vertical movement
        private float gravity = 0f;

        //death feature
        private int deathState = 0;
        //eye animation
        private float eyeCount;

        //help draw right trigger
        private static Texture2D rightStickHelp;
        /// <summary>
        /// Right-stick hint: drawHelp is raised when a placement is attempted without aiming.
        /// interactionYMod is its bob offset in pixels, bounded by maxYMod, and floatUp gives the
        /// bob direction.
        /// </summary>
        private Vector2 rightStickHelpVect;
        private bool drawHelp;
        private float interactionYMod;
        private float maxYMod = 3;
        private bool floatUp;
        private float interactionFloatTimer;

        //transport interaction
        private int transportState = 0;
        /// <summary>
        /// Transporter sequence: transportTimer counts down 1000 ms per step. transportCurrents is
        /// a pool of 20 searches started by newCurrent. transportCurrent records whether any search
        /// may still be running.
        /// </summary>
        private float transportTimer;
        private bool drawTransport;
        private bool transportCurrent;
        private TransportCurrent[] transportCurrents = new TransportCurrent[20];

        //customisation
        private int clothingType = 0;
        /// <summary>
        /// Clothing preview: its drawing position, an input delay in milliseconds, a grey pulse
        /// colour that tints the selected slot, and the pulse direction.
        /// </summary>
        private Vector2 customisationPosition = new Vector2();
        private float pauseTimer = 0;
        private Color customiseColor = new Color();
        private bool customColorFade;

        private int eyeAnimation = 0;

        /// <summary>
        /// Toggles the footstep pitch between 0.25 and 0 on alternate steps in updateLegAnimation.
        /// </summary>
        private bool movementPitchUP = false;

        public int getMaxHealth
        {
            get { return maxHealth; }
            set { maxHealth = value; }
        }

        public ActionGuide getActionGuide
        {
            get{ return actionGuide; }
        }

        public GenericWeapon getLeftWeapon
        {
            get
            {
                return activeWeaponLeft;
            }
        }

        public GenericWeapon getRightWeapon
        {
            get
            {
                return activeWeaponRight;
            }
        }

        /// <summary>
        /// Loads one unit of the given reference as the left-hand carried item. The flag makes the
        /// next sendData send a ChangeLeftHandItem message carrying the new reference.
        /// </summary>
        public void changeLeftItem(int reference)
        {
            placingItemLeft.reallocateInventoryItem(reference, 1);
            leftItemChanged = true;
        }

        /// <summary>
        /// Right-hand counterpart of changeLeftItem; it flags a ChangeRightHandItem message for the
        /// next sendData.
        /// </summary>
        public void changeRightItem(int reference)
        {
            placingItemRight.reallocateInventoryItem(reference, 1);
            rightItemChanged = true;
        }

        /// <summary>
        /// The base body parts are allocated before inventory.initialisePlayerArmour, so part sizes
        /// exist when torsoRect, headRect and the collision rectangles are built. The starting
        /// placement centres the torso horizontally on the viewport, with its top at half the
        /// viewport height. loadSetSpawnPoint and updateArmourRects replace it when the player
        /// enters the game.
        /// </summary>
        public LocalPlayer(int index)
        {

            multiplayerindex = index;
            // Reads the static eyes texture, so loadTextures must already have run or this throws.
            eyesSource = new Rectangle(0 , 0, eyesFrameWidth, eyes.Height);
            activeRect = new Rectangle(0, 0, 40, 40);
            for (int c = 0; c < activeBlockRef.Length; c++)
            {
                activeBlockRef[c] = 0;
            }
            inventory = new Inventory(index);
            // Default references for head, torso, pelvis and boots. The select*Armour methods fall
            // back to the same kind of default when the chosen slot is empty.
            baseHead.reallocateArmour(5001);
            baseTorso.reallocateArmour(6001);
            basePelvis.reallocateArmour(7001);
            baseBoots.reallocateArmour(8000);
            inventory.initialisePlayerArmour(this);
            // updateDefence also resets all perk fields through updatePerks, overriding their
            // field initialisers before play starts.
            updateDefence();

            baseYCoordinate = (Game1.graphics.GraphicsDevice.Viewport.Height / 2);

            // Example: with a 1280-pixel-wide viewport and a 40-pixel torso source, X = 640 - 20 =
            // 620.
            torsoRect = new Rectangle(Game1.graphics.GraphicsDevice.Viewport.Width / 2 - torsoArmour.sourceRect.Width / 2, (int)baseYCoordinate, torsoArmour.sourceRect.Width, torsoArmour.sourceRect.Height);//torso based on armour type

            armVect = new Vector2(torsoRect.Center.X, torsoRect.Y);
            // armVect.Y has just been set to torsoRect.Y, so this evaluates to 0.
            armRotationPointDistance = (int)Math.Abs(torsoRect.Y - armVect.Y);//calculate position for head and arms when weapon renders

            // The head is centred over the torso and raised by half plus an eighth of its height.
            // For a 40-pixel head its top sits 20 + 5 = 25 pixels above the torso top.
            headRect = new Rectangle(torsoRect.Center.X - baseHead.sourceRect.Width / 2, torsoRect.Y - baseHead.sourceRect.Height / 2 - baseHead.sourceRect.Height / 8, 
                                                         baseHead.sourceRect.Width, baseHead.sourceRect.Height); //position relative to torso based on armour type
            // Integer arithmetic: a 40-pixel head gives 40 / 8 * 3 = 15, which moves the head's
            // rotation origin 15 pixels below its centre.
            headSourceCentreMod = baseHead.sourceRect.Height / 8 * 3;
            headOriginVect = new Vector2(baseHead.sourceRect.Width / 2, baseHead.sourceRect.Height / 2 + headSourceCentreMod);
            headArmourSource = new Vector2(baseHead.sourceRect.Width / 2, baseHead.sourceRect.Height / 2 + headSourceCentreMod);

            // For a 40-wide torso the box starts 10 pixels in and is 20 wide. Its height runs from
            // the head top to the torso bottom.
            boundingRect = new Rectangle(torsoRect.X + torsoRect.Width/4, headRect.Y, torsoRect.Width/2, torsoRect.Bottom - headRect.Y);
            // The floor strip is half the box width, centred under it, and one pixel high.
            // updatePosition later widens it to the full box width.
            floorRect = new Rectangle(boundingRect.X + boundingRect.Width / 4, boundingRect.Y + boundingRect.Height, boundingRect.Width / 2, 1);
            wallRect = new Rectangle(boundingRect.X - wallRectGap, boundingRect.Y, boundingRect.Width + wallRectGap * 2, boundingRect.Height);
            // The action guide starts at the collision box and is moved to it every play frame.
            actionGuide = new ActionGuide(boundingRect, index);

            activeWeaponLeft = new GenericWeapon(true);
            activeWeaponRight = new GenericWeapon(false);

            maxHealth = 100;
            health = maxHealth;

            // Overrides the field initialisers, so both start at 100.
            maxO2 = 100;
            currentO2 = maxO2;

            movementSound = GameSoundEffects.playerMovement;
            jumpSound = GameSoundEffects.playerMovement;
            hitSound = GameSoundEffects.hit;
            talkSound = GameSoundEffects.talk;
            liquidSound = GameSoundEffects.playerLiquid;

            // Every slot gets a pointer object up front. setUpPlayerLocators only reallocates the
            // active ones, so updates and draws never meet a null slot.
            for (int locator = 0; locator < localPlayerLocations.Length; locator++)
            {
                localPlayerLocations[locator] = new LocatingPointer();
            }
            for (int locator = 0; locator < networkPlayerLocations.Length; locator++)
            {
                networkPlayerLocations[locator] = new LocatingPointer();
            }

            // Each pool entry carries this player's index, so currents report back to the right
            // player.
            for (int c = 0; c < transportCurrents.Length; c++)
            {
                transportCurrents[c] = new TransportCurrent(multiplayerindex);
            }
        }

        /// <summary>
        /// Must run once before any LocalPlayer is constructed. The eye sheet is split into 10
        /// equal frames, so a 400-pixel-wide sheet gives 40-pixel frames.
        /// </summary>
        public static void loadTextures(ContentManager Content)
        {
            eyes = Content.Load<Texture2D>("eyes");
            eyesFrameWidth =  eyes.Width / 10;
            rightStickHelp = Content.Load<Texture2D>("rightStickArrow");
        }

        /// <summary>
        /// Resets the inactive vailable array to allow charcter to reinit onlu their
        /// active selections.
        /// </summary>
        public void resetActiveScreenLog()
        {
            // An index of -1 marks an entry as empty, which cannot match a real screen index.
            for (int c = 0; c < activeScreenLog.Length; c++)
            {
                activeScreenLog[c].i = -1;
                activeScreenLog[c].j = -1;
                activeScreenLog[c].active = false;
            }
        }

        /// <summary>
        /// Places the locating pointer compass thingos on the computer screen.
        /// </summary>
        public void setUpPlayerLocators()
        {
            // Allocates a pointer for each active local player, this player included.
            // drawLocalPlayerLocations later skips this player's own slot.
            for (int pIndex = 0; pIndex < Constants.maxLocalPlayers; pIndex++)//through all four available spots
            {
                if (Game1.localPlayers[pIndex].active )//if they are an active local player
                {
                    localPlayerLocations[pIndex].reallocateLocalLocatingPointer(pIndex); // allocate a new locating pointer
                }
            }
        }

        /// <summary>
        /// how goes the game of multiplayer as far as locating pointers go if i may...
        /// </summary>
        public void updateLocalPlayerLocations()
        {
            // Runs at the end of both update methods, so pointers follow players in every state.
            for (int pIndex = 0; pIndex < Game1.localPlayers.Length; pIndex++)
            {
                if (Game1.localPlayers[pIndex].active)
                {
                    localPlayerLocations[pIndex].updateLocal(multiplayerindex, pIndex); // stalk,, i mean locate the pointer in relation to the active player
                }
            }
        }

        /// <summary>
        /// check which of the locating pointers is not a pointer to its own player and apply it to screen.
        /// </summary>
        public void drawLocalPlayerLocations()
        {
            // This player's own slot is skipped, so only other local players get a pointer on this
            // player's view.
            for (int pIndex = 0; pIndex < Game1.localPlayers.Length; pIndex++)
            {
                if (pIndex != multiplayerindex)
                {
                    if (Game1.localPlayers[pIndex].active)
                    {
                        localPlayerLocations[pIndex].draw(Game1.spriteBatch);
                    }
                }
            }
        }

        #region local game
        /// <summary>
        /// Called once per frame in a local game. Only the case matching the current state runs, so
        /// a state change takes effect on the next call. The local player locators are updated
        /// afterwards in every state.
        /// </summary>
        public void updateLocalGame(ScreenManager screenRects, GameTime gameTime, World world)
        {
            switch (state)
            {
                #region death
                // Death runs through playerDies, which cleans up on one call and respawns on the
                // next.
                case 0:
                    {
                        playerDies(gameTime);
                    }
                    break;
                #endregion
                #region standard
                case 1:
                    {
                        //pause menu
                        if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.Start) || Guide.IsVisible || Game1.controllingPlayers.current[multiplayerindex].IsConnected == false)
                        {
                            // Start, the system guide being visible or a disconnected controller
                            // opens the pause menu. The rest of this branch still runs this frame,
                            // and state 3 is handled from the next call.
                            GameSoundEffects.select.Play();
                            inventory.pauseMenu.reset();
                            state = 3;
                        }

                        //inventory
                        if (inventory.updateInventoryNavigation())
                        {
                            // updateInventoryNavigation returning true means the inventory is
                            // open. Zeroing horizontal movement stops the walk, because this
                            // branch no longer reads the stick while the inventory is up.
                            state = 2;
                            movementVect.X = 0;
                        }
                        else
                        {
                            //perform player control
                            walkingSpeed = isInWater ? Constants.waterBaseWalkingSpeed : Constants.baseWalkingSpeed;
                            // Speed is chosen from the previous frame's isInWater, since the
                            // collision pass later in this branch refreshes it. Stick right stores
                            // a negative step because updatePosition subtracts movementVect.X.
                            if (Game1.controllingPlayers.buttonHeld(multiplayerindex, Buttons.LeftThumbstickRight))
                            {
                                movementVect.X = -walkingSpeed;
                            }
                            else if (Game1.controllingPlayers.buttonHeld(multiplayerindex, Buttons.LeftThumbstickLeft))
                            {
                                movementVect.X = walkingSpeed;
                            }
                            else
                            {
                                // With no direction held, movement and walkingSpeed drop to 0.
                                // playerInputAnimationSelection then picks the standing or
                                // airborne pose.
                                movementVect.X = 0;
                                running = false;
                                walkingSpeed = 0;
                            }

                            // In water A works at any time as a swim stroke; on land it needs a
                            // floor under the feet. gravity is the vertical velocity, so -10 moves
                            // the body up 10 pixels on the next position update.
                            if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.A))
                            {
                                if (isInWater)
                                {
                                    gravity = -waterJumpStrength;
                                }
                                else if (isOnFloor)
                                {
                                    gravity = -jumpStrength;
                                    // Jumping shows eye frame 4 for 2000 ms before the normal
                                    // blink cycle resumes.
                                    changeEyeAnimation(4, 2000);
                                    jumpSound.Play();
                                }
                            }

                            else if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.B))
                            {
                            }
                            else if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.Y))
                            {
                                // The info panel (state 6) opens only when the left active
                                // inventory slot holds something.
                                if (inventory.getActiveSlotLeft != 0)
                                {
                                    GameSoundEffects.select.Play();
                                    inventory.openInfo();
                                    state = 6;
                                }
                            }

                            // isOnFloor still holds the previous frame's result here. The
                            // stick-down request is consumed by the collision pass below in this
                            // same frame.
                            if (isOnFloor)
                            {
                                if (Game1.controllingPlayers.current[multiplayerindex].ThumbSticks.Left.Y < -0.5f)
                                {
                                    jumpDown = true;
                                }
                            }

                            //player and environmental collision checks and position update
                            HandleCollisionsWorld(screenRects, world, Game1.particleList);

                            //interact with block
                            updateWorldItemSelect(gameTime);

                            //player animation
                            PlayerAnimation(gameTime);

                            // Runs after item selection and animation, so a swing started here is
                            // first animated on the next frame's PlayerAnimation.
                            useItem(screenRects, world, Game1.particleList);
                            
                            // Runs after useItem so a weapon fired this frame takes its first
                            // action step immediately. Carried items also follow the arm angles
                            // set by this frame's animation.
                            updateWeaponsAndHeldItems(gameTime);

                            // The action guide is re-anchored to the collision box after this
                            // frame's movement.
                            actionGuide.update(boundingRect, gameTime);

                            // Runs after the collision pass, so the oxygen logic sees this frame's
                            // isInWater.
                            playerUnderWater(gameTime, screenRects, world);

                            // The hint bob is animated only while the hint is showing.
                            // drawActivatedBlock clears the hint once the player aims.
                            if (drawHelp)
                            {
                                updateRightStickHelp(gameTime);
                            }
                        }
                    }
                    break;
                #endregion
                #region inventory
                // Inventory open: physics, animation and weapon updates keep running, but input
                // movement, item selection, item use and oxygen are paused.
                case 2:
                    {
                        if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.Start) || Guide.IsVisible || Game1.controllingPlayers.current[multiplayerindex].IsConnected == false)
                        {
                            inventory.pauseMenu.reset();
                            state = 3;
                        }

                        //inventory
                        if (!inventory.updateInventoryNavigation())
                        {
                            // updateInventoryNavigation returning false means the inventory
                            // closed, so play resumes on the next call.
                            state = 1;
                        }
                        else
                        {
                            //player and environmental collision checks and position update
                            HandleCollisionsWorld(screenRects, world, Game1.particleList);

                            //player animation
                            PlayerAnimation(gameTime);

                            updateWeaponsAndHeldItems(gameTime);
                        }
                    }
                    break;
                #endregion
                #region pause menu
                case 3:
                    {
                        // updateHost returning true closes the menu. The player returns to the
                        // inventory if it is still open, otherwise to play. Physics and animation
                        // continue underneath.
                        if (inventory.pauseMenu.updateHost())
                        {
                            state = inventory.getInventoryActive ? 2 : 1;
                        }

                        //player and environmental collision checks and position update
                        HandleCollisionsWorld(screenRects, world, Game1.particleList);

                        //player animation
                        PlayerAnimation(gameTime);

                        updateWeaponsAndHeldItems(gameTime);
                    }
                    break;
                #endregion
                #region sit
                case 4:
                    {
                        // While seated, Start or the guide still pauses. A or B stands the player
                        // up. Otherwise the pose is rebuilt each frame from the seat; no collision
                        // or gravity runs.
                        if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.Start) || Guide.IsVisible || Game1.controllingPlayers.current[multiplayerindex].IsConnected == false)
                        {
                            inventory.pauseMenu.reset();
                            state = 3;
                        }
                        else if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.A) || Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.B))
                        {
                            state = inventory.getInventoryActive ? 2 : 1;
                        }
                        else
                        {
                            updateEyeAnimation(gameTime);
                            updateSitting();
                        }
                    }
                    break;
                #endregion
                #region transport
                case 5:
                {
                    // The transporter sequence owns the player until it sets state 1 again.
                    updateTransport(gameTime);
                }
                break;
                #endregion
                #region options
                case 6:
                    {
                        // updateOptions returning true closes the info panel and returns to play,
                        // not to the inventory.
                        if (inventory.updateOptions())
                        { 
                            state = 1; 
                        }
                    }
                    break;
                #endregion
                #region selection
                case 7:
                {
                    // Clothing selection runs until Start confirms and hands over to the spawn
                    // transporter.
                    updateClothingSelection(gameTime);
                }
                break;
                #endregion
            }
            // Locators are updated after the state logic so they use this frame's positions.
            updateLocalPlayerLocations();
        }
        #endregion

        #region multiplayer game
        /// <summary>
        /// Same state machine as updateLocalGame, with three additions. Jumps are recorded in
        /// hasJumped for sendData. The pause menu uses updateGuest on machines that are not the
        /// host. Remote player locators are updated too. Input and physics changes made in one
        /// update method usually need the same change here.
        /// </summary>
        public void updateNetworkGame(ScreenManager screenRects, GameTime gameTime, World world)
        {
            switch (state)
            {
                #region death
                case 0:
                    {
                        playerDies(gameTime);
                    }
                    break;
                #endregion
                #region standard
                case 1:
                    {
                        //pause menu
                        if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.Start) || Guide.IsVisible || Game1.controllingPlayers.current[multiplayerindex].IsConnected == false)
                        {
                            GameSoundEffects.select.Play();
                            inventory.pauseMenu.reset();
                            state = 3;
                        }

                        //inventory
                        if (inventory.updateInventoryNavigation())
                        {
                            state = 2;
                            movementVect.X = 0;
                        }
                        else
                        {
                            //perform player control

                            walkingSpeed = isInWater ? Constants.waterBaseWalkingSpeed : Constants.baseWalkingSpeed;

                            if (Game1.controllingPlayers.buttonHeld(multiplayerindex, Buttons.LeftThumbstickRight))
                            {
                                movementVect.X = -walkingSpeed;
                            }
                            else if (Game1.controllingPlayers.buttonHeld(multiplayerindex, Buttons.LeftThumbstickLeft))
                            {
                                movementVect.X = walkingSpeed;
                            }
                            else
                            {
                                movementVect.X = 0;
                                running = false;
                                walkingSpeed = 0;
                            }

                            if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.A))
                            {
                                if (isInWater)
                                {
                                    // Set for both water strokes and land jumps, so the jump bit
                                    // in the next packet covers either.
                                    hasJumped = true;
                                    gravity = -waterJumpStrength;
                                }
                                else if (isOnFloor)
                                {
                                    hasJumped = true;
                                    gravity = -jumpStrength;
                                    changeEyeAnimation(4, 2000);
                                    jumpSound.Play();
                                }
                            }

                            else if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.B))
                            {

                            }
                            else if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.Y))
                            {
                                if (inventory.getActiveSlotLeft != 0)
                                {
                                    GameSoundEffects.select.Play();
                                    inventory.openInfo();
                                    state = 6;
                                }
                            }

                            if (isOnFloor)
                            {
                                if (Game1.controllingPlayers.current[multiplayerindex].ThumbSticks.Left.Y < -0.5f)
                                {
                                    jumpDown = true;
                                }
                            }

                            //player and environmental collision checks and position update
                            HandleCollisionsWorld(screenRects, world, Game1.particleList);

                            //interact with block
                            updateWorldItemSelect(gameTime);

                            //player animation
                            PlayerAnimation(gameTime);

                            useItem(screenRects, world, Game1.particleList);
                            
                            updateWeaponsAndHeldItems(gameTime);

                            actionGuide.update(boundingRect, gameTime);
                            
                            playerUnderWater(gameTime, screenRects, world);

                            if (drawHelp)
                            {
                                updateRightStickHelp(gameTime);
                            }
                        }
                    }
                    break;
                #endregion
                #region inventory
                case 2:
                    {
                        if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.Start) || Guide.IsVisible || Game1.controllingPlayers.current[multiplayerindex].IsConnected == false)
                        {
                            inventory.pauseMenu.reset();
                            state = 3;
                        }

                        //inventory
                        if (!inventory.updateInventoryNavigation())
                        {
                            state = 1;
                        }
                        else
                        {
                            //player and environmental collision checks and position update
                            HandleCollisionsWorld(screenRects, world, Game1.particleList);

                            //player animation
                            PlayerAnimation(gameTime);

                            updateWeaponsAndHeldItems(gameTime);
                        }
                    }
                    break;
                #endregion
                #region pause menu
                case 3:
                    {
                        // The host machine, or a local game, drives the full pause menu. Other
                        // machines use the guest version.
                        if (Game1.titleScreen.gameType == GameType.local || Game1.titleScreen.gameLobbyNetwork.hostMachine) // local game or host
                        {
                            if (inventory.pauseMenu.updateHost())
                            {
                                state = inventory.getInventoryActive ? 2 : 1;
                            }
                        }
                        else// guest
                        {
                            if (inventory.pauseMenu.updateGuest())
                            {
                                state = inventory.getInventoryActive ? 2 : 1;
                            }
                        }

                        //player and environmental collision checks and position update
                        HandleCollisionsWorld(screenRects, world, Game1.particleList);

                        //player animation
                        PlayerAnimation(gameTime);

                        updateWeaponsAndHeldItems(gameTime);
                    }
                    break;
                #endregion
                #region sit
                case 4:
                    {
                        if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.Start) || Guide.IsVisible || Game1.controllingPlayers.current[multiplayerindex].IsConnected == false)
                        {
                            inventory.pauseMenu.reset();
                            state = 3;
                        }
                        else if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.A) || Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.B))
                        {
                            state = inventory.getInventoryActive ? 2 : 1;
                        }
                        else
                        {
                            updateEyeAnimation(gameTime);
                            updateSitting();
                        }
                    }
                    break;
                #endregion
                #region transport
                case 5:
                {
                    updateTransport(gameTime);
                }
                break;
                #endregion
                #region options
                case 6:
                    {
                        if (inventory.updateOptions())
                        {
                            state = 1;
                        }
                    }
                    break;
                #endregion
                #region selection
                case 7:
                    {
                        updateClothingSelection(gameTime);
                    }
                    break;
                #endregion
            }

            updateLocalPlayerLocations();
            // Remote pointers are refreshed after local ones; the draw side is
            // drawNetworkPlayerLocations.
            updateNetworkPlayerLocations();
        }

        /// <summary>
        /// Builds one movement message in the shared packetWriter and sends it from the local gamer
        /// whose gamertag matches this controller. Layout: PlayerDataMain, packed position,
        /// head-rotation byte, flag byte, optional hand-item change messages, then EndPacket.
        /// Nothing is written while no open session exists.
        /// </summary>
        public void sendData(GameTime gt)
        {
            if (Game1.titleScreen.gameLobbyNetwork.networkSession != null && !Game1.titleScreen.gameLobbyNetwork.networkSession.IsDisposed)
            {//if the intialisation has been sucessful

                Game1.titleScreen.gameLobbyNetwork.packetWriter.Write(Constants.PlayerDataMain); // movement data

                // The position is packed into two half-precision floats in one 32-bit value. Half
                // floats keep 11 significant bits, so between 2048 and 4096 pixels positions round
                // to even values, and coarser further out.
                HalfVector2 vector = new HalfVector2(position);

                Game1.titleScreen.gameLobbyNetwork.packetWriter.Write(vector.PackedValue);//use half precision

                //position flip and head rotation
                Game1.titleScreen.gameLobbyNetwork.packetWriter.Write((byte)(headRotation * 256 / MathHelper.TwoPi));
                // The preceding byte stores head rotation as 256 steps per full turn, so pi/2
                // becomes 64. The flag byte shifts before each bit: bit 4 head faces right, bit 3
                // body faces right, bit 2 left hand busy, bit 1 right hand busy, bit 0 jumped.
                // Facing right both ways right after a jump gives binary 11001 = 25.
                var bitfield = 0;
                bitfield <<= 1;//0
                bitfield |= headFlip == SpriteEffects.None ? 1 : 0;
                bitfield <<= 1;//1
                bitfield |= flip == SpriteEffects.None ? 1 : 0;
                bitfield <<= 1;//2
                // A hand counts as busy when its weapon is active, or when the arm swing is
                // running on that hand.
                bitfield |= ((!nonWeaponAction || !nonWeaponActionLeftHand) && !getLeftWeapon.getWeaponActive) ? 0 : 1;
                bitfield <<= 1;//3
                bitfield |= ((!nonWeaponAction || nonWeaponActionLeftHand) && !getRightWeapon.getWeaponActive) ? 0 : 1;
                bitfield <<= 1;//4
                bitfield |= hasJumped ? 1 : 0;
                // Cleared as soon as it is packed, so one jump is sent once.
                hasJumped = false;
                Game1.titleScreen.gameLobbyNetwork.packetWriter.Write((byte)bitfield);

                // Each change message carries the carried item's reference as a UInt16, so
                // references above 65535 would not fit.
                if (rightItemChanged)
                {
                    rightItemChanged = false;
                    Game1.titleScreen.gameLobbyNetwork.packetWriter.Write(Constants.ChangeRightHandItem);//right item changed
                    Game1.titleScreen.gameLobbyNetwork.packetWriter.Write((UInt16)placingItemRight.getReference);//the new reference of the inventory item
                }
                if (leftItemChanged)
                {
                    leftItemChanged = false;
                    Game1.titleScreen.gameLobbyNetwork.packetWriter.Write(Constants.ChangeLeftHandItem);
                    Game1.titleScreen.gameLobbyNetwork.packetWriter.Write((UInt16)placingItemLeft.getReference);
                }
                Game1.titleScreen.gameLobbyNetwork.packetWriter.Write(Constants.EndPacket);

                // Only the local gamer whose gamertag matches this controller sends. The loop
                // stops after that match.
                for (int c = 0; c < Game1.titleScreen.gameLobbyNetwork.networkSession.LocalGamers.Count; c++)
                {//for all local gamers on this machine
                    if (Game1.titleScreen.gameLobbyNetwork.networkSession.LocalGamers[c].Gamertag == Game1.controllingPlayers.returnGamer[multiplayerindex].Gamertag)//if the data comes from the gamer
                    {
                        // sendReliable is a one-shot request raised by addBlockArray. This send
                        // delivers reliably and clears it, so other gamers' later sends go back to
                        // InOrder.
                        if (Game1.sendReliable)
                        {
                            Game1.sendReliable = false;
                            Game1.titleScreen.gameLobbyNetwork.networkSession.LocalGamers[c].SendData(Game1.titleScreen.gameLobbyNetwork.packetWriter, SendDataOptions.Reliable);//set sail with that point
                        }
                        else
                        {
                            // Ordinary movement updates use InOrder delivery, which keeps packet
                            // order but does not resend lost packets.
                            Game1.titleScreen.gameLobbyNetwork.networkSession.LocalGamers[c].SendData(Game1.titleScreen.gameLobbyNetwork.packetWriter, SendDataOptions.InOrder);//set sail with that point
                        }
                        break;//speak no more
                    }
                }
            }
        }

        private void addToBitfield(ref int bitfield, int bitCount, int value)
        {
            bitfield = bitfield << bitCount;
            bitfield |= value;
        }

        /// <summary>
        /// Places the locating pointer compass thingos on the computer screen.
        /// </summary>
        public void setUpNetworkPlayerLocators()
        {
            // Allocates a pointer for each active remote player slot.
            for (int pIndex = 0; pIndex < Constants.maxNetworkPlayers; pIndex++)//through all available spots
            {
                if (Game1.remotePlayers[pIndex].active)//if they are an active remote player
                {
                    networkPlayerLocations[pIndex].reallocateNetworkLocatingPointer(pIndex); // allocate a new locating pointer
                }
            }
        }

        /// <summary>
        /// how goes the game of multiplayer as far as locating pointers go if i may...
        /// </summary>
        public void updateNetworkPlayerLocations()
        {
            // Moves each active remote player's pointer relative to this player's view.
            for (int pIndex = 0; pIndex < Game1.remotePlayers.Length; pIndex++)
            {
                if (Game1.remotePlayers[pIndex].active)
                {
                    networkPlayerLocations[pIndex].updateRemote(multiplayerindex, pIndex); // stalk,, i mean locate the pointer in relation to the active player
                }
            }
        }

        /// <summary>
        /// draws the locating pointers of all active remote players.
        /// </summary>
        public void drawNetworkPlayerLocations(int playersIndex)
        {
            // Draws every active remote player's pointer.
            for (int pIndex = 0; pIndex < Game1.remotePlayers.Length; pIndex++)
            {
                if (Game1.remotePlayers[pIndex].active)
                {
                    networkPlayerLocations[pIndex].draw(Game1.spriteBatch);
                }
            }
        }
        #endregion

        /// <summary>
        /// Light radius comes only from the left active item. It is reset to 0 first, then set to
        /// 10 for any of the four listed references. HandleCollisionsWorld applies it as a moving
        /// light centred on the body.
        /// </summary>
        public void changeLightStrength()
        {
            lightRadius = 0;

            switch (inventory.getActiveItemLeft().getReference)
            {
                case 277:
                case 279:
                case 281:
                case 283:
                    {
                        lightRadius = 10;
                    }
                    break;
            }
        }

        #region player transformations simulations etc
        /// <summary>
        /// First step of every collision pass. It moves the player by input, by last frame's
        /// collision push, by vertical velocity and by knockback, then clamps to the world. Finally
        /// it rebuilds every body and collision rectangle from position.
        /// </summary>
        public void updatePosition()
        {
            // Horizontal input is ignored toward a side that had wall contact in the last scan. A
            // negative step moves right, so it is checked against wallContactRight.
            if (movementVect.X < 0 && wallContactRight == false || movementVect.X > 0 && wallContactLeft == false)
            {
                position.X -= movementVect.X;
            }

            // The push chosen by the previous scan is applied before gravity, so overlap is
            // resolved one frame after it is detected.
            position.X += actualCollisionDistance.X;
            position.Y += actualCollisionDistance.Y;

            // A downward push means the head struck something above, so any remaining upward
            // velocity is dropped and the fall starts at once.
            if (actualCollisionDistance.Y > 0)//applying a vertical collision value
            {
                if (gravity < 0)
                {
                    gravity = 0;
                }
            }

            position.Y += gravity;
            if (knockBack)
            {
                position.X += knockBackLeft ? knockBackStrength : -knockBackStrength;
            }

            if (!isOnFloor)
            {
                movementVect.Y = gravity - jumpPower;
            }

            // Clamped before the rectangle rebuild, so every rectangle matches the clamped
            // position.
            clampPlayer();
            
            torsoRect.X = (int)position.X;
            torsoRect.Y = (int)(position.Y - torsoRect.Height);
            // Reassigning headRect.Y here also clears the head bob that the animation added last
            // frame, so the bob never accumulates.
            headRect.X = torsoRect.Center.X - baseHead.sourceRect.Width / 2;
            headRect.Y = (int)(torsoRect.Y - baseHead.sourceRect.Height * 0.5f);
            // Head armour is centred on the head, so larger helmets extend equally on all sides.
            headArmourRect.X = headRect.Center.X - headArmour.sourceRect.Width / 2;
            headArmourRect.Y = headRect.Center.Y - headArmour.sourceRect.Height / 2;
            // Inset is width/4 + width/20; for a 40-wide torso that is 10 + 2 = 12 pixels.
            boundingRect.X = torsoRect.X + torsoRect.Width / 4 + torsoRect.Width / 20;
            boundingRect.Y = headRect.Y;
            wallRect.X = boundingRect.X - wallRectGap;
            wallRect.Y = boundingRect.Y;
            // The floor strip is as wide as the box here, one pixel below its bottom edge.
            floorRect.X = boundingRect.X;
            floorRect.Width = boundingRect.Width;
            floorRect.Y = boundingRect.Bottom;
        }

        /// <summary>
        /// Applies last frame's push through updatePosition, then rescans the cells around the
        /// body. The front block layer is scanned first (solids, platforms, water, slopes), then
        /// the item layer. The deepest push becomes next frame's actualCollisionDistance. The pass
        /// ends with platform drop-through and gravity. If the body lies outside the world grid, it
        /// returns early with every contact flag false and no gravity step.
        /// </summary>
        public void HandleCollisionsWorld(ScreenManager screenRects, World world, ParticleList particleList)
        {
            updatePosition();

            #region player velocity and position integration

            // Reset before the scan, so only cells found this frame compete for the push.
            actualCollisionDistance =  Vector2.Zero;

            // Keeps last frame's water state for the splash test, then clears every contact flag;
            // the scan sets them again.
            wasInWater = isInWater;
            isOnFloor = false;
            isInWater = false;
            floorRectIntersectPlatform = false;
            wallContactLeft = false;
            slopeLeft = false;
            wallContactRight = false;
            slopeRight = false;

            //updating coordinates in the world where the player might be
            iScreenCoordinate = (int) (position.Y - boundingRect.Height) / 400;
            
            // The row was just taken from the body's top edge: position.Y 850 with a 90-pixel box
            // gives 760 / 400 = screen row 1. Rows off the grid leave the method before any grid
            // read.
            if (iScreenCoordinate < 0 || iScreenCoordinate > Game1.screensHigh - 1)
            {
                return;
            }
            else
            {

                // Screen column from the feet X; off-grid columns also leave early.
                jScreenCoordinate = (int) position.X / 800;

                if (jScreenCoordinate < 0 || jScreenCoordinate > Game1.screensWide - 1)
                {
                    return;
                }

                // Block indexes inside the screen. Continuing the example, (760 - 400) / 40 gives
                // row 9. An X of 1000 in screen column 1 gives (1000 - 800) / 40 = block column 5.
                kBlockCoordinate =  ((int) (position.Y - boundingRect.Height)  - 400 * iScreenCoordinate) / 40;
                lBlockCoordinate = ((int) position.X - 800 * jScreenCoordinate) / 40;

                //region to be checked on a per frame basis
                blocksRight = (int)(boundingRect.Width / 40f+ 2.99f);
                // Scan extents, truncated after adding 2.99. A 20-pixel-wide box gives (int)(0.5 +
                // 2.99) = 3 columns. A 90-pixel box plus its 1-pixel floor strip gives (int)(2.275
                // + 2.99) = 5 rows.
                blocksDown = (int)((floorRect.Bottom - boundingRect.Top) / 40f + 2.99f);
                // Local copies let the scan step across screen borders without changing the fields
                // that other methods read.
                int localBlocksDown = blocksDown;
                int localKBlockCoordinate = kBlockCoordinate;
                int localIScreenCoordinate = iScreenCoordinate;
                //for rect the closest corner method will be used to find the closest intersecting rect and elimanate multiple rectangle collision which could conflict.


                #region environmentalcollision
                Rectangle rect = new Rectangle();
                // The light is centred on the cell under boundingRect's centre, computed
                // separately from the scan origin.
                if (lightRadius > 0)
                {
                    int screenI = boundingRect.Center.Y/400;
                    int screenJ = boundingRect.Center.X/800;
                    int blockk = (boundingRect.Center.Y - 400*screenI)/40;
                    int blockl = (boundingRect.Center.X - 800*screenJ)/40;

                    screenRects.applyMovingLight(screenI, screenJ, blockk, blockl, lightRadius);
                }

                while (localBlocksDown > 0)//iterations horizontal with recalculation vertical
                {
                    int localBlocksRight = blocksRight;
                    int localLBlockCoordinate = lBlockCoordinate;
                    int localJScreenCoordinate = jScreenCoordinate;

                    // Moving past row 9 continues at row 0 of the screen below. The check runs
                    // once per row step, and the scan is always shorter than a screen.
                    if (localKBlockCoordinate > 9)//change direction across screens to the other i and reset k
                    {
                        localIScreenCoordinate++;
                        localKBlockCoordinate = 0;
                    }

                    while (localBlocksRight > 0)//iterations vertical with recalculations horizontal
                    {
                        // Moving past column 19 continues at column 0 of the next screen to the
                        // right.
                        if (localLBlockCoordinate > 19) //change direction across screens to the other i and reset k
                        {
                            localJScreenCoordinate++;
                            localLBlockCoordinate = 0;
                        }

                        // Collision types as this scan uses them: 0 passable, 1 water, 2 pushes on
                        // every side, 5 supports only from above, 6 and 7 slopes.
                        int type = world.getFrontBlockCollisionType(localIScreenCoordinate, localJScreenCoordinate, localKBlockCoordinate, localLBlockCoordinate);
                        
                        //type for the blocks in the environment

                        if (type > 0)//if it is not a passable block it has a value
                        {
                            // World rectangle of the cell: screen offset plus 40 pixels per block,
                            // e.g. j 1, l 5, i 0, k 3 gives (1000, 120, 40, 40).
                            rect = new Rectangle(localJScreenCoordinate * 800 + localLBlockCoordinate * 40, localIScreenCoordinate * 400 + localKBlockCoordinate * 40, 40, 40);//worldSpace rect

                            // Types 2 and 5 share the depth test. Type 2 blocks from every side,
                            // while type 5 only holds the player up.
                            if (type == 2 || type == 5)//if it is a solid block they need to be pushed away from each other on collision
                            {
                                Vector2 collisionDistance = boundingRect.GetIntersectionDepth(rect);

                                // Only the deepest overlap so far wins, so pushes from several
                                // cells are never added together.
                                if (collisionDistance.Length() > actualCollisionDistance.Length())//if it is a bigger change it takes priority for the collision
                                {
                                    double intersectionValueX = Math.Abs(collisionDistance.X);
                                    double intersectionValueY = Math.Abs(collisionDistance.Y);

                                    // The push is vertical when the vertical overlap is the
                                    // shallower one, and always vertical for type 5, which never
                                    // pushes sideways.
                                    if (intersectionValueY < intersectionValueX || type == 5)//if the smaller change is "y" it takes priority as a vertical collision
                                    {
                                        // If the body's bottom was at or above this cell's top
                                        // after the last frame, the player is landing on it, not
                                        // hitting its side.
                                        if (this.previousBottom <= rect.Y)
                                        {
                                            isOnFloor = true;
                                            //if there is no previous frame where it is higher than the platform it must be on top of it and not collide on the side.
                                        }

                                        // Type 5 only pushes while the floor test holds (from this
                                        // cell or an earlier one this scan), so a jump passes up
                                        // through it from below.
                                        if (type == 2 || isOnFloor)
                                        {
                                            actualCollisionDistance.Y = collisionDistance.Y;
                                        }
                                    }
                                    else if (type == 2)//if the biggest change is otherwise it is a horizontal colliion
                                    {
                                        // Sideways pushes come only from type 2 cells.
                                        actualCollisionDistance.X = collisionDistance.X;
                                    }
                                }
                                //REGARDLESS OF IF IT HAS BEEN REPOSITIONED INTERSECT CHECK ANYWAY TO MONITOR COLLISION OTHERWISE


                                if (type == 2)
                                {
                                    // These contact tests run whether or not this cell won the
                                    // push, so floor and wall contact do not depend on which
                                    // overlap was deepest.
                                    if (rect.Intersects(floorRect))
                                    {
                                        isOnFloor = true;
                                    }

                                    if (rect.Intersects(wallRect))
                                    {
                                        // The side is decided by comparing wallRect's left edge
                                        // with the cell's left edge.
                                        if (wallRect.X < rect.X)
                                        {
                                            wallContactRight = true;
                                        }
                                        else
                                        {
                                            wallContactLeft = true;
                                        }
                                    }
                                }
                                else if (type == 5)//if it is a platform and the players feet are directly above it without the torso/head intersecting.
                                {
                                    // A platform supports the player only when the floor strip
                                    // touches it and the body itself is clear of it.
                                    if (rect.Intersects(floorRect) && rect.Intersects(boundingRect) == false)
                                    {
                                        isOnFloor = true;
                                        floorRectIntersectPlatform = true;//if true once real world position updated and no intersection occurs, half a pixel will be added to the gravity based const
                                    }
                                }
                            }
                            else if(type == 1)
                            {
                                // The first overlapping water cell sets isInWater; later water
                                // cells skip the splash because the flag is already true.
                                if(rect.Intersects(boundingRect))//for water
                                {
                                    if(isInWater == false)
                                    {
                                        isInWater = true;//possible sound effect needed

                                        if (type >= 1 && type <= 10)
                                        {
                                            // Splash particles and sound play only on the frame
                                            // the body enters water.
                                            if (!wasInWater)
                                            {
                                                for (int c = 0; c < 10; c++)
                                                {
                                                    // Ten particles with X velocity -5 to 5 and Y
                                                    // velocity -3 to -1, since Random.Next excludes its
                                                    // upper bound.
                                                    particleList.addParticle(3, new Vector2(Game1.random.Next(-5, 6) ,Game1.random.Next(-3, 0)), 0.5f, position);
                                                }


                                                // The sound is not restarted while it is playing.
                                                // playerDistance.X of 500 gives pan -0.5 and volume
                                                // 0.5, and beyond 1000 pixels nothing plays.
                                                if (liquidSound.State != SoundState.Playing)
                                                {
                                                    if (Math.Abs(playerDistance.X) <= 1000)
                                                    {
                                                        liquidSound.Pan = -playerDistance.X / 1000;
                                                        liquidSound.Volume = 1 - (Math.Abs(playerDistance.X / 1000));
                                                        liquidSound.Play();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else if (type == 6)
                            {
                                if (rect.Intersects(boundingRect))
                                {
                                    Vector2 collisionDistance = Vector2.Zero;
                                    // Slope depth is measured against the triangle inside the
                                    // cell; the true argument selects the triangle used for type
                                    // 6.
                                    collisionDistance = boundingRect.GetIntersectionDepthTriangle(rect, true);

                                    // A slope replaces the vertical push only when its depth is
                                    // larger than the current one.
                                    if (Math.Abs(collisionDistance.Y) > Math.Abs(actualCollisionDistance.Y))//if the smaller change is "y" it takes priority as a vertical collision
                                    {
                                        // The depth is negated and shifted by one pixel, so a
                                        // depth of 10 becomes a push of -9. The slope also counts
                                        // as floor.
                                        actualCollisionDistance.Y = -(collisionDistance.Y - 1);
                                        slopeLeft = true;
                                        isOnFloor = true;
                                    }
                                }
                            }
                            else if (type == 7)
                            {
                                if (rect.Intersects(boundingRect))
                                {
                                    Vector2 collisionDistance = Vector2.Zero;
                                    // Type 7 uses the opposite triangle (false) and sets
                                    // slopeRight.
                                    collisionDistance = boundingRect.GetIntersectionDepthTriangle(rect, false);

                                    if (Math.Abs(collisionDistance.Y) > Math.Abs(actualCollisionDistance.Y))//if the smaller change is "y" it takes priority as a vertical collision
                                    {
                                        actualCollisionDistance.Y = -(collisionDistance.Y - 1);
                                        slopeRight = true;
                                        isOnFloor = true;
                                    }
                                }
                            }
                        }

                        // Steps to the next column; the outer loop then steps to the next row and
                        // restarts the columns.
                        localLBlockCoordinate++;
                        localBlocksRight--;
                    }
                    localBlocksDown--;
                    localKBlockCoordinate++;
                }

            // Clearing wall contact on a slope's side lets updatePosition keep moving the player
            // that way, even while a solid cell beside the slope touches wallRect.
            if(slopeLeft)
                wallContactLeft = false;
            if(slopeRight)
                wallContactRight = false;
                #endregion

                #region itemcollision

                // The item pass scans one extra row and starts one column further left than the
                // block pass. This covers item anchors just below and just left of the body, whose
                // rectangles can still reach it.
                localBlocksDown = blocksDown+1;
                localKBlockCoordinate = kBlockCoordinate;
                localIScreenCoordinate = iScreenCoordinate;
                while (localBlocksDown > 0)//iterations horizontal with recalculation vertical
                {
                    int localBlocksRight = blocksRight ;
                    int localLBlockCoordinate = lBlockCoordinate - 1;
                    int localJScreenCoordinate = jScreenCoordinate;

                    if (localKBlockCoordinate > 9)//change direction across screens to the other i and reset k
                    {
                        localIScreenCoordinate++;
                        localKBlockCoordinate = 0;
                    }

                    while (localBlocksRight > 0)//iterations vertical with recalculations horizontal
                    {
                        if (localLBlockCoordinate > 19) //change direction across screens to the other i and reset k
                        {
                            localJScreenCoordinate++;
                            localLBlockCoordinate = 0;
                        }
                        
                        // Reads each cell's item layer (layer 1) reference into
                        // itemCollisionBlock, a scratch block shared with useItem and
                        // checkForItemPlatform. Its type and world rectangle drive the tests
                        // below.
                        itemCollisionBlock.reallocate((int)world.getBlockReference(localIScreenCoordinate, localJScreenCoordinate, localKBlockCoordinate, localLBlockCoordinate, 1), localIScreenCoordinate, localJScreenCoordinate, localKBlockCoordinate, localLBlockCoordinate);

                        int type = world.getFrontBlockCollisionType(localIScreenCoordinate, localJScreenCoordinate, localKBlockCoordinate, localLBlockCoordinate);

                        //type for the blocks in the environment

                        if (itemCollisionBlock.type == ItemBlock.BlockType.platform || itemCollisionBlock.type == ItemBlock.BlockType.solid)//if it is a solid block they need to be pushed away from each other on collision
                        {
                            // The item's own rectangle replaces the 40-pixel cell, so multi-cell
                            // items collide over their full area.
                            rect = itemCollisionBlock.getRect;//worldSpace rect
                                Vector2 collisionDistance = boundingRect.GetIntersectionDepth(rect);

                                if (collisionDistance.Length() > actualCollisionDistance.Length())//if it is a bigger change it takes priority for the collision
                                {
                                    double intersectionValueX = Math.Abs(collisionDistance.X);
                                    double intersectionValueY = Math.Abs(collisionDistance.Y);

                                    // As in the block pass, a platform item is resolved vertically
                                    // whatever the overlap shape.
                                    if (intersectionValueY < intersectionValueX || itemCollisionBlock.type == ItemBlock.BlockType.platform)//if the smaller change is "y" it takes priority as a vertical collision
                                    {
                                        // A platform item pushes and counts as floor only when
                                        // landed on from above. The check just below lets solid
                                        // items push vertically in either case.
                                        if (this.previousBottom <= rect.Y)
                                        {
                                            actualCollisionDistance.Y = collisionDistance.Y;
                                            isOnFloor = true;
                                            //if there is no previous frame where it is higher than the platform it must be on top of it and not collide on the side.
                                        }

                                        if(itemCollisionBlock.type == ItemBlock.BlockType.solid)
                                        {
                                            actualCollisionDistance.Y = collisionDistance.Y;
                                        }
                                    }
                                    else if(itemCollisionBlock.type == ItemBlock.BlockType.solid)//if the biggest change is otherwise it is a horizontal colliion
                                    {
                                        // Only solid items push the body sideways.
                                        actualCollisionDistance.X = collisionDistance.X;
                                    }
                                }
                                //REGARDLESS OF IF IT HAS BEEN REPOSITIONED INTERSECT CHECK ANYWAY TO MONITOR COLLISION OTHERWISE


                                if (itemCollisionBlock.type == ItemBlock.BlockType.solid)
                                {
                                    // Solid items set floor and wall contact exactly as solid
                                    // cells do, whether or not they won the push.
                                    if (rect.Intersects(floorRect))
                                    {
                                        isOnFloor = true;
                                    }

                                    if (rect.Intersects(wallRect))
                                    {
                                        if (wallRect.X < rect.X)
                                        {
                                            wallContactRight = true;
                                        }
                                        else
                                        {
                                            wallContactLeft = true;
                                        }
                                    }
                                }
                                else if (itemCollisionBlock.type == ItemBlock.BlockType.platform)//if it is a platform and the players feet are directly above it without the torso/head intersecting.
                                {
                                    // Platform items support the feet only while the body is clear
                                    // of them, matching type 5 cells.
                                    if (rect.Intersects(floorRect) && rect.Intersects(boundingRect) == false)
                                    {
                                        isOnFloor = true;
                                        floorRectIntersectPlatform = true;//if true once real world position updated and no intersection occurs, half a pixel will be added to the gravity based const
                                    }
                                }
                        }


                        localLBlockCoordinate++;
                        localBlocksRight--;
                    }
                    localBlocksDown--;
                    localKBlockCoordinate++;
                }
                #endregion
                #region updateOriginalOnPlatform
                // Saved before the drop-through nudge and gravity, so next frame's landing test
                // compares against the body's bottom after this frame's move.
                previousBottom = boundingRect.Bottom;
                // Moving the body and previousBottom down one pixel puts previousBottom below the
                // platform's top on the next frame. The landing test then fails and the player
                // falls through. Without a platform underfoot the request is simply cleared.
                if (jumpDown)
                {
                    if (floorRectIntersectPlatform)
                    {
                        this.position.Y += 1;
                        this.previousBottom++; // aling it as if to jump down to absoluetly align it to the block below...
                        jumpDown = false;
                    }
                    else
                    {
                        jumpDown = false;
                    }
                }
                // Gravity is applied after the contact flags are final, so a player standing
                // anywhere in this scan gets zero vertical velocity.
                applyGravity();
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// Searches a 3x3 block of cells in front of the player for an interactable item. If its
        /// screen is loaded, the item is highlighted for this controller, and X (interact) or B
        /// (secondary interact) is handled. It relies on jScreenCoordinate and lBlockCoordinate
        /// from this frame's collision pass. It overwrites iScreenCoordinate and kBlockCoordinate
        /// with a point 20 pixels above the feet.
        /// </summary>
        private void updateWorldItemSelect(GameTime gameTime)
        {
            // Cleared every frame, so a stale item is never treated as selected.
            itemInteractionBlock = null;

            iScreenCoordinate = (int)(position.Y - 20) / 400;

            // If that point's screen row is off the grid, nothing is selected this frame.
            if (iScreenCoordinate < 0 || iScreenCoordinate > Game1.screensHigh - 1)
            {
                return;
            }
            else
            {
                kBlockCoordinate = ((int)(position.Y - 20) - 400 * iScreenCoordinate) / 40;

                // Holding the stick down or up aims two rows lower or higher.
                if (Game1.controllingPlayers.buttonHeld(multiplayerindex, Buttons.LeftThumbstickDown))
                {
                    kBlockCoordinate += 2;
                }
                else if (Game1.controllingPlayers.buttonHeld(multiplayerindex, Buttons.LeftThumbstickUp))
                {
                    kBlockCoordinate -= 2;
                }

                // Facing right scans columns l+1 to l+3; facing left scans l, l-1 and l-2. Each
                // column is read from the aimed row upward two rows, and the first interactable
                // cell ends that column.
                if (headFlip == SpriteEffects.None)
                {
                    for (int lbVectCoord = lBlockCoordinate + 1; lbVectCoord < lBlockCoordinate + itemInteractionReachX + 1 ; lbVectCoord++)
                    {
                        for (int kbVectCoord = kBlockCoordinate; kbVectCoord > kBlockCoordinate - itemInteractionReachY; kbVectCoord--)
                        {
                            // Indexes here may run past the screen edges; they are wrapped only
                            // after an interactable item is found.
                            itemPlacementBlock.reallocate((int)Game1.gameWorld.getBlockReference(iScreenCoordinate, jScreenCoordinate, kbVectCoord, lbVectCoord, 1), iScreenCoordinate, jScreenCoordinate, kbVectCoord, lbVectCoord);

                            if (itemPlacementBlock.interactableItem)
                            {
                                itemI = iScreenCoordinate;
                                itemJ = jScreenCoordinate;
                                itemK = kbVectCoord;
                                itemL = lbVectCoord;

                                // Wraps into the neighbouring screen, e.g. k -1 on screen row 2
                                // becomes k 9 on row 1. At the world edge the index is left
                                // unwrapped.
                                if (itemK < 0 && itemI > 0)
                                {
                                    itemK += 10;
                                    itemI--;
                                }
                                if (itemK >= 10 && itemI < Game1.screensHigh - 1)
                                {
                                    itemK -= 10;
                                    itemI++;
                                }
                                if (itemL < 0 && itemJ > 0)
                                {
                                    itemL += 20;
                                    itemJ--;
                                }
                                if (itemL >= 20 && itemJ < Game1.screensWide - 1)
                                {
                                    itemL -= 20;
                                    itemJ++;
                                }

                                // Only screens in activeScreenArray hold live item blocks. If the
                                // wrapped screen is not loaded, the break below ends this column
                                // and the next column is tried.
                                for (int screenCount = 0; screenCount < Game1.screenRects.activeScreenArray.Length; screenCount++)
                                {
                                    if (itemI == Game1.screenRects.activeScreenArray[screenCount].i && itemJ == Game1.screenRects.activeScreenArray[screenCount].j)
                                    {
                                        itemInteractionBlock = Game1.screenRects.activeScreenArray[screenCount].itemLayerBlocks[itemK, itemL];
                                        // Selection is a per-controller flag on the shared item
                                        // block, so several local players can highlight the same
                                        // item.
                                        itemInteractionBlock.selected[multiplayerindex] = true;
                                        actionGuide.updateInteractinoButton(gameTime, itemInteractionBlock.getRect);
                                        if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.X))
                                        {
                                            itemInteractionBlock.interact(this);
                                        }
                                        if (itemInteractionBlock.secondaryInteraction)
                                        {
                                            actionGuide.updateInteractinoButton2(itemInteractionBlock.getRect);

                                            if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.B))
                                            {
                                                itemInteractionBlock.interact2(this);
                                            }
                                        }
                                        // Returns after the first item on a loaded screen, so at
                                        // most one item is selected per frame.
                                        return;
                                    }
                                }
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Left-facing scan, starting from the player's own column and moving left.
                    for (int lbVectCoord = lBlockCoordinate; lbVectCoord > lBlockCoordinate - itemInteractionReachX; lbVectCoord--)
                    {
                        for (int kbVectCoord = kBlockCoordinate; kbVectCoord > kBlockCoordinate - itemInteractionReachY; kbVectCoord--)
                        {
                            itemPlacementBlock.reallocate((int)Game1.gameWorld.getBlockReference(iScreenCoordinate, jScreenCoordinate, kbVectCoord, lbVectCoord, 1), iScreenCoordinate, jScreenCoordinate, kbVectCoord, lbVectCoord);

                            if (itemPlacementBlock.interactableItem)
                            {
                                itemI = iScreenCoordinate;
                                itemJ = jScreenCoordinate;
                                itemK = kbVectCoord;
                                itemL = lbVectCoord;

                                if (itemK < 0 && itemI > 0)
                                {
                                    itemK += 10;
                                    itemI--;
                                }
                                if (itemK >= 10 && itemI < Game1.screensHigh - 1)
                                {
                                    itemK -= 10;
                                    itemI++;
                                }
                                if (itemL < 0 && itemJ > 0)
                                {
                                    itemL += 20;
                                    itemJ--;
                                }
                                if (itemL >= 20 && itemJ < Game1.screensWide - 1)
                                {
                                    itemL -= 20;
                                    itemJ++;
                                }

                                for (int screenCount = 0; screenCount < Game1.screenRects.activeScreenArray.Length; screenCount++)
                                {
                                    if (itemI == Game1.screenRects.activeScreenArray[screenCount].i && itemJ == Game1.screenRects.activeScreenArray[screenCount].j)
                                    {
                                        itemInteractionBlock = Game1.screenRects.activeScreenArray[screenCount].itemLayerBlocks[itemK, itemL];
                                        itemInteractionBlock.selected[multiplayerindex] = true;
                                        actionGuide.updateInteractinoButton(gameTime, itemInteractionBlock.getRect);
                                        if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.X))
                                        {
                                            itemInteractionBlock.interact(this);
                                        }
                                        if(itemInteractionBlock.secondaryInteraction)
                                        {
                                            actionGuide.updateInteractinoButton2(itemInteractionBlock.getRect);

                                            if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.B))
                                            {
                                                itemInteractionBlock.interact2(this);
                                            }
                                        }
                                        return;
                                    }
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps X between 0 and the world width (screensWide x 800) minus the body width. A head
        /// above the world top is pushed back down to it. Once the body's top passes the world's
        /// bottom edge, the player is killed instead of clamped.
        /// </summary>
        private void clampPlayer()
        {
            if (position.X < 0) position.X = 0;
            else if (position.X + boundingRect.Width > Game1.screensWide * 800) position.X = Game1.screensWide * 800 - boundingRect.Width;

            if (position.Y - boundingRect.Height < 0) position.Y = boundingRect.Height;
            else if (position.Y - boundingRect.Height > Game1.screensHigh * 400) killPlayer();
        }

        /// <summary>
        /// gravity is the vertical velocity in pixels per frame, negative upward; updatePosition
        /// adds it to position.Y. Airborne on land it grows by 0.5 per call up to 20, and each
        /// later call adds 1 to fallDamage. Airborne in water it grows by 0.5 and is clamped to 2.
        /// Standing, in water or not, zeroes both velocity and fallDamage.
        /// </summary>
        public void applyGravity()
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
        /// Adds damage to the player, killing them if player has met zero or below health.
        /// </summary>
        /// <param name="amount"></param>
        public void updateHealth(int amount)
        {
            // amount is signed: negative damages and positive heals. Health 10 with amount -25
            // ends at 0 and calls killPlayer. Healing past maxHealth is capped.
            health += amount;

            if (health > maxHealth)
            {
                health = maxHealth;
            }
            else if (health <= 0)
            {
                health = 0;
                killPlayer();
            }
        }

        /// <summary>
        /// a lil gravity under water mechincs so you can swim around...
        /// </summary>
        public void playerUnderWater(GameTime gametime, ScreenManager screenRects, World world)
        {
            // Oxygen logic runs only in water. Out of water, oxygen refills one unit per call.
            if(isInWater)
            {
                #region currentO2 depletion
                // The head's top-left pixel becomes grid indexes. A head at (1010, 455) gives i 1,
                // j 1, k (455 - 400) / 40 = 1 and l (1010 - 800) / 40 = 5.
                int iCoord = headRect.Y / 400;
                if (iCoord < 0 || iCoord > Game1.screensHigh - 1)
                {
                    return;
                }

                int jCoord = headRect.X / 800;
                if (jCoord < 0 || jCoord > Game1.screensWide - 1)
                {
                    return;
                }

                int kCoord = Math.Abs(400 * iCoord - headRect.Y) / 40;
                int lCoord = Math.Abs(800 * jCoord - headRect.X) / 40;
                // The head counts as submerged when its cell or the cell to its right is water
                // (collision type 1).
                if (world.getFrontBlockCollisionType(iCoord, jCoord, kCoord, lCoord) == 1 || world.getFrontBlockCollisionType(iCoord, jCoord, kCoord, lCoord + 1) == 1)
                {
                    // waterTime counts elapsed milliseconds down to the next oxygen tick.
                    waterTime -= gametime.ElapsedGameTime.Milliseconds;

                    if(waterTime <= 0)
                    {
                        // Oxygen drops only without the breathing perk. With playerWaterConst
                        // reset to 1000 by updatePerks, a full 100 units last about 100 seconds.
                        if (canBreathUnderWater == false)
                        {
                            currentO2--;
                        }
                        // Random.Next(1, 10) returns 1 to 9, so a bubble rises on about one tick
                        // in nine.
                        if (Game1.random.Next(1, 10) == 1)
                        {
                            Game1.particleList.addParticle(16, new Vector2(0, -1), 0.75f, new Vector2(headRect.Center.X, headRect.Center.Y));
                        }
                        waterTime = playerWaterConst;
                    }
                }
                else
                {
                    // With the head above water, oxygen refills one unit per frame and the tick
                    // interval restarts, so the next dive gets a full interval.
                    if (currentO2 < maxO2)
                    {
                        currentO2++;
                    }
                    waterTime = playerWaterConst;
                }
                #endregion
            }
            else if (currentO2 < maxO2)
            {
                currentO2++;
            }

            // Checked on every call, in water or not. Running out closes the inventory and kills
            // the player.
            if(currentO2 <= 0)
            {
                inventory.getInventoryActive = false;
                killPlayer();
            }
        }

        /// <summary>
        /// Only switches to state 0 with a fresh deathState. Cleanup and respawn happen over the
        /// next two updates in playerDies.
        /// </summary>
        public void killPlayer()
        {
            state = 0;
            deathState = 0;
        }

        /// <summary>
        /// Step 0 deselects and closes the inventory and stops both weapons. Step 1 calls
        /// spawnPlayer, which leaves state 0, so respawn comes one update after death.
        /// </summary>
        public void playerDies(GameTime gameTime)
        {
            switch (deathState)
            {
                case 0:
                    {
                        if (inventory.getItemSelected)//no it is just gonna reset the highlighted item not activate it
                        {
                            inventory.getItemSelected = false;
                        }
                        inventory.getInventoryActive = false;
                        activeWeaponLeft.getWeaponActive = false;
                        activeWeaponRight.getWeaponActive = false;
                        deathState++;
                    }
                    break;
                case 1:
                    {
                        spawnPlayer();
                    }
                    break;
                case 2:
                    {
                    }
                break;
            }
        }

        /// <summary>
        /// calculates the relevant load position in terms of world array indexes to integers for finding a fiting torso rectangle position
        /// </summary>
        public void loadSetSpawnPoint(int i, int j, int k, int l)
        {
            // Puts the feet at the bottom edge of the given cell. i 1, j 2, k 3, l 4 gives X 1600
            // + 160 = 1760 and Y 400 + 120 + 40 = 560.
            position.X = 800 * j + 40 * l;
            position.Y = 400 * i + 40 * k + 40;
        }
        #endregion

        #region armourlinked update features
        /// <summary>
        /// update the original start player position relative to torso and head based on armour inut
        /// </summary>
        public void updateArmourRects()
        {
            // Rebuilds the torso from the base torso size at the current position, using the old
            // torso height for its top. Arm pivots sit a quarter of the way down the torso and
            // swap between arms with the head facing. Head, head armour, collision rectangles and
            // boot pivots are then derived as in the constructor, and defence is recounted.
            torsoRect = new Rectangle((int)position.X, (int)(position.Y - torsoRect.Height), baseTorso.sourceRect.Width, baseTorso.sourceRect.Height);//torso based on armour type
            armVect.X = headFlip == SpriteEffects.None ? torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 4 : torsoRect.Center.X - 3;
            armVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
            rearArmVect.X = headFlip == SpriteEffects.None ? torsoRect.Center.X - 3 : torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 4;
            rearArmVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
            headRect = new Rectangle(torsoRect.Center.X - baseHead.sourceRect.Width / 2,  (int)(torsoRect.Y - baseHead.sourceRect.Height * 0.5f), 
                                                         baseHead.sourceRect.Width, baseHead.sourceRect.Height); //position relative to torso based on armour type
            // Head armour is centred on the head; its rotation origin uses the same downward shift
            // as the bare head.
            headArmourRect = new Rectangle(headRect.Center.X - headArmour.sourceRect.Width / 2, headRect.Center.Y - headArmour.sourceRect.Height / 2, 
                                                           headArmour.sourceRect.Width, headArmour.sourceRect.Height); //position relative to torso based on armour type
            headArmourSource.X = headArmour.sourceRect.Width / 2;
            headArmourSource.Y = headArmour.sourceRect.Height / 2 + headSourceCentreMod;

            // Same inset as updatePosition: width/4 + width/20 from the torso's left edge.
            boundingRect = new Rectangle(torsoRect.X + torsoRect.Width/4 + torsoRect.Width/20, headRect.Y, torsoRect.Width/2, torsoRect.Bottom - headRect.Y);
            floorRect = new Rectangle(boundingRect.X + boundingRect.Width/4, boundingRect.Y + boundingRect.Height, boundingRect.Width / 2, 1);
            wallRect = new Rectangle(boundingRect.X - wallRectGap, boundingRect.Y, boundingRect.Width + wallRectGap * 2, boundingRect.Height);

            // Boot pivots depend on body facing: the front boot sits 0.75 of a boot width left of
            // the torso centre when facing right, or 0.25 when flipped.
            bootVect.X = flip == SpriteEffects.None ? (torsoRect.Center.X - baseBoots.sourceRect.Width * 0.75f) : (torsoRect.Center.X - baseBoots.sourceRect.Width * 0.25f);
            bootVect.Y = position.Y - baseBoots.sourceRect.Height;

            rearBootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 0.25f : torsoRect.Center.X - baseBoots.sourceRect.Width * 0.75f;
            rearBootVect.Y = bootVect.Y;

            updateDefence();
        }

        /// <summary>
        /// A reference of 0 marks an empty slot and falls back to a default reference. drawNormal,
        /// drawAlt and the preview skip drawing worn armour for these defaults, so the bare part
        /// shows.
        /// </summary>
        public void selectHeadArmour(InventoryItem Armour)
        {
            if (Armour.getReference == 0)
            {
                this.headArmour.reallocateArmour(5001);
            }
            else
            {
                this.headArmour.reallocateArmour(Armour.getReference);
            }
        }

        /// <summary>
        /// Empty torso slot falls back to its default, which draws no torso armour layer.
        /// </summary>
        public void selectTorsoArmour(InventoryItem Armour)
        {
            if (Armour.getReference == 0)
            {
                this.torsoArmour.reallocateArmour(6001);
            }
            else
            {
                this.torsoArmour.reallocateArmour(Armour.getReference);
            }
        }

        /// <summary>
        /// Pelvis choices are stored in legArmour; an empty slot falls back to a default that draws
        /// no pelvis armour.
        /// </summary>
        public void selectPelvisArmour(InventoryItem Armour)
        {
            if (Armour.getReference == 0)
            {
                this.legArmour.reallocateArmour(7001);
            }
            else
            {
                this.legArmour.reallocateArmour(Armour.getReference);
            }
        }

        /// <summary>
        /// An empty boot slot falls back to a default reference; its boot armour layer is not
        /// drawn.
        /// </summary>
        public void selectBootArmour(InventoryItem Armour)
        {
            if (Armour.getReference == 0)
            {
                this.bootArmour.reallocateArmour(7001);
            }
            else
            {
                this.bootArmour.reallocateArmour(Armour.getReference);
            }
        }

        /// <summary>
        /// Resets all perks first, then sums the defence of the four worn pieces; base body parts
        /// add nothing.
        /// </summary>
        public void updateDefence()
        {
            updatePerks();
            this.defence = this.headArmour.defence + this.torsoArmour.defence + this.legArmour.defence + this.bootArmour.defence;
        }

        /// <summary>
        /// Cleans up all perks acc;ining the duration of gameplay
        /// </summary>
        public void updatePerks()
        {
            // Every perk field returns to its default: no underwater breathing, the standard
            // oxygen interval, knockback and fall damage on, and the land walking speed. Light
            // strength is recomputed from the left item.
            this.canBreathUnderWater = false;
            this.playerWaterConst = this.waterConst;
            this.noKnockBack = false;
            this.dontTakefallDamage = false;
            walkingSpeed = Constants.baseWalkingSpeed;
            changeLightStrength();
        }
        #endregion

        #region active player item and tile usage
        /// <summary>
        /// Places the gien block and behind and sets the block reference in the world updater.
        /// </summary>
        private void addBlockArray(ScreenManager screenRects, Inventory inventory, World world)
        {
            // Layer chosen from the item reference in bands of 256: under 256 gives 0, under 512
            // gives 1, under 768 gives 2, otherwise 3. For example, 300 gives 1.
            int type = this.activeItem < 256 ? 0 : this.activeItem < 512 ? 1 : this.activeItem < 768 ? 2 : 3;

            // Reference 10 goes through the water path, which has its own network message without
            // a type or reference.
            if (this.activeItem == 10)//if it is water
            {
                world.changeBlockRefWater(this.activeBlockRef[0], this.activeBlockRef[1], this.activeBlockRef[2], this.activeBlockRef[3], type, (byte)this.activeItem);
                // Non-local games queue the change in the shared packetWriter and raise
                // sendReliable, so the next sendData delivers reliably. Grid coordinates go out as
                // single bytes.
                if (!(Game1.titleScreen.gameType == GameType.local))
                {
                    Game1.sendReliable = true;
                    Game1.titleScreen.gameLobbyNetwork.packetWriter.Write(Constants.AddWaterBlock);//rectangular change state of water
                    Game1.titleScreen.gameLobbyNetwork.packetWriter.Write((byte)activeBlockRef[0]);
                    Game1.titleScreen.gameLobbyNetwork.packetWriter.Write((byte)activeBlockRef[1]);
                    Game1.titleScreen.gameLobbyNetwork.packetWriter.Write((byte)activeBlockRef[2]);
                    Game1.titleScreen.gameLobbyNetwork.packetWriter.Write((byte)activeBlockRef[3]);
                }
            }
            else
            {
                // The world receives only the low byte of the reference with its layer type, so
                // 300 is stored as 44 with type 1.
                world.changeBlockRef(this.activeBlockRef[0], this.activeBlockRef[1], this.activeBlockRef[2], this.activeBlockRef[3], type, (int)((byte)this.activeItem));
                // Placing reference 314 also moves the world spawn point to this cell;
                // setSpawnTransporter loads the same reference at the spawn cell.
                if (this.activeItem == 314)//if it is a teleport pad
                {
                    world.updateSpawnPoint(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2], activeBlockRef[3]);
                }
                if (!(Game1.titleScreen.gameType == GameType.local))
                {
                    Game1.sendReliable = true;
                    Game1.titleScreen.gameLobbyNetwork.packetWriter.Write(Constants.AddRegularBlock);//rectangular change reference
                    Game1.titleScreen.gameLobbyNetwork.packetWriter.Write((byte)activeBlockRef[0]);
                    Game1.titleScreen.gameLobbyNetwork.packetWriter.Write((byte)activeBlockRef[1]);
                    Game1.titleScreen.gameLobbyNetwork.packetWriter.Write((byte)activeBlockRef[2]);
                    Game1.titleScreen.gameLobbyNetwork.packetWriter.Write((byte)activeBlockRef[3]);
                    Game1.titleScreen.gameLobbyNetwork.packetWriter.Write((byte)type);
                    // activeItem is written as a full int, unlike the byte-sized coordinates
                    // before it.
                    Game1.titleScreen.gameLobbyNetwork.packetWriter.Write(this.activeItem);
                }
            }
            GameSoundEffects.place.Play();

            // placingBlock ends up true only for non-water items on layers 0, 2 and 3. useItem
            // then keeps actions enabled so a held trigger keeps placing. Items on layer 1 and
            // water end a placement.
            if (type != 1)
            {
                if (activeItem == 10)
                {
                    placingBlock = false;
                    // Water also marks its screen active in the screen manager.
                    Game1.screenRects.activateWaterScreen(activeBlockRef[0], activeBlockRef[1]);
                }
                else
                {
                    placingBlock = true;
                }
            }
            else
            {
                placingBlock = false;
            }
        }

        /// <summary>
        /// Features that update weapons and held items
        /// </summary>
        /// <param name="gameTime"></param>
        private void updateWeaponsAndHeldItems(GameTime gameTime)
        {
            // A hand with a weapon runs that weapon's own action. Otherwise its carried item is
            // placed at the tip of the holding arm. The left item uses the front arm when the head
            // faces right and the rear arm when it faces left; the right item does the opposite.
            if (this.activeWeaponLeft.reference != 0)
            {
                this.activeWeaponLeft.weaponAction(gameTime, this);
            }
            else
            {
                if (placingItemLeft.getReference != 0)
                {
                    hypotenuse = torsoArmour.appendageSourceRect.Height;

                    if (headFlip == SpriteEffects.None)
                    {
                        float inclusiveRotation = armRotation + (float)Math.PI / 2;
                        hypotenuse = -torsoArmour.appendageSourceRect.Height + 6;
                        // Arm-tip offset with hypotenuse = 6 - arm length. For a 30-pixel arm at
                        // rotation 0, hypotenuse is -24 and tipDistance is (-24, 0). The item's
                        // top-left then lands at armVect.X - 40 + arm width / 2 and armVect.Y + 24
                        // - 40 = armVect.Y - 16.
                        Vector2 tipDistance = new Vector2((float)((Math.Cos((double)armRotation)) * hypotenuse), (float)((Math.Sin((double)armRotation)) * hypotenuse));
                        placingItemLeftVect.X = (armVect.X + tipDistance.Y - 40 + baseTorso.appendageSourceRect.Width / 2);
                        placingItemLeftVect.Y = (armVect.Y - tipDistance.X - 40);
                    }
                    else
                    {
                        float inclusiveRotation = rearArmRotation - (float)Math.PI / 2;
                        hypotenuse = -torsoArmour.appendageSourceRect.Height + 6;
                        Vector2 tipDistance = new Vector2((float)((Math.Cos((double)rearArmRotation)) * hypotenuse), (float)((Math.Sin((double)rearArmRotation)) * hypotenuse));
                        placingItemLeftVect.X = (rearArmVect.X + tipDistance.Y - 40 + baseTorso.appendageSourceRect.Width / 2);
                        placingItemLeftVect.Y = (rearArmVect.Y - tipDistance.X - 40);
                    }
                }
            }
            // The right hand is handled the same way, with the arms swapped.
            if (this.activeWeaponRight.reference != 0)
            {
                this.activeWeaponRight.weaponAction(gameTime, this);
            }
            else
            {
                if (placingItemRight.getReference != 0)
                {
                    hypotenuse = torsoArmour.appendageSourceRect.Height;

                    if (headFlip == SpriteEffects.None)
                    {
                        float inclusiveRotation = rearArmRotation + (float)Math.PI / 2;
                        hypotenuse = -torsoArmour.appendageSourceRect.Height + 6;
                        // Same arm-tip maths as for the left item, using the rear arm's angle and
                        // pivot.
                        Vector2 tipDistance = new Vector2((float)((Math.Cos((double)rearArmRotation)) * hypotenuse), (float)((Math.Sin((double)rearArmRotation)) * hypotenuse));
                        placingItemRightVect.X = (rearArmVect.X + tipDistance.Y - 40 + baseTorso.appendageSourceRect.Width / 2);
                        placingItemRightVect.Y = (rearArmVect.Y - tipDistance.X - 40);
                    }
                    else
                    {
                        float inclusiveRotation = armRotation - (float)Math.PI / 2;
                        hypotenuse = -torsoArmour.appendageSourceRect.Height + 6;
                        Vector2 tipDistance = new Vector2((float)((Math.Cos((double)armRotation)) * hypotenuse), (float)((Math.Sin((double)armRotation)) * hypotenuse));
                        placingItemRightVect.X = (armVect.X + tipDistance.Y - 40 + baseTorso.appendageSourceRect.Width / 2);
                        placingItemRightVect.Y = (armVect.Y - tipDistance.X - 40);
                    }
                }
            }
        }

        /// <summary>
        /// Places carried items exactly as updateWeaponsAndHeldItems does, but without running
        /// weapons. transport calls it after snapping the player onto a pad.
        /// </summary>
        private void positionHeldItems()
        {

            if (placingItemLeft.getReference != 0)
            {
                hypotenuse = torsoArmour.appendageSourceRect.Height;

                if (headFlip == SpriteEffects.None)
                {
                    float inclusiveRotation = armRotation + (float)Math.PI / 2;
                    hypotenuse = -torsoArmour.appendageSourceRect.Height + 6;
                    Vector2 tipDistance = new Vector2((float)((Math.Cos((double)armRotation)) * hypotenuse), (float)((Math.Sin((double)armRotation)) * hypotenuse));
                    placingItemLeftVect.X = (armVect.X + tipDistance.Y - 40 + baseTorso.appendageSourceRect.Width / 2);
                    placingItemLeftVect.Y = (armVect.Y - tipDistance.X - 40);
                }
                else
                {
                    float inclusiveRotation = rearArmRotation - (float)Math.PI / 2;
                    hypotenuse = -torsoArmour.appendageSourceRect.Height + 6;
                    Vector2 tipDistance = new Vector2((float)((Math.Cos((double)rearArmRotation)) * hypotenuse), (float)((Math.Sin((double)rearArmRotation)) * hypotenuse));
                    placingItemLeftVect.X = (rearArmVect.X + tipDistance.Y - 40 + baseTorso.appendageSourceRect.Width / 2);
                    placingItemLeftVect.Y = (rearArmVect.Y - tipDistance.X - 40);
                }
            }
            if (placingItemRight.getReference != 0)
            {
                hypotenuse = torsoArmour.appendageSourceRect.Height;

                if (headFlip == SpriteEffects.None)
                {
                    float inclusiveRotation = rearArmRotation + (float)Math.PI / 2;
                    hypotenuse = -torsoArmour.appendageSourceRect.Height + 6;
                    Vector2 tipDistance = new Vector2((float)((Math.Cos((double)rearArmRotation)) * hypotenuse), (float)((Math.Sin((double)rearArmRotation)) * hypotenuse));
                    placingItemRightVect.X = (rearArmVect.X + tipDistance.Y - 40 + baseTorso.appendageSourceRect.Width / 2);
                    placingItemRightVect.Y = (rearArmVect.Y - tipDistance.X - 40);
                }
                else
                {
                    float inclusiveRotation = armRotation - (float)Math.PI / 2;
                    hypotenuse = -torsoArmour.appendageSourceRect.Height + 6;
                    Vector2 tipDistance = new Vector2((float)((Math.Cos((double)armRotation)) * hypotenuse), (float)((Math.Sin((double)armRotation)) * hypotenuse));
                    placingItemRightVect.X = (armVect.X + tipDistance.Y - 40 + baseTorso.appendageSourceRect.Width / 2);
                    placingItemRightVect.Y = (armVect.Y - tipDistance.X - 40);
                }
            }
        }

        /// <summary>
        /// Imports the active player item into the system from the inventory.
        /// </summary>
        private void getActiveItem()
        {
            // The trigger that first passes halfway wins and feeds activeItem from its inventory
            // slot while held. If it is released while the other trigger is still held, that call
            // falls to the reset branch with activeItem 0, and the other trigger takes over on the
            // next call.
            if (Game1.controllingPlayers.current[multiplayerindex].Triggers.Left > 0.5 && rightTriggerActive == false)
            {
                leftTriggerActive = true;
                activeItem = this.inventory.getActiveItemLeft().getReference;
            }
            else if (Game1.controllingPlayers.current[multiplayerindex].Triggers.Right > 0.5 && leftTriggerActive == false)
            {
                rightTriggerActive = true;
                activeItem = this.inventory.getActiveItemRight().getReference;
            }
            else
            {
                rightTriggerActive = false;
                leftTriggerActive = false;
                activeItem = 0;
            }
        }

        /// <summary>
        /// /// Performs the different duties of player items and weapons. determines which is the given the situation 
        /// </summary>
        private void useItem(ScreenManager screenRects, World world, ParticleList particleList)
        {
            // Releasing both triggers re-enables actions and ends block placing, unless an arm
            // swing is still running.
            if (!rightTriggerActive && !leftTriggerActive)
            {
                if (!nonWeaponAction)
                {
                    disableAction = false;
                    placingBlock = false;
                }
            }

            getActiveItem();

            if (!disableAction)
            {
                // activeItem 0 means no trigger is held; only the swing section below can still
                // run.
                if (activeItem != 0)
                {
                    // Front block layer (references below 256): it needs an aimed target, a loaded
                    // screen for the target cell, no player standing in the cell and no block
                    // already there.
                    if (activeItem < 256)//this item can only be 8bits in the future this item may need to be increased in content
                    {
                        // Without an aimed target (actionGuide.active false), the right-stick hint
                        // is shown instead of placing anything.
                        if (actionGuide.active)
                        {
                            for (int c = 0; c < screenRects.activeScreenArray.Length; c++)
                            {
                                if (screenRects.activeScreenArray[c].i == activeBlockRef[0] && screenRects.activeScreenArray[c].j == activeBlockRef[1])//find the relevant screen by reference
                                {
                                    // A cell that any active player's body overlaps is refused. In
                                    // network games remote players are checked too.
                                    for (int d = 0; d < Game1.localPlayers.Length; d++)
                                    {
                                        if (Game1.localPlayers[d].active)//if an active player
                                        {
                                            if (Game1.localPlayers[d].boundingRect.Intersects(screenRects.activeScreenArray[c].screenBlockRects[activeBlockRef[2], activeBlockRef[3]]))//check intersection
                                            {
                                                return;
                                            }
                                        }
                                    }
                                    if (!(Game1.titleScreen.gameType == GameType.local))
                                    {
                                        for (int d = 0; d < Game1.remotePlayers.Length; d++)
                                        {
                                            if (Game1.remotePlayers[d].active)//if an active player
                                            {
                                                if (Game1.remotePlayers[d].boundingRect.Intersects(screenRects.activeScreenArray[c].screenBlockRects[activeBlockRef[2], activeBlockRef[3]]))//check intersection
                                                {
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                    //checking reference on base layer
                                    if (world.getScreenRef(activeBlockRef[0], activeBlockRef[1]) == 4 ||
                                        world.getBlockTypePlayerHit(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2], activeBlockRef[3], 0) != 0)
                                    {
                                        return;//cannot change block reference if there is a block on the nearest front layer or it is the last row in the list.
                                    }

                                    // Refuses the cell when an item anchored in rows k to k+2 and
                                    // columns l-2 to l overlaps it. Items extend up and to the
                                    // right from their anchor, so these are the anchors that can
                                    // reach the target.
                                    for (int kVector = 0; kVector <= 2; kVector++)
                                    {
                                        for (int lVector = -2; lVector <= 0; lVector++)
                                        {
                                            int referenceTask = world.getBlockReference(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] + kVector, activeBlockRef[3] + lVector, 1);
                                            if (referenceTask > 0)
                                            {
                                                itemCollisionBlock.reallocate(referenceTask, activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] + kVector, activeBlockRef[3] + lVector);
                                                if (itemCollisionBlock.getRect.Intersects(screenRects.activeScreenArray[c].screenBlockRects[activeBlockRef[2], activeBlockRef[3]]))
                                                {
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                    //disable controls and place the block and block behind from what is in the inventory ref itself
                                    placingBlock = true;
                                    // placingBlock was raised just before this call. addBlockArray
                                    // then keeps or clears it depending on what was placed.
                                    addBlockArray(screenRects, inventory, world);
                                    // References above 10 also refresh ambient lighting for the
                                    // target's screen; water updates its screen inside
                                    // addBlockArray instead.
                                    if (activeItem > 10)
                                    {
                                        Game1.screenRects.updateAmbientLightingSingleBlock(this, activeBlockRef[0]);
                                    }
                                    // Stops after the matching screen is handled.
                                    break;
                                }
                            }
                        }
                        else
                        {
                            drawHelp = true;
                        }
                    }
                    else if (activeItem < 512)
                    {
                        // Item layer (256 to 511): the footprint must be empty and the item's
                        // connection rule must hold. It also must not overlap nearby items before
                        // it is placed.
                        if (actionGuide.active)
                        {
                            for (int c = 0; c < screenRects.activeScreenArray.Length; c++)
                            {
                                if (screenRects.activeScreenArray[c].i == activeBlockRef[0] && screenRects.activeScreenArray[c].j == activeBlockRef[1])//find the relevant screen by reference
                                {
                                    // Loads the item into the scratch block at the target cell to
                                    // get its world rectangle and connection type.
                                    itemPlacementBlock.reallocate(activeItem, activeBlockRef[0], activeBlockRef[1], activeBlockRef[2], activeBlockRef[3]);
                                    Rectangle rect = itemPlacementBlock.getRect;

                                    // Footprint size in cells above and to the right of the
                                    // anchor. An 80x120 item gives kCalc 2 (rows k-2 to k) and
                                    // lCalc 2 (columns l to l+1). Anything narrower than 40 pixels
                                    // still counts as one column.
                                    int kCalc = rect.Height / 40 - 1;
                                    if (kCalc < 0)
                                        kCalc = 0;
                                    int lCalc = rect.Width / 40;
                                    if (lCalc == 0)
                                        lCalc = 1;

                                    for (int kVector = -kCalc; kVector < 1; kVector++)
                                    {
                                        for (int lVector = 0; lVector < lCalc; lVector++)
                                        {
                                            // Every footprint cell must be passable (front
                                            // collision type 0).
                                            if (world.getFrontBlockCollisionType(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] + kVector, activeBlockRef[3] + lVector) != 0)
                                            {
                                                return;
                                            }
                                        }
                                    }

                                    // Each connection type requires a different support next to
                                    // the footprint before placement.
                                    switch (itemPlacementBlock.connectionType)
                                    {
                                        case (ItemBlock.ConnectionType.floor):
                                            {
                                                // Floor items may rest on a matching item platform.
                                                // Otherwise every cell under the bottom row needs
                                                // collision type 2 or higher.
                                                if (checkForItemPlatform() == false)
                                                {
                                                    for (int lVector = 0; lVector < lCalc; lVector++)
                                                    {
                                                        if (world.getFrontBlockCollisionType(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] + 1, activeBlockRef[3] + lVector) < 2)
                                                        {
                                                            return;
                                                        }
                                                    }
                                                }
                                            }
                                            break;

                                        case (ItemBlock.ConnectionType.leftWall):
                                            {
                                                // The column left of the anchor must be solid (type
                                                // 2) on every row of the footprint.
                                                for (int kVector = -kCalc; kVector < 1; kVector++)
                                                {
                                                    if (world.getFrontBlockCollisionType(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] + kVector, activeBlockRef[3] - 1) != 2)
                                                    {
                                                        return;
                                                    }
                                                }
                                            }
                                            break;

                                        case (ItemBlock.ConnectionType.rightWall):
                                            {
                                                for (int kVector = -kCalc; kVector < 1; kVector++)
                                                {
                                                    // Column l+1 must be solid on every row of the
                                                    // footprint.
                                                    if (world.getFrontBlockCollisionType(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] + kVector, activeBlockRef[3] + 1) != 2)
                                                    {
                                                        return;
                                                    }
                                                }
                                            }
                                            break;

                                        case (ItemBlock.ConnectionType.eitherWall):
                                            {
                                                // A solid column on the left is accepted first;
                                                // otherwise a solid column just past the right edge,
                                                // at l + lCalc, is required.
                                                bool okay = true;
                                                for (int kVector = -kCalc; kVector < 1; kVector++)
                                                {
                                                    if (world.getFrontBlockCollisionType(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] + kVector, activeBlockRef[3] - 1) != 2)
                                                    {
                                                        okay = false;
                                                    }
                                                }
                                                if (okay == false)//neither other checks for okay and opposite if needed
                                                {
                                                    for (int kVector = -kCalc; kVector < 1; kVector++)
                                                    {
                                                        if (world.getFrontBlockCollisionType(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] + kVector, activeBlockRef[3] + lCalc) != 2)
                                                        {
                                                            return;
                                                        }
                                                    }
                                                }
                                            }
                                            break;

                                        case (ItemBlock.ConnectionType.ceiling):
                                            {
                                                // Row k-1, above the anchor row, must be solid
                                                // across the whole width.
                                                for (int lVector = 0; lVector < lCalc; lVector++)
                                                {
                                                    if (world.getFrontBlockCollisionType(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] - 1, activeBlockRef[3] + lVector) != 2)
                                                    {
                                                        return;
                                                    }
                                                }
                                            }
                                            break;

                                        case (ItemBlock.ConnectionType.all):
                                            {
                                                // Supports are tried in turn: item platform, floor,
                                                // the left column, column l+1, the row above, and
                                                // finally a back-layer (layer 2) block behind the
                                                // anchor. Placement is refused only when all of them
                                                // fail.
                                                bool okay = checkForItemPlatform();
                                                if (okay == false)
                                                {
                                                    okay = true;
                                                    for (int lVector = 0; lVector < lCalc; lVector++)
                                                    {
                                                        if (world.getFrontBlockCollisionType(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] + 1, activeBlockRef[3] + lVector) < 2)
                                                        {
                                                            okay = false;
                                                        }
                                                    }
                                                    if (okay == false)//neither other checks for okay and opposite if needed
                                                    {
                                                        okay = true;
                                                        for (int kVector = -kCalc; kVector < 1; kVector++)
                                                        {
                                                            if (world.getFrontBlockCollisionType(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] + kVector, activeBlockRef[3] - 1) != 2)
                                                            {
                                                                okay = false;
                                                            }
                                                        }
                                                        if (okay == false)//neither other checks for okay and opposite if needed
                                                        {
                                                            okay = true;
                                                            for (int kVector = -kCalc; kVector < 1; kVector++)
                                                            {
                                                                if (world.getFrontBlockCollisionType(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] + kVector, activeBlockRef[3] + 1) != 2)
                                                                {
                                                                    okay = false;
                                                                }
                                                            }
                                                            if (okay == false)//neither other checks for okay and opposite if needed
                                                            {
                                                                okay = true;
                                                                for (int lVector = 0; lVector < lCalc; lVector++)
                                                                {
                                                                    if (world.getFrontBlockCollisionType(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] - 1, activeBlockRef[3] + lVector) != 2)
                                                                    {
                                                                        okay = false;
                                                                    }
                                                                }
                                                                if (okay == false)//neither other checks for okay and opposite if needed
                                                                {
                                                                    okay = true;
                                                                    if (world.getBlockReference(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2], activeBlockRef[3], 2) == 0)
                                                                    {
                                                                        return;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            break;
                                            
                                        case (ItemBlock.ConnectionType.rear):
                                            {
                                                // The anchor cell must have a back-layer block.
                                                if (world.getBlockReference(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2], activeBlockRef[3], 2) == 0)
                                                {
                                                    return;
                                                }
                                            }
                                            break;

                                        // No support is required.
                                        case (ItemBlock.ConnectionType.none):
                                            break;
                                    }

                                    // Refuses overlap with any item anchored up to kCalc rows away
                                    // either way, from 4 columns left to 2 columns past the width.
                                    // The 4-column reach covers wide items extending right over
                                    // the target.
                                    for (int kVector = -kCalc; kVector <= kCalc; kVector++)
                                    {
                                        for (int lVector = -4; lVector <= lCalc + 2; lVector++)
                                        {
                                            int referenceTask = world.getBlockReference(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] + kVector, activeBlockRef[3] + lVector, 1);
                                            if (referenceTask > 0)
                                            {
                                                itemCollisionBlock.reallocate(referenceTask, activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] + kVector, activeBlockRef[3] + lVector);
                                                if (itemCollisionBlock.getRect.Intersects(itemPlacementBlock.getRect))
                                                {
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                    //disable controls and place the block and block behind from what is in the inventory ref itself
                                    placingBlock = true;
                                    // Item placement changes light sources, so static lighting and
                                    // this player's light radius are refreshed at once.
                                    addBlockArray(screenRects, inventory, world);
                                    Game1.screenRects.updateStaticLighting();
                                    changeLightStrength();
                                }
                            }
                        }
                        else
                        {
                            drawHelp = true;
                        }
                    }
                    else if (activeItem < 768)
                    {
                        // Back layer (512 to 767): placed when the screen reference is not 4 and
                        // the layer 2 cell is empty; no player or item checks apply.
                        if (actionGuide.active)
                        {
                            if (world.getScreenRef(activeBlockRef[0], activeBlockRef[1]) != 4 && world.getBlockReference(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2], activeBlockRef[3], 2) == 0)//back layer
                            {
                                placingBlock = true;
                                addBlockArray(screenRects, inventory, world);
                            }
                        }
                        else
                        {
                            drawHelp = true;
                        }
                    }
                    else if (activeItem < 1024)
                    {
                        // Layer 3 (768 to 1023): placed under the same rule as the back layer, but
                        // checking layer 3.
                        if (actionGuide.active)
                        {
                            if (world.getScreenRef(activeBlockRef[0], activeBlockRef[1]) != 4 && world.getBlockReference(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2], activeBlockRef[3], 3) == 0)//interact layer
                            {
                                placingBlock = true;
                                addBlockArray(screenRects, inventory, world);
                            }
                        }
                        else
                        {
                            drawHelp = true;
                        }
                    }
                    else if (activeItem <= 5000)//return and use weapon is for a weapon and armour etc
                    {
                        // References up to 5000 act as weapons. The pressed trigger's weapon fires
                        // only while the other hand's weapon is idle. It hits the aimed block when
                        // aiming or auto-aim is on.
                        if (leftTriggerActive && !activeWeaponRight.getWeaponActive)
                        {
                            changeEyeAnimation(2, 1000);
                            activeWeaponLeft.useWeapon(this);
                            usingLeftWeapon = true;

                            if (actionGuide.active || actionGuide.autoAim)
                            {
                                screenRects.hitBlock(this, activeWeaponLeft);
                            }
                        }
                        else if (rightTriggerActive && !activeWeaponLeft.getWeaponActive)
                        {
                            changeEyeAnimation(2, 1000);
                            activeWeaponRight.useWeapon(this);
                            usingLeftWeapon = false;

                            if (actionGuide.active || actionGuide.autoAim)
                            {
                                screenRects.hitBlock(this, activeWeaponRight);
                            }
                        }
                    }
                }
            }

            #region nonweaponaction
            // A held trigger starts an arm swing when both weapons are idle, no swing is running
            // and actions are not disabled.
            if (rightTriggerActive || leftTriggerActive)
            {
                if (!activeWeaponLeft.getWeaponActive && !activeWeaponRight.getWeaponActive && !nonWeaponAction && !disableAction)//nonweapon swing attack
                {
                    nonWeaponAction = true;

                    // Start angle: the swinging arm is set to 3 or -3. updateTorsoAnimation then
                    // steps it by 0.25 per frame until 6, 0 or -6, which takes 12 frames in every
                    // case.
                    nonWeaponActionLeftHand = leftTriggerActive;
                    if (nonWeaponActionLeftHand)
                    {
                        if (headFlip == SpriteEffects.None)
                        {
                            armRotation = 3;
                        }
                        else
                        {
                            rearArmRotation = -3;
                        }
                    }
                    else
                    {
                        if (headFlip == SpriteEffects.None)
                        {
                            rearArmRotation = -3;
                        }
                        else
                        {
                            armRotation = 3;
                        }
                    }
                    // hypotenuse becomes four fifths of the arm length in integer maths (30 gives
                    // 24). The left item is placed that far along the arm's angle plus a quarter
                    // turn.
                    if (placingItemLeft.texture != null)
                    {
                        hypotenuse = torsoArmour.appendageSourceRect.Height / 5 * 4;
                        placingItemLeftVect.X = (armVect.X + (float)(Math.Cos((armRotation + System.Math.PI / 2)) * hypotenuse));
                        placingItemLeftVect.Y = (armVect.Y + (float)(Math.Sin((armRotation + System.Math.PI / 2)) * hypotenuse));
                    }
                }
                // Unless a block is being placed, disableAction stays set until both triggers are
                // released, so one press gives one swing.
                if (!placingBlock)
                {
                    disableAction = true;//you can continue to place blocks but not to do anything else.
                }
            }
            #endregion
        }

        /// <summary>
        /// Searches the blocks below the active block for a platform, if it detects a wider platform
        /// it screws with the original plan, so this works as a secondary collision check
        /// </summary>
        private bool checkForItemPlatform()
        {
            // Looks 1 to 4 rows below and up to 4 columns left for an item platform whose top
            // equals the new item's bottom. The platform must also span the new item's full width.
            // True lets floor-type items rest on it.
            for (int kVector = 1; kVector <= 4; kVector++)
            {
                for (int lVector = -4; lVector <= 0; lVector++)
                {

                    int referenceTask = Game1.gameWorld.getBlockReference(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] + kVector, activeBlockRef[3] + lVector, 1);
                    if (referenceTask > 0)
                    {
                        itemCollisionBlock.reallocate(referenceTask, activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] + kVector, activeBlockRef[3] + lVector);
                        if (itemCollisionBlock.type == ItemBlock.BlockType.platform)
                        {
                            if (itemCollisionBlock.getRect.Y == itemPlacementBlock.getRect.Bottom)
                            {
                                if (itemCollisionBlock.getRect.X <= itemPlacementBlock.getRect.X && itemCollisionBlock.getRect.Right >= itemPlacementBlock.getRect.Right)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
        #endregion

        #region playeranimation
        /// <summary>
        /// Picks animation types and facing, advances leg, torso and eye animation, then aims the
        /// head. It must run after HandleCollisionsWorld, whose rectangle rebuild removes last
        /// frame's head bob.
        /// </summary>
        private void PlayerAnimation(GameTime gameTime)
        {
            playerInputAnimationSelection();
            animatePlayer(gameTime);
            rotateHead();
        }

        public void playerInputAnimationSelection()
        {
            #region select animation
            // States above 1 zero horizontal input, so menus and seats never show walking.
            if (state > 1)
            {
                movementVect.X = 0;
            }
            // Walking needs a step above 0.5 pixels per frame while standing.
            if (Math.Abs(movementVect.X) > 0.5 && isOnFloor)
            {
                legAnimationType = AnimationType.walking;
                // The torso copies the leg choice unless both triggers are past halfway.
                if (Game1.controllingPlayers.current[multiplayerindex].Triggers.Left < 0.5 || Game1.controllingPlayers.current[multiplayerindex].Triggers.Right < 0.5)
                {
                    animationType = AnimationType.walking;
                }
            }
            else if (!isOnFloor)
            {
                legAnimationType = AnimationType.jumping;
                if (Game1.controllingPlayers.current[multiplayerindex].Triggers.Left < 0.5 || Game1.controllingPlayers.current[multiplayerindex].Triggers.Right < 0.5)
                {
                    animationType = AnimationType.jumping;
                }
            }
            else if (isOnFloor)
            {
                legAnimationType = AnimationType.stationary;
                if (Game1.controllingPlayers.current[multiplayerindex].Triggers.Left < 0.5 || Game1.controllingPlayers.current[multiplayerindex].Triggers.Right < 0.5)
                {
                    animationType = AnimationType.stationary;
                }
            }
            // An active weapon or swing forces the action pose on the torso only; the legs keep
            // walking or jumping.
            if (activeWeaponLeft.getWeaponActive || activeWeaponRight.getWeaponActive || nonWeaponAction)
            {
                animationType = AnimationType.action;
            }
            #endregion

            // Facing is decided after the pose, so animation this frame uses the new flip.
            orientatePlayer();
        }

        public void animatePlayer(GameTime gameTime)
        {
            updateLegAnimation(gameTime);
            updateTorsoAnimation(gameTime);
            updateEyeAnimation(gameTime);
        }

        /// <summary>
        /// Fixed 48 ms per leg frame, so one 8-frame stride takes about 384 ms.
        /// </summary>
        private float getAnimationSpeed()
        {
            return 48;
        }

        private void updateLegAnimation(GameTime gameTime)
        {
            switch (legAnimationType)
            {
                case AnimationType.stationary:
                    {
                        // Frame 8 marks standing; any later walk or swim starts from frame 0
                        // through the range checks.
                        legFrame = 8;
                        legRotation = 0;
                        rearLegRotation = 0;
                        bootVect.X = flip == SpriteEffects.None ? (torsoRect.Center.X - baseBoots.sourceRect.Width * 0.75f) : (torsoRect.Center.X - baseBoots.sourceRect.Width * 0.25f);
                        bootVect.Y = position.Y - baseBoots.sourceRect.Height;

                        rearBootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 0.25f : torsoRect.Center.X - baseBoots.sourceRect.Width * 0.75f;
                        rearBootVect.Y = bootVect.Y;
                    }
                    break;

                case AnimationType.walking:
                    {
                        // The leg frame advances each time the countdown drops below zero,
                        // wrapping from 7 to 0.
                        legCount -= gameTime.ElapsedGameTime.Milliseconds;
                        if (legCount < 0)
                        {
                            legFrame++;
                            if (legFrame > 7)
                                legFrame = 0;

                            //dividing the speed over the frames
                            legCount = getAnimationSpeed();
                            // A footstep plays when leaving a frame whose leg angle is 0, such as
                            // frames 2 and 6 or the standing pose. The pitch alternates between
                            // 0.25 and 0.
                            if (legRotation == 0)
                            {
                                movementSound.Pitch = movementPitchUP ? 0f : 0.25f;
                                movementPitchUP = !movementPitchUP;
                                movementSound.Play();
                            }
                        }

                        // Catches frame 8 left by the standing pose and restarts the cycle at 0.
                        if(legFrame < 0 || legFrame > 7)
                        {
                            legFrame = 0;
                            legCount = getAnimationSpeed();
                        }
                        
                        if (legFrame == 0)
                        {
                            // Bob offsets are added to headRect.Y, which updatePosition reassigns
                            // every frame, so they never accumulate.
                            headRect.Y += 4;//up down
                            headArmourRect.Y += 4;//up down
                            legRotation = flip == SpriteEffects.None ? -0.5f : 0.5f;//feet
                            // Boot pivots are placed by fractions of a boot width left of the
                            // torso centre, mirrored when flipped. At frame 0 the front boot sits
                            // at the centre and the rear boot a full width left.
                            bootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 0f : torsoRect.Center.X - baseBoots.sourceRect.Width * 1f;
                            bootVect.Y = position.Y - baseBoots.sourceRect.Height;

                            rearBootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 1f : torsoRect.Center.X - baseBoots.sourceRect.Width * 0f;
                            rearBootVect.Y = position.Y - baseBoots.sourceRect.Height - 3;
                        }
                        else if (legFrame == 1)
                        {
                            headRect.Y += 2;//up down
                            headArmourRect.Y += 2;//up down
                            legRotation = flip == SpriteEffects.None ? -0.25f : 0.25f;
                            bootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 0.25f : torsoRect.Center.X - baseBoots.sourceRect.Width * 0.75f;
                            bootVect.Y = position.Y - baseBoots.sourceRect.Height;

                            rearBootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 0.75f : torsoRect.Center.X - baseBoots.sourceRect.Width * 0.25f;
                            rearBootVect.Y = position.Y - baseBoots.sourceRect.Height - 6;
                        }
                        else if (legFrame == 2)
                        {
                            // Frames 2 and 6 put both legs straight under the body; these are the
                            // frames after which footsteps sound.
                            legRotation = flip == SpriteEffects.None ? 0 : 0;
                            bootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 0.5f : torsoRect.Center.X - baseBoots.sourceRect.Width * 0.5f;
                            bootVect.Y = position.Y - baseBoots.sourceRect.Height;

                            rearBootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 0.5f : torsoRect.Center.X - baseBoots.sourceRect.Width * 0.5f;
                            rearBootVect.Y = position.Y - baseBoots.sourceRect.Height - 3;
                        }
                        else if (legFrame == 3)
                        {
                            headRect.Y += 2;//up down
                            headArmourRect.Y += 2;//up down
                            legRotation = flip == SpriteEffects.None ? 0.25f : -0.25f;
                            bootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 0.75f : torsoRect.Center.X - baseBoots.sourceRect.Width * 0.25f;
                            bootVect.Y = position.Y - baseBoots.sourceRect.Height;

                            rearBootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 0.25f : torsoRect.Center.X - baseBoots.sourceRect.Width * 0.75f;
                            rearBootVect.Y = position.Y - baseBoots.sourceRect.Height;
                        }
                        else if (legFrame == 4)
                        {
                            headRect.Y += 4;//up down
                            headArmourRect.Y += 4;//up down
                            // Frame 4 is the opposite extreme of frame 0, with legs swung the
                            // other way and the front boot lifted 3 pixels.
                            legRotation = flip == SpriteEffects.None ? 0.5f : -0.5f;
                            bootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 1f : torsoRect.Center.X - baseBoots.sourceRect.Width * 0f;
                            bootVect.Y = position.Y - baseBoots.sourceRect.Height - 3;

                            rearBootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 0f : torsoRect.Center.X - baseBoots.sourceRect.Width * 1f;
                            rearBootVect.Y = position.Y - baseBoots.sourceRect.Height;
                        }
                        else if (legFrame == 5)
                        {
                            headRect.Y += 2;//up down
                            headArmourRect.Y += 2;//up down
                            legRotation = flip == SpriteEffects.None ? 0.25f : -0.25f;
                            bootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 0.75f : torsoRect.Center.X - baseBoots.sourceRect.Width * 0.25f;
                            bootVect.Y = position.Y - baseBoots.sourceRect.Height - 6;

                            rearBootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 0.25f : torsoRect.Center.X - baseBoots.sourceRect.Width * 0.75f;
                            rearBootVect.Y = position.Y - baseBoots.sourceRect.Height;
                        }
                        else if (legFrame == 6)
                        {
                            legRotation = flip == SpriteEffects.None ? 0 : 0;
                            bootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 0.5f : torsoRect.Center.X - baseBoots.sourceRect.Width * 0.5f;
                            bootVect.Y = position.Y - baseBoots.sourceRect.Height - 3;

                            rearBootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 0.5f : torsoRect.Center.X - baseBoots.sourceRect.Width * 0.5f;
                            rearBootVect.Y = position.Y - baseBoots.sourceRect.Height;
                        }
                        else if (legFrame == 7)
                        {
                            headRect.Y += 2;//up down
                            headArmourRect.Y += 2;//up down
                            legRotation = flip == SpriteEffects.None ? -0.25f : 0.25f;
                            bootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 0.25f : torsoRect.Center.X - baseBoots.sourceRect.Width * 0.75f;
                            bootVect.Y = position.Y - baseBoots.sourceRect.Height;

                            rearBootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 0.75f : torsoRect.Center.X - baseBoots.sourceRect.Width * 0.25f;
                            rearBootVect.Y = position.Y - baseBoots.sourceRect.Height;
                        }

                        // The rear leg always mirrors the front leg's angle while walking.
                        rearLegRotation = -legRotation;
                    }
                    break;

                case AnimationType.jumping:
                    {
                        // Airborne out of water, the legs hold one spread pose.
                        if (!isInWater)
                        {
                            legFrame = 0;
                            legRotation = flip == SpriteEffects.None ? 0.25f : -0.25f;
                            rearLegRotation = -legRotation;
                            bootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 1f : torsoRect.Center.X - baseBoots.sourceRect.Width * 0f;
                            bootVect.Y = position.Y - baseBoots.sourceRect.Height;

                            rearBootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 0f : torsoRect.Center.X - baseBoots.sourceRect.Width * 1f;
                            rearBootVect.Y = bootVect.Y;
                        }
                        else
                        {
                            // In water the kick cycle keeps advancing. Frame 8 is caught by the
                            // range check below and restarts at 0.
                            legCount -= gameTime.ElapsedGameTime.Milliseconds;
                            if (legCount < 0)
                            {
                                legFrame++;
                                //dividing the speed over the frames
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
                                // Swim frames pair different front and rear leg angles to form a
                                // kick; rear pivots are lifted 3 or 6 pixels on some frames.
                                legRotation = flip == SpriteEffects.None ? 0.25f : -0.25f;
                                bootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 0.25f : torsoRect.Center.X + baseBoots.sourceRect.Width * 0.25f - baseBoots.sourceRect.Width;
                                bootVect.Y = position.Y - baseBoots.sourceRect.Height;

                                rearLegRotation = flip == SpriteEffects.None ? 1.25f : -1.25f;
                                rearBootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 1.25f : torsoRect.Center.X + baseBoots.sourceRect.Width * 1.25f - baseBoots.sourceRect.Width;
                                rearBootVect.Y = position.Y - baseBoots.sourceRect.Height - 6;
                            }
                            else if (legFrame == 1)
                            {
                                legRotation = flip == SpriteEffects.None ? 0.5f : -0.5f;
                                bootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 0.5f : torsoRect.Center.X + baseBoots.sourceRect.Width * 0.5f - baseBoots.sourceRect.Width;
                                bootVect.Y = position.Y - baseBoots.sourceRect.Height;

                                rearLegRotation = flip == SpriteEffects.None ? 1f : -1f;
                                rearBootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 1f : torsoRect.Center.X + baseBoots.sourceRect.Width * 1f - baseBoots.sourceRect.Width;
                                rearBootVect.Y = position.Y - baseBoots.sourceRect.Height - 3;
                            }
                            else if (legFrame == 2)
                            {
                                legRotation = flip == SpriteEffects.None ? 0.75f : -0.75f;
                                bootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 0.75f : torsoRect.Center.X + baseBoots.sourceRect.Width * 0.75f - baseBoots.sourceRect.Width;
                                bootVect.Y = position.Y - baseBoots.sourceRect.Height;

                                rearLegRotation = flip == SpriteEffects.None ? 0.75f : -0.75f;
                                rearBootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 0.75f : torsoRect.Center.X + baseBoots.sourceRect.Width * 0.75f - baseBoots.sourceRect.Width;
                                rearBootVect.Y = position.Y - baseBoots.sourceRect.Height;
                            }
                            else if (legFrame == 3)
                            {
                                legRotation = flip == SpriteEffects.None ? 1f : -1f;
                                bootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 1f : torsoRect.Center.X + baseBoots.sourceRect.Width * 1f - baseBoots.sourceRect.Width;
                                bootVect.Y = position.Y - baseBoots.sourceRect.Height - 3;

                                rearLegRotation = flip == SpriteEffects.None ? 0.5f : -0.5f;
                                rearBootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 0.5f : torsoRect.Center.X + baseBoots.sourceRect.Width * 0.5f - baseBoots.sourceRect.Width;
                                rearBootVect.Y = position.Y - baseBoots.sourceRect.Height;
                            }
                            else if (legFrame == 4)
                            {
                                legRotation = flip == SpriteEffects.None ? 1.25f : -1.25f;
                                bootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 1.25f : torsoRect.Center.X + baseBoots.sourceRect.Width * 1.25f - baseBoots.sourceRect.Width;
                                bootVect.Y = position.Y - baseBoots.sourceRect.Height - 6;

                                rearLegRotation = flip == SpriteEffects.None ? 0.25f : -0.25f;
                                rearBootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 0.25f : torsoRect.Center.X + baseBoots.sourceRect.Width * 0.25f - baseBoots.sourceRect.Width;
                                rearBootVect.Y = position.Y - baseBoots.sourceRect.Height;
                            }
                            else if (legFrame == 5)
                            {
                                legRotation = flip == SpriteEffects.None ? 1f : -1f;
                                bootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 1f : torsoRect.Center.X + baseBoots.sourceRect.Width * 1f - baseBoots.sourceRect.Width;
                                bootVect.Y = position.Y - baseBoots.sourceRect.Height - 3;

                                rearLegRotation = flip == SpriteEffects.None ? 0.5f : -0.5f;
                                rearBootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 0.5f : torsoRect.Center.X + baseBoots.sourceRect.Width * 0.5f - baseBoots.sourceRect.Width;
                                rearBootVect.Y = position.Y - baseBoots.sourceRect.Height;
                            }
                            else if (legFrame == 6)
                            {
                                legRotation = flip == SpriteEffects.None ? 0.75f : -0.75f;
                                bootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 0.75f : torsoRect.Center.X + baseBoots.sourceRect.Width * 0.75f - baseBoots.sourceRect.Width;
                                bootVect.Y = position.Y - baseBoots.sourceRect.Height;

                                rearLegRotation = flip == SpriteEffects.None ? 0.75f : -0.75f;
                                rearBootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 0.75f : torsoRect.Center.X + baseBoots.sourceRect.Width * 0.75f - baseBoots.sourceRect.Width;
                                rearBootVect.Y = position.Y - baseBoots.sourceRect.Height;
                            }
                            else if (legFrame == 7)
                            {
                                legRotation = flip == SpriteEffects.None ? 0.5f : -0.5f;
                                bootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 0.5f : torsoRect.Center.X + baseBoots.sourceRect.Width * 0.5f - baseBoots.sourceRect.Width;
                                bootVect.Y = position.Y - baseBoots.sourceRect.Height;

                                rearLegRotation = flip == SpriteEffects.None ? 1f : -1f;
                                rearBootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 1f : torsoRect.Center.X + baseBoots.sourceRect.Width * 1f - baseBoots.sourceRect.Width;
                                rearBootVect.Y = position.Y - baseBoots.sourceRect.Height - 3;
                            }
                        }
                    }
                    break;

                case AnimationType.action:
                    {
                        // During an action the legs stand at frame 0, but their rotations are left
                        // as they were.
                        legFrame = 0;
                        bootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 0.75f : torsoRect.Center.X - baseBoots.sourceRect.Width * 0.25f;
                        bootVect.Y = position.Y - baseBoots.sourceRect.Height;

                        rearBootVect.X = flip == SpriteEffects.None ? torsoRect.Center.X - baseBoots.sourceRect.Width * 0.25f : torsoRect.Center.X - baseBoots.sourceRect.Width * 0.75f;
                        rearBootVect.Y = bootVect.Y;
                    }
                    break;
            }
        }

        private void updateTorsoAnimation(GameTime gameTime)
        {
            switch (animationType)
            {
                case AnimationType.stationary:
                    {
                        // Standing: frame 8, both arms hanging at angle 0, pivots at their rest
                        // offsets.
                        torsoFrame = 8;
                        armRotation = 0;
                        rearArmRotation = 0;

                        armVect.X = headFlip == SpriteEffects.None ? torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 4 : torsoRect.Center.X - 3;
                        armVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                        rearArmVect.X = headFlip == SpriteEffects.None ? torsoRect.Center.X - 3 : torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 4;
                        rearArmVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;

                    }
                    break;

                case AnimationType.walking:
                    {
                        // Walking arms copy legFrame, swing opposite each other and shift their
                        // pivots a few pixels with the stride.
                        torsoFrame = legFrame; //this frames are supposed to match in terms of changing from one leg frame to next so upper and lower body match up

                        if (torsoFrame == 0)
                        {
                            armRotation = headFlip == SpriteEffects.None ? 0.5f : -0.5f;
                            rearArmRotation = headFlip == SpriteEffects.None ? -0.5f : 0.5f;
                            armVect.X = headFlip == SpriteEffects.None ? torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 4 : torsoRect.Center.X - 2;
                            armVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                            rearArmVect.X = headFlip == SpriteEffects.None ? torsoRect.Center.X - 3 : torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 4;
                            rearArmVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                        }
                        else if (torsoFrame == 1)
                        {
                            armRotation = headFlip == SpriteEffects.None ? 0.25f : -0.25f;
                            rearArmRotation = headFlip == SpriteEffects.None ? -0.25f : 0.25f;
                            armVect.X = headFlip == SpriteEffects.None ? torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 6 : torsoRect.Center.X - 4;
                            armVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                            rearArmVect.X = headFlip == SpriteEffects.None ? torsoRect.Center.X - 4 : torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 6;
                            rearArmVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                        }
                        else if (torsoFrame == 2)
                        {
                            armRotation = headFlip == SpriteEffects.None ? 0 : 0;
                            rearArmRotation = headFlip == SpriteEffects.None ? 0 : 0;
                            armVect.X = headFlip == SpriteEffects.None ? torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 8 : torsoRect.Center.X - 6;
                            armVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                            rearArmVect.X = headFlip == SpriteEffects.None ? torsoRect.Center.X - 5 : torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 8;
                            rearArmVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                        }
                        else if (torsoFrame == 3)
                        {
                            armRotation = headFlip == SpriteEffects.None ? -0.25f : 0.25f;
                            rearArmRotation = headFlip == SpriteEffects.None ? 0.25f : -0.25f;
                            armVect.X = headFlip == SpriteEffects.None ? torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 10 : torsoRect.Center.X - 8;
                            armVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                            rearArmVect.X = headFlip == SpriteEffects.None ? torsoRect.Center.X - 6 : torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 10;
                            rearArmVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                        }
                        else if (torsoFrame == 4)
                        {
                            armRotation = headFlip == SpriteEffects.None ? -0.5f : 0.5f;
                            rearArmRotation = headFlip == SpriteEffects.None ? 0.5f : -0.5f;
                            armVect.X = headFlip == SpriteEffects.None ? torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 12 : torsoRect.Center.X - 10;
                            armVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                            rearArmVect.X = headFlip == SpriteEffects.None ? torsoRect.Center.X - 7 : torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 12;
                            rearArmVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                        }
                        else if (torsoFrame == 5)
                        {
                            armRotation = headFlip == SpriteEffects.None ? -0.25f : 0.25f;
                            rearArmRotation = headFlip == SpriteEffects.None ? 0.25f : -0.25f;
                            armVect.X = headFlip == SpriteEffects.None ? torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 10 : torsoRect.Center.X - 8;
                            armVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                            rearArmVect.X = headFlip == SpriteEffects.None ? torsoRect.Center.X - 6 : torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 10;
                            rearArmVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                        }
                        else if (torsoFrame == 6)
                        {
                            armRotation = headFlip == SpriteEffects.None ? 0 : 0;
                            rearArmRotation = headFlip == SpriteEffects.None ? 0 : 0;
                            armVect.X = headFlip == SpriteEffects.None ? torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 8 : torsoRect.Center.X - 6;
                            armVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                            rearArmVect.X = headFlip == SpriteEffects.None ? torsoRect.Center.X - 5 : torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 8;
                            rearArmVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                        }
                        else if (torsoFrame == 7)
                        {
                            armRotation = headFlip == SpriteEffects.None ? 0.25f : -0.25f;
                            rearArmRotation = headFlip == SpriteEffects.None ? -0.25f : 0.25f;
                            armVect.X = headFlip == SpriteEffects.None ? torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 6 : torsoRect.Center.X - 4;
                            armVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                            rearArmVect.X = headFlip == SpriteEffects.None ? torsoRect.Center.X - 4 : torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 6;
                            rearArmVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                        }
                    }
                    break;

                case AnimationType.jumping:
                    {
                        // Airborne torso frame is 9. Out of water both arms are raised to an angle
                        // of 2, mirrored.
                        torsoFrame = 9;

                        if (!isInWater)
                        {
                            armRotation = headFlip == SpriteEffects.None ? 2f : -2;
                            rearArmRotation = -armRotation;
                        }
                        else
                        {
                            // In water the arms follow the leg frame, sweeping from 1.5 down to 1
                            // and back, with the same head bob as walking.
                            torsoFrame = legFrame;//underwater movement correlates with leg frames.

                            if (torsoFrame == 0)
                            {
                                headRect.Y += 4; // moves head up and down
                                headArmourRect.Y += 4;// moves head up and down
                                armRotation = headFlip == SpriteEffects.None ? 1.5f : -1.5f;
                                rearArmRotation = headFlip == SpriteEffects.None ? -1.5f : 1.5f;
                            }
                            else if (torsoFrame == 1)
                            {
                                headRect.Y += 2; // moves head up and down
                                headArmourRect.Y += 2;// moves head up and down
                                armRotation = headFlip == SpriteEffects.None ? 1.375f : -1.375f;
                                rearArmRotation = headFlip == SpriteEffects.None ? -1.375f : 1.375f;
                            }
                            else if (torsoFrame == 2)
                            {
                                armRotation = headFlip == SpriteEffects.None ? 1.25f : -1.25f;
                                rearArmRotation = headFlip == SpriteEffects.None ? -1.25f : 1.25f;
                            }
                            else if (torsoFrame == 3)
                            {
                                headRect.Y += 2; // moves head up and down
                                headArmourRect.Y += 2;// moves head up and down
                                armRotation = headFlip == SpriteEffects.None ? 1.125f : -1.125f;
                                rearArmRotation = headFlip == SpriteEffects.None ? -1.125f : 1.125f;
                            }
                            else if (torsoFrame == 4)
                            {
                                headRect.Y += 4; // moves head up and down
                                headArmourRect.Y += 4;// moves head up and down
                                armRotation = headFlip == SpriteEffects.None ? 1f : -1f;
                                rearArmRotation = headFlip == SpriteEffects.None ? -1f : 1f;
                            }
                            else if (torsoFrame == 5)
                            {
                                headRect.Y += 2; // moves head up and down
                                headArmourRect.Y += 2;// moves head up and down
                                armRotation = headFlip == SpriteEffects.None ? 1.125f : -1.125f;
                                rearArmRotation = headFlip == SpriteEffects.None ? -1.125f : 1.125f;
                            }
                            else if (torsoFrame == 6)
                            {
                                armRotation = headFlip == SpriteEffects.None ? 1.25f : -1.25f;
                                rearArmRotation = headFlip == SpriteEffects.None ? -1.25f : 1.25f;
                            }
                            else if (torsoFrame == 7)
                            {
                                headRect.Y += 2; // moves head up and down
                                headArmourRect.Y += 2;// moves head up and down
                                armRotation = headFlip == SpriteEffects.None ? 1.375f : -1.375f;
                                rearArmRotation = headFlip == SpriteEffects.None ? -1.375f : 1.375f;
                            }
                        }

                        // Arm pivots return to their rest offsets in every airborne frame.
                        armVect.X = headFlip == SpriteEffects.None ? torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 4 : torsoRect.Center.X - 3;
                        armVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                        rearArmVect.X = headFlip == SpriteEffects.None ? torsoRect.Center.X - 3 : torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 4;
                        rearArmVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                    }
                    break;

                case AnimationType.action:
                    {
                        // Action keeps the torso frame in step with the legs.
                        torsoFrame = legFrame;

                        if (nonWeaponAction)
                        {
                            if (nonWeaponActionLeftHand)
                            {
                                if (headFlip == SpriteEffects.None)
                                {
                                    // The left-hand swing turns the front arm by 0.25 per frame
                                    // and carries the left item along at hypotenuse distance. It
                                    // ends at 6.
                                    armRotation += 0.25f;
                                    placingItemLeftVect.X = (armVect.X + (float)(Math.Cos((armRotation + System.Math.PI / 2)) * hypotenuse));
                                    placingItemLeftVect.Y = (armVect.Y + (float)(Math.Sin((armRotation + System.Math.PI / 2)) * hypotenuse));
                                    if (armRotation >= 6)
                                    {
                                        nonWeaponAction = false;
                                    }

                                }
                                else
                                {
                                    rearArmRotation -= 0.25f;
                                    placingItemLeftVect.X = (rearArmVect.X + (float)(Math.Cos((rearArmRotation + System.Math.PI / 2)) * hypotenuse));
                                    placingItemLeftVect.Y = (rearArmVect.Y + (float)(Math.Sin((rearArmRotation + System.Math.PI / 2)) * hypotenuse));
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
                                    // The right-hand swing starts at -3 and ends at 0, still 12
                                    // frames.
                                    rearArmRotation += 0.25f;
                                    placingItemRightVect.X = (rearArmVect.X + (float)(Math.Cos((rearArmRotation + System.Math.PI / 2)) * hypotenuse));
                                    placingItemRightVect.Y = (rearArmVect.Y + (float)(Math.Sin((rearArmRotation + System.Math.PI / 2)) * hypotenuse));
                                    if (rearArmRotation >= 0)
                                    {
                                        nonWeaponAction = false;
                                    }

                                }
                                else
                                {
                                    armRotation -= 0.25f;
                                    placingItemRightVect.X = (armVect.X + (float)(Math.Cos((armRotation + System.Math.PI / 2)) * hypotenuse));
                                    placingItemRightVect.Y = (armVect.Y + (float)(Math.Sin((armRotation + System.Math.PI / 2)) * hypotenuse));
                                    if (armRotation <= -0)
                                    {
                                        nonWeaponAction = false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Weapon actions start with both arms at angle 0; the weapon code may
                            // then set them.
                            armRotation = headFlip == SpriteEffects.None ? 0f : 0f;
                            rearArmRotation = -armRotation;
                        }

                        armVect.X = headFlip == SpriteEffects.None ? torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 4 : torsoRect.Center.X - 3;
                        armVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                        rearArmVect.X = headFlip == SpriteEffects.None ? torsoRect.Center.X - 3 : torsoRect.Center.X - baseTorso.appendageSourceRect.Width + 4;
                        rearArmVect.Y = torsoRect.Y + torsoRect.Height * 0.25f;
                    }
                    break;
            }
        }

        /// <summary>
        /// Alternates between a blink (frame 1, 160 ms) and a resting frame held for a random 160
        /// to 2999 ms: frame 4 while placing, 6 in water, otherwise 0. A frame forced by
        /// changeEyeAnimation lasts its given time, then blinks, then returns to the resting cycle.
        /// </summary>
        private void updateEyeAnimation(GameTime gameTime)
        {
            eyeCount -= gameTime.ElapsedGameTime.Milliseconds;
            if (eyeCount <= 0)
            {
                if (eyeAnimation == 1)
                {
                    eyeCount = Game1.random.Next(160, 3000);

                    if (placingBlock)
                    {
                        eyeAnimation = 4;
                    }
                    else if (isInWater)
                    {
                        eyeAnimation = 6;
                    }
                    else
                    {
                        eyeAnimation = 0;
                    }
                }
                else
                {
                    eyeAnimation = 1;
                    eyeCount = 160;
                }

                // Moves the source rectangle to the chosen frame in the 10-frame sheet.
                eyesSource.X = eyesFrameWidth * eyeAnimation;
            }
        }

        /// <summary>
        /// Forces an eye frame for the given milliseconds, e.g. frame 4 for 2000 ms after a jump.
        /// </summary>
        private void changeEyeAnimation(int animation, float time)
        {
            eyeCount = time;
            eyeAnimation = animation;
            eyesSource.X = eyesFrameWidth * eyeAnimation;
        }

        /// <summary>
        /// Body facing follows the sign of the left stick and holds when the stick is centred.
        /// Weapon orientation follows the aim direction, or the body facing when the aim has no
        /// horizontal part. Nothing changes while the inventory is open.
        /// </summary>
        private void orientatePlayer()
        {
            if (!inventory.getInventoryActive)
            {
                if (Game1.controllingPlayers.current[multiplayerindex].ThumbSticks.Left.X < 0)
                {
                    flip = SpriteEffects.FlipHorizontally;

                }
                if (Game1.controllingPlayers.current[multiplayerindex].ThumbSticks.Left.X > 0)
                {
                    flip = SpriteEffects.None;

                }

                if (actionGuide.positionVect.X < 0)
                {
                    activeWeaponLeft.setOrientationLeft = true;
                    activeWeaponRight.setOrientationLeft = true;
                }
                else if (actionGuide.positionVect.X > 0)
                {
                    activeWeaponLeft.setOrientationLeft = false;
                    activeWeaponRight.setOrientationLeft = false;
                }
                else
                {
                    activeWeaponLeft.setOrientationLeft = flip == SpriteEffects.None ? false : true;
                    activeWeaponRight.setOrientationLeft = flip == SpriteEffects.None ? false : true;
                }
            }
        }

        private void rotateHead()
        {
            // The head follows the aim only while no inventory, weapon or swing is active; weapons
            // call weaponRotateHead instead.
            if (!inventory.getInventoryActive && !activeWeaponLeft.getWeaponActive && !activeWeaponRight.getWeaponActive && !nonWeaponAction)
            {
                Vector2 normalVect = actionGuide.positionVect;
                normalVect.Normalize();
                // After normalising, |x| of 0.5 or less means the aim is within 30 degrees of
                // straight up or down. The head then stays level and matches the body facing.
                if (normalVect.X > 0.5)
                {
                    headFlip = SpriteEffects.None;
                    headRotation = (float)Math.Atan2(-normalVect.Y, normalVect.X);
                }
                else if (normalVect.X < -0.5)
                {
                    headFlip = SpriteEffects.FlipHorizontally;
                    headRotation = (float)Math.Atan2(normalVect.Y, -normalVect.X);
                }
                else
                {
                    headRotation = 0;
                    headFlip = flip;
                }
            }
        }

        /// <summary>
        /// Turns the head only when the weapon direction is more than 20 pixels sideways. A zero
        /// vector resets it, and a small non-zero X leaves the head unchanged.
        /// </summary>
        public void weaponRotateHead(Vector2 direction)
        {
            if (direction.X > 20)
            {
                headFlip = SpriteEffects.None;
                headRotation = (float)Math.Atan2(direction.Y, direction.X);
            }
            else if (direction.X < -20)
            {
                headFlip = SpriteEffects.FlipHorizontally;
                headRotation = (float)Math.Atan2(-direction.Y, -direction.X);
            }
            else if (direction.X == 0 && direction.Y == 0)
            {
                headRotation = 0;
                headFlip = flip;
            }
        }
        #endregion

        #region player draw features
        /// <summary>
        /// States 4 and 5 have their own drawing. State 7 draws nothing here, because the preview
        /// comes from drawClothingSelection.
        /// </summary>
        public void draw()
        {
            switch (state)
            {
                case 0:
                    drawNormal();
                    break;
                case 1:
                    drawNormal();
                    break;
                case 2:
                    drawNormal();
                    break;
                case 3:
                    drawNormal();
                    break;
                case 4:
                    drawAlt();
                    break;
                case 5:
                    drawTransporting();
                    break;
                case 6:
                    drawNormal();
                    break;
                case 7:
                    break;
            }
        }
        /// <summary>
        /// Draws from back to front: rear arm, the hand item or weapon behind the body, rear boot,
        /// pelvis, front boot, torso, head and eyes, head armour, the front-hand item or weapon,
        /// front arm. Pivot vectors are offset to the rotation origin for drawing and restored
        /// afterwards, because other methods read them.
        /// </summary>
        public void drawNormal()
        {
            rearArmVect.X += baseTorso.appendageSourceRect.Width / 2;
            Game1.spriteBatch.Draw(baseTorso.appendageTexture, rearArmVect, baseTorso.appendageSourceRect, skinColor, rearArmRotation, baseTorso.appendageRotationVect, 1, headFlip, 0);
            // The rear arm is drawn in skinColor and then again in Game1.shadowColorA, so only
            // rear limbs carry the shadow tint.
            Game1.spriteBatch.Draw(baseTorso.appendageTexture, rearArmVect, baseTorso.appendageSourceRect, Game1.shadowColorA, rearArmRotation, baseTorso.appendageRotationVect, 1, headFlip, 0);
            // Worn armour is drawn only above the slot's default reference; rear armour pieces use
            // Game1.shadowColor.
            if (torsoArmour.reference > 6001)
            {
                Game1.spriteBatch.Draw(torsoArmour.appendageTexture, rearArmVect, torsoArmour.appendageSourceRect, Game1.shadowColor, rearArmRotation, torsoArmour.appendageRotationVect, 1, headFlip, 0);
            }
            rearArmVect.X -= baseTorso.appendageSourceRect.Width / 2;

            // Facing right, the right hand is behind the body; facing left, the left hand is.
            if (headFlip == SpriteEffects.None)
            {
                if (activeWeaponRight.reference != 0)
                {
                    activeWeaponRight.draw(Game1.spriteBatch, this);
                }
                else
                {
                    if (placingItemRight.getReference != 0)
                    {
                        placingItemRight.drawCarriedItem(Game1.spriteBatch, placingItemRightVect, Game1.shadowColor, rearArmRotation + (headFlip == SpriteEffects.None ? (float)(Math.PI) / 2 : (float)(-Math.PI) / 2), headFlip);
                    }
                }
            }
            else
            {
                if (activeWeaponLeft.reference != 0)
                {
                    activeWeaponLeft.draw(Game1.spriteBatch, this);
                }
                else
                {
                    if (placingItemLeft.getReference != 0)
                    {
                        placingItemLeft.drawCarriedItem(Game1.spriteBatch, placingItemLeftVect, Game1.shadowColor, rearArmRotation + (headFlip == SpriteEffects.None ? (float)(Math.PI) / 2 : (float)(-Math.PI) / 2), headFlip);
                    }
                }
            }




            // Boots rotate around their source centre, so the pivot moves by half the boot size
            // before drawing.
            rearBootVect.X += baseBoots.sourceRect.Width / 2;
            rearBootVect.Y += baseBoots.sourceRect.Height / 2;
            Game1.spriteBatch.Draw(this.baseBoots.texture, rearBootVect, this.baseBoots.sourceRect, skinColor, rearLegRotation, baseBoots.appendageRotationVect, 1, flip, 0);
            Game1.spriteBatch.Draw(this.baseBoots.texture, rearBootVect, this.baseBoots.sourceRect, Game1.shadowColor, rearLegRotation, baseBoots.appendageRotationVect, 1, flip, 0);
            if (bootArmour.reference > 8000)
            {
                Game1.spriteBatch.Draw(bootArmour.texture, rearBootVect, bootArmour.sourceRect, Game1.shadowColor, rearLegRotation, bootArmour.appendageRotationVect, 1, flip, 0);
            }
            rearBootVect.X -= baseBoots.sourceRect.Width / 2;
            rearBootVect.Y -= baseBoots.sourceRect.Height / 2;

            
            Game1.spriteBatch.Draw(basePelvis.texture, torsoRect, basePelvis.sourceRect, skinColor, 0, Vector2.Zero, flip, 0);
            if (legArmour.reference > 7001)
            {
                Game1.spriteBatch.Draw(legArmour.texture, torsoRect, legArmour.sourceRect, Color.White, 0, Vector2.Zero, flip, 0);
            }


            bootVect.X += baseBoots.sourceRect.Width / 2;
            bootVect.Y += baseBoots.sourceRect.Height / 2;
            Game1.spriteBatch.Draw(this.baseBoots.texture, bootVect, this.baseBoots.sourceRect, skinColor, legRotation, baseBoots.appendageRotationVect, 1, flip, 0);
            if (bootArmour.reference > 8000)
            {
                Game1.spriteBatch.Draw(bootArmour.texture, bootVect, bootArmour.sourceRect, Color.White, legRotation, bootArmour.appendageRotationVect, 1, flip, 0);
            }
            bootVect.X -= baseBoots.sourceRect.Width / 2;
            bootVect.Y -= baseBoots.sourceRect.Height / 2;


            Game1.spriteBatch.Draw(baseTorso.texture, torsoRect, baseTorso.sourceRect, skinColor, 0, Vector2.Zero, headFlip, 0);
            if (torsoArmour.reference > 6001)
            {
                Game1.spriteBatch.Draw(torsoArmour.texture, torsoRect, torsoArmour.sourceRect, Color.White, 0, Vector2.Zero, headFlip, 0);
            }

            // Head and eyes share the head rectangle and origin, so the eye frame turns with the
            // head.
            headRect.X += headRect.Width / 2;
            headRect.Y += headRect.Height / 2;
            Game1.spriteBatch.Draw(baseHead.texture, headRect, baseHead.sourceRect, skinColor, headRotation, headOriginVect, headFlip, 0);
            Game1.spriteBatch.Draw(eyes, headRect, eyesSource, skinColor, headRotation, headOriginVect, headFlip, 0);
            headRect.X -= headRect.Width / 2;
            headRect.Y -= headRect.Height / 2;
            if (headArmour.reference != 5001)
            {
                headArmourRect.X += headArmourRect.Width / 2;
                headArmourRect.Y += headArmourRect.Height / 2;
                Game1.spriteBatch.Draw(headArmour.texture, headArmourRect, headArmour.sourceRect, Color.White, headRotation, headArmourSource, headFlip, 0);
                headArmourRect.X -= headArmourRect.Width / 2;
                headArmourRect.Y -= headArmourRect.Height / 2;
            }



            // The hand in front of the body is drawn after the head, so its item overlaps the
            // torso.
            if (headFlip == SpriteEffects.None)
            {
                if (activeWeaponLeft.reference != 0)
                {
                    activeWeaponLeft.draw(Game1.spriteBatch, this);
                }
                else
                {
                    if (placingItemLeft.getReference != 0)
                    {
                        placingItemLeft.drawCarriedItem(Game1.spriteBatch, placingItemLeftVect, Color.White, armRotation + (headFlip == SpriteEffects.None ? (float)(Math.PI) / 2 : (float)(-Math.PI) / 2), headFlip);
                    }
                }
            }
            else
            {
                if (activeWeaponRight.reference != 0)
                {
                    activeWeaponRight.draw(Game1.spriteBatch, this);
                }
                else
                {
                    if (placingItemRight.getReference != 0)
                    {
                        placingItemRight.drawCarriedItem(Game1.spriteBatch, placingItemRightVect, Color.White, armRotation + (headFlip == SpriteEffects.None ? (float)(Math.PI) / 2 : (float)(-Math.PI) / 2), headFlip);
                    }
                }
            }



            // The front arm is drawn last so it covers the held item's grip.
            armVect.X += baseTorso.appendageSourceRect.Width / 2;
            Game1.spriteBatch.Draw(baseTorso.appendageTexture, armVect, baseTorso.appendageSourceRect, skinColor, armRotation, baseTorso.appendageRotationVect, 1, headFlip, 0);
            if (torsoArmour.reference > 6001)
            {
                Game1.spriteBatch.Draw(torsoArmour.appendageTexture, armVect, torsoArmour.appendageSourceRect, Color.White, armRotation, torsoArmour.appendageRotationVect, 1, headFlip, 0);
            }
            armVect.X -= baseTorso.appendageSourceRect.Width / 2;
        }

        /// <summary>
        /// Same body layers as drawNormal, without held items or weapons; used while seated.
        /// </summary>
        public void drawAlt()
        {
            rearArmVect.X += baseTorso.appendageSourceRect.Width / 2;
            Game1.spriteBatch.Draw(baseTorso.appendageTexture, rearArmVect, baseTorso.appendageSourceRect, skinColor, rearArmRotation, baseTorso.appendageRotationVect, 1, headFlip, 0);
            Game1.spriteBatch.Draw(baseTorso.appendageTexture, rearArmVect, baseTorso.appendageSourceRect, Game1.shadowColorA, rearArmRotation, baseTorso.appendageRotationVect, 1, headFlip, 0);
            if (torsoArmour.reference > 6001)
            {
                Game1.spriteBatch.Draw(torsoArmour.appendageTexture, rearArmVect, torsoArmour.appendageSourceRect, Game1.shadowColor, rearArmRotation, torsoArmour.appendageRotationVect, 1, headFlip, 0);
            }
            rearArmVect.X -= baseTorso.appendageSourceRect.Width / 2;
            

            rearBootVect.X += baseBoots.sourceRect.Width / 2;
            rearBootVect.Y += baseBoots.sourceRect.Height / 2;
            Game1.spriteBatch.Draw(this.baseBoots.texture, rearBootVect, this.baseBoots.sourceRect, skinColor, rearLegRotation, baseBoots.appendageRotationVect, 1, flip, 0);
            Game1.spriteBatch.Draw(this.baseBoots.texture, rearBootVect, this.baseBoots.sourceRect, Game1.shadowColor, rearLegRotation, baseBoots.appendageRotationVect, 1, flip, 0);
            if (bootArmour.reference > 8000)
            {
                Game1.spriteBatch.Draw(bootArmour.texture, rearBootVect, bootArmour.sourceRect, Game1.shadowColor, rearLegRotation, bootArmour.appendageRotationVect, 1, flip, 0);
            }
            rearBootVect.X -= baseBoots.sourceRect.Width / 2;
            rearBootVect.Y -= baseBoots.sourceRect.Height / 2;


            Game1.spriteBatch.Draw(basePelvis.texture, torsoRect, basePelvis.sourceRect, skinColor, 0, Vector2.Zero, flip, 0);
            if (legArmour.reference > 7001)
            {
                Game1.spriteBatch.Draw(legArmour.texture, torsoRect, legArmour.sourceRect, Color.White, 0, Vector2.Zero, flip, 0);
            }


            bootVect.X += baseBoots.sourceRect.Width / 2;
            bootVect.Y += baseBoots.sourceRect.Height / 2;
            Game1.spriteBatch.Draw(this.baseBoots.texture, bootVect, this.baseBoots.sourceRect, skinColor, legRotation, baseBoots.appendageRotationVect, 1, flip, 0);
            if (bootArmour.reference > 8000)
            {
                Game1.spriteBatch.Draw(bootArmour.texture, bootVect, bootArmour.sourceRect, Color.White, legRotation, bootArmour.appendageRotationVect, 1, flip, 0);
            }
            bootVect.X -= baseBoots.sourceRect.Width / 2;
            bootVect.Y -= baseBoots.sourceRect.Height / 2;


            Game1.spriteBatch.Draw(baseTorso.texture, torsoRect, baseTorso.sourceRect, skinColor, 0, Vector2.Zero, headFlip, 0);
            if (torsoArmour.reference > 6001)
            {
                Game1.spriteBatch.Draw(torsoArmour.texture, torsoRect, torsoArmour.sourceRect, Color.White, 0, Vector2.Zero, headFlip, 0);
            }

            headRect.X += headRect.Width / 2;
            headRect.Y += headRect.Height / 2;
            Game1.spriteBatch.Draw(baseHead.texture, headRect, baseHead.sourceRect, skinColor, headRotation, headOriginVect, headFlip, 0);
            Game1.spriteBatch.Draw(eyes, headRect, eyesSource, skinColor, headRotation, headOriginVect, headFlip, 0);
            headRect.X -= headRect.Width / 2;
            headRect.Y -= headRect.Height / 2;
            if (headArmour.reference != 5001)
            {
                headArmourRect.X += headArmourRect.Width / 2;
                headArmourRect.Y += headArmourRect.Height / 2;
                Game1.spriteBatch.Draw(headArmour.texture, headArmourRect, headArmour.sourceRect, Color.White, headRotation, headArmourSource, headFlip, 0);
                headArmourRect.X -= headArmourRect.Width / 2;
                headArmourRect.Y -= headArmourRect.Height / 2;
            }



            armVect.X += baseTorso.appendageSourceRect.Width / 2;
            Game1.spriteBatch.Draw(baseTorso.appendageTexture, armVect, baseTorso.appendageSourceRect, skinColor, armRotation, baseTorso.appendageRotationVect, 1, headFlip, 0);
            if (torsoArmour.reference > 6001)
            {
                Game1.spriteBatch.Draw(torsoArmour.appendageTexture, armVect, torsoArmour.appendageSourceRect, Color.White, armRotation, torsoArmour.appendageRotationVect, 1, headFlip, 0);
            }
            armVect.X -= baseTorso.appendageSourceRect.Width / 2;
        }

        public void drawActivatedBlock()
        {
            // Once the player aims, the guide is drawn and the right-stick hint is cleared until
            // another placement is tried without aiming.
            if (actionGuide.active)
            {
                actionGuide.draw(Game1.spriteBatch);
                drawHelp = false;
            }
            else if(actionGuide.autoAim)
            {
                actionGuide.drawAutoAim(Game1.spriteBatch, activeRect);
            }
            actionGuide.drawInteractionButton(Game1.spriteBatch);
            drawRightStickHelp(Game1.spriteBatch);
        }

        private void updateRightStickHelp(GameTime gameTime)
        {
            // Every 32 ms the hint moves one pixel, reversing at ±3, so the bob takes about 12
            // steps per full cycle.
            interactionFloatTimer -= gameTime.ElapsedGameTime.Milliseconds;
            if (interactionFloatTimer <= 0)
            {
                interactionFloatTimer += 32;
                interactionYMod += floatUp ? -1 : 1;
                if (Math.Abs(interactionYMod) >= maxYMod) floatUp = !floatUp;
            }
        }

        private void drawRightStickHelp(SpriteBatch spriteBatch)
        {
            if (drawHelp)
            {
                // The hint is centred over the body and raised one and a half texture heights
                // above it, plus the bob.
                rightStickHelpVect.X = boundingRect.Center.X - rightStickHelp.Width / 2;
                rightStickHelpVect.Y = boundingRect.Y - rightStickHelp.Height * 1.5f + interactionYMod;
                spriteBatch.Draw(rightStickHelp, rightStickHelpVect, Color.White);
            }
        }

        /// <summary>
        /// Runs every frame while seated. It rebuilds rectangles, lowers both arms, then sets
        /// facing, seat position and a bent-leg pose from the reference in itemInteractionBlock.
        /// References not listed leave the position unchanged.
        /// </summary>
        private void updateSitting()
        {
            updateArmourRects();
            armRotation = 0;
            rearArmRotation = 0;
            switch (itemInteractionBlock.reference)
            {
                case 296:
                    flip = SpriteEffects.FlipHorizontally;
                    headFlip = SpriteEffects.FlipHorizontally;
                    // Left-facing seats anchor to the seat's right edge. A right edge of 1200 with
                    // a 20-pixel body gives X = 1200 - 40 - 10 = 1150, with the feet 30 pixels
                    // above the seat bottom.
                    position.Y = itemInteractionBlock.getRect.Bottom - 30;
                    position.X = itemInteractionBlock.getRect.Right - boundingRect.Width * 2 - 10;

                    // torsoRect comes from updateArmourRects at the top of this call, before
                    // position was set for the seat. The two agree from the second seated frame
                    // on.
                    bootVect.X = torsoRect.X + 6;
                    bootVect.Y = torsoRect.Bottom - 23;
                    rearBootVect.X = torsoRect.X - 4;
                    rearBootVect.Y = torsoRect.Bottom - 23;
                    // Both legs are turned 1.5 radians, about 86 degrees, forward from the hip.
                    legRotation = 1.5f;
                    rearLegRotation = 1.5f;
                    break;

                case 297:
                    flip = SpriteEffects.None;
                    headFlip = SpriteEffects.None;
                    position.Y = itemInteractionBlock.getRect.Bottom - 30;
                    // Right-facing seats anchor to the seat's left edge plus an offset, here 10
                    // pixels.
                    position.X = itemInteractionBlock.getRect.X + 10;

                    bootVect.X = torsoRect.X + 20;
                    bootVect.Y = torsoRect.Bottom - 22;
                    rearBootVect.X = torsoRect.X + 30;
                    rearBootVect.Y = torsoRect.Bottom - 22;
                    legRotation = -1.5f;
                    rearLegRotation = -1.5f;
                break;

                case 298:
                    flip = SpriteEffects.FlipHorizontally;
                    headFlip = SpriteEffects.FlipHorizontally;
                    // These seats put the feet 20 pixels above the seat bottom and use 20-pixel
                    // horizontal offsets.
                    position.Y = itemInteractionBlock.getRect.Bottom - 20;
                    position.X = itemInteractionBlock.getRect.Right - boundingRect.Width * 2 - 20;

                    bootVect.X = torsoRect.X + 6;
                    bootVect.Y = torsoRect.Bottom - 23;
                    rearBootVect.X = torsoRect.X - 4;
                    rearBootVect.Y = torsoRect.Bottom - 23;
                    legRotation = 1.5f;
                    rearLegRotation = 1.5f;
                    break;

                case 299:
                    flip = SpriteEffects.None;
                    headFlip = SpriteEffects.None;
                    position.Y = itemInteractionBlock.getRect.Bottom - 20;
                    position.X = itemInteractionBlock.getRect.X + 20;

                    bootVect.X = torsoRect.X + 20;
                    bootVect.Y = torsoRect.Bottom - 22;
                    rearBootVect.X = torsoRect.X + 30;
                    rearBootVect.Y = torsoRect.Bottom - 22;
                    legRotation = -1.5f;
                    rearLegRotation = -1.5f;
                break;

                case 300:
                    flip = SpriteEffects.FlipHorizontally;
                    headFlip = SpriteEffects.FlipHorizontally;
                    position.Y = itemInteractionBlock.getRect.Bottom - 30;
                    position.X = itemInteractionBlock.getRect.Right - boundingRect.Width * 2 - 10;

                    bootVect.X = torsoRect.X + 6;
                    bootVect.Y = torsoRect.Bottom - 23;
                    rearBootVect.X = torsoRect.X - 4;
                    rearBootVect.Y = torsoRect.Bottom - 23;
                    legRotation = 1.5f;
                    rearLegRotation = 1.5f;
                    break;


                case 301:
                    flip = SpriteEffects.None;
                    headFlip = SpriteEffects.None;
                    position.Y = itemInteractionBlock.getRect.Bottom - 30;
                    position.X = itemInteractionBlock.getRect.X + 10;

                    bootVect.X = torsoRect.X + 20;
                    bootVect.Y = torsoRect.Bottom - 22;
                    rearBootVect.X = torsoRect.X + 30;
                    rearBootVect.Y = torsoRect.Bottom - 22;
                    legRotation = -1.5f;
                    rearLegRotation = -1.5f;
                    break;

                case 302:
                    flip = SpriteEffects.FlipHorizontally;
                    headFlip = SpriteEffects.FlipHorizontally;
                    position.Y = itemInteractionBlock.getRect.Bottom - 30;
                    position.X = itemInteractionBlock.getRect.Right - boundingRect.Width * 2 - 10;

                    bootVect.X = torsoRect.X + 6;
                    bootVect.Y = torsoRect.Bottom - 23;
                    rearBootVect.X = torsoRect.X - 4;
                    rearBootVect.Y = torsoRect.Bottom - 23;
                    legRotation = 1.5f;
                    rearLegRotation = 1.5f;
                    break;


                case 303:
                    flip = SpriteEffects.None;
                    headFlip = SpriteEffects.None;
                    position.Y = itemInteractionBlock.getRect.Bottom - 30;
                    position.X = itemInteractionBlock.getRect.X + 10;

                    bootVect.X = torsoRect.X + 20;
                    bootVect.Y = torsoRect.Bottom - 22;
                    rearBootVect.X = torsoRect.X + 30;
                    rearBootVect.Y = torsoRect.Bottom - 22;
                    legRotation = -1.5f;
                    rearLegRotation = -1.5f;
                    break;


                case 371:
                    flip = SpriteEffects.FlipHorizontally;
                    headFlip = SpriteEffects.FlipHorizontally;
                    // This group uses the same 20-pixel height with 30-pixel horizontal offsets.
                    position.Y = itemInteractionBlock.getRect.Bottom - 20;
                    position.X = itemInteractionBlock.getRect.Right - boundingRect.Width * 2 - 30;

                    bootVect.X = torsoRect.X + 6;
                    bootVect.Y = torsoRect.Bottom - 23;
                    rearBootVect.X = torsoRect.X - 4;
                    rearBootVect.Y = torsoRect.Bottom - 23;
                    legRotation = 1.5f;
                    rearLegRotation = 1.5f;
                    break;


                case 375:
                    flip = SpriteEffects.None;
                    headFlip = SpriteEffects.None;
                    position.Y = itemInteractionBlock.getRect.Bottom - 20;
                    position.X = itemInteractionBlock.getRect.X + 30;

                    bootVect.X = torsoRect.X + 20;
                    bootVect.Y = torsoRect.Bottom - 22;
                    rearBootVect.X = torsoRect.X + 30;
                    rearBootVect.Y = torsoRect.Bottom - 22;
                    legRotation = -1.5f;
                    rearLegRotation = -1.5f;
                    break;

                case 372:
                    flip = SpriteEffects.FlipHorizontally;
                    headFlip = SpriteEffects.FlipHorizontally;
                    position.Y = itemInteractionBlock.getRect.Bottom - 20;
                    position.X = itemInteractionBlock.getRect.Right - boundingRect.Width * 2 - 30;

                    bootVect.X = torsoRect.X + 6;
                    bootVect.Y = torsoRect.Bottom - 23;
                    rearBootVect.X = torsoRect.X - 4;
                    rearBootVect.Y = torsoRect.Bottom - 23;
                    legRotation = 1.5f;
                    rearLegRotation = 1.5f;
                    break;


                case 376:
                    flip = SpriteEffects.None;
                    headFlip = SpriteEffects.None;
                    position.Y = itemInteractionBlock.getRect.Bottom - 20;
                    position.X = itemInteractionBlock.getRect.X + 30;

                    bootVect.X = torsoRect.X + 20;
                    bootVect.Y = torsoRect.Bottom - 22;
                    rearBootVect.X = torsoRect.X + 30;
                    rearBootVect.Y = torsoRect.Bottom - 22;
                    legRotation = -1.5f;
                    rearLegRotation = -1.5f;
                    break;


                case 373:
                    flip = SpriteEffects.FlipHorizontally;
                    headFlip = SpriteEffects.FlipHorizontally;
                    position.Y = itemInteractionBlock.getRect.Bottom - 20;
                    position.X = itemInteractionBlock.getRect.Right - boundingRect.Width * 2 - 30;

                    bootVect.X = torsoRect.X + 6;
                    bootVect.Y = torsoRect.Bottom - 23;
                    rearBootVect.X = torsoRect.X - 4;
                    rearBootVect.Y = torsoRect.Bottom - 23;
                    legRotation = 1.5f;
                    rearLegRotation = 1.5f;
                    break;


                case 377:
                    flip = SpriteEffects.None;
                    headFlip = SpriteEffects.None;
                    position.Y = itemInteractionBlock.getRect.Bottom - 20;
                    position.X = itemInteractionBlock.getRect.X + 30;

                    bootVect.X = torsoRect.X + 20;
                    bootVect.Y = torsoRect.Bottom - 22;
                    rearBootVect.X = torsoRect.X + 30;
                    rearBootVect.Y = torsoRect.Bottom - 22;
                    legRotation = -1.5f;
                    rearLegRotation = -1.5f;
                    break;


                case 374:
                    flip = SpriteEffects.FlipHorizontally;
                    headFlip = SpriteEffects.FlipHorizontally;
                    position.Y = itemInteractionBlock.getRect.Bottom - 20;
                    position.X = itemInteractionBlock.getRect.Right - boundingRect.Width * 2 - 30;

                    bootVect.X = torsoRect.X + 6;
                    bootVect.Y = torsoRect.Bottom - 23;
                    rearBootVect.X = torsoRect.X - 4;
                    rearBootVect.Y = torsoRect.Bottom - 23;
                    legRotation = 1.5f;
                    rearLegRotation = 1.5f;
                    break;


                case 378:
                    flip = SpriteEffects.None;
                    headFlip = SpriteEffects.None;
                    position.Y = itemInteractionBlock.getRect.Bottom - 20;
                    position.X = itemInteractionBlock.getRect.X + 30;

                    bootVect.X = torsoRect.X + 20;
                    bootVect.Y = torsoRect.Bottom - 22;
                    rearBootVect.X = torsoRect.X + 30;
                    rearBootVect.Y = torsoRect.Bottom - 22;
                    legRotation = -1.5f;
                    rearLegRotation = -1.5f;
                    break;


                case 403:
                    {
                        flip = SpriteEffects.FlipHorizontally;
                        headFlip = SpriteEffects.FlipHorizontally;
                        // This group puts the feet 36 pixels above the seat bottom, with offsets
                        // of 15 to 25 pixels.
                        position.Y = itemInteractionBlock.getRect.Bottom - 36;
                        position.X = itemInteractionBlock.getRect.Right - boundingRect.Width * 2 - 15;

                        bootVect.X = torsoRect.X + 6;
                        bootVect.Y = torsoRect.Bottom - 23;
                        rearBootVect.X = torsoRect.X - 4;
                        rearBootVect.Y = torsoRect.Bottom - 23;
                        legRotation = 1.5f;
                        rearLegRotation = 1.5f;
                    }
                    break;

                case 407:
                    {
                        flip = SpriteEffects.None;
                        headFlip = SpriteEffects.None;
                        position.Y = itemInteractionBlock.getRect.Bottom - 36;
                        position.X = itemInteractionBlock.getRect.X + 15;

                        bootVect.X = torsoRect.X + 20;
                        bootVect.Y = torsoRect.Bottom - 22;
                        rearBootVect.X = torsoRect.X + 30;
                        rearBootVect.Y = torsoRect.Bottom - 22;
                        legRotation = -1.5f;
                        rearLegRotation = -1.5f;
                    }
                    break;

                case 404:
                    {
                        flip = SpriteEffects.FlipHorizontally;
                        headFlip = SpriteEffects.FlipHorizontally;
                        position.Y = itemInteractionBlock.getRect.Bottom - 36;
                        position.X = itemInteractionBlock.getRect.Right - boundingRect.Width * 2 - 20;

                        bootVect.X = torsoRect.X + 6;
                        bootVect.Y = torsoRect.Bottom - 23;
                        rearBootVect.X = torsoRect.X - 4;
                        rearBootVect.Y = torsoRect.Bottom - 23;
                        legRotation = 1.5f;
                        rearLegRotation = 1.5f;
                    }
                    break;

                case 408:
                    {
                        flip = SpriteEffects.None;
                        headFlip = SpriteEffects.None;
                        position.Y = itemInteractionBlock.getRect.Bottom - 36;
                        position.X = itemInteractionBlock.getRect.X + 20;

                        bootVect.X = torsoRect.X + 20;
                        bootVect.Y = torsoRect.Bottom - 22;
                        rearBootVect.X = torsoRect.X + 30;
                        rearBootVect.Y = torsoRect.Bottom - 22;
                        legRotation = -1.5f;
                        rearLegRotation = -1.5f;
                    }
                    break;

                case 405:
                    {
                        flip = SpriteEffects.FlipHorizontally;
                        headFlip = SpriteEffects.FlipHorizontally;
                        position.Y = itemInteractionBlock.getRect.Bottom - 36;
                        position.X = itemInteractionBlock.getRect.Right - boundingRect.Width * 2 - 25;

                        bootVect.X = torsoRect.X + 6;
                        bootVect.Y = torsoRect.Bottom - 23;
                        rearBootVect.X = torsoRect.X - 4;
                        rearBootVect.Y = torsoRect.Bottom - 23;
                        legRotation = 1.5f;
                        rearLegRotation = 1.5f;
                    }
                    break;

                case 409:
                    {
                        flip = SpriteEffects.None;
                        headFlip = SpriteEffects.None;
                        position.Y = itemInteractionBlock.getRect.Bottom - 36;
                        position.X = itemInteractionBlock.getRect.X + 25;

                        bootVect.X = torsoRect.X + 20;
                        bootVect.Y = torsoRect.Bottom - 22;
                        rearBootVect.X = torsoRect.X + 30;
                        rearBootVect.Y = torsoRect.Bottom - 22;
                        legRotation = -1.5f;
                        rearLegRotation = -1.5f;
                    }
                    break;

                case 406:
                    {
                        flip = SpriteEffects.FlipHorizontally;
                        headFlip = SpriteEffects.FlipHorizontally;
                        position.Y = itemInteractionBlock.getRect.Bottom - 36;
                        position.X = itemInteractionBlock.getRect.Right - boundingRect.Width * 2 - 25;

                        bootVect.X = torsoRect.X + 6;
                        bootVect.Y = torsoRect.Bottom - 23;
                        rearBootVect.X = torsoRect.X - 4;
                        rearBootVect.Y = torsoRect.Bottom - 23;
                        legRotation = 1.5f;
                        rearLegRotation = 1.5f;
                    }
                    break;

                case 410:
                    {
                        flip = SpriteEffects.None;
                        headFlip = SpriteEffects.None;
                        position.Y = itemInteractionBlock.getRect.Bottom - 36;
                        position.X = itemInteractionBlock.getRect.X + 25;

                        bootVect.X = torsoRect.X + 20;
                        bootVect.Y = torsoRect.Bottom - 22;
                        rearBootVect.X = torsoRect.X + 30;
                        rearBootVect.Y = torsoRect.Bottom - 22;
                        legRotation = -1.5f;
                        rearLegRotation = -1.5f;
                    }
                    break;
            }
        }

        public void sit()
        {
            // Enters the seated state; the seat is whatever itemInteractionBlock holds.
            state = 4;
        }

        public void layDown()
        {

        }

        /// <summary>
        /// Starts a transporter sequence only if layer 3 at the last selected item holds reference
        /// 769 or 770. It launches a search current from that cell, snaps the player onto the pad
        /// and enters state 5 at step 0 with a 1000 ms timer.
        /// </summary>
        public void transport()
        {
            int reference = Game1.gameWorld.getBlockReference(itemI, itemJ, itemK, itemL, 3);
            if (reference == 769 || reference == 770)
            {
                state = 5;

                transportState = 0;
                transportTimer = 1000;

                newCurrent(itemI, itemJ, itemK, itemL, reference);

                // The player is centred on the pad and stands on its top edge, then body and
                // held-item positions are rebuilt to match.
                position.X = itemInteractionBlock.getRect.Center.X - this.torsoRect.Width / 2;
                position.Y = itemInteractionBlock.getRect.Y;
                updateArmourRects();
                positionHeldItems();
                changeEyeAnimation(1, 500);
                drawTransport = true;

                GameSoundEffects.transporter.Play();
            }
        }

        /// <summary>
        /// Step 0 runs the search and source pad animation until transporterFound moves on to step
        /// 1. Steps 1 to 3 each last 1000 ms. Step 1 flickers the player at the source and then
        /// moves them to itemPlacementBlock. Step 2 hides them while the destination pad animates.
        /// Step 3 flickers them in and returns to state 1.
        /// </summary>
        private void updateTransport(GameTime gameTime)
        {
            GameSoundEffects.transporter.Play();
            switch (transportState)
            {
                case 0:
                    {
                        updateCurrent(gameTime);

                        transportTimer -= gameTime.ElapsedGameTime.Milliseconds;
                        // The timer drops by whole milliseconds, so the modulo test hits only on
                        // exact multiples of 5. With 16 ms frames from 1000 that is 920, 840 and
                        // so on, about one frame in five.
                        if(Math.Abs(transportTimer % 5) == 0)
                        {
                            // Random.Next(0, 2) returns 0 or 1, choosing white or yellow
                            // particles.
                            int colour = Game1.random.Next(0,2);
                            Game1.particleList.addParticle(colour == 0 ? Color.White : Color.Yellow, 17, new Vector2(0,-5), 0.5f, new Vector2(Game1.random.Next(headRect.X, headRect.Right), boundingRect.Bottom));
                        }
                        itemInteractionBlock.updateTransporter(gameTime);
                    }
                    break;

                case 1:
                    {
                        if (transportTimer <= 0)
                        {
                            // The player is moved onto the destination pad once the flicker at the
                            // source ends.
                            position.X = itemPlacementBlock.getRect.Center.X - this.torsoRect.Width / 2;
                            position.Y = itemPlacementBlock.getRect.Y;
                            updateArmourRects();
                            updateWeaponsAndHeldItems(gameTime);

                            transportTimer = 1000;
                            transportState = 2;
                        }
                        else
                        {
                            transportTimer -= gameTime.ElapsedGameTime.Milliseconds;
                            if (Math.Abs(transportTimer % 5) == 0)
                            {
                                int colour = Game1.random.Next(0, 2);
                                Game1.particleList.addParticle(colour == 0 ? Color.White : Color.Yellow, 17, new Vector2(0, -5), 0.5f, new Vector2(Game1.random.Next(headRect.X, headRect.Right), boundingRect.Bottom));
                            }
                            if(Math.Abs(transportTimer % 10) == 0)
                            {
                                // Visibility toggles only when the remaining time is a multiple of
                                // 10 ms, which gives the flicker drawTransporting shows.
                                drawTransport = !drawTransport;
                            }
                            itemInteractionBlock.updateTransporter(gameTime);
                        }
                    }
                    break;

                case 2:
                    {
                        if (transportTimer <= 0)
                        {
                            transportTimer = 1000;
                            transportState = 3;
                        }
                        else
                        {
                            transportTimer -= gameTime.ElapsedGameTime.Milliseconds;
                            if (Math.Abs(transportTimer % 5) == 0)
                            {
                                int colour = Game1.random.Next(0, 2);
                                Game1.particleList.addParticle(colour == 0 ? Color.White : Color.Yellow, 17, new Vector2(0, -5), 0.5f, new Vector2(Game1.random.Next(headRect.X, headRect.Right), boundingRect.Bottom));
                            }
                            // During step 2 the destination pad animates and no flicker runs.
                            itemPlacementBlock.updateTransporter(gameTime);
                        }
                    }
                    break;

                case 3:
                    {
                        if (transportTimer <= 0)
                        {
                            // Stopping the sound and returning to state 1 ends the sequence.
                            GameSoundEffects.transporter.Stop();
                            state = 1;
                        }
                        else
                        {
                            transportTimer -= gameTime.ElapsedGameTime.Milliseconds;
                            if (Math.Abs(transportTimer % 5) == 0)
                            {
                                int colour = Game1.random.Next(0, 2);
                                Game1.particleList.addParticle(colour == 0 ? Color.White : Color.Yellow, 17, new Vector2(0, -5), 0.5f, new Vector2(Game1.random.Next(headRect.X, headRect.Right), boundingRect.Bottom));
                            }
                            if (Math.Abs(transportTimer % 10) == 0)
                            {
                                drawTransport = !drawTransport;
                            }
                            itemPlacementBlock.updateTransporter(gameTime);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Takes the first idle slot of the 20-slot pool; with every slot busy the request is
        /// dropped. transportCurrent marks that a search may be running.
        /// </summary>
        public void newCurrent(int i, int j, int k, int l, int wireRef)
        {
            transportCurrent = true;
            for (int c = 0; c < transportCurrents.Length; c++)
            {
                if (transportCurrents[c].active == false)
                {
                    transportCurrents[c].reallocateCurrent(i, j, k, l, wireRef);
                    return;
                }
            }
        }

        private void updateCurrent(GameTime gameTime)
        {
            // Updates every active current and keeps transportCurrent true while any remains
            // active. Once none are active and no destination was found, the timer runs out and
            // the player returns to state 1 without moving.
            if (transportCurrent)
            {
                transportCurrent = false;
                for (int c = 0; c < transportCurrents.Length; c++)
                {
                    if (transportCurrents[c].active)
                    {
                        transportCurrent = true;
                        transportCurrents[c].update();
                    }
                }
            }
            else
            {
                if (transportTimer <= 0)
                {
                    GameSoundEffects.transporter.Stop();
                    state = 1;
                }
                else
                {
                    transportTimer -= gameTime.ElapsedGameTime.Milliseconds;
                    if (Math.Abs(transportTimer % 5) == 0)
                    {
                        int colour = Game1.random.Next(0, 2);
                        Game1.particleList.addParticle(colour == 0 ? Color.White : Color.Yellow, 17, new Vector2(0, -5), 0.5f, new Vector2(Game1.random.Next(headRect.X, headRect.Right), boundingRect.Bottom));
                    }
                }
            }
        }

        /// <summary>
        /// Records the destination in itemPlacementBlock, stops all searches and starts step 1 with
        /// a fresh 1000 ms timer.
        /// </summary>
        public void transporterFound(int i, int j, int k, int l)
        {
            itemPlacementBlock.reallocate(i,j,k,l);
            for (int c = 0; c < transportCurrents.Length; c++)
            {
                transportCurrents[c].active = false;
            }
            transportCurrent = false;
            transportState = 1;
            transportTimer = 1000;
        }

        private void drawTransporting()
        {
            // Step 0 draws the player normally. Steps 1 and 3 follow the drawTransport flicker
            // flag.
            switch (transportState)
            {
                case 0:
                    {
                        drawNormal();
                    }
                    break;
                case 1:
                    {
                        if (drawTransport)
                        {
                            drawNormal();
                        }
                    }
                    break;
                case 2:
                    {
                        // Step 2 draws only the destination pad; the player is hidden.
                        itemPlacementBlock.draw(Game1.spriteBatch, Game1.cameraArray[multiplayerindex].getCameraArea, multiplayerindex);
                    }
                    break;
                case 3:
                    {
                        itemPlacementBlock.draw(Game1.spriteBatch, Game1.cameraArray[multiplayerindex].getCameraArea, multiplayerindex);

                        if (drawTransport)
                        {
                            drawNormal();
                        }
                    }
                    break;
            }
        }
        #endregion

        #region other
        public void spawnPlayer()
        {
            // Restores health, oxygen, jump power and weapons, puts the feet on the world spawn
            // cell and refreshes the camera. setSpawnTransporter then replaces state 1 with the
            // arrival sequence.
            state = 1;
            knockBack = false;
            activeWeaponLeft.getWeaponActive = false;
            activeWeaponRight.getWeaponActive = false;
            jumpPower = uniqueJumpStrength;
            health = maxHealth;
            currentO2 = maxO2;
            updateArmourRects();
            inventory.resetWeapons();
            loadSetSpawnPoint(Game1.gameWorld.spawnI, Game1.gameWorld.spawnJ, Game1.gameWorld.spawnK, Game1.gameWorld.spawnL);
            Game1.cameraArray[multiplayerindex].update(multiplayerindex);
            Game1.screenRects.setParallaxScrolling(multiplayerindex);
            setSpawnTransporter();
        }

        /// <summary>
        /// Treats the spawn cell as a destination pad (reference 314). It clears solid (type 2)
        /// front blocks in rows spawnK-3 to spawnK-1 and columns spawnL and spawnL+1. It then
        /// starts at step 1 with the timer at 0, so the next update moves the player there and runs
        /// steps 2 and 3.
        /// </summary>
        private void setSpawnTransporter()
        {
            itemPlacementBlock.reallocate(314, Game1.gameWorld.spawnI, Game1.gameWorld.spawnJ, Game1.gameWorld.spawnK, Game1.gameWorld.spawnL);

            for (int k = Game1.gameWorld.spawnK - 3; k < Game1.gameWorld.spawnK; k++)
            {
                for (int l = Game1.gameWorld.spawnL; l < Game1.gameWorld.spawnL + 2; l++)
                {
                    if (Game1.gameWorld.getFrontBlockCollisionType(Game1.gameWorld.spawnI, Game1.gameWorld.spawnJ, k, l) == 2)
                    {
                        Game1.gameWorld.changeBlockRef(Game1.gameWorld.spawnI, Game1.gameWorld.spawnJ, k, l, 0, 0);
                    }
                }
            }
            state = 5;//spawns with itemPlacementBlock as the transporter for transporting and an ultimately ignored itemInteraction block.
            transportState = 1;//the following block uses the information selected as the itemInteractionBlock to transport itemPlacementBlockIn the inverse direction.
            transportTimer = 0;
        }

        /// <summary>
        /// Activates this player with the default skin colour, a fresh inventory and a random
        /// outfit. It resets stats, places the player and camera at spawn, and opens clothing
        /// selection.
        /// </summary>
        public void enterGame()
        {
            active = true;
            skinColor = new Color(255, 223, 196);
            inventory.resetInventory();
            // One random index from 0 to 15 offsets all four slots. For example, 5 gives 5009,
            // 6008, 7008 and 8006, inside the ranges that updateClothingSelection cycles through.
            int randomRange = Game1.random.Next(0,16);
            inventory.armourItems[0].reallocateInventoryItem(5004 + randomRange, 1);
            inventory.armourItems[1].reallocateInventoryItem(6003 + randomRange, 1);
            inventory.armourItems[2].reallocateInventoryItem(7003 + randomRange, 1);
            inventory.armourItems[3].reallocateInventoryItem(8001 + randomRange, 1);
            inventory.initialisePlayerArmour(this);
            inventory.resetWeapons();
            movementSound = GameSoundEffects.playerMovement;
            jumpSound = GameSoundEffects.playerMovement;
            // Health starts at 50 here, not the 100 set by the constructor.
            maxHealth = 50;
            health = maxHealth;
            maxO2 = 100;
            currentO2 = maxO2;
            knockBack = false;
            activeWeaponLeft.getWeaponActive = false;
            activeWeaponRight.getWeaponActive = false;
            jumpPower = uniqueJumpStrength;
            drawHelp = false;
            loadSetSpawnPoint(Game1.gameWorld.spawnI, Game1.gameWorld.spawnJ, Game1.gameWorld.spawnK, Game1.gameWorld.spawnL);
            updateArmourRects();
            Game1.cameraArray[multiplayerindex].setPosition(multiplayerindex);
            Game1.cameraArray[multiplayerindex].update(multiplayerindex);
            Game1.screenRects.setParallaxScrolling(multiplayerindex);
            enterCustomisation();
        }

        private void enterCustomisation()
        {
            // Input is ignored for the first 64 ms. The preview sits left of and below the title
            // screen border centre by box-size offsets.
            state = 7;
            clothingType = 0;
            customisationPosition.X = Game1.titleScreen.getBorderCentre().X - boundingRect.Width;
            customisationPosition.Y = Game1.titleScreen.getBorderCentre().Y + boundingRect.Height * 0.75f;
            customiseColor = Color.White;
            customColorFade = true;
            pauseTimer = 64;
        }

        private void updateClothingSelection(GameTime gt)
        {
            // Nothing is read until pauseTimer has run down.
            if (pauseTimer <= 0)
            {
                // Start confirms. Network games send the four clothing references reliably as
                // UInt16 values, framed by ClothingData and EndPacket. Movement sounds are then
                // chosen and the spawn transporter begins.
                if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.Start))
                {
                    if (!(Game1.titleScreen.gameType == GameType.local))
                    {
                        for (int c = 0; c < Game1.titleScreen.gameLobbyNetwork.networkSession.LocalGamers.Count; c++)
                        {
                            if (Game1.titleScreen.gameLobbyNetwork.networkSession.LocalGamers[c].Gamertag == Game1.controllingPlayers.returnGamer[multiplayerindex].Gamertag)
                            {
                                Game1.titleScreen.gameLobbyNetwork.packetWriter.Write(Constants.ClothingData);
                                Game1.titleScreen.gameLobbyNetwork.packetWriter.Write((UInt16)inventory.armourItems[0].getReference);
                                Game1.titleScreen.gameLobbyNetwork.packetWriter.Write((UInt16)inventory.armourItems[1].getReference);
                                Game1.titleScreen.gameLobbyNetwork.packetWriter.Write((UInt16)inventory.armourItems[2].getReference);
                                Game1.titleScreen.gameLobbyNetwork.packetWriter.Write((UInt16)inventory.armourItems[3].getReference);
                                Game1.titleScreen.gameLobbyNetwork.packetWriter.Write(Constants.EndPacket);
                                Game1.titleScreen.gameLobbyNetwork.networkSession.LocalGamers[c].SendData(Game1.titleScreen.gameLobbyNetwork.packetWriter, SendDataOptions.Reliable);//set sail with that point
                            }
                        }
                    }
                    selectMovementSounds();
                    setSpawnTransporter();
                }
                else if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.LeftThumbstickUp) || Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.DPadUp))
                {
                    // Up and down move between the four slots 0 (head) to 3 (boots), stopping at
                    // the ends.
                    if (clothingType > 0)
                        clothingType--;
                }
                else if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.LeftThumbstickDown)|| Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.DPadDown))
                {
                    if (clothingType < 3)
                        clothingType++;
                }
                else
                {
                    // Each slot offers 16 inclusive references, matching the random range used by
                    // enterGame.
                    switch (clothingType)
                    {
                        case 0:
                            {
                                updateClothingSelectionMovement(clothingType, 5004, 5019);
                            }
                            break;

                        case 1:
                            {
                                updateClothingSelectionMovement(clothingType, 6003, 6018);
                            }
                            break;

                        case 2:
                            {
                                updateClothingSelectionMovement(clothingType, 7003, 7018);
                            }
                            break;

                        case 3:
                            {
                                updateClothingSelectionMovement(clothingType, 8001, 8016);
                            }
                            break;
                    }
                }
            }
            else
            {
                pauseTimer -= gt.ElapsedGameTime.Milliseconds;
            }

            // Pulse: (byte)(-5) is 251, and byte addition wraps, so adding it subtracts 5. From
            // 255 the alpha falls to 100 in 31 steps and then climbs back to 250. RGB copy the
            // alpha, giving a grey pulse.
            customiseColor.A += (byte)(customColorFade ? -5 : 5);
            if (customColorFade && customiseColor.A <= 100 || !customColorFade && customiseColor.A >= 250)
                customColorFade = !customColorFade;
            customiseColor.R = customiseColor.A;
            customiseColor.G = customiseColor.A;
            customiseColor.B = customiseColor.A;
        }

        private void updateClothingSelectionMovement(int armourIndex, int minValue, int maxValue)
        {
            if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.LeftThumbstickLeft) || Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.DPadLeft))
            {
                // Bounds are inclusive. The reference changes in place on the inventory item, and
                // the matching worn piece is reloaded at once.
                if (inventory.armourItems[armourIndex].getReference > minValue)
                {
                    inventory.armourItems[armourIndex].getReference--;
                    changeArmour(armourIndex);
                }
            }
            else if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.LeftThumbstickRight) || Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.DPadRight))
            {
                if (inventory.armourItems[armourIndex].getReference < maxValue)
                {
                    inventory.armourItems[armourIndex].getReference++;
                    changeArmour(armourIndex);
                }
            }
        }

        /// <summary>
        /// Maps a slot index to its armour setter; indexes outside 0 to 3 do nothing.
        /// </summary>
        private void changeArmour(int armourIndex)
        {
            switch (armourIndex)
            {
                case 0:
                    selectHeadArmour(inventory.armourItems[armourIndex]);
                    break;
                case 1:
                    selectTorsoArmour(inventory.armourItems[armourIndex]);
                    break;
                case 2:
                    selectPelvisArmour(inventory.armourItems[armourIndex]);
                    break;
                case 3:
                    selectBootArmour(inventory.armourItems[armourIndex]);
                    break;
            }
        }

        private void selectMovementSounds()
        {
            // Movement and jump sounds are picked by torso reference in bands of four. References
            // outside 6003 to 6018 keep the current sounds.
            int torsoRef = inventory.armourItems[1].getReference;
            if (torsoRef >= 6003 && torsoRef <= 6006)
            {
                movementSound = GameSoundEffects.playerMovement;
                jumpSound = GameSoundEffects.playerMovement;
            }
            else if (torsoRef >= 6007 && torsoRef <= 6010)
            {
                movementSound = GameSoundEffects.knightMove;
                jumpSound = GameSoundEffects.knightMove;
            }
            else if (torsoRef >= 6011 && torsoRef <= 6014)
            {
                movementSound = GameSoundEffects.playerMovement;
                jumpSound = GameSoundEffects.playerMovement;
            }
            else if (torsoRef >= 6015 && torsoRef <= 6018)
            {
                movementSound = GameSoundEffects.robotMove;
                jumpSound = GameSoundEffects.robotMove;
            }
        }

        public void drawClothingSelection()
        {
            // Begins and ends its own SpriteBatch pass with this camera's scale, so it must be
            // called outside any other Begin/End pair.
            Game1.titleScreen.drawFade(Game1.spriteBatch);
            Game1.spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Game1.cameraArray[multiplayerindex].spriteScale);
            Game1.titleScreen.drawCustomisationBorder();
            draw(customisationPosition);
            Game1.spriteBatch.End();
        }

        private void draw(Vector2 position)
        {
            // Builds local rectangles at the preview position, so world-position fields stay
            // untouched apart from headArmourSource. The current rotations and facings are still
            // used.
            Rectangle localTorsoRect = new Rectangle((int)(position.X), (int)(position.Y - baseTorso.sourceRect.Height), baseTorso.sourceRect.Width, baseTorso.sourceRect.Height);//torso based on armour type
            Vector2 localArmVect = Vector2.Zero;
            localArmVect.X = headFlip == SpriteEffects.None ? localTorsoRect.Center.X - baseTorso.appendageSourceRect.Width + 4 : localTorsoRect.Center.X - 3;
            localArmVect.Y = localTorsoRect.Y + localTorsoRect.Height * 0.25f;
            Vector2 localRearArmVect = Vector2.Zero;
            localRearArmVect.X = headFlip == SpriteEffects.None ? localTorsoRect.Center.X - 3 : localTorsoRect.Center.X - baseTorso.appendageSourceRect.Width + 4;
            localRearArmVect.Y = localTorsoRect.Y + localTorsoRect.Height * 0.25f;

            Rectangle localHeadRect = new Rectangle(localTorsoRect.Center.X - baseHead.sourceRect.Width / 2, (int)(localTorsoRect.Y - baseHead.sourceRect.Height * 0.5f),
                                        baseHead.sourceRect.Width, baseHead.sourceRect.Height); //position relative to torso based on armour type
            Rectangle localHeadArmourRect = new Rectangle(localHeadRect.Center.X - headArmour.sourceRect.Width / 2, localHeadRect.Center.Y - headArmour.sourceRect.Height / 2,
                                           headArmour.sourceRect.Width, headArmour.sourceRect.Height); //position relative to torso based on armour type
            headArmourSource.X = headArmour.sourceRect.Width / 2;
            headArmourSource.Y = headArmour.sourceRect.Height / 2 + headSourceCentreMod;
            Rectangle localBoundingRect = new Rectangle(localTorsoRect.X + localTorsoRect.Width / 4 + localTorsoRect.Width / 20, localHeadRect.Y, localTorsoRect.Width / 2, localTorsoRect.Bottom - localHeadRect.Y);
            
            Vector2 localBootVect = Vector2.Zero;
            localBootVect.X = flip == SpriteEffects.None ? (localTorsoRect.Center.X - baseBoots.sourceRect.Width * 0.75f) : (localTorsoRect.Center.X - baseBoots.sourceRect.Width * 0.25f);
            localBootVect.Y = position.Y - baseBoots.sourceRect.Height;

            Vector2 localRearBootVect = Vector2.Zero;
            localRearBootVect.X = flip == SpriteEffects.None ? localTorsoRect.Center.X - baseBoots.sourceRect.Width * 0.25f : localTorsoRect.Center.X - baseBoots.sourceRect.Width * 0.75f;
            localRearBootVect.Y = localBootVect.Y;

            localRearArmVect.X += baseTorso.appendageSourceRect.Width / 2;
            Game1.spriteBatch.Draw(baseTorso.appendageTexture, localRearArmVect, baseTorso.appendageSourceRect, skinColor, rearArmRotation, baseTorso.appendageRotationVect, 1, headFlip, 0);
            Game1.spriteBatch.Draw(baseTorso.appendageTexture, localRearArmVect, baseTorso.appendageSourceRect, Game1.shadowColorA, rearArmRotation, baseTorso.appendageRotationVect, 1, headFlip, 0);
            if (torsoArmour.reference > 6001)
            {
                // The slot being edited (0 head, 1 torso, 2 pelvis, 3 boots) is tinted with the
                // pulsing customiseColor.
                Game1.spriteBatch.Draw(torsoArmour.appendageTexture, localRearArmVect, torsoArmour.appendageSourceRect, clothingType == 1 ? customiseColor : Game1.shadowColor, rearArmRotation, torsoArmour.appendageRotationVect, 1, headFlip, 0);
            }
            localRearArmVect.X -= baseTorso.appendageSourceRect.Width / 2;

            localRearBootVect.X += baseBoots.sourceRect.Width / 2;
            localRearBootVect.Y += baseBoots.sourceRect.Height / 2;
            Game1.spriteBatch.Draw(this.baseBoots.texture, localRearBootVect, this.baseBoots.sourceRect, skinColor, rearLegRotation, baseBoots.appendageRotationVect, 1, flip, 0);
            Game1.spriteBatch.Draw(this.baseBoots.texture, localRearBootVect, this.baseBoots.sourceRect, Game1.shadowColor, rearLegRotation, baseBoots.appendageRotationVect, 1, flip, 0);
            if (bootArmour.reference > 8000)
            {
                Game1.spriteBatch.Draw(bootArmour.texture, localRearBootVect, bootArmour.sourceRect, clothingType == 3 ? customiseColor : Game1.shadowColor, rearLegRotation, bootArmour.appendageRotationVect, 1, flip, 0);
            }
            localRearBootVect.X -= baseBoots.sourceRect.Width / 2;
            localRearBootVect.Y -= baseBoots.sourceRect.Height / 2;


            Game1.spriteBatch.Draw(basePelvis.texture, localTorsoRect, basePelvis.sourceRect, skinColor, 0, Vector2.Zero, flip, 0);
            if (legArmour.reference > 7001)
            {
                Game1.spriteBatch.Draw(legArmour.texture, localTorsoRect, legArmour.sourceRect, clothingType == 2 ? customiseColor : Color.White, 0, Vector2.Zero, flip, 0);
            }

            localBootVect.X += baseBoots.sourceRect.Width / 2;
            localBootVect.Y += baseBoots.sourceRect.Height / 2;
            Game1.spriteBatch.Draw(this.baseBoots.texture, localBootVect, this.baseBoots.sourceRect, skinColor, legRotation, baseBoots.appendageRotationVect, 1, flip, 0);
            if (bootArmour.reference > 8000)
            {
                Game1.spriteBatch.Draw(bootArmour.texture, localBootVect, bootArmour.sourceRect, clothingType == 3 ? customiseColor : Color.White, legRotation, bootArmour.appendageRotationVect, 1, flip, 0);
            }
            localBootVect.X -= baseBoots.sourceRect.Width / 2;
            localBootVect.Y -= baseBoots.sourceRect.Height / 2;


            Game1.spriteBatch.Draw(baseTorso.texture, localTorsoRect, baseTorso.sourceRect, skinColor, 0, Vector2.Zero, headFlip, 0);
            if (torsoArmour.reference > 6001)
            {
                Game1.spriteBatch.Draw(torsoArmour.texture, localTorsoRect, torsoArmour.sourceRect, clothingType == 1 ? customiseColor : Color.White, 0, Vector2.Zero, headFlip, 0);
            }

            localHeadRect.X += localHeadRect.Width / 2;
            localHeadRect.Y += localHeadRect.Height / 2;
            Game1.spriteBatch.Draw(baseHead.texture, localHeadRect, baseHead.sourceRect, skinColor, headRotation, headOriginVect, headFlip, 0);
            // Eyes use the same head rectangle and origin as the in-game drawing, so the current
            // eye frame shows in the preview.
            Game1.spriteBatch.Draw(eyes, localHeadRect, eyesSource, skinColor, headRotation, headOriginVect, headFlip, 0);
            localHeadRect.X -= localHeadRect.Width / 2;
            localHeadRect.Y -= localHeadRect.Height / 2;
            if (headArmour.reference != 5001)
            {
                localHeadArmourRect.X += localHeadArmourRect.Width / 2;
                localHeadArmourRect.Y += localHeadArmourRect.Height / 2;
                Game1.spriteBatch.Draw(headArmour.texture, localHeadArmourRect, headArmour.sourceRect, clothingType == 0 ? customiseColor : Color.White, headRotation, headArmourSource, headFlip, 0);
                localHeadArmourRect.X -= localHeadArmourRect.Width / 2;
                localHeadArmourRect.Y -= localHeadArmourRect.Height / 2;
            }


            localArmVect.X += baseTorso.appendageSourceRect.Width / 2;
            Game1.spriteBatch.Draw(baseTorso.appendageTexture, localArmVect, baseTorso.appendageSourceRect, skinColor, armRotation, baseTorso.appendageRotationVect, 1, headFlip, 0);
            if (torsoArmour.reference > 6001)
            {
                Game1.spriteBatch.Draw(torsoArmour.appendageTexture, localArmVect, torsoArmour.appendageSourceRect, clothingType == 1 ? customiseColor : Color.White, armRotation, torsoArmour.appendageRotationVect, 1, headFlip, 0);
            }
            localArmVect.X -= baseTorso.appendageSourceRect.Width / 2;
            
        }
        #endregion
    }
}
