/*
 * Animates a tool held in one of a player's hands as a melee swing, and keeps its hit rectangle in
 * step with the player's arm. loadTextures must fill the shared tool sheet before reallocateWeapon
 * picks a sheet cell, timing and frame count from a reference number. useWeapon starts a swing
 * through orientateWeaponMelee. weaponAction runs every update: during a swing it advances the
 * frame timer, turns the weapon and writes the arm rotation and head flip back onto the player,
 * and between swings it makes the weapon follow the arm. draw renders the weapon from the same
 * rotation, flip and boundingRect.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace _2D_World_Creator_Online
{
    public class GenericWeapon
    {
        //Time used per frame per weapon size
        protected const int verySlow = 48;
        /// <summary>
        /// These values are milliseconds per animation step, because weaponActionMelee subtracts
        /// elapsed milliseconds from frameCount. With meleeFrames at 10, slow (40) gives a swing of
        /// about 400 ms and medium (32) about 320 ms.
        /// </summary>
        protected const int slow = 40;
        protected const int medium = 32;
        protected const int fast = 24;
        protected const int veryFast = 16;

        //Weapon Type
        private enum WeaponClass
        {
            /// <summary>
            /// Melee is the only class, and weaponAction and draw do nothing for any other value.
            /// </summary>
            melee
        }
        public enum WeaponType
        {
            pickaxe,
            mallet,
            axe,
            mechanic
        }

        public WeaponType weaponType;
        private WeaponClass weaponClass = WeaponClass.melee;

        /// <summary>
        /// When true, finishing a swing sets player.disableAction back to false. reallocateWeapon
        /// clears it and then sets it again for each known tool.
        /// </summary>
        protected bool allowConstantUse = false;
        //Adjusts the type of weapon image required - also used for the textures appended to the player.
        public int reference = 0;
        /// <summary>
        /// This is the angle in radians passed to SpriteBatch.Draw. orientateWeaponMelee starts a
        /// swing at plus or minus 1, and each animation step adds 0.3 toward the swing's side.
        /// </summary>
        protected float rotation = 0f;
        public SpriteEffects flip = SpriteEffects.None;
        protected bool illuminated = false;
        public bool dropParticles = false;
        public int particleRef = 0;
        public float projectileVelocity = 0f;
        public float baseVelocity = 0f;

        /// <summary>
        /// The sheet is shared by every weapon and filled only by loadTextures. That call must come
        /// before reallocateWeapon, because initialiseNewWeapon reads the sheet's size.
        /// </summary>
        protected static Texture2D toolSheet;
        protected Texture2D texture;
        /// <summary>
        /// Assigned in reallocateWeapon and played at the start of each swing when it is not null.
        /// </summary>
        protected SoundEffectInstance playerWeaponNoise;

        /// <summary>
        /// True for the length of one swing. While it is set, useWeapon ignores further calls and
        /// weaponActionMelee runs the swing branch instead of following the arm.
        /// </summary>
        protected bool active = false;

        //Item Counters
        protected int maxHealth = 1;
        public int health = 1;
        protected static Random random = new Random();

        //Frame Properties
        protected int frames;
        protected int spinnerFrames = 26;
        /// <summary>
        /// reallocateWeapon copies this into frames after initialiseNewWeapon, so the Frames value
        /// of 5 passed there becomes 10 for every tool.
        /// </summary>
        protected int meleeFrames = 10;
        protected int creatureMeleeFrames = 18;
        protected int frameWidth;
        protected int frameHeight;
        /// <summary>
        /// useWeapon resets this to 0, and it rises once per elapsed frameSpeed. The swing ends
        /// when it reaches frames.
        /// </summary>
        public int currentFrame;
        protected float frameSpeed;
        protected float frameCount;
        /// <summary>
        /// These are the cell counts across and down the texture. Only the tool sheet sets them, as
        /// 25 columns by 1 row.
        /// </summary>
        private int framesX;
        private int framesY;

        /// <summary>
        /// Holds the top-left and size of the weapon, in the same coordinates as the player's arm
        /// vectors. It serves as the hit area and, shifted by half a frame, as the draw rectangle.
        /// </summary>
        protected Rectangle boundingRect;
        protected Rectangle sourceRect;
        protected Vector2 rotationAxis;
        protected Vector2 direction;

        /// <summary>
        /// Returns a copy, since Rectangle is a struct, so changing the result does not move the
        /// weapon.
        /// </summary>
        public Rectangle getWeaponRect
        {
            get { return boundingRect; }
        }
        public int getWeaponStrength
        {
            get { return strength; }
        }
        public bool getWeaponActive
        {
            get { return active; }
            set { active = value; }
        }
        /// <summary>
        /// This class only clears the value, when a swing finishes; any other value comes through
        /// the setter.
        /// </summary>
        public bool getWeaponHit
        {
            get { return hit; }
            set { hit = value; }
        }
        /// <summary>
        /// Write-only; orientateWeaponMelee reads the stored value when a swing starts to choose
        /// the swing's side.
        /// </summary>
        public bool setOrientationLeft
        {
            set { orientationLeft = value; }
        }

        protected bool hit = false;

        //Status Effect properties (Fire, Freeze, Ice, Shock, etc.)
        protected int strength;

        //Weapon Animation Variables
        public bool weaponLeft = false;
        bool leftHand = false;
        protected bool orientationLeft = false;

        /// <summary>
        /// The hand is fixed for the object's life; texture, timing and frames come later from
        /// reallocateWeapon.
        /// </summary>
        public GenericWeapon(bool left)
        {
            leftHand = left;
        }


        /// <summary>
        /// Call this once before any reallocateWeapon, since all four tools draw from this sheet.
        /// </summary>
        public static void loadTextures(ContentManager Content)
        {
            toolSheet = Content.Load<Texture2D>("Weapons/toolsSheet1"); 
        }

        /// <summary>
        /// Works out the cell size from the sheet grid and the cell's pixel position from its
        /// column and row. For example, a sheet 1000 pixels wide gives a frame width of 40, so
        /// column 10 (the axe) starts at x = 400.
        /// </summary>
        private void initialiseNewWeapon(Texture2D Texture, int Strength, WeaponType type, int Frames, float FrameSpeed, int textureFramePositionX, int textureFramePositionY)
        {
            texture = Texture;
            strength = Strength;
            weaponType = type;
            frames = Frames;

            if (texture == toolSheet)
            {
                framesX = 25;
                framesY = 1;
            }

            strength = Strength;
            weaponType = type;
            // This is integer division, so pixels left over after 25 equal columns belong to no
            // cell. A 1010-pixel sheet gives 40-pixel cells and 10 unused pixels.
            frameWidth = texture.Width / framesX;
            frameHeight = texture.Height / framesY;
            frameSpeed = FrameSpeed;
            // The countdown starts full, so the first animation step comes one whole interval
            // after the swing begins.
            frameCount = frameSpeed;
            sourceRect = new Rectangle((textureFramePositionX * frameWidth), (textureFramePositionY * frameHeight), frameWidth, frameHeight);
            rotationAxis = new Vector2(sourceRect.Width / 2, sourceRect.Height / 2);

            playerWeaponNoise = GameSoundEffects.weaponSwishPlayer;

            boundingRect.Width = sourceRect.Width;
            boundingRect.Height = sourceRect.Height;
        }

        /// <summary>
        /// Resets the per-weapon options, then sets up the tool matching Reference. Any other value
        /// gets only these resets and keeps the previous texture, cell, frames and timing.
        /// </summary>
        public void reallocateWeapon(int Reference)
        {
            allowConstantUse = false;
            playerWeaponNoise = GameSoundEffects.weaponSwishPlayer;
            flip = SpriteEffects.None;
            reference = Reference;

            //Set Texture Connection to Reference
            switch (reference)
            {
                #region Pickaxe
                case 1024: //  Pickaxe
                    weaponClass = WeaponClass.melee;
                    // The four tools use sheet columns 0, 5, 10 and 15 of row 0. Nothing in this
                    // class moves sourceRect by currentFrame, so a swing is drawn from this single
                    // cell turned by rotation.
                    initialiseNewWeapon(toolSheet, 1, WeaponType.pickaxe, 5, medium, 0, 0);
                    rotation = 0f;
                    // This overrides the frame count just passed, giving every tool a 10-step
                    // swing.
                    frames = meleeFrames;

                    allowConstantUse = true;
                    break;
                #endregion
                #region Mallet
                case 1045: // Mallet
                    weaponClass = WeaponClass.melee;
                    // Mallet uses slow (40 ms per step), so its swing lasts about 400 ms, against
                    // about 320 ms for the other tools.
                    initialiseNewWeapon(toolSheet, 1, WeaponType.mallet, 5, slow, 5, 0);
                    rotation = 0f;
                    frames = meleeFrames;

                    allowConstantUse = true;
                    break;
                #endregion
                #region Axe
                case 1035: // Axe
                    weaponClass = WeaponClass.melee;
                    initialiseNewWeapon(toolSheet, 1, WeaponType.axe, 5, medium, 10, 0);
                    rotation = 0f;
                    frames = meleeFrames;

                    allowConstantUse = true;
                    break;
                #endregion
                #region Mechanic
                case 1055: // Mechanic
                    weaponClass = WeaponClass.melee;
                    initialiseNewWeapon(toolSheet, 1, WeaponType.mechanic, 5, medium, 15, 0);
                    rotation = 0f;
                    frames = meleeFrames;

                    allowConstantUse = true;
                    break;
                #endregion
            }
        }

        /// <summary>
        /// Starts a swing only when none is running. orientateWeaponMelee sets the starting
        /// rotation and side, then the timer and frame counter restart and active is set.
        /// </summary>
        public void useWeapon(LocalPlayer player)
        {
                if (active == false)
                {
                    orientateWeaponMelee(player);
                    frameCount = frameSpeed;
                    currentFrame = 0;
                    active = true;
                }
        }

        public void weaponAction(GameTime gameTime, LocalPlayer player)
        {
            switch (weaponClass)
            {
                case (WeaponClass.melee):
                    weaponActionMelee(gameTime, player);
                    break;
                default:
                    break;
            }
        }

        public void draw(SpriteBatch spriteBatch, LocalPlayer player)
        {
            switch (weaponClass)
            {
                case (WeaponClass.melee):
                    drawWeaponMelee(spriteBatch, player);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// While active, this runs the swing and pushes the weapon's rotation onto the player's
        /// arm. While inactive, it does the reverse, taking the weapon's rotation and side from the
        /// arm and head flip the player already has.
        /// </summary>
        public void weaponActionMelee(GameTime gameTime, LocalPlayer player)
        {
            if (active == true)
            {
                frameCount -= gameTime.ElapsedGameTime.Milliseconds;

                if (frameCount <= 0)
                {
                    ///Change image frame and reset frameCounter
                    currentFrame++;
                    // Adding instead of resetting keeps any overshoot. With frameSpeed 32 and 40
                    // ms elapsed, the counter goes to -8 and then 24, so the next step comes
                    // sooner. At most one step happens per call, however much time has passed.
                    frameCount += frameSpeed;

                    // Right swings turn clockwise and left swings counter-clockwise. From a start
                    // of -1, ten steps of 0.3 take a right swing to 2 radians.
                    rotation += weaponLeft == false? 0.3f : -0.3f;
                }
                // Holds the player's head flip on the weapon's side for the whole swing.
                player.headFlip = flip;
                int armLength;
                Vector2 tempValue;
                // A left-hand weapon uses the front arm (armRotation, armVect) when unflipped and
                // the rear arm when flipped. A right-hand weapon uses the opposite arm in each
                // case.
                if (leftHand)
                {
                    if (flip == SpriteEffects.None)
                    {
                        // The arm sits a quarter turn from the weapon: subtracted for right
                        // swings, added for left ones.
                        player.armRotation = rotation + (weaponLeft ? (float)Math.PI / 2 : -(float)Math.PI / 2);
                        armLength = -player.torsoArmour.appendageSourceRect.Height + 6;
                        // armLength is the negated arm height plus 6, so this gives the vector
                        // from the arm's anchor point to near its end, along the arm's angle.
                        tempValue = new Vector2((float)(Math.Cos(((double)player.armRotation)) * armLength), (float)(Math.Sin(((double)player.armRotation)) * armLength));
                        armLength = (int)(frameWidth * 0.25);
                        // Moves a further quarter of the frame width along the weapon's own angle.
                        tempValue.X += (float)(Math.Cos(((double)rotation)) * armLength);
                        tempValue.Y += (float)(Math.Sin(((double)rotation)) * armLength);
                        // The offset is applied turned a quarter turn: its Y is added to X and its
                        // X is subtracted from Y. Then half a frame is taken off to get the
                        // top-left, and half the arm width is added. For example, with an arm 20
                        // tall, frameWidth 40, rotation pi/2 and armRotation 0, the offset is
                        // (-14, 10). That gives X = armVect.X + 10 - 20 + width/2 and Y =
                        // armVect.Y + 14 - 20.
                        boundingRect.X = (int)(player.armVect.X + tempValue.Y - frameWidth * 0.5 ) + player.torsoArmour.appendageSourceRect.Width / 2;
                        boundingRect.Y = (int)(player.armVect.Y - tempValue.X - frameHeight * 0.5);
                    }
                    else
                    {
                        player.rearArmRotation = rotation + (weaponLeft ? (float)Math.PI / 2 : -(float)Math.PI / 2);
                        armLength = -player.torsoArmour.appendageSourceRect.Height + 6;
                        tempValue = new Vector2((float)(Math.Cos(((double)player.rearArmRotation)) * armLength), (float)(Math.Sin(((double)player.rearArmRotation)) * armLength));
                        armLength = (int)(frameWidth * 0.25);
                        tempValue.X += (float)(Math.Cos(((double)rotation)) * armLength);
                        tempValue.Y += (float)(Math.Sin(((double)rotation)) * armLength);
                        boundingRect.X = (int)(player.rearArmVect.X + tempValue.Y - frameWidth * 0.5) + player.torsoArmour.appendageSourceRect.Width / 2;
                        boundingRect.Y = (int)(player.rearArmVect.Y - tempValue.X - frameHeight * 0.5);
                    }
                }
                else
                {
                    if (flip == SpriteEffects.None)
                    {
                        player.rearArmRotation = rotation + (weaponLeft ? (float)Math.PI / 2 : -(float)Math.PI / 2);
                        armLength = -player.torsoArmour.appendageSourceRect.Height + 6;
                        tempValue = new Vector2((float)(Math.Cos(((double)player.rearArmRotation)) * armLength), (float)(Math.Sin(((double)player.rearArmRotation)) * armLength));
                        armLength = (int)(frameWidth * 0.25);
                        tempValue.X += (float)(Math.Cos(((double)rotation)) * armLength);
                        tempValue.Y += (float)(Math.Sin(((double)rotation)) * armLength);
                        boundingRect.X = (int)(player.rearArmVect.X + tempValue.Y - frameHeight * 0.5) + player.torsoArmour.appendageSourceRect.Width/2;
                        boundingRect.Y = (int)(player.rearArmVect.Y - tempValue.X - frameHeight * 0.5);
                    }
                    else
                    {
                        player.armRotation = rotation + (weaponLeft ? (float)Math.PI / 2 : -(float)Math.PI / 2);
                        armLength = -player.torsoArmour.appendageSourceRect.Height + 6;
                        tempValue = new Vector2((float)(Math.Cos(((double)player.armRotation)) * armLength), (float)(Math.Sin(((double)player.armRotation)) * armLength));
                        armLength = (int)(frameWidth * 0.25);
                        tempValue.X += (float)(Math.Cos(((double)rotation)) * armLength);
                        tempValue.Y += (float)(Math.Sin(((double)rotation)) * armLength);
                        boundingRect.X = (int)(player.armVect.X + tempValue.Y - frameWidth * 0.5) + player.torsoArmour.appendageSourceRect.Width / 2;
                        boundingRect.Y = (int)(player.armVect.Y - tempValue.X - frameHeight * 0.5);
                    }
                }

                //If the weapon animation is complete, to reset the orientation and active status
                if (currentFrame >= frames)
                {
                    active = false;
                    hit = false;
                    if (allowConstantUse)
                    {
                        player.disableAction = false;
                    }
                }
            }
            else if (active == false)
            {
                // Between swings, the weapon's side follows the player's head flip.
                flip = player.headFlip;
                int armLength;
                Vector2 tempValue;
                if (leftHand)
                {
                    if (flip == SpriteEffects.None)
                    {
                        // This is the inverse of the swing branch. The weapon sits a quarter turn
                        // from the arm, added when unflipped and subtracted when flipped, and its
                        // rectangle is placed by the same arm-end calculation.
                        rotation = player.armRotation + (float)Math.PI / 2;
                        armLength = -player.torsoArmour.appendageSourceRect.Height + 6;
                        tempValue = new Vector2((float)(Math.Cos(((double)player.armRotation)) * armLength), (float)(Math.Sin(((double)player.armRotation)) * armLength));
                        armLength = (int)(frameWidth * 0.25);
                        tempValue.X += (float)(Math.Cos(((double)rotation)) * armLength);
                        tempValue.Y += (float)(Math.Sin(((double)rotation)) * armLength);
                        boundingRect.X = (int)(player.armVect.X + tempValue.Y - frameWidth * 0.5 + player.torsoArmour.appendageSourceRect.Width/2);
                        boundingRect.Y = (int)(player.armVect.Y - tempValue.X - frameHeight * 0.5);
                    }
                    else
                    {
                        rotation = player.rearArmRotation - (float)Math.PI / 2;
                        armLength = -player.torsoArmour.appendageSourceRect.Height + 6;
                        tempValue = new Vector2((float)(Math.Cos(((double)player.rearArmRotation)) * armLength), (float)(Math.Sin(((double)player.rearArmRotation)) * armLength));
                        armLength = (int)(frameWidth * 0.25);
                        tempValue.X += (float)(Math.Cos(((double)rotation)) * armLength);
                        tempValue.Y += (float)(Math.Sin(((double)rotation)) * armLength);
                        boundingRect.X = (int)(player.rearArmVect.X + tempValue.Y - frameWidth * 0.5 + player.torsoArmour.appendageSourceRect.Width / 2);
                        boundingRect.Y = (int)(player.rearArmVect.Y - tempValue.X - frameHeight * 0.5);
                    }
                }
                else
                {
                    if (flip == SpriteEffects.None)
                    {
                        rotation = player.rearArmRotation + (float)Math.PI / 2;
                        armLength = -player.torsoArmour.appendageSourceRect.Height + 6;
                        tempValue = new Vector2((float)(Math.Cos(((double)player.rearArmRotation)) * armLength), (float)(Math.Sin(((double)player.rearArmRotation)) * armLength));
                        armLength = (int)(frameWidth * 0.25);
                        tempValue.X += (float)(Math.Cos(((double)rotation)) * armLength);
                        tempValue.Y += (float)(Math.Sin(((double)rotation)) * armLength);
                        boundingRect.X = (int)(player.rearArmVect.X + tempValue.Y - frameWidth * 0.5 + player.torsoArmour.appendageSourceRect.Width / 2);
                        boundingRect.Y = (int)(player.rearArmVect.Y - tempValue.X - frameHeight * 0.5);
                    }
                    else
                    {
                        rotation = player.armRotation - (float)Math.PI / 2;
                        armLength = -player.torsoArmour.appendageSourceRect.Height + 6;
                        tempValue = new Vector2((float)(Math.Cos(((double)player.armRotation)) * armLength), (float)(Math.Sin(((double)player.armRotation)) * armLength));
                        armLength = (int)(frameWidth * 0.25);
                        tempValue.X += (float)(Math.Cos(((double)rotation)) * armLength);
                        tempValue.Y += (float)(Math.Sin(((double)rotation)) * armLength);
                        boundingRect.X = (int)(player.armVect.X + tempValue.Y - frameWidth * 0.5 + player.torsoArmour.appendageSourceRect.Width / 2);
                        boundingRect.Y = (int)(player.armVect.Y - tempValue.X - frameHeight * 0.5);
                    }
                }
            }
        }

        /// <summary>
        /// Orientates the weapon into penetration direction. Also orientates the weapon animation direciton (left/right).
        /// </summary>
        public void orientateWeaponMelee(LocalPlayer player)
        {
            // Starts one radian toward the chosen side. weaponLeft and flip only change below, so
            // the arm pose and head flip written here use the previous swing's side. The next
            // weaponActionMelee call writes them again with the new side.
            rotation = orientationLeft? 1: -1;
            player.headFlip = flip;
            int armLength;
            Vector2 tempValue;
            if (leftHand)
            {
                if (flip == SpriteEffects.None)
                {
                    player.armRotation = rotation + (weaponLeft ? (float)Math.PI / 2 : -(float)Math.PI / 2);
                    armLength = -player.torsoArmour.appendageSourceRect.Height + 6;
                    tempValue = new Vector2((float)(Math.Cos(((double)player.armRotation)) * armLength), (float)(Math.Sin(((double)player.armRotation)) * armLength));
                    armLength = (int)(frameWidth * 0.25);
                    tempValue.X += (float)(Math.Cos(((double)rotation)) * armLength);
                    tempValue.Y += (float)(Math.Sin(((double)rotation)) * armLength);
                    boundingRect.X = (int)(player.armVect.X + tempValue.Y - frameWidth * 0.5) + player.torsoArmour.appendageSourceRect.Width / 2;
                    boundingRect.Y = (int)(player.armVect.Y - tempValue.X - frameHeight * 0.5);
                }
                else
                {
                    player.rearArmRotation = rotation + (weaponLeft ? (float)Math.PI / 2 : -(float)Math.PI / 2);
                    armLength = -player.torsoArmour.appendageSourceRect.Height + 6;
                    tempValue = new Vector2((float)(Math.Cos(((double)player.rearArmRotation)) * armLength), (float)(Math.Sin(((double)player.rearArmRotation)) * armLength));
                    armLength = (int)(frameWidth * 0.25);
                    tempValue.X += (float)(Math.Cos(((double)rotation)) * armLength);
                    tempValue.Y += (float)(Math.Sin(((double)rotation)) * armLength);
                    boundingRect.X = (int)(player.rearArmVect.X + tempValue.Y - frameWidth * 0.5) + player.torsoArmour.appendageSourceRect.Width / 2;
                    boundingRect.Y = (int)(player.rearArmVect.Y - tempValue.X - frameHeight * 0.5);
                }
            }
            else
            {
                if (flip == SpriteEffects.None)
                {
                    player.rearArmRotation = rotation + (weaponLeft ? (float)Math.PI / 2 : -(float)Math.PI / 2);
                    armLength = -player.torsoArmour.appendageSourceRect.Height + 6;
                    tempValue = new Vector2((float)(Math.Cos(((double)player.rearArmRotation)) * armLength), (float)(Math.Sin(((double)player.rearArmRotation)) * armLength));
                    armLength = (int)(frameWidth * 0.25);
                    tempValue.X += (float)(Math.Cos(((double)rotation)) * armLength);
                    tempValue.Y += (float)(Math.Sin(((double)rotation)) * armLength);
                    boundingRect.X = (int)(player.rearArmVect.X + tempValue.Y - frameWidth * 0.5) + player.torsoArmour.appendageSourceRect.Width / 2;
                    boundingRect.Y = (int)(player.rearArmVect.Y - tempValue.X - frameHeight * 0.5);
                }
                else
                {
                    player.armRotation = rotation + (weaponLeft ? (float)Math.PI / 2 : -(float)Math.PI / 2);
                    armLength = -player.torsoArmour.appendageSourceRect.Height + 6;
                    tempValue = new Vector2((float)(Math.Cos(((double)player.armRotation)) * armLength), (float)(Math.Sin(((double)player.armRotation)) * armLength));
                    armLength = (int)(frameWidth * 0.25);
                    tempValue.X += (float)(Math.Cos(((double)rotation)) * armLength);
                    tempValue.Y += (float)(Math.Sin(((double)rotation)) * armLength);
                    boundingRect.X = (int)(player.armVect.X + tempValue.Y - frameWidth * 0.5) + player.torsoArmour.appendageSourceRect.Width / 2;
                    boundingRect.Y = (int)(player.armVect.Y - tempValue.X - frameHeight * 0.5);
                }
            }

            // Left swings draw the sprite mirrored horizontally; right swings draw it unmirrored.
            if (orientationLeft == false)
            {
                weaponLeft = false;
                flip = SpriteEffects.None;
            }
            else
            {
                weaponLeft = true;
                flip = SpriteEffects.FlipHorizontally;
            }
            //If the Player weapon noise is loaded, it will play the sound
            if (playerWeaponNoise != null)
            {
                playerWeaponNoise.Play();
            }
        }

        /// <summary>
        /// SpriteBatch puts the origin, here the cell centre, at the destination rectangle's
        /// top-left. So boundingRect is moved by half a frame for drawing, which keeps the weapon's
        /// centre on the centre of the hit area. It is then moved back, leaving the hit area
        /// unchanged.
        /// </summary>
        public void drawWeaponMelee(SpriteBatch spriteBatch, LocalPlayer Player)
        {
            boundingRect.X += frameWidth / 2;
            boundingRect.Y += frameHeight / 2;

            // The weapon on the front arm is drawn in white; the one on the rear arm is tinted
            // with Game1.shadowColor.
            if ((flip == SpriteEffects.None) && leftHand || (flip == SpriteEffects.FlipHorizontally) && !leftHand)
            {
                spriteBatch.Draw(texture, boundingRect, sourceRect, Color.White, rotation, rotationAxis, flip, 0f);
            }
            else
            {
                spriteBatch.Draw(texture, boundingRect, sourceRect, Game1.shadowColor, rotation, rotationAxis, flip, 0f);
            }
            boundingRect.X -= frameWidth / 2;
            boundingRect.Y -= frameHeight / 2;
        }
    }
}
