using System.Net;

namespace VixenPPC2k3
{
    /// <summary>
    /// The client's link to a host. ChangeHost points it at the host's address, and HostName is
    /// the name that name resolution gives for that address.
    /// </summary>
    class HostInterface
    {
        private IPAddress m_address;

        public void ChangeHost(IPAddress address)
        {
            m_address = address;
        }

        public string HostName
        {
            get
            {
                return Dns.GetHostEntry(m_address).HostName;
            }
        }
    }
}
