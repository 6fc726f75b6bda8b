/*
 * Drives one player's targeting cursor on the right thumbstick, along with a preview of the held
 * block and floating button prompts. update places the cursor either as a snap offset from the
 * player's centre (auto-aim) or as an accumulated, clamped offset (manual). It then advances an
 * eight-frame animation and, on each animation tick, works out the world cell under the cursor so
 * the current layer's preview block can be moved there. draw and drawAutoAim render the cursor
 * while the player's state is 1. The prompt update methods raise flags that drawInteractionButton
 * consumes each frame. loadTexture must run before any instance is built.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace _2D_World_Creator_Online
{
    public class ActionGuide
    {
        //Targetting System
        private int playerIndex;
        protected static Texture2D texture;
        protected Rectangle actionGuideRect;
        float animationSpeed = 80;
        protected Rectangle source;
        /// <summary>
        /// Frames sit side by side in one strip, so each is texture.Width / 8 wide and
        /// texture.Height tall.
        /// </summary>
        private static int frameWidth;
        float anitmationTimer;
        public float actionGuideRotation = 0;
        /// <summary>
        /// Rotation pivot at the centre of one frame; draw shifts the destination by the same
        /// half-frame so the pivot lands on the cursor's centre.
        /// </summary>
        protected Vector2 actionRotationAxis;
        protected bool actionGuideActive = false;
        /// <summary>
        /// In auto-aim mode this holds the raw right-stick values (each -1 to 1); in manual mode it
        /// holds the cursor's pixel offset from the player's centre, with positive Y meaning up.
        /// </summary>
        public Vector2 positionVect;
        public bool autoAim = false;
        public int snapGuideRangeX =50;
        public int snapGuideRangeY = 70;
        public Rectangle getActionGuideRect
        {
            get
            {
                return actionGuideRect;
            }
        }
        public bool active
        {
            get
            {
                return actionGuideActive;
            }
        }

        bool autoAimMode = true;
        /// <summary>
        /// Item Controls
        /// </summary>
        int itemID;
        /// <summary>
        /// Picks the preview layer from the ID range and reallocates that layer's block at the
        /// current cell. Below 256 is front (layer 0), 256-511 item (1), 512-767 background (2),
        /// and 768 and up mechanic (3). For example, ID 300 reallocates itemBlock and sets
        /// blockLayer to 1.
        /// </summary>
        public int setItemID
        {
            set
            {
                itemID = value;
               
                if (itemID < 256)
                {
                    frontBlock.reallocate(itemID, i, j, k, l);
                    blockLayer = 0;
                }
                else if (itemID < 512)
                {
                    itemBlock.reallocate(itemID, i, j, k, l);
                    blockLayer = 1;
                }
                else if (itemID < 768)
                {
                    blockLayer = 2;
                    backgroundBlock.reallocate(itemID, i, j, k, l);
                }
                else
                {
                    mechanicBlock.reallocate(itemID, i, j, k, l);
                    blockLayer = 3;
                }
            }
        }
        /// <summary>
        /// Manual mode moves the cursor 4 pixels per update on each deflected axis, clamped to 200
        /// pixels left or right and 160 up or down of the player's centre.
        /// </summary>
        int guideMovementSpeed = 4;
        int guideMovementRangeX = 200;
        int guideMovementRangeY = 160;

        FrontBlock frontBlock = new FrontBlock();
        ItemBlock itemBlock = new ItemBlock();
        BackgroundBlock backgroundBlock =new BackgroundBlock();
        MechanicBlock mechanicBlock = new MechanicBlock();

        int blockLayer = 0;
        /// <summary>
        /// Cell under the cursor's centre: i and j index 400-by-800-pixel areas by row and column,
        /// k and l index 40-pixel tiles within them, as computed in updateItem.
        /// </summary>
        int i = 0;
        int j = 0;
        int k = 0;
        int l = 0;
        bool change = false;


        /// <summary>
        /// Recomputes the cell under the cursor's centre and reallocates the current layer's
        /// preview block only when some index changed. For a centre of (1650, 850): i = 850/400 =
        /// 2, k = 50/40 = 1, j = 1650/800 = 2, l = 50/40 = 1, so the block goes to area row 2,
        /// column 2, tile row 1, column 1.
        /// </summary>
        private void updateItem()
        {
            change = false;

            if (actionGuideRect.Center.Y / 400 != i)
            {
                i = actionGuideRect.Center.Y / 400;
                change = true;
            }
            if (actionGuideRect.Center.Y % 400 / 40 != k)
            {
                k = actionGuideRect.Center.Y % 400 / 40;
                change = true;
            }
            if (actionGuideRect.Center.X / 800 != j)
            {
                j = actionGuideRect.Center.X / 800;
                change = true;
            }
            if (actionGuideRect.Center.X % 800 / 40 != l)
            {
                l = actionGuideRect.Center.X % 800 / 40;
                change = true;
            }
            if (change)
            {
                switch (blockLayer)
                {
                    case 0:
                        
                    frontBlock.reallocate(itemID, i, j, k, l);    
                    break;
                case 1:
                    itemBlock.reallocate(itemID, i, j, k, l);
                    break;
                case 2:
                    backgroundBlock.reallocate(itemID, i, j, k, l);           
                    break;
                case 3:
                    mechanicBlock.reallocate(itemID, i, j, k, l);
                    break;
                }
            }
        }

        public bool getAutoAimMode
        {
            get
            {
                return autoAimMode;
            }
        }

        /// <summary>
        /// interaction buttons!!!
        /// </summary>
        ///
       Color interactionColor = new Color(150, 150, 150, 150);
       private static Texture2D interactionTexture;
       private static Texture2D interactionTexture2;
       Vector2 interactionPosition;
       Vector2 interactionPosition2;
       float interactionYMod = 0;
       float maxYMod = 3;
       bool floatUp = false;

       /// <summary>
       /// Set by the prompt update methods and cleared by drawInteractionButton, so a prompt shows
       /// only on frames whose update call set it.
       /// </summary>
       bool displayInteractionButton = false;
       bool displaySecondInteractionButton = false;

       float interactionFloatTimer = 0;


        #region Constructors
       private ActionGuide() { }

       /// <summary>
       /// Centres a frame-sized cursor on the player's rectangle at the first animation frame;
       /// texture and frameWidth must already be set by loadTexture.
       /// </summary>
       public ActionGuide(Rectangle PlayerRect, int PlayerIndex)
       {
           playerIndex = PlayerIndex;
           actionGuideRect = new Rectangle(PlayerRect.Center.X - (frameWidth / 2), PlayerRect.Center.Y - (texture.Height / 2), frameWidth, texture.Height);
           actionRotationAxis = new Vector2(frameWidth / 2, texture.Height / 2);
           source = new Rectangle(0, 0, frameWidth, texture.Height);

       }
        #endregion
       #region LoadContent
       public static void loadTexture(ContentManager content)
       {
           ActionGuide.texture = content.Load<Texture2D>("targetAnimation");
           frameWidth = ActionGuide.texture.Width / 8;
           ActionGuide.interactionTexture = content.Load<Texture2D>("xButtonArrow");
           ActionGuide.interactionTexture2 = content.Load<Texture2D>("bButtonArrow");
       }
        #endregion

        #region Non-Graphical components

        public void update(Rectangle PlayerRect, GameTime gameTime)
        {

            if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.RightStick))
            {
                autoAimMode = !autoAimMode;
                actionGuideActive = true;
            }

            if (autoAimMode)
            {

                // Auto-aim restarts from the player's centre each update, then pushes out by the
                // stick deflection. Y is subtracted because stick up is positive while screen Y
                // grows downward. Full right deflection puts the cursor 50 pixels right of centre.
                actionGuideRect.X = PlayerRect.Center.X - (frameWidth / 2);
                actionGuideRect.Y = PlayerRect.Center.Y - (texture.Height / 2);

            actionGuideRect.X += (int)(Game1.controllingPlayers.current[playerIndex].ThumbSticks.Right.X * snapGuideRangeX);
            actionGuideRect.Y -= (int)(Game1.controllingPlayers.current[playerIndex].ThumbSticks.Right.Y * snapGuideRangeY);

            
                positionVect.X = Game1.controllingPlayers.current[playerIndex].ThumbSticks.Right.X;
                positionVect.Y = Game1.controllingPlayers.current[playerIndex].ThumbSticks.Right.Y;

                if (Game1.controllingPlayers.current[playerIndex].ThumbSticks.Right != Vector2.Zero)
                {
                  
                    actionGuideActive = true;
       

                }
                else
                {
                    actionGuideActive = false;
                    
                }
                // Points the graphic along the stick as atan2(-x, -y), so full right (1, 0) gives
                // -pi/2 radians.
                actionGuideRotation = (float)Math.Atan2(-positionVect.X, -positionVect.Y);
            }

            else//Old targeting 
            {
                // Manual mode moves each deflected axis a fixed 4 pixels in the stick's direction,
                // however far it is pushed. The offset stays put when the stick is released.
                if (Game1.controllingPlayers.current[playerIndex].ThumbSticks.Right != Vector2.Zero)
                {
                    if (Game1.controllingPlayers.current[playerIndex].ThumbSticks.Right.X != 0)
                    {
                        positionVect.X += Game1.controllingPlayers.current[playerIndex].ThumbSticks.Right.X > 0 ? guideMovementSpeed : -guideMovementSpeed;
                        #region X range update

                        if (positionVect.X > guideMovementRangeX)
                            positionVect.X = guideMovementRangeX;
                        else if (positionVect.X < -guideMovementRangeX)
                            positionVect.X = -guideMovementRangeX;
                        #endregion
                    }
                    if (Game1.controllingPlayers.current[playerIndex].ThumbSticks.Right.Y != 0)
                    {
                        positionVect.Y += Game1.controllingPlayers.current[playerIndex].ThumbSticks.Right.Y > 0 ? guideMovementSpeed : -guideMovementSpeed;
                        #region Y range update
                        if (positionVect.Y > guideMovementRangeY)
                            positionVect.Y = guideMovementRangeY;
                        else if (positionVect.Y < -guideMovementRangeY)
                            positionVect.Y = -guideMovementRangeY;
                        #endregion
                    }
                }


                actionGuideRect.X = (int)(PlayerRect.Center.X + positionVect.X - (frameWidth / 2));
                actionGuideRect.Y = (int)(PlayerRect.Center.Y - positionVect.Y - (texture.Height / 2));

                actionGuideRotation = (float)Math.Atan2(-positionVect.X, -positionVect.Y);
            }

            // Counts down elapsed milliseconds. Adding animationSpeed back instead of resetting
            // keeps any overshoot, so a timer at 80 hit by a 100 ms frame goes to -20, then 60.
            anitmationTimer -= gameTime.ElapsedGameTime.Milliseconds;

            if (anitmationTimer <= 0)
            {
                updateItem();
                anitmationTimer += animationSpeed;
                source.X += frameWidth;
                if (source.Right > texture.Bounds.Right)
                {
                    source.X = 0;
                }
            }


        }
        #endregion

        #region Graphical components
        public void draw(SpriteBatch spritebatch)
        {
           
            if (Game1.localPlayers[playerIndex].state == 1)
            {

                drawItem(spritebatch);

                // With the pivot at the frame centre, SpriteBatch puts that pivot at the
                // rectangle's top-left. The rectangle is therefore shifted by half a frame for the
                // call and shifted back afterwards, leaving update's position intact.
                actionGuideRect.X += frameWidth / 2;
                actionGuideRect.Y += texture.Height / 2;

                spritebatch.Draw(texture, actionGuideRect, source, Color.White, actionGuideRotation, actionRotationAxis, SpriteEffects.None, 0);

                actionGuideRect.X -= frameWidth / 2;
                actionGuideRect.Y -= texture.Height / 2;
            }
        }

        /// <summary>
        /// Sets the rectangle's top-left to activeRect's centre, where the frame-centre pivot
        /// lands, so the cursor is drawn centred on activeRect. The move persists until update next
        /// overwrites X and Y.
        /// </summary>
        public void drawAutoAim(SpriteBatch spritebatch, Rectangle activeRect)
        {
            if (Game1.localPlayers[playerIndex].state == 1)
            {

               actionGuideRect.X = activeRect.Center.X;
                actionGuideRect.Y = activeRect.Center.Y;

                spritebatch.Draw(texture, actionGuideRect, source, Color.White, actionGuideRotation, actionRotationAxis, SpriteEffects.None, 0);

           
            }
        }

        /// <summary>
        /// Draws the selected layer's preview block inside this player's camera area; nothing is
        /// drawn while itemID is 0 or negative.
        /// </summary>
        private void drawItem(SpriteBatch spritebatch)
        {
            if (itemID > 0)
            {

                switch (blockLayer)
                {
                    case 0:
                        frontBlock.drawGuide(spritebatch, Game1.cameraArray[playerIndex].getCameraArea);
                        break;
                    case 1:
                        itemBlock.drawGuide(spritebatch, Game1.cameraArray[playerIndex].getCameraArea);
                        break;
                    case 2:
                        backgroundBlock.drawGuide(spritebatch, Game1.cameraArray[playerIndex].getCameraArea);
                        break;
                    case 3:
                        mechanicBlock.drawGuide(spritebatch, Game1.cameraArray[playerIndex].getCameraArea);
                        break;
                    

            }
        }
        }


        /// <summary>
        /// Places the first prompt centred over position and resting on its top edge, offset by the
        /// bob. Every 32 ms the bob moves one pixel and reverses on reaching 3 either way: from 0
        /// it goes 1, 2, 3, then back down to -3.
        /// </summary>
        public void updateInteractinoButton(GameTime gameTime, Rectangle position)
        {
            displayInteractionButton = true;
            interactionPosition.X = position.Center.X - (interactionTexture.Width / 2);
             interactionPosition.Y = position.Y - interactionTexture.Height +interactionYMod;



             interactionFloatTimer -= gameTime.ElapsedGameTime.Milliseconds;
             if (interactionFloatTimer <= 0)
             {
                 interactionFloatTimer += 32;
                 interactionYMod += floatUp ? -1 : 1;
                 if (Math.Abs(interactionYMod) >= maxYMod)
                     floatUp = !floatUp;
             }
        
        }

        /// <summary>
        /// Places the second prompt below position's bottom edge, bobbing opposite to the first. It
        /// does not advance the bob itself, and it is drawn only on frames where
        /// updateInteractinoButton was also called.
        /// </summary>
        public void updateInteractinoButton2(Rectangle position)
        {
            displaySecondInteractionButton = true;
            interactionPosition2.X = position.Center.X - (interactionTexture2.Width / 2);
            interactionPosition2.Y = position.Bottom - interactionYMod ;
        }
        public void drawInteractionButton(SpriteBatch spriteBatch)
        {
            if (displayInteractionButton)
            {
                spriteBatch.Draw(interactionTexture, interactionPosition, interactionColor);
                displayInteractionButton = false;
                if (displaySecondInteractionButton)
                {
                    spriteBatch.Draw(interactionTexture2, interactionPosition2, interactionColor);
                    displaySecondInteractionButton = false;
                }
            }

        }
        #endregion
    }
}
