/*
 * Declares a static class with a single parameterless writeMessage method whose body is empty.
 */
namespace _2D_World_Creator_Online
{
    public static class NProtocol
    {
        public static void writeMessage()
        {
            
        }
    }
}
