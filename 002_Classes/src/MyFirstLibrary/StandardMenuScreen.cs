/*
 * Lays out a vertical list of text options around an anchor point and lets a gamepad move a
 * highlight through them. It also draws the list with the highlighted row in its own colour. Each
 * option's scaled size is measured once, and the left, middle or right alignment turns it into a
 * top-left draw position. update reports Back as -2, Start as the current index and anything else
 * as -1, and it plays the navigation sound only when something actually changes. The static
 * helpers repeat the position and navigation maths for callers that keep their own arrays and
 * selection.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace MyFirstLibrary
{
    /// <summary>
    /// A class to handle a varaible number of generic options menus
    /// </summary>
    public class StandardMenuScreen
    {
        
        #region variables

        /// <summary>
        /// Stays null when the object is built by the constructor that takes no sound, which is why
        /// update checks it before every Play.
        /// </summary>
        SoundEffectInstance navigation;
        
        /// <summary>
        /// These three arrays are parallel and indexed by option; sizes already include fontScale,
        /// and positions are top-left points for DrawString.
        /// </summary>
        string[] menuStrings;
        Vector2[] menuStringsSize;
        Vector2[] menuStringsPosition;

        /// <summary>
        /// Only stores the value; existing positions keep the old spacing until
        /// updateAllStringPositions is called again.
        /// </summary>
        public float changeSpacingScale { set { spacingScale = value; } }
        /// <summary>
        /// Clamps to 0..2, so 5 becomes 2 and -1 becomes 0; like the spacing setter, it does not
        /// reposition anything by itself.
        /// </summary>
        public int changeAlignment { set { alignment = value; if (alignment < 0) alignment = 0;else if (alignment > 2) alignment = 2; } }
        public int getSelection { get { return selection; } }

        SpriteFont font;
        float fontScale;

        float spacingScale;

        int alignment; // 0 = left, 1 = middle, 2 = right
        /// <summary>
        /// Starts at 0, and update keeps it within 0..menuStrings.Length-1.
        /// </summary>
        int selection;
        #endregion variables

        /// <summary>
        /// Row spacing is fixed at 1 here; Navigation must be non-null because CreateInstance is
        /// called on it, and alignment is stored without clamping.
        /// </summary>
        public StandardMenuScreen(string[] MenuStrings, SpriteFont font, float FontScale, Vector2 pos, int alignment, SoundEffect Navigation)
        {
            this.alignment = alignment;
            this.font = font;
            fontScale = FontScale;
            spacingScale = 1;
            menuStrings = MenuStrings;

            menuStringsSize = new Vector2[menuStrings.Length];
            menuStringsPosition = new Vector2[menuStrings.Length];

            navigation = Navigation.CreateInstance();
            for (int i = 0; i < menuStringsSize.Length; i++)
            {
                // MeasureString gives the unscaled size, so it is multiplied by the same fontScale
                // that draw passes to DrawString.
                menuStringsSize[i] = font.MeasureString(menuStrings[i]) * fontScale;
            }

            // Must run after the size loop, because every position is derived from its row's size.
            updateAllStringPositions(pos);
        }

        /// <summary>
        /// Builds the menu with no sound instance, so update navigates silently.
        /// </summary>
        public StandardMenuScreen(string[] MenuStrings, SpriteFont font, float FontScale, float SpacingScale, Vector2 pos, int alignment)
        {
            this.alignment = alignment;
            this.font = font;
            fontScale = FontScale;
            spacingScale = SpacingScale;
            menuStrings = MenuStrings;

            menuStringsSize = new Vector2[menuStrings.Length];
            menuStringsPosition = new Vector2[menuStrings.Length];

            for (int i = 0; i < menuStringsSize.Length; i++)
            {
                menuStringsSize[i] = font.MeasureString(menuStrings[i]) * fontScale;
            }

            updateAllStringPositions(pos);
        }

        /// <summary>
        /// Keeps only characters the font contains, capped at 20; for example "Hé!" with a font
        /// lacking 'é' becomes "H!". pos must be the same anchor used for the whole list, because
        /// the row offset is measured from it.
        /// </summary>
        public void changeString(string word, int stringIndex, Vector2 pos)
        {

            string writtenWord = "";
            for (int i = 0; i < word.Length; i++)
            {
                // Filtering first means MeasureString and DrawString are only ever given glyphs
                // this font has.
                if (font.Characters.Contains(word[i]))
                {
                    writtenWord += word[i];
                    if (writtenWord.Length >= 20) break;
                }
            }
            menuStrings[stringIndex] = writtenWord;
            menuStringsSize[stringIndex] = font.MeasureString(menuStrings[stringIndex]) * fontScale;
            // Only this row is re-measured and moved; the other rows keep their positions.
            updateSingleStringPosition(stringIndex, pos);

        }

        /// <summary>
        /// Y is pos.Y + height*index*spacingScale - height/2, so pos marks the vertical centre of
        /// row 0; with height 40, spacing 1.5 and index 2 that is pos.Y + 120 - 20 = pos.Y + 100.
        /// Alignment values outside 0..2 match no case and leave the position unchanged.
        /// </summary>
        public void updateSingleStringPosition(int index, Vector2 pos)
        {
            switch (alignment)
            {
                case 0://left
                    menuStringsPosition[index].X = pos.X;
                    menuStringsPosition[index].Y = pos.Y + (menuStringsSize[index].Y * (index*spacingScale)) - menuStringsSize[index].Y * 0.5f;
                    break;
                case 1://middle
                    // Centres the row on pos.X; a 200-wide row at pos.X 640 starts at 540.
                    menuStringsPosition[index].X = pos.X - menuStringsSize[index].X / 2;
                    menuStringsPosition[index].Y = pos.Y + (menuStringsSize[index].Y * (index * spacingScale)) - menuStringsSize[index].Y * 0.5f;
                    break;
                case 2://right
                    // Puts the row's right edge on pos.X.
                    menuStringsPosition[index].X = pos.X - menuStringsSize[index].X;
                    menuStringsPosition[index].Y = pos.Y + (menuStringsSize[index].Y * (index * spacingScale)) - menuStringsSize[index].Y * 0.5f;
                    break;
            }
        }

        /// <summary>
        /// Applies the same formulas as updateSingleStringPosition to every row; each row uses its
        /// own height for its offset.
        /// </summary>
        public void updateAllStringPositions(Vector2 pos)
        {
            switch (alignment)
            {
                case 0://left
                    for (int i = 0; i < menuStringsPosition.Length; i++)
                    {
                        menuStringsPosition[i].X = pos.X;
                        menuStringsPosition[i].Y = pos.Y + (menuStringsSize[i].Y * (i * spacingScale)) - menuStringsSize[i].Y * 0.5f;
                    }
                    break;
                case 1://middle
                    for (int i = 0; i < menuStringsPosition.Length; i++)
                    {
                        menuStringsPosition[i].X = pos.X - menuStringsSize[i].X * 0.5f;
                        menuStringsPosition[i].Y = pos.Y + (menuStringsSize[i].Y * (i * spacingScale)) - menuStringsSize[i].Y * 0.5f;
                    }
                    break;
                case 2://right
                    for (int i = 0; i < menuStringsPosition.Length; i++)
                    {
                        menuStringsPosition[i].X = pos.X - menuStringsSize[i].X;
                        menuStringsPosition[i].Y = pos.Y + (menuStringsSize[i].Y * (i * spacingScale)) - menuStringsSize[i].Y * 0.5f;
                    }
                    break;
            }
        }

        /// <summary>
        /// Back and Start are read from player 0, but up and down are read from playerIndex. The
        /// else-if chain handles one action per call, and Back wins if Back and Start are pressed
        /// together.
        /// </summary>
        public int update(ControllingPlayers controllingPlayers, int playerIndex)
        {
            //Completely return back
            if (controllingPlayers.buttonPressed(0, Buttons.Back))
            {
                if (navigation != null) navigation.Play();
                return -2;
            }
            //Choose the correct menu in the switch statement
            else if (controllingPlayers.buttonPressed(0, Buttons.Start))
            {
                if (navigation != null) navigation.Play();
                return selection;
            }
            //Navigate the menu options
            else if (controllingPlayers.buttonPressed(playerIndex, Buttons.DPadDown) || controllingPlayers.buttonPressed(playerIndex, Buttons.LeftThumbstickDown))
            {
                // Pressing down on the last row does nothing and plays no sound; pressing up on
                // row 0 behaves the same way.
                if (selection < menuStrings.Length - 1)
                {
                    selection++;
                    if (navigation != null) navigation.Play();
                }
            }
            else if (controllingPlayers.buttonPressed(playerIndex, Buttons.DPadUp) || controllingPlayers.buttonPressed(playerIndex, Buttons.LeftThumbstickUp))
            {
                if (selection > 0)
                {
                    selection--;
                    if (navigation != null) navigation.Play();
                }
            }

            // -1 tells the caller that nothing was chosen this frame, even if the highlight moved.
            return -1;
        }

        //Draw the menu options
        public void draw(SpriteBatch spriteBatch, Color selectedColor, Color unselected)
        {
            // Each draw opens and closes its own batch, so it must not be called while another
            // Begin is open on the same SpriteBatch.
            spriteBatch.Begin();
            for (int i = 0; i < menuStrings.Length; i++)
            {
                if (i == selection)
                {
                    spriteBatch.DrawString(font, menuStrings[i], menuStringsPosition[i], selectedColor, 0.0f, Vector2.Zero, fontScale, SpriteEffects.None, 0.0f);
                }
                else spriteBatch.DrawString(font, menuStrings[i], menuStringsPosition[i], unselected, 0.0f, Vector2.Zero, fontScale, SpriteEffects.None, 0.0f);
            }
            spriteBatch.End();
        }

        /// <summary>
        /// Highlights selectedElement instead of the internal selection; an index outside the list,
        /// such as -1, draws every row unselected.
        /// </summary>
        public void draw(SpriteBatch spriteBatch, Color selectedColor, Color unselected, int selectedElement)
        {
            spriteBatch.Begin();
            for (int i = 0; i < menuStrings.Length; i++)
            {
                if (i == selectedElement)
                {
                    spriteBatch.DrawString(font, menuStrings[i], menuStringsPosition[i], selectedColor, 0.0f, Vector2.Zero, fontScale, SpriteEffects.None, 0.0f);
                }
                else spriteBatch.DrawString(font, menuStrings[i], menuStringsPosition[i], unselected, 0.0f, Vector2.Zero, fontScale, SpriteEffects.None, 0.0f);
            }
            spriteBatch.End();
        }


        /// <summary>
        /// Puts the highlight back on the first row; positions and strings are left as they are.
        /// </summary>
        public void reset()
        {
            selection = 0;
        }



        #region Helpers
        /// <summary>
        /// Helper function to quickly setup the Options TitleScreen Position Vectors
        /// </summary>
        /// <param name="font"></param>
        /// <param name="fontScale"></param>
        /// <param name="screenBounds"></param>
        /// <param name="strings"></param>
        /// <returns></returns>
        public static Vector2[] setUpOptionStringVects(SpriteFont font, float fontScale, Rectangle screenBounds, string[] strings)
        {
            // Centres each row horizontally on the screen and places row 0's vertical centre on
            // the screen centre, with spacing fixed at one row height.
            Vector2[] vects = new Vector2[strings.Length];
            for (int i = 0; i < vects.Length; i++)
            {
                vects[i] = font.MeasureString(strings[i]) * fontScale;
                vects[i].X = screenBounds.Center.X - vects[i].X / 2;
                // On a 1280x720 screen with rows 40 high, row 1 gets Y = 360 + 40 - 20 = 380.
                vects[i].Y = screenBounds.Center.Y + vects[i].Y * i - vects[i].Y / 2;
            }
            return vects;
        }
        /// <summary>
        /// Helper function to quickly setup the Options TitleScreen Position Vectors
        /// </summary>
        /// <param name="font"></param>
        /// <param name="fontScale"></param>
        /// <param name="initialPosition"></param>
        /// <param name="alignment"></param>
        /// <param name="strings"></param>
        /// <returns></returns>
        public static Vector2[] setUpOptionStringVects(SpriteFont font, float fontScale, Vector2 initialPosition, int alignment, string[] strings)
        {
            Vector2[] vects = new Vector2[strings.Length];
            for (int i = 0; i < vects.Length; i++)
            {
                vects[i] = font.MeasureString(strings[i]) * fontScale;
                switch (alignment)
                {
                    // Any alignment other than 1 or 2 falls back to left.
                    case 0: default://left
                        vects[i].X = initialPosition.X;
                        break;
                    case 1://centre
                        vects[i].X = initialPosition.X - vects[i].X / 2; ;
                        break;
                    case 2://right
                        vects[i].X = initialPosition.X - vects[i].X;
                        break;
                }

                // Unlike the other layouts, there is no half-height offset here, so
                // initialPosition.Y is the top of row 0 rather than its centre.
                vects[i].Y = initialPosition.Y + vects[i].Y * i;
            }
            return vects;
        }

        /// <summary>
        /// Reads only player 0. It moves currentSelection by one within 0..optionCount-1 and
        /// returns true only when the value changed, which the caller can use to play a sound.
        /// </summary>
        public static bool standardMenuNavigation(ControllingPlayers controllingPlayers, int optionCount, ref int currentSelection)
        {
            if (controllingPlayers.buttonPressed(0, Buttons.DPadDown) || controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickDown))
            {
                if (currentSelection < optionCount - 1)
                {
                    currentSelection++;
                    return true;
                }
            }
            else if (controllingPlayers.buttonPressed(0, Buttons.DPadUp) || controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickUp))
            {
                if (currentSelection > 0)
                {
                    currentSelection--;
                    return true;
                }
            }
            return false;
        }
        #endregion Helpers
    }
}
