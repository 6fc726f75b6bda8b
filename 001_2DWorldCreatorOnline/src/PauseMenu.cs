/*
 * Runs one local player's pause menu as a small state machine driven by controller presses, in a
 * host variant with a save option and a guest variant without it. State 0 is the option list;
 * states 1 to 3 step through the controls map, block-select guide and HUD guide and return to the
 * list, while states 4 to 6 show the same three pages and then close the menu. The static load
 * must run once before any instance is built, because the constructor's layout reads the controls
 * texture and the menu font. Each frame the caller pairs updateHost with drawHost, or updateGuest
 * with drawGuest, and closes the menu when the update returns true.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.GamerServices;
using System.Threading;

namespace _2D_World_Creator_Online
{
    public class PauseMenu
    {
        #region Declarations
        /// <summary>
        /// Shared by every instance; load measures it to centre it over the border.
        /// </summary>
        static string title = "PAUSE MENU";
        /// <summary>
        /// Loaded once by load and shared by every player's menu; null until load has run.
        /// </summary>
        static Texture2D border;
        static Vector2 borderPosition, titlePosition;
        static Texture2D controls, hudGuide, blockSelectGuide;

        /// <summary>
        /// Top-left corner that centres the controls map on the viewport, recomputed by setup.
        /// </summary>
        Vector2 controlsVect;
        int playerIndex;
        /// <summary>
        /// 0 shows the option list, 1 to 3 the help pages opened from it, 4 to 6 the help pages
        /// opened by openInitialHelp.
        /// </summary>
        int state;
        /// <summary>
        /// Index into whichever option array the host or guest methods use; the up and down
        /// handling keeps it between 0 and that array's last index.
        /// </summary>
        int selection;
        string[] hostOptions;
        /// <summary>
        /// Top-left text positions matching hostOptions one to one, filled by setup.
        /// </summary>
        Vector2[] hostOptionVects;
        /// <summary>
        /// The guest list has no SAVE entry, so from HELP onward its indices sit one lower than in
        /// hostOptions, which the two update switches mirror.
        /// </summary>
        string[] guestOptions = { "RESUME", "HELP", "RESPAWN", "LEAVE SESSION" };
        Vector2[] guestOptionVects;
        #endregion
        #region Initialization
        public PauseMenu(int index)
        {
            playerIndex = index;
            // Player 0 sees CLOSE SESSION and every other player LEAVE SESSION; the same index 4
            // handles both in updateHost.
            hostOptions = new string[] { "RESUME", "SAVE", "HELP", "RESPAWN", (index == 0 ? "CLOSE SESSION" : "LEAVE SESSION") };
            hostOptionVects = new Vector2[hostOptions.Length];
            guestOptionVects = new Vector2[guestOptions.Length];
            // Needs load to have run already, since setup reads the controls texture's width and
            // height.
            setup();
        }
        /// <summary>
        /// Loads the shared textures and places the border and title; call once before any
        /// PauseMenu is created, after Game1.menuFont and the graphics device exist.
        /// </summary>
        public static void load(ContentManager Content)
        {
            controls = Content.Load<Texture2D>("controllerMap");
            hudGuide = Content.Load<Texture2D>("HUDGuide");
            blockSelectGuide = Content.Load<Texture2D>("blockChangeGuide2");
            border = Content.Load<Texture2D>("Menus/pauseBox");
            // Centres the border horizontally and puts its centre at 60% of the viewport height.
            borderPosition = new Vector2(Game1.graphics.GraphicsDevice.Viewport.Width * 0.5f - border.Width * 0.5f, Game1.graphics.GraphicsDevice.Viewport.Height * 0.6f - border.Height * 0.5f);
            // titlePosition first holds the title's measured size, which the next line uses to
            // centre the text across the border's top edge.
            titlePosition = Game1.menuFont.MeasureString(title);
            titlePosition = new Vector2(borderPosition.X + border.Width * 0.5f - titlePosition.X * 0.5f, borderPosition.Y);
        }

        /// <summary>
        /// Lays out every option in both lists, centred horizontally and stacked one line apart;
        /// updateHost calls it every frame, so host rows follow the current viewport size.
        /// </summary>
        public void setup()
        {
            controlsVect.X = Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X - controls.Width / 2;
            controlsVect.Y = Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.Y - controls.Height / 2;
            for (int i = 0; i < hostOptionVects.Length; i++)
            {
                hostOptionVects[i] = Game1.menuFont.MeasureString(hostOptions[i]);
                hostOptionVects[i].X = (Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X) - (hostOptionVects[i].X * 0.5f);
                // Row i sits at 47% of the viewport height plus i line heights, raised by half a
                // line; e.g. with a 720 px viewport and 40 px lines, row 0 is at y 318.4 and row 1
                // at 358.4.
                hostOptionVects[i].Y = Game1.graphics.GraphicsDevice.Viewport.Bounds.Height * 0.47f + (hostOptionVects[i].Y * i) - hostOptionVects[i].Y * 0.5f;
            }
            for (int i = 0; i < guestOptionVects.Length; i++)
            {
                guestOptionVects[i] = Game1.menuFont.MeasureString(guestOptions[i]);
                guestOptionVects[i].X = (Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X) - (guestOptionVects[i].X * 0.5f);
                guestOptionVects[i].Y = Game1.graphics.GraphicsDevice.Viewport.Bounds.Height * 0.47f + (guestOptionVects[i].Y * i) - guestOptionVects[i].Y * 0.5f;
            }
        }
        /// <summary>
        /// Returns to the option list with the first entry highlighted.
        /// </summary>
        public void reset()
        {
            state = 0;
            selection = 0;
        }

        /// <summary>
        /// Jumps to the first page of the 4 to 6 help sequence, whose last page closes the menu
        /// instead of returning to the list.
        /// </summary>
        public void openInitialHelp()
        {
            state = 4;
        }
        #endregion

        #region Update
        /// <summary>
        /// Handles one frame of input for the host menu and returns true when the menu should
        /// close; it reacts only to presses that Game1.controllingPlayers reports for this menu's
        /// player.
        /// </summary>
        public bool updateHost()
        {
            setup();
            switch (state)
            {
                case 0:
                    if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.LeftThumbstickUp) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.DPadUp))
                    {
                        // Up stops at the first option and down at the last; the sound plays only
                        // when the highlight actually moves.
                        if (selection > 0)
                        {
                            GameSoundEffects.select.Play();
                            selection--;
                        }
                    }
                    else if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.LeftThumbstickDown) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.DPadDown))
                    {
                        if (selection < hostOptions.Length - 1)
                        {
                            GameSoundEffects.select.Play();
                            selection++;
                        }
                    }
                    else if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.A))
                    {
                        GameSoundEffects.select.Play();
                        // Only case 0 returns true, closing the menu as RESUME; every other choice
                        // keeps the menu open this frame.
                        switch (selection)
                        {
                            case 0:
                                return true;
                            case 1:
                                // The accessingStorage flag stops a second save thread from
                                // starting while the flag stays set; it is set here before the
                                // thread starts, so repeated A presses in later frames do not
                                // start more saves.
                                if (!Game1.accessingStorage)
                                {
                                    Game1.accessingStorage = true;
                                    Game1.displayDisc();
                                    // The save runs on a background thread so the menu keeps
                                    // updating; the thread is stored in
                                    // Game1.backgroundThreadProcessor4, replacing any earlier
                                    // reference there.
                                    Game1.backgroundThreadProcessor4 = new Thread(Game1.storage.DoSaveWorld);
                                    Game1.backgroundThreadProcessor4.Start();
                                }
                                break;
                            case 2:
                                // Opens the help pages that end back on this list.
                                state = 1;
                                break;
                            case 3:
                                // Respawn kills the player and leaves the menu open.
                                Game1.localPlayers[playerIndex].killPlayer();
                                break;
                            case 4:
                                // In a local game only this player drops out: any player but 0
                                // also releases their controller slot, and the game returns to the
                                // title only when player 0 is inactive, which includes player 0
                                // choosing this option.
                                if (Game1.titleScreen.gameType == GameType.local)
                                {
                                    if (playerIndex != 0)
                                    {
                                        Game1.controllingPlayers.clearPlayer(playerIndex);
                                    }
                                    Game1.localPlayers[playerIndex].active = false;
                                    Game1.localPlayers[playerIndex].inventory.getInventoryActive = false;
                                    if (Game1.localPlayers[0].active)
                                    {
                                        Game1.resetPlayerCameras();
                                    }
                                    else
                                    {
                                        Game1.backToTitle();
                                    }
                                }
                                else
                                {
                                    // Counts the active local players on this machine to choose
                                    // between ending the whole session and asking one player to
                                    // sign out.
                                    int activePlayers = 0;
                                    for (int i = 0; i < Game1.localPlayers.Length; i++)
                                    {
                                        if (Game1.localPlayers[i].active)
                                            activePlayers++;
                                    }
                                    if (activePlayers > 1)
                                    {
                                        // With other local players still active, player 0 closing
                                        // the session ends it for everyone: all local players are
                                        // deactivated and their inventories closed before
                                        // returning to the title.
                                        if (playerIndex == 0)
                                        {
                                            Game1.titleScreen.gameLobbyNetwork.endSession();
                                            for (int i = 0; i < Game1.localPlayers.Length; i++)
                                            {
                                                Game1.localPlayers[i].active = false;
                                                Game1.localPlayers[i].inventory.getInventoryActive = false;
                                            }
                                            Game1.backToTitle();
                                        }
                                        else
                                        {
                                            // Other players cannot leave from here while someone
                                            // else on this machine is active; they get a message
                                            // box instead, shown only when the Guide is not
                                            // already visible and with any exception from
                                            // BeginShowMessageBox ignored, so the menu stays open
                                            // either way.
                                            if (!Guide.IsVisible)
                                            {
                                                try
                                                {
                                                    Guide.BeginShowMessageBox("EXIT SESSION?", "To drop out of a network session please sign out your profile.", new string[1] { "CONTINUE" }, 0, MessageBoxIcon.Alert, null, null);
                                                }
                                                catch (Exception)
                                                {

                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // When this is the only active local player, leaving ends
                                        // the session and returns to the title.
                                        Game1.titleScreen.gameLobbyNetwork.endSession();
                                        Game1.localPlayers[playerIndex].active = false;
                                        Game1.localPlayers[playerIndex].inventory.getInventoryActive = false;
                                        Game1.backToTitle();
                                    }
                                }
                                break;
                        }
                    }
                    else if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.B))
                    {
                        // B closes the menu from the list, the same as RESUME.
                        GameSoundEffects.select.Play();
                        return true;
                    }
                    break;
                // States 1 to 3 advance one page per A or B press; after the HUD guide, state 0
                // shows the list again.
                case 1:
                    if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.A) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.B))
                    {
                        GameSoundEffects.select.Play();
                        state = 2;
                    }
                    break;
                case 2:
                    if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.A) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.B))
                    {
                        GameSoundEffects.select.Play();
                        state = 3;
                    }
                    break;
                case 3:
                    if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.A) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.B))
                    {
                        GameSoundEffects.select.Play();
                        state = 0;
                    }
                    break;
                // States 4 to 6 show the same pages in the same order, but the last press returns
                // true and closes the menu rather than showing the list.
                case 4:
                    if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.A) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.B))
                    {
                        GameSoundEffects.select.Play();
                        state = 5;
                    }
                    break;
                case 5:
                    if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.A) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.B))
                    {
                        GameSoundEffects.select.Play();
                        state = 6;
                    }
                    break;
                case 6:
                    if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.A) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.B))
                    {
                        GameSoundEffects.select.Play();
                        return true;
                    }
                    break;
            }
            return false;
        }
        /// <summary>
        /// Same flow as updateHost without SAVE, so HELP, RESPAWN and LEAVE SESSION sit at indices
        /// 1 to 3; it does not call setup, so guest rows keep the positions computed at
        /// construction or by the last updateHost.
        /// </summary>
        public bool updateGuest()
        {
            switch (state)
            {
                case 0:
                    if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.LeftThumbstickUp) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.DPadUp))
                    {
                        if (selection > 0)
                        {
                            GameSoundEffects.select.Play();
                            selection--;
                        }
                    }
                    else if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.LeftThumbstickDown) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.DPadDown))
                    {
                        if (selection < guestOptions.Length - 1)
                        {
                            GameSoundEffects.select.Play();
                            selection++;
                        }
                    }
                    else if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.A))
                    {
                        GameSoundEffects.select.Play();
                        switch (selection)
                        {
                            case 0:
                                return true;
                            case 1:
                                state = 1;
                                break;
                            case 2:
                                Game1.localPlayers[playerIndex].killPlayer();
                                break;
                            // A guest always leaves rather than closes: with more than one active
                            // local player it only shows the sign-out message box, whatever the
                            // player index; otherwise it ends the session and returns to the
                            // title.
                            case 3:
                                int activePlayers = 0;
                                for (int i = 0; i < Game1.localPlayers.Length; i++)
                                {
                                    if (Game1.localPlayers[i].active)
                                        activePlayers++;
                                }
                                if (activePlayers > 1)
                                {
                                    if (!Guide.IsVisible)
                                    {
                                        try
                                        {
                                            Guide.BeginShowMessageBox("EXIT SESSION?", "To drop out of a network session please sign out your profile.", new string[1] { "CONTINUE" }, 0, MessageBoxIcon.Alert, null, null);
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }
                                }
                                else
                                {
                                    Game1.titleScreen.gameLobbyNetwork.endSession();
                                    Game1.localPlayers[playerIndex].active = false;
                                    Game1.localPlayers[playerIndex].inventory.getInventoryActive = false;
                                    Game1.backToTitle();
                                }
                                break;
                        }
                    }
                    else if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.B))
                    {
                        GameSoundEffects.select.Play();
                        return true;
                    }
                    break;
                case 1:
                    if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.A) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.B))
                    {
                        GameSoundEffects.select.Play();
                        state = 2;
                    }
                    break;
                case 2:
                    if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.A) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.B))
                    {
                        GameSoundEffects.select.Play();
                        state = 3;
                    }
                    break;
                case 3:
                    if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.A) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.B))
                    {
                        GameSoundEffects.select.Play();
                        state = 0;
                    }
                    break;
                // Pages 4 to 6 match the host sequence and close the menu on the last press.
                case 4:
                    if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.A) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.B))
                    {
                        GameSoundEffects.select.Play();
                        state = 5;
                    }
                    break;
                case 5:
                    if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.A) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.B))
                    {
                        GameSoundEffects.select.Play();
                        state = 6;
                    }
                    break;
                case 6:
                    if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.A) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.B))
                    {
                        GameSoundEffects.select.Play();
                        return true;
                    }
                    break;
            }
            return false;
        }
        #endregion
        #region Drawing
        /// <summary>
        /// Dims the screen with the title screen's fade, then draws the page for the current state,
        /// using this player's camera spriteScale as the batch transform so each player's view gets
        /// its own scaling.
        /// </summary>
        public void drawHost(SpriteBatch spriteBatch)
        {
            Game1.titleScreen.drawFade(spriteBatch);
            switch (state)
            {
                case 0:
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Game1.cameraArray[playerIndex].spriteScale);
                    spriteBatch.Draw(border, borderPosition, Color.White);
                    spriteBatch.DrawString(Game1.menuFont, title, titlePosition, Game1.titleScreen.menuTitleColor);
                    for (int i = 0; i < hostOptions.Length; i++)
                    {
                        // The highlighted option is drawn white and the rest black.
                        spriteBatch.DrawString(Game1.menuFont, hostOptions[i], hostOptionVects[i], i == selection ? Color.White : Color.Black);
                    }
                    spriteBatch.End();
                    break;
                case 1:
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Game1.cameraArray[playerIndex].spriteScale);
                    // The controls map is centred through controlsVect; the other two guides are
                    // drawn from the top-left corner.
                    spriteBatch.Draw(controls, controlsVect, Color.White);
                    spriteBatch.End();
                    break;
                case 2:
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Game1.cameraArray[playerIndex].spriteScale);
                    spriteBatch.Draw(blockSelectGuide, Vector2.Zero, Color.White);
                    spriteBatch.End();
                    break;
                case 3:
                    // The closed inventory is drawn first, in its own call before this batch
                    // begins, so the HUD guide overlays the HUD it explains.
                    Game1.localPlayers[playerIndex].inventory.drawClosedInventory(spriteBatch);
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Game1.cameraArray[playerIndex].spriteScale);
                    spriteBatch.Draw(hudGuide, Vector2.Zero, Color.White);
                    spriteBatch.End();
                    break;
                case 4:
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Game1.cameraArray[playerIndex].spriteScale);
                    spriteBatch.Draw(controls, controlsVect, Color.White);
                    spriteBatch.End();
                    break;
                case 5:
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Game1.cameraArray[playerIndex].spriteScale);
                    spriteBatch.Draw(blockSelectGuide, Vector2.Zero, Color.White);
                    spriteBatch.End();
                    break;
                case 6:
                    Game1.localPlayers[playerIndex].inventory.drawClosedInventory(spriteBatch);
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Game1.cameraArray[playerIndex].spriteScale);
                    spriteBatch.Draw(hudGuide, Vector2.Zero, Color.White);
                    spriteBatch.End();
                    break;
            }
        }
        /// <summary>
        /// Mirrors drawHost over guestOptions and guestOptionVects; the help pages are identical.
        /// </summary>
        public void drawGuest(SpriteBatch spriteBatch)
        {
            Game1.titleScreen.drawFade(spriteBatch);
            switch (state)
            {
                case 0:
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Game1.cameraArray[playerIndex].spriteScale);
                    spriteBatch.Draw(border, borderPosition, Color.White);
                    spriteBatch.DrawString(Game1.menuFont, title, titlePosition, Game1.titleScreen.menuTitleColor);
                    for (int i = 0; i < guestOptions.Length; i++)
                    {
                        spriteBatch.DrawString(Game1.menuFont, guestOptions[i], guestOptionVects[i], i == selection ? Color.White : Color.Black);
                    }
                    spriteBatch.End();
                    break;
                case 1:
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Game1.cameraArray[playerIndex].spriteScale);
                    spriteBatch.Draw(controls, controlsVect, Color.White);
                    spriteBatch.End();
                    break;
                case 2:
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Game1.cameraArray[playerIndex].spriteScale);
                    spriteBatch.Draw(blockSelectGuide, Vector2.Zero, Color.White);
                    spriteBatch.End();
                    break;
                case 3:
                    // As in drawHost, the HUD guide is drawn over the closed inventory.
                    Game1.localPlayers[playerIndex].inventory.drawClosedInventory(spriteBatch);
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Game1.cameraArray[playerIndex].spriteScale);
                    spriteBatch.Draw(hudGuide, Vector2.Zero, Color.White);
                    spriteBatch.End();
                    break;
                case 4:
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Game1.cameraArray[playerIndex].spriteScale);
                    spriteBatch.Draw(controls, controlsVect, Color.White);
                    spriteBatch.End();
                    break;
                case 5:
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Game1.cameraArray[playerIndex].spriteScale);
                    spriteBatch.Draw(blockSelectGuide, Vector2.Zero, Color.White);
                    spriteBatch.End();
                    break;
                // Last page of the initial help; updateGuest closes the menu on the next A or B
                // press.
                case 6:
                    Game1.localPlayers[playerIndex].inventory.drawClosedInventory(spriteBatch);
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Game1.cameraArray[playerIndex].spriteScale);
                    spriteBatch.Draw(hudGuide, Vector2.Zero, Color.White);
                    spriteBatch.End();
                    break;
            }
        }
        #endregion
    }
}
