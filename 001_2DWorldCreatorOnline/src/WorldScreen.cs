using System.IO;
using Microsoft.Xna.Framework.Net;

namespace _2D_World_Creator_Online
{
    //One screen of the world: 10 rows by 20 columns of blocks on the four layers (0 foreground, 1 item, 2 background, 3 mechanic)
    public class WorldScreen
    {
        public byte[, ,] blockRefs;
        public int screenRef;
        public bool altered;

        public WorldScreen()
        {
            // Indexed [row, column, layer], one byte per block, so a block reference is 0 to 255.
            blockRefs = new byte[Game1.blocksHigh, Game1.blocksWide, Game1.blockLayers];
        }

        //Saving: screenRef then every block of every layer
        public void saveWorldScreen(BinaryWriter bw)
        {
            // realocateWorldScreen must read in this same order: the Int32 screenRef, then rows,
            // then columns, with layer innermost.
            bw.Write(screenRef);
            for (int k = 0; k < Game1.blocksHigh; k++)
            {
                for (int l = 0; l < Game1.blocksWide; l++)
                {
                    for (int m = 0; m < Game1.blockLayers; m++)
                    {
                        bw.Write(blockRefs[k, l, m]);
                    }
                }
            }
        }

        //Loading: overwrites the generated screen with the saved one
        public void realocateWorldScreen(BinaryReader br)
        {
            screenRef = br.ReadInt32();
            for (int k = 0; k < Game1.blocksHigh; k++)
            {
                for (int l = 0; l < Game1.blocksWide; l++)
                {
                    for (int m = 0; m < Game1.blockLayers; m++)
                    {
                        blockRefs[k, l, m] = br.ReadByte();
                    }
                }
            }
            altered = true;
        }

        //For Multiplayer: the same data as a save
        public void packageWorldScreen(PacketWriter pw)
        {
            // PacketWriter derives from BinaryWriter, so a packet carries exactly the bytes of a
            // save and is read back by the same loop.
            saveWorldScreen(pw);
        }

        public void readWorldScreenPackage(PacketReader pr)
        {
            realocateWorldScreen(pr);
        }
    }
}
