/*
 * Finds a host on the local network by UDP broadcast and records the address of the host that is
 * chosen. Connect opens a listener on port 41405, arms an asynchronous receive and broadcasts an
 * 8-byte request to port 41404, and each reply adds a named Host to a shared list. A UI timer
 * ticks every second: with no hosts it broadcasts again, with one host it connects, and with
 * several it asks the user.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Net;
using System.Windows.Forms;

namespace VixenPPC2k3
{
    public static class Network
    {
        static private IPAddress m_hostAddress = null;
        static private UdpClient m_udpListener = null;
        static private byte[] findRequestBuffer = null;
        static private Socket m_responseSocket = null;
        static private byte[] findResultBuffer = null;
        static private HostInterface m_hostInterface = null;
        static private IAsyncResult m_receiveAsyncResult;
        static private Timer m_connectionTimer;
        /// <summary>
        /// Written by the receive callback and read by the timer tick. The Add, the dialog's copy
        /// and the Clear each lock on the list.
        /// </summary>
        static private List<Host> m_discoveredHosts;

        public delegate void OnStatus(String message);
        public static event OnStatus Status;

        public delegate void OnConnect();
        public static event OnConnect Connected;

        public static void Connect()
        {
            // Does its work only on the first call. After that m_responseSocket is non-null, even
            // after Close, so later calls return at once.
            if (m_responseSocket == null)
            {
                m_discoveredHosts = new List<Host>();

                #region PPC
                m_hostInterface = new HostInterface();
                #endregion

                m_responseSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                // Port 0 lets the system choose a free port, which is then read back from
                // LocalEndPoint.
                m_responseSocket.Bind(new IPEndPoint(IPAddress.Any, 0));
                int responsePort = ((IPEndPoint)m_responseSocket.LocalEndPoint).Port;
                // Replies arrive on fixed port 41405 at the client's address: the one the user
                // selects when the host name resolves to several, else the first. The request
                // advertises this address and port.
                IPAddress[] addresses = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
                IPAddress clientAddress = addresses[0];
                if (addresses.Length > 1)
                {
                    IPSelectDialog ipSelect = new IPSelectDialog(addresses);
                    if (ipSelect.ShowDialog() == DialogResult.OK && ipSelect.SelectedAddress != null)
                    {
                        clientAddress = ipSelect.SelectedAddress;
                    }
                    ipSelect.Dispose();
                }
                m_udpListener = new UdpClient(new IPEndPoint(clientAddress, 41405));
                // The socket bound above gives way to the listener's, so it is closed first.
                m_responseSocket.Close();
                m_responseSocket = m_udpListener.Client;
                responsePort = 41405;

                findResultBuffer = new byte[8];
                findRequestBuffer = new byte[8];

                ListenForResponses();
                FindRequest requestPacket = new FindRequest();
                requestPacket.responseAddress = BitConverter.ToInt32(clientAddress.GetAddressBytes(), 0);
                requestPacket.responsePort = responsePort;
                requestPacket.SerializeToPacket(findRequestBuffer);

                // This is a Windows Forms timer, so Tick runs on the UI thread and can show
                // dialogs. The first tick comes one second after the broadcast below.
                m_connectionTimer = new Timer();
                m_connectionTimer.Interval = 1000;
                m_connectionTimer.Tick += new EventHandler(m_connectionTimer_Tick);
                m_connectionTimer.Enabled = true;
                SendDiscovery();
            }
        }

        private static void SendDiscovery()
        {
            Socket requestSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            requestSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true);
            EndPoint remoteEp = new IPEndPoint(IPAddress.Broadcast, 41404);
            requestSocket.SendTo(findRequestBuffer, findRequestBuffer.Length, SocketFlags.None, remoteEp);
            requestSocket.Close();
        }

        static void m_connectionTimer_Tick(object sender, EventArgs e)
        {
            // For example, two replies within the first second give a Count of 2 and the dialog
            // shows, while no replies cause another broadcast and another one-second wait.
            if (m_discoveredHosts.Count > 0)
            {
                m_connectionTimer.Enabled = false;
                if (m_discoveredHosts.Count == 1)
                {
                    ConnectToHost(m_discoveredHosts[0]);
                }
                else
                {
                    HostSelectDialog hostSelect;
                    // Replies are added on another thread, so the dialog copies the list under
                    // its lock.
                    lock (m_discoveredHosts)
                    {
                        hostSelect = new HostSelectDialog(m_discoveredHosts);
                    }
                    if (hostSelect.ShowDialog() == DialogResult.OK)
                    {
                        ConnectToHost(hostSelect.SelectedHost);
                    }
                    else
                    {
                        // Cancelling stops the timer and the listener without choosing a host, so
                        // HostAddress stays null.
                        Close();
                    }
                    hostSelect.Dispose();
                }
                lock (m_discoveredHosts)
                {
                    m_discoveredHosts.Clear();
                }
                
            }
            else
            {
                SendDiscovery();
            }
        }

        public static void ListenForResponses()
        {
            // The callback gets the sender from EndReceiveFrom, so this endpoint only supplies the
            // IPv4 address family. The callback runs on a thread-pool thread.
            EndPoint responseEp = new IPEndPoint(0, 0);
            m_responseSocket.BeginReceiveFrom(findResultBuffer, 0, findResultBuffer.Length, SocketFlags.None, ref responseEp, new AsyncCallback(UdpReceiveCallback), null);
        }

        static void UdpReceiveCallback(IAsyncResult result)
        {
            EndPoint remoteEp = new IPEndPoint(0, 0);
            // Once a host is chosen, a receive that completes is left unfinished and no new one is
            // armed, which ends the receive chain.
            if (m_hostAddress == null)
            {
                try
                {
                    m_responseSocket.EndReceiveFrom(result, ref remoteEp);
                }
                catch (ObjectDisposedException)
                {
                    // Close disposes the socket, which ends the pending receive with this
                    // exception, and returning stops the chain.
                    return;
                }
                catch (SocketException)
                {
                    // A datagram longer than the buffer, or a network error, is skipped and the
                    // next reply awaited.
                    ListenForResponses();
                    return;
                }
                FindResult responsePacket = new FindResult(findResultBuffer);
                IPAddress hostCandidate = ((IPEndPoint)remoteEp).Address;
                // m_hostInterface is pointed at the candidate before its HostName is read for the
                // new Host.
                m_hostInterface.ChangeHost(hostCandidate);
                Host host = new Host(hostCandidate, m_hostInterface.HostName);
                // The UI timer reads and clears the list, so the host is added under its lock.
                lock (m_discoveredHosts)
                {
                    m_discoveredHosts.Add(host);
                }
                // The next receive is armed only after the reply has been parsed and its host
                // named, because both use findResultBuffer and m_hostInterface.
                ListenForResponses();
            }
        }

        private static void ConnectToHost(Host host)
        {
            // Closing first stops the timer and the listener. The address is set afterwards
            // because Close resets it to null.
            Close();
            m_hostAddress = host.Address;
            if (Status != null)
            {
                Status("Connected to " + host.Name);
            }
            if (Connected != null)
            {
                Connected();
            }
        }

        public static void Close()
        {            
            // After this, Connect does not start discovery again, because m_responseSocket stays
            // non-null.
            m_connectionTimer.Enabled = false;
            m_udpListener.Close();
            m_hostAddress = null;
        }

        public static IPAddress HostAddress
        {
            get
            {
                return m_hostAddress;
            }
        }
    }
}
