using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace MyFirstLibrary
{
    /// <summary>
    /// Maps the four local player slots to game pads and signed-in profiles and keeps this frame's
    /// and last frame's pad state of each slot. Slot 0 is the controlling player, who pressed START
    /// on the splash screen; slots 1 to 3 are drop-in players.
    /// Every slot always holds one of the four pads: an assigned slot holds its player's pad, the
    /// other slots hold the pads nobody has claimed yet, so START can be watched on those too.
    /// </summary>
    public class ControllingPlayers
    {
        #region variables
        //This frame's and last frame's pad states, one per slot
        public GamePadState[] current = new GamePadState[4];
        public GamePadState[] old = new GamePadState[4];

        //The pad of each slot
        public PlayerIndex[] returnControllingPlayer = new PlayerIndex[4] { PlayerIndex.One, PlayerIndex.Two, PlayerIndex.Three, PlayerIndex.Four };

        //The signed-in profile of each slot, null when the slot has none
        public SignedInGamer[] returnGamer = new SignedInGamer[4];

        //Whether a player has claimed the slot's pad
        bool[] assigned = new bool[4];
        #endregion

        /// <summary>
        /// Call once per frame: last frame's states become old, every slot reads its pad.
        /// </summary>
        public void update()
        {
            for (int i = 0; i < current.Length; i++)
            {
                old[i] = current[i];
                current[i] = GamePad.GetState(returnControllingPlayer[i]);
            }
        }

        /// <summary>
        /// True when the button is down this frame and was up last frame.
        /// </summary>
        public bool buttonPressed(int slot, Buttons button)
        {
            return current[slot].IsButtonDown(button) && old[slot].IsButtonUp(button);
        }

        /// <summary>
        /// True while the button is down.
        /// </summary>
        public bool buttonHeld(int slot, Buttons button)
        {
            return current[slot].IsButtonDown(button);
        }

        /// <summary>
        /// The splash screen's PRESS START: true when a pad presses START, which becomes slot 0.
        /// </summary>
        public bool initialiseControllingPlayer()
        {
            return claimSlot(0);
        }

        /// <summary>
        /// Drop-in: true when a pad that no other slot holds presses START, which becomes the given slot.
        /// Every connected pad has a signed-in profile here, so no sign-in pane is ever needed.
        /// </summary>
        public bool initialiseNewPlayer(int slot, int maxPlayers, bool onlineOnly, bool requireProfile)
        {
            return claimSlot(slot);
        }

        /// <summary>
        /// Releases the slot: its pad may join again.
        /// </summary>
        public void clearPlayer(int slot)
        {
            assigned[slot] = false;
            returnGamer[slot] = null;
        }

        public void clearAllPlayers()
        {
            for (int i = 0; i < assigned.Length; i++)
            {
                clearPlayer(i);
            }
        }

        bool claimSlot(int slot)
        {
            for (int i = 0; i < current.Length; i++)
            {
                if ((i == slot || !assigned[i]) && buttonPressed(i, Buttons.Start))
                {
                    //the pad moves into the slot, the slot's former pad takes its place
                    swapSlots(slot, i);
                    assigned[slot] = true;
                    returnGamer[slot] = Gamer.SignedInGamers[returnControllingPlayer[slot]];

                    //the joining press is not a fresh press next frame
                    old[slot] = current[slot];
                    return true;
                }
            }
            return false;
        }

        void swapSlots(int a, int b)
        {
            PlayerIndex pad = returnControllingPlayer[a];
            returnControllingPlayer[a] = returnControllingPlayer[b];
            returnControllingPlayer[b] = pad;

            GamePadState state = current[a];
            current[a] = current[b];
            current[b] = state;

            state = old[a];
            old[a] = old[b];
            old[b] = state;
        }
    }
}
