// Stand-in for the host program, which is not part of this project: it answers discovery only.
// It listens on UDP port 41404, reads each FindRequest and answers with a FindResult that holds
// its own address and this port, sent to the address and port that the request advertises.
using System;
using System.Net;
using System.Net.Sockets;

namespace VixenPPC2k3
{
    static class StandInHost
    {
        static void Main()
        {
            IPAddress ownAddress = Dns.GetHostEntry(Dns.GetHostName()).AddressList[0];
            UdpClient listener = new UdpClient(41404);
            Console.WriteLine("Answering discovery on port 41404 as {0}", ownAddress);
            while (true)
            {
                IPEndPoint senderEp = new IPEndPoint(IPAddress.Any, 0);
                FindRequest request = new FindRequest(listener.Receive(ref senderEp));
                byte[] packet = new byte[8];
                FindResult result = new FindResult(packet);
                result.resultAddress = BitConverter.ToInt32(ownAddress.GetAddressBytes(), 0);
                result.resultPort = 41404;
                int size = result.SerializeToPacket(packet);
                IPEndPoint replyEp = new IPEndPoint(new IPAddress(BitConverter.GetBytes(request.responseAddress)), request.responsePort);
                listener.Send(packet, size, replyEp);
                Console.WriteLine("Answered {0}", replyEp);
            }
        }
    }
}
