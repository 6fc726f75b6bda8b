/*
 * Moves a pulse of current one cell per update along wire cells in layer 3 of the world grid, and
 * triggers electric items it passes in layer 1. update reads the cell under the pulse. If that
 * cell still holds the pulse's wire value, or a value from 771 to 774, any electric item there is
 * interacted with and moveCurrent advances the pulse. Plain wire is switched to the alternate
 * value once the pulse has passed it. Branches start further currents through
 * Game1.screenRects.newCurrent. reallocateCurrent must run before the first update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using MyFirstLibrary;
using TimeRulerLibrary;

namespace _2D_World_Creator_Online
{
    public class ElectricCurrent
    {
        /// <summary>
        /// i and j pick the screen row and column, while k (0 to 9) and l (0 to 19) pick the cell
        /// inside that screen; moveCurrent carries k and l across screen edges by changing i and j.
        /// </summary>
        public int i;
        public int j;
        public int k;
        public int l;
        /// <summary>
        /// wireRef is the layer-3 value this pulse travels on; altWire is the value written behind
        /// it, so visited cells stop matching wireRef.
        /// </summary>
        public int wireRef;
        public int altWire;
        public bool active;

        private int currentWireRef;

        public void reallocateCurrent(int i, int j, int k, int l, int wireRef)
        {
            this.active = true;

            this.i = i;
            this.j = j;
            this.k = k;
            this.l = l;
            this.wireRef = wireRef;

            // 769 gives 770, and any other value, including 770, gives 769. A 769 pulse therefore
            // leaves 770 behind, which a pulse started with 770 can travel again.
            this.altWire = wireRef == 769 ? 770 : 769;
        }

        public void update()
        {
            this.currentWireRef = Game1.gameWorld.getBlockReference(i, j, k, l, 3);

            // A cell already switched to altWire fails this test, so the pulse ends rather than
            // revisiting wire it has just used.
            if (this.currentWireRef == this.wireRef || (this.currentWireRef >= 771 && this.currentWireRef <= 774))
            {
                //Activates items that rely on electric current.
                int tempItemRef = Game1.gameWorld.getBlockReference(i, j, k, l, 1);

                if (tempItemRef > 0)
                {
                    Game1.screenRects.tempItemBlock.reallocate(tempItemRef, i, j, k, l);

                    if (Game1.screenRects.tempItemBlock.electric)
                    {
                        Game1.screenRects.tempItemBlock.interact(i, j, k, l);
                    }

                }

                //Moves the current.
                this.moveCurrent();
            }
            else
            {
                this.active = false;
            }
        }

        private void moveCurrent()
        {
            if (this.currentWireRef == this.wireRef)
            {
                // The switch happens before the neighbour checks, so neither this pulse nor a
                // forked one can step back into the cell just left.
                Game1.gameWorld.changeBlockRef(i, j, k, l, 3, this.altWire);

                // The first matching neighbour in the order top, bottom, left, right becomes this
                // pulse's step through sendK and sendL; forks counts every match.
                int forks = 0;
                int sendK = k;
                int sendL = l;

                int topWire = Game1.gameWorld.getBlockReference(i, j, this.k - 1, l, 3);
                if (topWire == this.wireRef || (topWire >= 771 && topWire <= 774))
                {
                    sendK--;
                    forks++;
                }

                int botWire = Game1.gameWorld.getBlockReference(i, j, this.k + 1, l, 3);
                if (botWire == this.wireRef || (botWire >= 771 && botWire <= 774))
                {
                    if (forks == 0)
                    {
                        sendK++;
                    }
                    else
                    {
                        // Each later match starts a separate current on that neighbour. Example:
                        // wire above and below means this pulse moves to k - 1 and a new current
                        // starts at k + 1.
                        Game1.screenRects.newCurrent(i, j, this.k + 1, l, this.wireRef);
                    }
                    forks++;
                }

                int leftWire = Game1.gameWorld.getBlockReference(i, j, this.k, l - 1, 3);
                if (leftWire == this.wireRef || (leftWire >= 771 && leftWire <= 774))
                {
                    if (forks == 0)
                    {
                        sendL--;
                    }
                    else
                    {
                        Game1.screenRects.newCurrent(i, j, k, l - 1, this.wireRef);
                    }
                    forks++;
                }

                int rightWire = Game1.gameWorld.getBlockReference(i, j, k, l + 1, 3);
                if (rightWire == this.wireRef || (rightWire >= 771 && rightWire <= 774))
                {
                    if (forks == 0)
                    {
                        sendL++;
                    }
                    else
                    {
                        Game1.screenRects.newCurrent(i, j, k, l + 1, this.wireRef);
                    }
                    forks++;
                }

                k = sendK;
                l = sendL;

                // Carries the one-cell step into the next screen: row -1 becomes row 9 of the
                // screen above, and column 20 becomes column 0 of the screen to the right. At the
                // world's outer screens no wrap is made and the coordinate stays outside its
                // range.
                if (k < 0 && i > 0)
                {
                    k += 10;
                    i--;
                }

                if (k >= 10 && i < Game1.screensHigh - 1)
                {
                    k -= 10;
                    i++;
                }

                if (l < 0 && j > 0)
                {
                    l += 20;
                    j--;
                }

                if (l >= 20 && j < Game1.screensWide - 1)
                {
                    l -= 20;
                    j++;
                }

                if (forks == 0) this.active = false;
            }
            else
            {
                // These values allow one direction only: 771 up, 772 down, 773 left, 774 right.
                // The next cell must hold exactly wireRef. The directional cell itself is never
                // switched, so later pulses can pass it again.
                switch (this.currentWireRef)
                {
                    case 771:
                        if (Game1.gameWorld.getBlockReference(i, j, this.k - 1, l, 3) == this.wireRef)
                        {
                            this.k--;

                            if (k < 0 && i > 0)
                            {
                                k += 10;
                                i--;
                            }
                        }
                        else
                        {
                            this.active = false;
                        }
                        break;
                    case 772:
                        if (Game1.gameWorld.getBlockReference(i, j, this.k + 1, l, 3) == this.wireRef)
                        {
                            this.k++;

                            if (k >= 10 && i < Game1.screensHigh - 1)
                            {
                                k -= 10;
                                i++;
                            }
                        }
                        else
                        {
                            this.active = false;
                        }
                        break;
                    case 773:
                        if (Game1.gameWorld.getBlockReference(i, j, k, l - 1, 3) == this.wireRef)
                        {
                            this.l--;

                            if (l < 0 && j > 0)
                            {
                                l += 20;
                                j--;
                            }
                        }
                        else
                        {
                            this.active = false;
                        }
                        break;
                    case 774:
                        if (Game1.gameWorld.getBlockReference(i, j, k, l + 1, 3) == this.wireRef)
                        {
                            this.l++;

                            if (l >= 20 && j < Game1.screensWide - 1)
                            {
                                l -= 20;
                                j++;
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
