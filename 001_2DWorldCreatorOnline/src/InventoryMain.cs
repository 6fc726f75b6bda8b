/*
 * Runs one frame of pad input for one local player's main inventory grid, as a small state machine
 * on state. In navigate the cursor moves and the item under it is picked up, put down or opened in
 * a menu. In options the Move, Info, Dispose and Wear menu runs, and in info the screen waits to
 * return. Input is read from Game1.controllingPlayers as fresh presses for playerIndex, so a held
 * button acts once. A carried item is kept in selectedItem while itemSelected is set, and its
 * drawn position follows the cursor.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace _2D_World_Creator_Online
{
    public partial class Inventory
    {
        #region Updating

        private void updateMainInventory()
        {
            switch (state)
            {
                case State.navigate:
                    updateMainNavigation();
                    break;

                case State.options:
                    updateMainOptions();
                    break;

                case State.info:
                    // Either A or B closes the info view.
                    if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.A) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.B))
                    {
                        GameSoundEffects.select.Play();
                        state = State.navigate;
                    }
                    break;
            }
        }

        private void updateMainNavigation()
        {
            // Directions are tested in an else-if chain, so only one action happens per frame,
            // with up checked first. The cursor stops at the grid edges without wrapping, and no
            // sound plays there because only moveMainSlot plays one.
            if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.LeftThumbstickUp) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.DPadUp))
            {
                if (activeSlotMainY > 0) moveMainSlot(activeSlotMainX, activeSlotMainY - 1);
            }
            else if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.LeftThumbstickDown) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.DPadDown))
            {
                if (activeSlotMainY < mainArrayHeight - 1) moveMainSlot(activeSlotMainX, activeSlotMainY + 1);
            }
            else if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.LeftThumbstickLeft) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.DPadLeft))
            {
                if (activeSlotMainX > 0) moveMainSlot(activeSlotMainX - 1, activeSlotMainY);
            }
            else if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.LeftThumbstickRight) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.DPadRight))
            {
                if (activeSlotMainX < mainArrayLength - 1) moveMainSlot(activeSlotMainX + 1, activeSlotMainY);
            }
            else if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.A))
            {
                // A drops a carried item into the slot. Otherwise, if the slot holds something,
                // its reference and quantity are copied into selectedItem, which is placed over
                // the slot before the options open. An empty slot with nothing carried only plays
                // the sound.
                GameSoundEffects.select.Play();
                if (itemSelected)
                {
                    dropSelectedItem(ref mainInventoryItems[activeSlotMainX, activeSlotMainY]);
                }
                else if (mainInventoryItems[activeSlotMainX, activeSlotMainY].getReference != 0)
                {
                    selectedItem.reallocateInventoryItem(mainInventoryItems[activeSlotMainX, activeSlotMainY].getReference, mainInventoryItems[activeSlotMainX, activeSlotMainY].getQuantity);
                    selectedItem.updatePosition(mainInventoryElementArray[activeSlotMainX, activeSlotMainY].getElementVect);
                    openOptions();
                }
            }
            else if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.B) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.Y))
            {
                // B or Y closes the inventory. The weapons are reset, and the action guide is
                // given the item in main slot [activeSlotLeft, 0].
                GameSoundEffects.select.Play();
                if (itemSelected) //a carried item goes back into the inventory
                {
                    itemSelected = false;
                    addInventoryItemMain(selectedItem.getReference, selectedItem.getQuantity);
                }
                inventoryActive = false;

                resetWeapons();
                Game1.localPlayers[playerIndex].getActionGuide.setItemID = mainInventoryItems[activeSlotLeft, 0].getReference;
            }
        }

        /// <summary>
        /// Also moves a carried item with the cursor so it is drawn over the new slot.
        /// </summary>
        private void moveMainSlot(int x, int y)
        {
            GameSoundEffects.select.Play();
            activeSlotMainX = x;
            activeSlotMainY = y;

            if (itemSelected) selectedItem.updatePosition(mainInventoryElementArray[x, y].getElementVect);
        }

        private void updateMainOptions()
        {
            // Options are dropped from the end of the list: with four strings, optionsSpecial
            // shows 4, allowDiscard shows 3 and otherwise 2 remain.
            int optionCount = optionsSpecial ? optionStrings.Length : (allowDiscard ? optionStrings.Length - 1 : optionStrings.Length - 2); //as drawn

            if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.LeftThumbstickUp) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.DPadUp))
            {
                if (optionSelection > 0)
                {
                    GameSoundEffects.select.Play();
                    optionSelection--;
                }
            }
            else if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.LeftThumbstickDown) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.DPadDown))
            {
                // Keeps the selection inside the options that are actually drawn.
                if (optionSelection < optionCount - 1)
                {
                    GameSoundEffects.select.Play();
                    optionSelection++;
                }
            }
            else if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.A))
            {
                GameSoundEffects.select.Play();
                // state returns to navigate before the action so that openMainInfo can change it
                // to info.
                state = State.navigate;

                switch (optionSelection)
                {
                    case 0: //Move
                        // Picks up the item in the slot, so it moves with the cursor.
                        selectItem(ref mainInventoryItems[activeSlotMainX, activeSlotMainY]);
                        break;

                    case 1: //Info
                        openMainInfo();
                        break;

                    case 2: //Dispose
                        // Reference 0 with quantity 0 leaves the slot empty.
                        mainInventoryItems[activeSlotMainX, activeSlotMainY].reallocateInventoryItem(0, 0);
                        break;

                    case 3: //Wear: swap with the worn piece (5000s head, 6000s torso, 7000s pelvis, 8000s boots)
                        // selectedItem still holds the slot's item from the A press. For example,
                        // 6003 / 1000 - 5 = 1 picks the torso entry. The slot takes the worn
                        // piece, the armour entry takes the selected item, and then the player's
                        // armour is rebuilt.
                        int armourIndex = selectedItem.getReference / 1000 - 5;
                        mainInventoryItems[activeSlotMainX, activeSlotMainY].reallocateInventoryItem(armourItems[armourIndex].getReference, armourItems[armourIndex].getQuantity);
                        armourItems[armourIndex].reallocateInventoryItem(selectedItem.getReference, selectedItem.getQuantity);
                        initialisePlayerArmour(Game1.localPlayers[playerIndex]);
                        break;
                }
            }
            else if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.B))
            {
                GameSoundEffects.select.Play();
                state = State.navigate;
            }
        }

        private void openMainInfo() //item at slot [1, 0], summary below it, title and description in the info border at slot [3, 0]
        {
            state = State.info;

            // Places the item drawing over slot [1, 0].
            selectedItem.updatePosition(mainInventoryElementArray[1, 0].getElementVect);

            // Summary lines start at row 1 of column 0, inset by infoInset, each half an element
            // height below the previous one.
            for (int i = 0; i < summaryStrings.Length; i++)
            {
                summaryStrings[i] = selectedItem.attributes[i];
                summaryStringVects[i].X = mainInventoryElementArray[0, 0].getElementVect.X + infoInset;
                summaryStringVects[i].Y = mainInventoryElementArray[0, 1].getElementVect.Y + InventoryElement.texture.Height * 0.5f * i;
            }

            Rectangle infoArea = new Rectangle((int)mainInventoryElementArray[3, 0].getElementVect.X, (int)mainInventoryElementArray[3, 0].getElementVect.Y, infoBorder.Width, infoBorder.Height);

            infoStrings[0] = selectedItem.title;
            // Only the measured width is kept, to centre the title; its Y is replaced by the top
            // of the area.
            infoStringVects[0] = Game1.menuFont.MeasureString(infoStrings[0]);
            infoStringVects[0].X = infoArea.X + infoArea.Width / 2 - infoStringVects[0].X / 2;
            infoStringVects[0].Y = infoArea.Y;

            // The description is wrapped to the area's width less infoInset on each side, and
            // placed inset from the top-left corner.
            infoStrings[1] = WrapText.wrapText(Game1.menuFont, selectedItem.description, infoArea, infoInset * 2);
            infoStringVects[1].X = infoArea.X + infoInset;
            infoStringVects[1].Y = infoArea.Y + infoInset;
        }

        #endregion
    }
}
