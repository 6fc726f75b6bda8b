/*
 * Adds a CopyTo extension on Stream that copies the rest of one stream into another in 16 KB
 * chunks, without flushing or closing either.
 */
using System.IO;
using MyFirstLibrary;

namespace _2D_World_Creator_Online
{
    public static class StreamExtensions
    {
        //useful to connect two streams together
        public static void CopyTo(this Stream input, Stream output)
        {
            byte[] buffer = new byte[16 * 1024]; // Fairly arbitrary size
            int bytesRead;

            // Reads from the input's current position until Read returns 0, and writes only the
            // bytes each read returned, so short reads are handled.
            while ((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, bytesRead);
            }
        }
    }
}
