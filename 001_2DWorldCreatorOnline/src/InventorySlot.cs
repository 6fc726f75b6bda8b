/*
 * Pairs an item number with a byte count, so a slot holds at most 255.
 */
namespace _2D_World_Creator_Online
{
    public class InventorySlot
    {
        public ushort item;
        public byte quantity;

        public InventorySlot()
        {
        }

        public InventorySlot(ushort Item, byte Quantity)
        {
            item = Item;
            quantity = Quantity;
        }
    }
}
