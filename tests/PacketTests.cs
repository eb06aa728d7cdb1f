/*
 * Checks that FindRequest and FindResult read and write the same eight bytes, an address followed
 * by a port. One buffer can therefore be parsed as either type and rewritten in place.
 */
using System;
using Xunit;

namespace VixenPPC2k3
{
    public class PacketTests
    {
        [Fact]
        public void FindRequestAndFindResultShareTheEightByteLayout()
        {
            FindRequest request = new FindRequest();
            request.responseAddress = 0x0B004D0A;
            request.responsePort = 41405;
            byte[] packet = new byte[8];

            Assert.Equal(8, request.SerializeToPacket(packet));
            // BitConverter writes in the machine's native byte order, so the address field is
            // expected in that order too.
            Assert.Equal(BitConverter.GetBytes(0x0B004D0A), new ArraySegment<byte>(packet, 0, 4));
            // The port takes four bytes, because GetBytes on the int 41405 yields four.
            Assert.Equal(BitConverter.GetBytes(41405), new ArraySegment<byte>(packet, 4, 4));
            FindRequest readRequest = new FindRequest(packet);
            Assert.Equal(0x0B004D0A, readRequest.responseAddress);
            Assert.Equal(41405, readRequest.responsePort);

            FindResult result = new FindResult(packet);
            Assert.Equal(0x0B004D0A, result.resultAddress);
            Assert.Equal(41405, result.resultPort);
            // Serializing into the same buffer overwrites the earlier bytes, and a fresh
            // FindResult reads back 41404.
            result.resultPort = 41404;
            Assert.Equal(8, result.SerializeToPacket(packet));
            Assert.Equal(41404, new FindResult(packet).resultPort);
        }
    }
}
