/*
 * Runs the local split-screen lobby, where up to four controller slots join, mark themselves ready
 * or leave before player 1 starts the game. The constructor lays out the lobby box, the title and
 * four player rows once, from texture sizes against a 1280x720 screen. enterLobby must be called
 * on entry; it switches the title screen state and resets the slots so only player 1 is in. After
 * that, update reads each slot's buttons every frame, and draw renders the rows from the shared
 * Game1.localPlayers active flags and this class's playerReady array.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using MyFirstLibrary;

namespace _2D_World_Creator_Online
{
    public class GameLobbyLocal
    {
        Texture2D lobbyBorder;
        Vector2 lobbyBorderPosition;

        string lobbyTitle = "GAME LOBBY";
        Vector2 lobbyTitlePosition;

        Texture2D playerLobbyBorder;
        Vector2[] playerLobbyBorderPositions;
        Rectangle[] playerLobbyBorderRects;
        float playerLobbyScale = 0.6f;
        float borderGap = 15;

        /// <summary>
        /// Ready flag for each controller slot, indexed like Game1.localPlayers; it has four
        /// entries, so at most four local players can be tracked.
        /// </summary>
        bool[] playerReady = new bool[4];
        
        public GameLobbyLocal(ContentManager Content)
        {
            lobbyBorder = Content.Load<Texture2D>("Menus/lobbyBox1");
            // Centres the lobby box on a 1280x720 screen; for a 600x500 texture this gives (640 -
            // 300, 360 - 250) = (340, 110).
            lobbyBorderPosition = new Vector2(1280 / 2 - (lobbyBorder.Width * 0.5f), 720 / 2 - (lobbyBorder.Height * 0.5f));

            // MeasureString first gives the title's pixel size. The next two lines use it to
            // centre the text across the box and vertically around 7.25% of the box height.
            lobbyTitlePosition = Game1.menuFont.MeasureString(lobbyTitle);
            lobbyTitlePosition.X = lobbyBorderPosition.X + (lobbyBorder.Width * 0.5f) - (lobbyTitlePosition.X * 0.5f);
            lobbyTitlePosition.Y = lobbyBorderPosition.Y + (lobbyBorder.Height * 0.0725f) - (lobbyTitlePosition.Y * 0.5f);

            playerLobbyBorder = Content.Load<Texture2D>("Menus/localGamePlayerLobbyBox");
            playerLobbyBorderPositions = new Vector2[4];
            for (int i = 0; i < playerLobbyBorderPositions.Length; i++)
            {
                playerLobbyBorderPositions[i].X = lobbyBorderPosition.X + (lobbyBorder.Width * 0.5f) - (playerLobbyBorder.Width * 0.5f);
                playerLobbyBorderPositions[i].Y = lobbyBorderPosition.Y + (lobbyBorder.Height * 0.11f) + (playerLobbyBorder.Height * i);
            }

            // The rows share a 500x490 area that starts 70 px below the box top. Each of the four
            // rows gets 490 / 4 = 122 px by integer division, so row 3 starts 70 + 366 = 436 px
            // below the box top.
            Rectangle boardingBox = new Rectangle((int)(lobbyBorderPosition.X + 50), (int)(lobbyBorderPosition.Y + 70), 500, 490);
            int playerLobbyBorderHeight = boardingBox.Height / 4;
            playerLobbyBorderRects = new Rectangle[4];
            for (int i = 0; i < playerLobbyBorderRects.Length; i++)
            {
                // Each row's X is where the player box texture would sit if centred in the lobby
                // box, but when drawn the row is stretched to 500 px wide and 122 px high.
                playerLobbyBorderRects[i] = new Rectangle((int)(lobbyBorderPosition.X + (lobbyBorder.Width * 0.5f) - (playerLobbyBorder.Width * 0.5f)), (int)(lobbyBorderPosition.Y + 70 + (playerLobbyBorderHeight * i)), boardingBox.Width, playerLobbyBorderHeight);
            }
        }

        /// <summary>
        /// Resets the lobby on entry: only slot 0 stays active and every ready flag clears, so
        /// players who joined during an earlier visit must join again.
        /// </summary>
        public void enterLobby()
        {
            Game1.titleScreen.state = TitleScreen.State.gameLobbyLocal;

            // playerReady has four entries, so this loop needs Game1.localPlayers to hold no more
            // than four players.
            for (int i = 0; i < Game1.localPlayers.Length; i++)
            {
                if (i == 0) { Game1.localPlayers[i].active = true;}
                else { Game1.localPlayers[i].active = false;}

                playerReady[i] = false;
            }
        }

        public void update(GameTime gameTime)
        {
            // Each slot is handled on its own. The else-if chain lets at most one of A, B or Start
            // act for a slot in a frame, and A takes priority.
            for (int i = 0; i < Game1.localPlayers.Length; i++)
            {
                if(Game1.localPlayers[i].active)
                {
                    if(Game1.controllingPlayers.buttonPressed(i, Buttons.A))
                    {
                        // A toggles the slot's ready state, so pressing it twice returns to NOT
                        // READY.
                        playerReady[i] = !playerReady[i];
                        GameSoundEffects.select.Play();
                    }
                    else if(Game1.controllingPlayers.buttonPressed(i, Buttons.B))
                    {
                        // B from player 1 leaves the lobby entirely, while B from any other slot
                        // only drops that slot and clears its ready flag.
                        if(i == 0)
                        {
                            Game1.titleScreen.returnToWorldSelect();
                        }
                        else
                        {
                            Game1.localPlayers[i].active = false;
                            playerReady[i] = false;
                        }
                        GameSoundEffects.select.Play();
                    }
                    else if(Game1.controllingPlayers.buttonPressed(i, Buttons.Start))
                    {
                        if (i == 0)
                        {
                            // Only player 1 can start, and only when the world is new or no
                            // storage access is in progress.
                            if (Game1.titleScreen.newWorld == true || Game1.accessingStorage == false)
                            {
                                Game1.gameState = Game1.GameState.createGame;
                            }
                        }
                        else
                        {
                            Game1.gameMessages.add(new DisplayMessage("Only player 1 can start the game", TimeSpan.FromSeconds(2)));
                        }
                        GameSoundEffects.select.Play();
                    }
                }
                else
                {
                    // An inactive slot joins when initialiseNewPlayer reports success for it, and
                    // it enters as not ready.
                    if(Game1.controllingPlayers.initialiseNewPlayer(i, Constants.maxLocalPlayers, false, true))
                    {
                        Game1.localPlayers[i].active = true;
                        playerReady[i] = false;
                        GameSoundEffects.select.Play();
                    }
                }
            }
        }

        public void draw()
        {
            Game1.spriteBatch.Begin();

            Game1.spriteBatch.Draw(lobbyBorder, lobbyBorderPosition, Color.White);
            Game1.spriteBatch.DrawString(Game1.menuFont, lobbyTitle, lobbyTitlePosition, Game1.titleScreen.menuTitleColor);

            for (int i = 0; i < 4; i++)
            {
                string temp;
                Vector2 tempPos;
                if (Game1.localPlayers[i].active)
                {
                    Game1.spriteBatch.Draw(playerLobbyBorder, playerLobbyBorderRects[i], Color.White);
                    temp = "PLAYER " + (i + 1);
                    // The signed-in gamer's gamertag replaces the default PLAYER n label when one
                    // is present for the slot.
                    if (Game1.controllingPlayers.returnGamer[i] != null) { temp = Game1.controllingPlayers.returnGamer[i].Gamertag; }
                    // tempPos briefly holds the scaled text size. X and Y are then overwritten so
                    // the name sits one scaled line height above the row's vertical centre,
                    // indented by borderGap.
                    tempPos = Game1.menuFont.MeasureString(temp) * playerLobbyScale;
                    tempPos.X = playerLobbyBorderRects[i].X + borderGap;
                    tempPos.Y = playerLobbyBorderRects[i].Center.Y - (tempPos.Y * 1);
                    Game1.spriteBatch.DrawString(Game1.menuFont, temp, tempPos, Color.White, 0, Vector2.Zero, playerLobbyScale, SpriteEffects.None, 0);

                    temp = playerReady[i] ? "READY" : "NOT READY";
                    tempPos = Game1.menuFont.MeasureString(temp) * playerLobbyScale;
                    tempPos.X = playerLobbyBorderRects[i].X + borderGap;
                    // The status line starts at the row centre, so it stacks directly beneath the
                    // name line.
                    tempPos.Y = playerLobbyBorderRects[i].Center.Y - (tempPos.Y * 0);
                    Game1.spriteBatch.DrawString(Game1.menuFont, temp, tempPos, Color.White, 0, Vector2.Zero, playerLobbyScale, SpriteEffects.None, 0);
                }
                else
                {
                    // Empty slots reuse the row texture tinted gray, with a join prompt centred
                    // both ways in the row.
                    Game1.spriteBatch.Draw(playerLobbyBorder, playerLobbyBorderRects[i], Color.Gray);
                    temp = "PRESS START TO JOIN";
                    tempPos = Game1.menuFont.MeasureString(temp) * playerLobbyScale;
                    tempPos.X = playerLobbyBorderRects[i].Center.X - (tempPos.X * 0.5f);
                    tempPos.Y = playerLobbyBorderRects[i].Center.Y - (tempPos.Y * 0.5f);
                    Game1.spriteBatch.DrawString(Game1.menuFont, temp, tempPos, Color.LightGray, 0, Vector2.Zero, playerLobbyScale, SpriteEffects.None, 0);
                }
            }

            // Drawn before End so the options render into the batch opened above.
            Game1.titleScreen.gameLobbyNetwork.drawGameLobbyOptions();

            Game1.spriteBatch.End();
        }
    }
}
