/*
 * Keeps a translucent name label for another player, measured at half scale, and works out where
 * to draw it. The reallocate methods pick a local gamertag, a network gamertag or a numbered
 * fallback, and measure it. update places the label on an ellipse around a viewport's centre, in
 * the direction from one location to another. updateLocal and updateRemote instead put it above a
 * player's box, kept inside the inner part of a camera's area, and draw centres the text on that
 * position.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace _2D_World_Creator_Online
{
    public class LocatingPointer
    {
        private Color color = new Color(125, 125, 125, 125);
        private string playerName;
        private Vector2 size;
        private Vector2 position;
        private float scale = 0.5f;

        public void reallocateLocalLocatingPointer(int playerIndex)
        {
            if (Game1.controllingPlayers.returnGamer[playerIndex] != null)
            {
                playerName = Game1.controllingPlayers.returnGamer[playerIndex].Gamertag;
            }
            else
            {
                // Numbered from 1, so index 0 becomes "Player 1".
                playerName = "Player " + (playerIndex + 1);
            }
            // Scaled by the same 0.5 used in draw, so subtracting half of it centres the text on
            // position.
            size = Game1.menuFont.MeasureString(playerName) * scale;
        }

        public void reallocateNetworkLocatingPointer(int playerIndex)
        {
            if (Game1.remotePlayers[playerIndex].GamerTag != null)
            {
                playerName = Game1.remotePlayers[playerIndex].GamerTag;
            }
            else
            {
                playerName = "Player " + (playerIndex + 1);
            }
            size = Game1.menuFont.MeasureString(playerName) * scale;
        }

        public void update(Vector2 startingLocation, Vector2 targetLocation, int targetIndex)
        {
            position.X = targetLocation.X - startingLocation.X;
            // Aims at a point one body height above the target, using the first local player's
            // height.
            position.Y = targetLocation.Y - Game1.localPlayers[0].boundingRect.Height - startingLocation.Y;

            // Only the direction is kept. If the two points coincide, the length is zero and the
            // components become NaN.
            position.Normalize();

            // Each axis is scaled to 40% of the viewport size, then offset to the viewport centre,
            // which gives an ellipse. For a 1280 by 720 viewport, direction (1, 0) lands at (1152,
            // 360).
            position.X = position.X * (Game1.cameraArray[targetIndex].viewport.Width * 0.8f * 0.5f);
            position.Y = position.Y * (Game1.cameraArray[targetIndex].viewport.Height * 0.8f * 0.5f);

            position.X = position.X + Game1.cameraArray[targetIndex].viewport.Width * 0.5f;
            position.Y = position.Y + Game1.cameraArray[targetIndex].viewport.Height * 0.5f;
        }

        public void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.DrawString(Game1.menuFont, playerName, position - size * 0.5f, color, 0f, Vector2.Zero, scale, SpriteEffects.None, 0);
        }

        public void updateRemote(int playerIndex, int targetIndex)
        {
            position.X = Game1.remotePlayers[targetIndex].boundingRect.Center.X;
            position.Y = Game1.remotePlayers[targetIndex].boundingRect.Y - Game1.remotePlayers[targetIndex].boundingRect.Height * 0.5f;
            // Keeps the label at least 10% of the camera area in from each edge. An area at X 0
            // with width 1000 limits X to 100 through 900.
            position = Vector2.Clamp(position, new Vector2(Game1.cameraArray[playerIndex].getCameraArea.X + Game1.cameraArray[playerIndex].getCameraArea.Width * 0.1f, Game1.cameraArray[playerIndex].getCameraArea.Y + Game1.cameraArray[playerIndex].getCameraArea.Height * 0.1f),
                new Vector2(Game1.cameraArray[playerIndex].getCameraArea.Right - Game1.cameraArray[playerIndex].getCameraArea.Width * 0.1f, Game1.cameraArray[playerIndex].getCameraArea.Bottom - Game1.cameraArray[playerIndex].getCameraArea.Height * 0.1f));
        }

        public void updateLocal(int playerIndex, int targetIndex)
        {
            position.X = Game1.localPlayers[targetIndex].boundingRect.Center.X;
            position.Y = Game1.localPlayers[targetIndex].boundingRect.Y - Game1.localPlayers[targetIndex].boundingRect.Height * 0.5f;
            position = Vector2.Clamp(position, new Vector2(Game1.cameraArray[playerIndex].getCameraArea.X + Game1.cameraArray[playerIndex].getCameraArea.Width * 0.1f, Game1.cameraArray[playerIndex].getCameraArea.Y + Game1.cameraArray[playerIndex].getCameraArea.Height * 0.1f),
                new Vector2(Game1.cameraArray[playerIndex].getCameraArea.Right - Game1.cameraArray[playerIndex].getCameraArea.Width * 0.1f, Game1.cameraArray[playerIndex].getCameraArea.Bottom - Game1.cameraArray[playerIndex].getCameraArea.Height * 0.1f));

        }
    }
}
