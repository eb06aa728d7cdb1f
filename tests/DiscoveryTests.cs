using System;
using System.Net;
using System.Windows.Forms;
using Xunit;

namespace VixenPPC2k3
{
    /// <summary>
    /// Runs in the client's namespace of stubs/lan.sh with one stand-in host, which the
    /// variables STANDIN_HOST and STANDIN_ADDRESS name. Network keeps static state, so this is
    /// the only test that connects.
    /// </summary>
    public class DiscoveryTests
    {
        [Fact]
        public void MainWindowFindsAndConnectsToTheOnlyHostAndClosingEndsDiscovery()
        {
            string hostName = Environment.GetEnvironmentVariable("STANDIN_HOST");
            string hostAddress = Environment.GetEnvironmentVariable("STANDIN_ADDRESS");
            Assert.True(hostName != null && hostAddress != null, "run the tests with stubs/lan.sh 1 1");
            MainForm form = new MainForm();
            string status = null;
            string title = null;
            IPAddress connectedTo = null;
            Network.Connected += delegate
            {
                status = form.Controls["labelStatus"].Text;
                title = form.Text;
                connectedTo = Network.HostAddress;
                form.Close();
            };
            Timer timeout = new Timer();
            timeout.Interval = 15000;
            timeout.Tick += delegate { form.Close(); };
            timeout.Start();

            Application.Run(form);
            timeout.Stop();

            Assert.Equal("Connected to " + hostName, status);
            Assert.Equal(hostAddress, title);
            Assert.Equal(IPAddress.Parse(hostAddress), connectedTo);
            Assert.Null(Network.HostAddress);
        }
    }
}
