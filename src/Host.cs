/*
 * Pairs a discovered host's address with its name, and ToString gives the "name (address)" text
 * the host list shows.
 */
using System.Net;

namespace VixenPPC2k3
{
    class Host
    {
        public Host(IPAddress address, string name)
        {
            Address = address;
            Name = name;
        }

        public IPAddress Address;
        public string Name;

        public override string ToString()
        {
            return string.Format("{0} ({1})", Name, Address);
        }
    }
}
