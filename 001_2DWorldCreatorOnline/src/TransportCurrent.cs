/*
 * Moves a single unit of current one cell per update along wire blocks on world layer 3, on behalf
 * of the local player at playerindex. A current follows cells holding its wireRef value or one of
 * the directional pieces 771 to 774. Each plain wire cell it stands on is rewritten to altWire, so
 * the current does not step back onto it. Where a wire branches, the current takes the first
 * matching neighbour and asks the player to start extra currents on the others. Objects are
 * reused: reallocateCurrent resets one before update is called each tick, and active reports when
 * it has stopped.
 */
namespace _2D_World_Creator_Online
{
    public class TransportCurrent
    {
        /// <summary>
        /// i and j pick the screen (row, column), and k and l pick the cell inside it, which is 10
        /// rows by 20 columns, as the wrapping in moveCurrent shows.
        /// </summary>
        public int i;
        public int j;
        public int k;
        public int l;
        public int wireRef;
        public int altWire;
        /// <summary>
        /// Layer 3 value read at the current position by the latest update; moveCurrent branches on
        /// it, so it must be refreshed first.
        /// </summary>
        public int currentWireRef;

        /// <summary>
        /// Cleared when the current leaves its wire or reaches an end; only reallocateCurrent sets
        /// it again.
        /// </summary>
        public bool active;

        int playerindex;

        /// <summary>
        /// playerindex selects the entry of Game1.localPlayers that receives transporter and branch
        /// notifications.
        /// </summary>
        public TransportCurrent(int PlayerIndex)
        {
            this.playerindex = PlayerIndex;
        }

        public void reallocateCurrent(int i, int j, int k, int l, int wireRef)
        {
            this.active = true;
            this.i = i;
            this.j = j;
            this.k = k;
            this.l = l;
            this.wireRef = wireRef;
            // A 769 current writes 770 behind it, and any other wireRef writes 769; for example,
            // wireRef 770 gives altWire 769.
            this.altWire = wireRef == 769 ? 770 : 769;
        }

        public void update()
        {
            this.currentWireRef = Game1.gameWorld.getBlockReference(this.i, this.j, this.k, this.l, 3);
            // Stops the current if its cell is neither its own wire nor a directional piece; the
            // rest of update still runs for this tick.
            if ((this.currentWireRef != this.wireRef) && (this.currentWireRef < 771 || this.currentWireRef > 774))
            {
                this.active = false;
            }

            //Check for transter blocks
            int placementRef = Game1.gameWorld.getBlockReference(this.i, this.j, this.k, this.l, 1);
            if (placementRef == 314)
            {
                // Away from the player's item position, the current does not move. Its cell's wire
                // becomes altWire and the player is told. On the next update the cell no longer
                // matches wireRef, so update clears active.
                if (this.i != Game1.localPlayers[this.playerindex].itemI || this.j != Game1.localPlayers[this.playerindex].itemJ ||
                    this.k != Game1.localPlayers[this.playerindex].itemK || this.l != Game1.localPlayers[this.playerindex].itemL)
                {
                    //Apply current to each transfer devise once - if you meet the transfers reference then apply current and inform the player
                    Game1.gameWorld.changeBlockRef(this.i, this.j, this.k, this.l, 3, altWire);
                    Game1.localPlayers[this.playerindex].transporterFound(this.i, this.j, this.k, this.l);
                }
                else
                {
                    this.moveCurrent();
                }
            }
            else
            {
                this.moveCurrent();
            }
        }

        private void moveCurrent()
        {
            // On plain wire, the cell is marked spent first, then the four neighbours are scanned
            // in the order north, south, west, east.
            if (this.currentWireRef == this.wireRef)
            {
                Game1.gameWorld.changeBlockRef(this.i, this.j, this.k, this.l, 3, altWire);

                // shuntOut counts matching neighbours. The first match becomes this current's own
                // step, and each later one is passed to the player's newCurrent as a branch, so
                // north is never a branch.
                int shuntOut = 0;
                int newk = this.k;
                int newl = this.l;

                //First off check nieghbours
                int wireRefN = Game1.gameWorld.getBlockReference(this.i, this.j, this.k - 1, this.l, 3);
                if (wireRefN == this.wireRef || (wireRefN >= 771 && wireRefN <= 774))
                {
                    newk--;
                    shuntOut++;
                }
                int wireRefS = Game1.gameWorld.getBlockReference(this.i, this.j, this.k + 1, this.l, 3);
                if (wireRefS == this.wireRef || (wireRefS >= 771 && wireRefS <= 774))
                {
                    if (shuntOut == 0)
                    {
                        newk++;
                    }
                    else
                    {
                        Game1.localPlayers[this.playerindex].newCurrent(this.i, this.j, this.k + 1, this.l, this.wireRef);
                    }
                    shuntOut++;
                }
                int wireRefW = Game1.gameWorld.getBlockReference(this.i, this.j, this.k, this.l - 1, 3);
                if (wireRefW == this.wireRef || (wireRefW >= 771 && wireRefW <= 774))
                {
                    if (shuntOut == 0)
                    {
                        newl--;
                    }
                    else
                    {
                        Game1.localPlayers[this.playerindex].newCurrent(this.i, this.j, this.k, this.l - 1, this.wireRef);
                    }
                    shuntOut++;
                }
                int wireRefE = Game1.gameWorld.getBlockReference(this.i, this.j, this.k, this.l + 1, 3);
                if (wireRefE == this.wireRef || (wireRefE >= 771 && wireRefE <= 774))
                {
                    if (shuntOut == 0)
                    {
                        newl++;
                    }
                    else
                    {
                        Game1.localPlayers[this.playerindex].newCurrent(this.i, this.j, this.k, this.l + 1, this.wireRef);
                    }
                    shuntOut++;
                }

                //Now Move
                this.k = newk;
                this.l = newl;
                // Coordinates carry into the neighbouring screen; for example, k = -1 on screen
                // row i = 2 becomes k = 9, i = 1. At the world edge there is no neighbouring
                // screen, so the value is left as it is.
                if (this.k < 0 && this.i > 0)
                {
                    this.k += 10; this.i--;
                }
                if (this.k >= 10 && this.i < Game1.screensHigh - 1)
                {
                    this.k -= 10; this.i++;
                }
                if (this.l < 0 && this.j > 0)
                {
                    this.l += 20; this.j--;
                }
                if (this.l >= 20 && this.j < Game1.screensWide - 1)
                {
                    this.l -= 20; this.j++;
                }
                if (shuntOut == 0) this.active = false; //reached the end and did not find anything
            }
            else
            {
                // On a directional piece, the current moves one cell in the piece's direction only
                // if that next cell holds its own wire; otherwise it stops. The piece itself is
                // not rewritten. Any other value matches no case, and update has already cleared
                // active.
                switch (this.currentWireRef)
                {
                    case 771: //Move up
                        if (Game1.gameWorld.getBlockReference(this.i, this.j, this.k - 1, this.l, 3) == this.wireRef)
                        {
                            this.k--;
                            if (this.k < 0 && this.i > 0)
                            {
                                this.k += 10; this.i--;
                            }
                        }
                        else
                        {
                            this.active = false;
                        }
                        break;
                    case 772: //Move down
                        if (Game1.gameWorld.getBlockReference(this.i, this.j, this.k + 1, this.l, 3) == this.wireRef)
                        {
                            this.k++;
                            if (this.k >= 10 && this.i < Game1.screensHigh - 1)
                            {
                                this.k -= 10; this.i++;
                            }
                        }
                        else
                        {
                            this.active = false;
                        }
                        break;
                    case 773: //Move left
                        if (Game1.gameWorld.getBlockReference(this.i, this.j, this.k, this.l - 1, 3) == this.wireRef)
                        {
                            this.l--;
                            if (this.l < 0 && this.j > 0)
                            {
                                this.l += 20; this.j--;
                            }
                        }
                        else
                        {
                            this.active = false;
                        }
                        break;
                    case 774: //Move right
                        if (Game1.gameWorld.getBlockReference(this.i, this.j, this.k, this.l + 1, 3) == this.wireRef)
                        {
                            this.l++;
                            if (this.l >= 20 && this.j < Game1.screensWide - 1)
                            {
                                this.l -= 20; this.j++;
                            }
                        }
                        else
                        {
                            this.active = false;
                        }
                        break;
                }
            }
        }
    }
}
