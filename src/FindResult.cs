/*
 * Reads a discovery reply's address and port from bytes 0 to 3 and 4 to 7 of a packet, and writes
 * them back the same way.
 */
using System;

namespace VixenPPC2k3
{
    class FindResult
    {
        public int resultAddress;
        public int resultPort;

        public int SerializeToPacket(byte[] packet)
        {
            BitConverter.GetBytes(resultAddress).CopyTo(packet, 0);
            BitConverter.GetBytes(resultPort).CopyTo(packet, 4);
            return 8;
        }

        /// <summary>
        /// The packet must hold at least 8 bytes.
        /// </summary>
        public FindResult(byte[] packet)
        {
            resultAddress = BitConverter.ToInt32(packet, 0);
            resultPort = BitConverter.ToInt32(packet, 4);
        }
    }
}
