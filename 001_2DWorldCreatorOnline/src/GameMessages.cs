/*
 * Queues short on-screen notices that slide up from the bottom edge into a right-aligned stack
 * near the top, then expire one at a time from the head. A DisplayMessage is measured and placed
 * once when created. update must run each frame to move, time and fade the queue, and draw renders
 * whatever update left in the list. Only the first message counts down its time and fades, so
 * later messages wait until those ahead are removed and then shift up into the freed slot.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using System.Linq;

namespace _2D_World_Creator_Online
{
    public struct DisplayMessage
    {
        public string Message;
        public TimeSpan DisplayTime;

        public Vector2 position, textSize;
        public Color color;

        /// <summary>
        /// The start position puts the text's right edge at 90% of the viewport width and its top
        /// on the bottom edge of the viewport, so the message begins off screen and rises into
        /// place during update.
        /// </summary>
        public DisplayMessage(string message, TimeSpan displayTime)
        {
            Message = message;
            DisplayTime = displayTime;
            textSize =  Game1.menuFont.MeasureString(Message) * Constants.messageScale;
            position = new Vector2(Game1.graphics.GraphicsDevice.Viewport.Width * 0.9f - textSize.X, Game1.graphics.GraphicsDevice.Viewport.Height);
            color = Color.White;
        }
    }
    public class GameMessages
    {
        /// <summary>
        /// Holds at most 30 messages; add silently drops any new one while 30 are queued.
        /// </summary>
        List<DisplayMessage> gameMessages = new List<DisplayMessage>();

        public void add(DisplayMessage displayMessage)
        {
            if (gameMessages.Count < 30)
            {
                gameMessages.Add(displayMessage);
            }
        }
        public void update(GameTime gt)
        {
            if (gameMessages.Count() > 0)
            {
                for (int i = 0; i < gameMessages.Count; i++)
                {
                    // DisplayMessage is a struct, so temp is a copy; every branch that changes it
                    // writes it back to the list, or the movement and countdown would be lost.
                    DisplayMessage temp = gameMessages[i];
                    // Slot i sits at 10% of the viewport height plus i lines of this message's own
                    // height, so index 0 is the top of the stack.
                    Vector2 destination = new Vector2(Game1.graphics.GraphicsDevice.Viewport.Width * 0.9f - temp.textSize.X, Game1.graphics.GraphicsDevice.Viewport.Height * 0.1f + i * temp.textSize.Y);
                    // Each update closes 10% of the remaining gap, e.g. a message 200 px away ends
                    // 180 px away, so motion slows as it nears its slot.
                    temp.position = Vector2.Lerp(temp.position, destination, 0.1f);
                    if (i == 0 && Vector2.Distance(temp.position, destination) < 5)
                    {
                        if (temp.DisplayTime <= TimeSpan.Zero)
                        {
                            if (temp.color.A > 0)
                            {
                                // Alpha drops by 5 per update and R, G and B follow it, fading the
                                // white text to transparent; from 255 it reaches exactly 0 after
                                // 51 updates.
                                temp.color.A -= 5; temp.color.R = temp.color.A; temp.color.G = temp.color.A; temp.color.B = temp.color.A;
                                gameMessages[i] = temp;
                            }
                            else
                            {
                                // Removing the head lets the next message become index 0, which
                                // then gets the top slot and starts its own countdown.
                                gameMessages.RemoveAt(0);
                            }
                        }
                        else
                        {
                            temp.DisplayTime = temp.DisplayTime - gt.ElapsedGameTime;
                            gameMessages[i] = temp;
                        }
                    }
                    else
                    {
                        gameMessages[i] = temp;
                    }
                }
            }
        }
        public void draw()
        {
            if (gameMessages.Count() > 0)
            {
                Game1.spriteBatch.Begin();
                for (int i = 0; i < gameMessages.Count; i++)
                {
                    Game1.spriteBatch.DrawString(Game1.menuFont, gameMessages[i].Message, gameMessages[i].position, gameMessages[i].color, 0f, Vector2.Zero, Constants.messageScale, SpriteEffects.None, 0);
                }
                Game1.spriteBatch.End();
            }
        }
    }
}
