using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace MyFirstLibrary {
    /// <summary>
    /// Options menu with rows from the top: SFX volume, music volume, then screen size and change
    /// storage when enabled. getSelection is a row index, so "CHANGE STORAGE" is row 2 with only
    /// the storage option and row 3 with both.
    /// </summary>
    public class StandardOptions {
        private SpriteFont font;  //SpriteFont used to draw each and every string
        private float fontScale;  //Scaling used to draw each string (minor text on HD TVs...)
        private Rectangle screenBounds; //The bounds of the screen!
        private WordStretcher wordStretcher; //draws the selected option
        private SoundEffectInstance navigation;//a sound that is played when the player presses a button
        //Each string of the options
        private string[] strings;
        /// <summary>
        /// Top-left draw position of each row, parallel to strings.
        /// </summary>
        private Vector2[] vects;
        //Volume of the music and sound effects
        private int musicVol, fxVol;
        //which selection the user currently has selected
        private int selection = 0;
        //The color used on unselected strings!
        private Color unselectedColor = Color.Gray;

        private bool includeScreenSize, includeStorageSelection;
        
        /// <summary>
        /// Gets you the current option that was selected.
        /// Compare this number against your desired result to decipher what happens.
        /// </summary>
        public int getSelection {
            get { return selection; }
        }
        /// <summary>
        /// Changes the color used on unselected strings.
        /// </summary>
        public Color changeUnselectedColor {
            set { unselectedColor = value; }
        }
        //Number used to increase/decrease the volumes for sound of this class.
        private int standardVolumeChange = 10;

        /// <summary>
        /// Creates an Options menu.
        /// </summary>
        /// <param name="Font"></param>
        /// <param name="FontScale">Size</param>
        /// <param name="ScreenBounds"></param>
        /// <param name="Navigation"></param>
        /// <param name="MusicVol"></param>
        /// <param name="SFXVolume"></param>
        /// <param name="stretcher">The class use to make certian words bigger. Must create one outside of this class.</param>
        public StandardOptions(SpriteFont Font, float FontScale, Rectangle ScreenBounds, SoundEffect Navigation, int MusicVol, int SFXVolume, WordStretcher stretcher) {
            font = Font;
            fontScale = FontScale;
            screenBounds = ScreenBounds;
            navigation = Navigation.CreateInstance();
            musicVol = MusicVol;
            // Clamps the given volume to 0-100 and applies it before standardSetUp builds the
            // labels, so the text shows the clamped value.
            updateMusicVolume(0);
            fxVol = SFXVolume;
            updateSFXVolume(0);
            // This overload leaves includeStorageSelection false as well, so the menu has only the
            // two volume rows.
            includeScreenSize = false;
            standardSetUp();
            wordStretcher = stretcher;
        }
        /// <summary>
        /// Creates an Options menu.
        /// </summary>
        /// <param name="Font">Spritefont</param>
        /// <param name="FontScale">Size of font</param>
        /// <param name="ScreenBounds">Pass the bounds of the screen</param>
        /// <param name="Navigation">Sound that plays when you use the menu</param>
        /// <param name="MusicVol">Set music vol to, this is capped at 100 and 0.</param>
        /// <param name="SFXVolume">Set SFX vol to, this is capped at 100 and 0.</param>
        /// <param name="stretcher">The class use to make certian words bigger. Must create one outside of this class.</param>
        /// <param name="screenSizingOption">Include control of the screen size</param>
        /// <param name="storageSelectOption">Include control of storage selected</param>
        public StandardOptions(SpriteFont Font, float FontScale, Rectangle ScreenBounds, SoundEffect Navigation, int MusicVol, int SFXVolume, WordStretcher stretcher, bool screenSizingOption, bool storageSelectOption) {
            font = Font;
            fontScale = FontScale;
            screenBounds = ScreenBounds;
            navigation = Navigation.CreateInstance();
            musicVol = MusicVol;
            updateMusicVolume(0);
            fxVol = SFXVolume;
            updateSFXVolume(0);
            includeScreenSize = screenSizingOption;
            includeStorageSelection = storageSelectOption;
            standardSetUp();
            wordStretcher = stretcher;
        }
        /// <summary>
        /// Each row is centred horizontally and stacked by its own measured height h: Y = centre.Y
        /// + h*i - h/2. Example: centre Y 360 and h 40 put rows at 340, 380 and 420. Rows are
        /// evenly spaced only while they measure the same height.
        /// </summary>
        private void standardSetUp() {
            //if it includes the screen size and storage selection
            if(includeScreenSize && includeStorageSelection) {
                strings = new String[] { "SFX VOLUME: " + fxVol + "%", "MUSIC VOLUME: " + musicVol + "%", "SCREEN SIZE: " + ScreenSize.getScreenScale + "%", "CHANGE STORAGE"};
                vects = new Vector2[strings.Length];
                for(int i = 0; i < vects.Length; i++) {
                    vects[i] = font.MeasureString(strings[i]) * fontScale;
                    vects[i].X = screenBounds.Center.X - vects[i].X / 2;
                    vects[i].Y = screenBounds.Center.Y + vects[i].Y * i - vects[i].Y / 2;
                }
            } else //if it only includes the screen size
              if (includeScreenSize) {
                strings = new String[] { "SFX VOLUME: " + fxVol + "%", "MUSIC VOLUME: " + musicVol + "%", "SCREEN SIZE: " + ScreenSize.getScreenScale + "%"};
                vects = new Vector2[strings.Length];
                for(int i = 0; i < vects.Length; i++) {
                    vects[i] = font.MeasureString(strings[i]) * fontScale;
                    vects[i].X = screenBounds.Center.X - vects[i].X / 2;
                    vects[i].Y = screenBounds.Center.Y + vects[i].Y * i - vects[i].Y / 2;
                }
            } else //if it only includes the storage selection
            if(includeStorageSelection) {
                strings = new String[] { "SFX VOLUME: " + fxVol + "%", "MUSIC VOLUME: " + musicVol + "%", "CHANGE STORAGE" };
                vects = new Vector2[strings.Length];
                for(int i = 0; i < vects.Length; i++) {
                    vects[i] = font.MeasureString(strings[i]) * fontScale;
                    vects[i].X = screenBounds.Center.X - vects[i].X / 2;
                    vects[i].Y = screenBounds.Center.Y + vects[i].Y * i - vects[i].Y / 2;
                }
            } else { //if it doesn't include the two options above
                strings = new String[] { "SFX VOLUME: " + fxVol + "%", "MUSIC VOLUME: " + musicVol + "%" };
                vects = new Vector2[strings.Length];
                for(int i = 0; i < vects.Length; i++) {
                    vects[i] = font.MeasureString(strings[i]) * fontScale;
                    vects[i].X = screenBounds.Center.X - vects[i].X / 2;
                    vects[i].Y = screenBounds.Center.Y + vects[i].Y * i - vects[i].Y / 2;
                }
            }
        }
        /// <summary>
        /// Gets a rectangle that surrounds the text of the menu, so you can draw something behind it.
        /// </summary>
        /// <param name="borderX"></param>
        /// <param name="borderY"></param>
        /// <returns>returns a bounding rectangle for the menu, widened by the given borders</returns>
        public Rectangle getMenuBounds(int borderX, int borderY) {
            // The left edge is the leftmost row and the width is the widest row. The height runs
            // from row 0's top to the last row's top plus the tallest row height.
            int leftSide = (int)vects[0].X;
            Vector2 maxWidth = Vector2.Zero;
            Vector2 widthHeight = Vector2.Zero;
            for(int i = 0; i < vects.Length; i++) {
                widthHeight = font.MeasureString(strings[i]) * fontScale;
                if(widthHeight.X > maxWidth.X)
                    maxWidth.X = widthHeight.X;
                if(widthHeight.Y > maxWidth.Y)
                    maxWidth.Y = widthHeight.Y;
                if(vects[i].X < leftSide) {
                    leftSide = (int)vects[i].X;
                }

            }
            // Example: rows at Y 340 and 380, height 40 and borderY 10 give top 330 and height 80
            // + 20 = 100.
            return new Rectangle(leftSide - borderX, (int)vects[0].Y - borderY, (int)maxWidth.X + borderX * 2, (int)(vects[vects.Length - 1].Y + maxWidth.Y - vects[0].Y) + borderY * 2);
        }
        /// <summary>
        /// Updates the selection of the menu.
        /// </summary>
        /// <param name="controllingPlayers">The players used to control this menu</param>
        /// <returns>True if B was pressed (the selection is reset), otherwise false</returns>
        public bool update(GameTime gameTime, ControllingPlayers controllingPlayers) {
            // Only player index 0 is read, and only one button acts per call, checked in this
            // order: B, A, down, up, right, left. B resets the selection to row 0 and returns
            // true.
            if (controllingPlayers.buttonPressed(0, Buttons.B)) {
                navigation.Play();
                selection = 0;
                return true;
            } else if (controllingPlayers.buttonPressed(0, Buttons.A)) {
                // A only plays the sound; the caller acts on getSelection.
                navigation.Play();
            }
            else if (controllingPlayers.buttonPressed(0, Buttons.DPadDown) || controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickDown)) {
                // Down and up stop at the ends without wrapping, and the sound plays only when the
                // selection moves.
                if(selection < strings.Length - 1) {
                    selection++;
                    navigation.Play();
                }
            }else if( controllingPlayers.buttonPressed(0, Buttons.DPadUp) || controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickUp)) {
                if(selection > 0) {
                    selection--;
                    navigation.Play();
                }
            } else if( controllingPlayers.buttonPressed(0, Buttons.DPadRight) || controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickRight)) {
                navigation.Play();
                // Right plays the sound even where it changes nothing: row 3, and row 2 when that
                // is the storage row.
                switch(selection) {
                    case 0:
                        updateSFXVolume(standardVolumeChange);
                        // Only the selected row's text changed, so only that row is re-measured.
                        updateStringPosition();
                        break;
                    case 1:
                        updateMusicVolume(standardVolumeChange);
                        updateStringPosition();
                        break;
                    case 2:
                        // This check keeps the storage row, which is row 2 without screen size,
                        // from being treated as screen size.
                        if (includeScreenSize) { 
                            ScreenSize.increaseScreenScale();
                            updateStringPosition();
                        }
                        break;
                    case 3:
                        break;
                }
            } else if(controllingPlayers.buttonPressed(0, Buttons.DPadLeft) || controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickLeft)) {
                navigation.Play();

                switch(selection) {
                    case 0:
                        updateSFXVolume(-standardVolumeChange);
                        updateStringPosition();
                        break;
                    case 1:
                        updateMusicVolume(-standardVolumeChange);
                        updateStringPosition();
                        break;
                    case 2:
                        if (includeScreenSize) {
                            ScreenSize.reduceScreenScale();
                            updateStringPosition();
                        }
                        break;
                    case 3:
                        break;
                }
            }
            return false;
        }
        /// <summary>
        /// Draws the Options menu (Default unselected color: Gray)
        /// </summary>
        /// <param name="spriteBatch"></param>
        public void draw(SpriteBatch spriteBatch) {
            // Begins and ends its own SpriteBatch, so call it outside any other Begin/End pair.
            spriteBatch.Begin();
            for (int i = 0; i < strings.Length; i++) {
                if(i == selection) {
                    wordStretcher.draw(spriteBatch, font, strings[i], vects[i], fontScale);
                }else {
                    spriteBatch.DrawString(font, strings[i], vects[i], unselectedColor, 0, Vector2.Zero, fontScale, SpriteEffects.None, 0);
                }
            }
            spriteBatch.End();
        }
        /// <summary>
        /// Draws the Options menu, with colors you get to decide
        /// </summary>
        /// <param name="spriteBatch"></param>
        /// <param name="selected">The color selected gets</param>
        /// <param name="unSelected">The color that everyone not selected gets</param>
        public void draw(SpriteBatch spriteBatch, Color selected, Color unSelected) {
            spriteBatch.Begin();
            for (int i = 0; i < strings.Length; i++) {
                if(i == selection) {
                    wordStretcher.draw(spriteBatch, font, strings[i], vects[i], fontScale, selected);
                }else {
                    spriteBatch.DrawString(font, strings[i], vects[i], unSelected, 0, Vector2.Zero, fontScale, SpriteEffects.None, 0);
                }
            }
            spriteBatch.End();
        }

        //Sets up the strings to their origional values!
        public void setUpStrings() {
            // Refreshes the label texts but re-measures only the selected row, so the other rows
            // keep their earlier positions. Row 2 is rewritten only when screen size is enabled,
            // so a storage label there stays.
            strings[0] = "SFX VOLUME: " + fxVol + "%";
            strings[1] = "MUSIC VOLUME: " + musicVol + "%";
            if (includeScreenSize)
                strings[2] = "SCREEN SIZE: " + ScreenSize.getScreenScale + "%";
            vects[selection] = font.MeasureString(strings[selection]) * fontScale;
            vects[selection].X = screenBounds.Center.X - vects[selection].X / 2;
            vects[selection].Y = screenBounds.Center.Y + vects[selection].Y * selection - vects[selection].Y / 2;
        }
        private void updateStringPosition() {
            switch (selection) {
                case 0:
                    strings[0] = "SFX VOLUME: " + fxVol + "%"; 
                    break;
                case 1:
                    strings[1] = "MUSIC VOLUME: " + musicVol + "%"; 
                    break;
                case 2:
                    // Reached only from update under an includeScreenSize check, so the storage
                    // label in row 2 is not overwritten.
                    strings[2] = "SCREEN SIZE: " + ScreenSize.getScreenScale + "%";
                    break;
            }
            vects[selection] = font.MeasureString(strings[selection]) * fontScale;
            vects[selection].X = screenBounds.Center.X - vects[selection].X / 2;
            vects[selection].Y = screenBounds.Center.Y + vects[selection].Y * selection - vects[selection].Y / 2;
        }
        /// <summary>
        /// Sets the volume for the music that plays. Music Volume is capped at 100 and 0.
        /// </summary>
        public byte setMusicVol {
            set {
                // A byte is 0 to 255, so values above 100 are clamped to 100. Row 1's label and
                // position are updated directly, whichever row is selected.
                musicVol = value;
                if (musicVol < 0) musicVol = 0;
                if (musicVol > 100) musicVol = 100;
                // MediaPlayer.Volume takes 0 to 1, so 50% becomes 0.5.
                MediaPlayer.Volume = (float)musicVol / 100f;
                strings[1] = "MUSIC VOLUME: " + musicVol + "%";
                vects[1] = font.MeasureString(strings[1]) * fontScale;
                vects[1].X = screenBounds.Center.X - vects[1].X / 2;
                vects[1].Y = screenBounds.Center.Y + vects[1].Y * 1 - vects[1].Y / 2;
            }
            get {
                return (byte)musicVol;
            }
        }
        /// <summary>
        /// Adds the delta and clamps. The label is not refreshed here, so update follows with
        /// updateStringPosition.
        /// </summary>
        private void updateMusicVolume(int vol) {
            musicVol += vol;
            if (musicVol < 0) musicVol = 0;
            if (musicVol > 100) musicVol = 100;
            MediaPlayer.Volume = (float)musicVol / 100f;
        }
        /// <summary>
        /// Sets the volume for the sound effects that plays. SFX Volume is capped at 100 and 0.
        /// </summary>
        public byte setFxVol {
            set {
                fxVol = value;
                if (fxVol < 0) fxVol = 0;
                if (fxVol > 100) fxVol = 100;
                // MasterVolume scales every sound effect, the navigation sound included.
                SoundEffect.MasterVolume =(float) fxVol / 100f;
                strings[0] = "SFX VOLUME: " + fxVol + "%";
                vects[0] = font.MeasureString(strings[0]) * fontScale;
                vects[0].X = screenBounds.Center.X - vects[0].X / 2;
                vects[0].Y = screenBounds.Center.Y + vects[0].Y * 0 - vects[0].Y / 2;
            }
            get {
                return (byte)fxVol;
            }
        }
        private void updateSFXVolume(int vol) {
            fxVol += vol;
            if (fxVol < 0) fxVol = 0;
            if (fxVol > 100) fxVol = 100;
            SoundEffect.MasterVolume = (float)fxVol / 100f;
        }
    }
}
