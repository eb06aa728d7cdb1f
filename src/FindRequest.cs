/*
 * Packs into the first 8 bytes of a packet the address and port where a client wants discovery
 * replies, and reads them back.
 */
using System;

namespace VixenPPC2k3
{
    class FindRequest
    {
        public int responseAddress;
        public int responsePort;

        /// <summary>
        /// Writes the address at offset 0 and the port at offset 4, each in machine byte order, and
        /// returns 8, the byte count.
        /// </summary>
        public int SerializeToPacket(byte[] packet)
        {
            BitConverter.GetBytes(responseAddress).CopyTo(packet, 0);
            BitConverter.GetBytes(responsePort).CopyTo(packet, 4);
            return 8;
        }

        public FindRequest(byte[] packet)
        {
            responseAddress = BitConverter.ToInt32(packet, 0);
            responsePort = BitConverter.ToInt32(packet, 4);
        }
        public FindRequest() { }
    }
}
