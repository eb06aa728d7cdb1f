/*
 * Checks that both selection dialogs build their lists from the constructor argument and report
 * the chosen entry through a property. Controls are found by their Name in the dialog's Controls
 * collection. Selections are made by setting SelectedIndex directly, without showing the dialog.
 */
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VixenPPC2k3
{
    /// <summary>
    /// The dialogs need an X display (Xvfb).
    /// </summary>
    public class DialogTests
    {
        [Fact]
        public void HostSelectDialogListsHostsAndEnablesOkOnlyWithASelection()
        {
            Host first = new Host(IPAddress.Parse("10.77.0.11"), "standin1");
            Host second = new Host(IPAddress.Parse("10.77.0.12"), "standin2");
            List<Host> hosts = new List<Host>(new Host[] { first, second });
            HostSelectDialog dialog = new HostSelectDialog(hosts);
            // Clearing the caller's list right after construction shows that the dialog keeps its
            // own entries, since both items are still listed below.
            hosts.Clear();
            ListBox list = (ListBox)dialog.Controls["listBoxHosts"];
            Control ok = dialog.Controls["buttonOK"];

            // Each entry reads as the host name followed by its address in parentheses.
            Assert.Equal("standin1 (10.77.0.11)", list.GetItemText(list.Items[0]));
            Assert.Equal("standin2 (10.77.0.12)", list.GetItemText(list.Items[1]));
            Assert.False(ok.Enabled);
            Assert.Null(dialog.SelectedHost);

            list.SelectedIndex = 1;
            Assert.True(ok.Enabled);
            // Assert.Same demands the very Host instance passed in, not merely an equal one.
            Assert.Same(second, dialog.SelectedHost);
            // Going back to no selection disables OK again, so the button follows every change of
            // selection and not only the first one.
            list.SelectedIndex = -1;
            Assert.False(ok.Enabled);
        }

        [Fact]
        public void IPSelectDialogGivesTheSelectedAddressItself()
        {
            IPAddress[] addresses = { IPAddress.Parse("10.77.0.2"), IPAddress.Parse("10.77.0.3") };
            IPSelectDialog dialog = new IPSelectDialog(addresses);
            ListBox list = (ListBox)dialog.Controls["listBoxAddresses"];

            Assert.Null(dialog.SelectedAddress);
            list.SelectedIndex = 1;
            // The property gives back the caller's own IPAddress object from the array.
            Assert.Same(addresses[1], dialog.SelectedAddress);
        }
    }
}
