using System;
using System.IO;
using System.Net;

namespace Core.AlgoFormat.Extensions
{
    /// <summary>
    /// Binary helpers for a format that stores integers big-endian, independent of host byte order.
    /// </summary>
    internal static class StreamExtensions
    {
        /// <summary>
        /// Writes a number of bytes from a buffer to the stream.
        /// </summary>
        /// <param name="stream">A stream to write to.</param>
        /// <param name="bytes">Array of bytes to write.</param>
        public static void WriteBytes(this Stream stream, byte[] bytes)
        {
            // Writes the whole array; an empty array writes nothing.
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Writes a four bytes value to the stream in network order.
        /// </summary>
        /// <param name="stream">Stream to write value to.</param>
        /// <param name="value">A four byte integer value.</param>
        /// <exception cref="InvalidOperationException">If the converted value is not four bytes long.</exception>
        public static void WriteNetworkInt(this Stream stream, int value)
        {
            // Swapping before GetBytes makes the host-order bytes come out big-endian, so 1 is
            // written as 00 00 00 01.
            var bytes = BitConverter.GetBytes(IPAddress.HostToNetworkOrder(value));
            // An int always converts to four bytes, so this check never throws for the current
            // type.
            if (bytes.Length != 4)
                throw new InvalidOperationException();
            
            stream.WriteBytes(bytes);
        }
        
        /// <summary>
        /// Reads a number of bytes from the stream.
        /// The number of bytes being read is defined by the passed value <paramref name="bytesCount"/>
        /// If the stream does not contain bytesCount bytes return false. 
        /// </summary>
        /// <param name="stream">Stream to read from.</param>
        /// <param name="bytesCount">The number of bytes to read from the stream.</param>
        /// <param name="buffer">The output buffer holding the read bytes.</param>
        /// <returns>True if was able to read a bytesCount number of bytes, false otherwise</returns>
        public static bool TryReadBytes(this Stream stream, int bytesCount,
            out byte[] buffer)
        {
            // The buffer is allocated even on failure; a negative count throws here.
            buffer = new byte[bytesCount];
            // Reads until bytesCount bytes have arrived or the stream ends, since a single Read may
            // return fewer bytes than asked before end of stream.
            return stream.ReadAtLeast(buffer, bytesCount, false) == bytesCount;
        }

        /// <summary>
        /// Reads a number of bytes from the stream. If the stream doesn't contain enough
        /// bytes - raise <see cref="FormatException"/>
        /// </summary>
        /// <param name="stream">Stream to read bytes from.</param>
        /// <param name="bytesCount">The number of bytes being read.</param>
        /// <returns>An array containing the read bytes.</returns>
        /// <exception cref="FormatException">If the stream can't provide enough bytes.</exception>
        public static byte[] ReadBytes(this Stream stream, int bytesCount)
        {
            // A short read becomes FormatException, treating truncated data as malformed input.
            if (!stream.TryReadBytes(bytesCount, out var buffer))
                throw new FormatException();

            return buffer;
        }

        /// <summary>
        /// Try to read a network order four byte value from stream.
        /// </summary>
        /// <param name="stream">Stream to read value from.</param>
        /// <param name="value">A read 4 byte network/big endian integer value.</param>
        /// <returns>True if was able to read a 4 byte network ordering value.</returns>
        public static bool TryReadNetworkInt(this Stream stream, out int value)
        {
            // Fewer than four bytes before end of stream yields false with value zero.
            if (stream.TryReadBytes(4, out var bytes))
            {
                // ToInt32 reads host order, so NetworkToHostOrder undoes the big-endian layout;
                // bytes 00 00 01 00 give 256.
                value = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(bytes, 0));
                return true;
            }

            value = 0;
            return false;
        }

        /// <summary>
        /// Read a network order four byte value from stream.
        /// </summary>
        /// <param name="stream">Stream to read value from.</param>
        /// <returns>A read 4 byte network/big endian integer value.</returns>
        /// <exception cref="FormatException">Raised when could not read a 4 byte ordering value from stream.</exception>
        public static int ReadNetworkInt(this Stream stream)
        {
            if (!stream.TryReadNetworkInt(out var value))
                throw new FormatException();

            return value;
        }
    }
}
