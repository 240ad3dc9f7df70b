/*
 * Tests of the transducer search window, its Ethernet search parameters dialog, MAC formatting and
 * sample rates, run against the simulated transducers. set_params and search_and_choose drive the
 * windows as a user would, through answering_boxes, which answers every box with Yes and returns
 * the box captions for the tests to compare. The search parameters that set_params keeps are still
 * there when a later window opens, so one call changes what the next search covers. Tests that
 * change a simulated device (disconnecting it, updating its firmware) put it back in finally,
 * since the other test classes use the same devices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using tran_base;
using Xunit;
using static transducer_control.tests.dialogs;

namespace transducer_control.tests
{
    [Collection("device")]
    public unsafe class tran_base_tests : window_tests
    {
        /// <summary>Enters the Ethernet search parameters as the user does and presses OK.</summary>
        static List<string> set_params(string port, string host, out DialogResult result)
        {
            // Shown modelessly, so the clicks below run inside answering_boxes instead of waiting
            // in a modal loop of their own.
            finddevices_param_frm prm = new finddevices_param_frm();
            prm.Show();
            List<string> boxes = answering_boxes(() =>
            {
                control<TextBox>(prm, "udp_tb").Text = port;
                control<TextBox>(prm, "iphost_tb").Text = host;
                control<Button>(prm, "add_but").PerformClick();
                control<Button>(prm, "ok_but").PerformClick();
            }, DialogResult.Yes, captions: true);
            // Read before Dispose: OK only when ok_but accepted every entry.
            result = prm.DialogResult;
            prm.Dispose();
            return boxes;
        }

        /// <summary>
        /// Searches in frm as the user does; when the list asks for a choice, calls choosing and
        /// chooses the RS232 transducer; exits once the search controls come back. Returns the
        /// boxes' captions.
        /// </summary>
        static List<string> search_and_choose(FindDevices_FRM frm, Action choosing, out DialogResult result)
        {
            ListBox found = control<ListBox>(frm, "TranFnd_LB");
            DialogResult shown = DialogResult.None;
            bool searched = false;
            // ShowDialog blocks in its own message loop, and the timer keeps ticking inside it, so
            // step runs about every 50 ms while no box is open. shown is a captured local because
            // a lambda cannot assign an out parameter.
            List<string> boxes = answering_boxes(() => shown = frm.ShowDialog(), DialogResult.Yes, captions: true, step: () =>
            {
                // Search is pressed on the first tick only. Later ticks only watch the status
                // label and the Search button.
                if (!searched)
                {
                    searched = true;
                    control<Button>(frm, "Search_B").PerformClick();
                }
                else if (control<Label>(frm, "FDStatus_LB").Text.EndsWith("please select one.") && found.SelectedIndex == -1)
                {
                    choosing();
                    found.SelectedIndex = found.Items.IndexOf("RWT320 S/N 103201 (RS232 COM1)");
                }
                else if (control<Button>(frm, "Search_B").Enabled)
                    control<Button>(frm, "Exit_B").PerformClick();
            });
            result = shown;
            return boxes;
        }

        [Fact]
        public void search_lists_the_transducers_and_connects_the_chosen_one()
        {
            FindDevices_FRM frm = new FindDevices_FRM(true);
            DialogResult result;
            // No box is expected. Device 2 is the RS232 transducer that was chosen, and it reports
            // firmware 0x620.
            Assert.Empty(search_and_choose(frm, () => { }, out result));
            Assert.Equal(DialogResult.OK, result);
            Assert.Contains("RWT421 S/N 104211 (USB)", control<ListBox>(frm, "TranFnd_LB").Items.Cast<string>());
            Assert.Equal(2, ST_TRANSDUCER.devid);
            Assert.Equal(0x620, ST_TRANSDUCER.firmware_rev());
            frm.Dispose();
        }

        [Fact]
        public void failed_connection_is_reported_and_the_search_comes_back()
        {
            FindDevices_FRM frm = new FindDevices_FRM(true);
            DialogResult result;
            try
            {
                // Transducer 2 is disconnected the moment it is chosen. The one error box makes
                // the dialog return Abort, and the status label asks for a new search.
                Assert.Equal(new[] { "Error Detected" }, search_and_choose(frm, () => Module1.ST_Sim_Disconnect(2), out result));
                Assert.Equal(DialogResult.Abort, result);
                Assert.Equal("Connection failed, please search again.", control<Label>(frm, "FDStatus_LB").Text);
            }
            finally
            {
                frm.Dispose();
                // Reconnects transducer 2 so that later tests find it again.
                SimDevice.Find(2).Connected = true;
            }
        }

        [Fact]
        public void ethernet_search_parameters_keep_a_valid_entry_and_refuse_a_wrong_port()
        {
            DialogResult result;
            set_params("5050", "127.0.0.2", out result);
            Assert.Equal(DialogResult.OK, result);

            // the kept entry feeds the search list
            FindDevices_FRM frm = new FindDevices_FRM(true);
            frm.Show();
            string[] links = control<CheckedListBox>(frm, "searchlist_lb").Items.Cast<object>().Select(i => i.ToString()).ToArray();
            frm.Dispose();
            Assert.Contains("Network Broadcast (UDP Port 5050)", links);
            Assert.Contains("IP/Host 127.0.0.2", links);

            // the duplicate host and the wrong port are refused, and the kept port stays
            Assert.Equal(new[] { "IP/Host", "UDP Port" }, set_params("70000", "127.0.0.2", out result));
            Assert.NotEqual(DialogResult.OK, result);
            finddevices_param_frm prm = new finddevices_param_frm();
            prm.Show();
            Assert.Equal("5050", control<TextBox>(prm, "udp_tb").Text);
            prm.Dispose();
        }

        [Fact]
        public void connecting_the_out_of_revision_transducer_runs_the_firmware_update()
        {
            DialogResult result;
            set_params("5000", "localhost", out result);
            FindDevices_FRM frm = new FindDevices_FRM(true);
            bool searched = false;
            try
            {
                // only the host of this machine is searched: one transducer found, autoloaded
                List<string> boxes = answering_boxes(() => result = frm.ShowDialog(), DialogResult.Yes, captions: true, step: () =>
                {
                    if (searched)
                        return;
                    searched = true;
                    CheckedListBox links = control<CheckedListBox>(frm, "searchlist_lb");
                    for (int i = 0; i < links.Items.Count; i++)
                        links.SetItemChecked(i, links.Items[i].ToString() == "IP/Host localhost");
                    control<Button>(frm, "Search_B").PerformClick();
                });

                // the confirmation and the success message
                Assert.Equal(new[] { "Transducer Firmware Update", "Transducer Firmware Update" }, boxes);
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal(3, ST_TRANSDUCER.devid);
                Assert.Equal(0x650, ST_TRANSDUCER.firmware_rev());
            }
            finally
            {
                frm.Dispose();
                // Puts transducer 3 back at version 0x530, build 3, so the next run finds it out
                // of revision again.
                SimDevice.Find(3).Version = 0x530;
                SimDevice.Find(3).Build = 3;
            }
        }

        [Fact]
        public void ethernet_mac_to_string_gives_hex_pairs_or_invalid()
        {
            rwt_eth_mac mac = new rwt_eth_mac();
            // A freshly built address prints as INVALID.
            Assert.Equal("INVALID", ST_TRANSDUCER.ethernet_MAC_to_String(&mac));
            mac.macaddress[1] = 0x1A;
            mac.macaddress[5] = 5;
            // Each of the six bytes becomes two uppercase hex digits, joined by colons.
            Assert.Equal("00:1A:00:00:00:05", ST_TRANSDUCER.ethernet_MAC_to_String(&mac));
        }

        /// <summary>
        /// Rows with the same data id differ by device: 0x1000 gives 1000 on transducer 1 but 2000
        /// on transducer 3. window_tests.Dispose reopens transducer 1 after each row.
        /// </summary>
        [Theory]
        [InlineData(1u, 0x2u, 4000u)]
        [InlineData(1u, 0x1000u, 1000u)]
        [InlineData(3u, 0x1000u, 2000u)]
        [InlineData(1u, 0x10000u, 4000u)]
        [InlineData(1u, 0x20000000u, 10u)]
        [InlineData(1u, 0x80180000u, 0u)]
        public void get_rate_follows_the_data_id_and_firmware(uint device, uint dat, uint rate)
        {
            // Must return 0, as the base constructor also requires.
            Assert.Equal(0u, ST_TRANSDUCER.Open_Device(device));
            Assert.Equal(rate, transducer_sample_rates.get_rate(dat));
        }
    }
}
