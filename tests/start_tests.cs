/*
 * Runs the whole program loop through Application.Run on the main window, with a step callback
 * acting as the user in the device search window. One test exits from the search window and checks
 * that the main window is disposed with its connection timer stopped. The other searches, picks
 * the RS232 transducer, then disconnects it and expects the program to end with a single
 * connection-lost message.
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
    /// <summary>
    /// Shares the device collection, so it does not run in parallel with the other tests in that
    /// collection that touch the simulated devices.
    /// </summary>
    [Collection("device")]
    public class start_tests
    {
        [Fact]
        public void exit_in_the_search_window_ends_the_program_without_an_exception()
        {
            MainWinUSER_FRM main = new MainWinUSER_FRM();
            try
            {
                answering_boxes(() => Application.Run(main), step: () =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                        if (f is FindDevices_FRM && f.Visible)
                            field<Button>(f, "Exit_B").PerformClick();
                });
                Assert.True(main.IsDisposed);
                // Exit must also leave the connection check timer stopped.
                Assert.False(field<Timer>(main, "check_conn_tmr").Enabled);
            }
            finally
            {
                main.Dispose();
            }
        }

        [Fact]
        public void the_main_window_connects_through_the_search_and_ends_when_the_connection_is_lost()
        {
            MainWinUSER_FRM main = new MainWinUSER_FRM();
            List<string> texts;
            bool searched = false, chosen = false, lost = false;
            try
            {
                texts = answering_boxes(() => Application.Run(main), step: () =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                        if (f is FindDevices_FRM && f.Visible)
                        {
                            // As a user: search, then choose the RS232 transducer once both are listed.
                            ListBox found = field<ListBox>(f, "TranFnd_LB");
                            // The search is started once; the three flags carry state from one
                            // step call to the next.
                            if (!searched)
                            {
                                searched = true;
                                field<Button>(f, "Search_B").PerformClick();
                            }
                            else if (!chosen && found.Items.Count >= 2 && field<Button>(f, "Search_B").Enabled == false
                                && field<Button>(f, "Exit_B").Text == "Exit")
                            {
                                chosen = true;
                                // The choice waits for the search to finish: two or more entries,
                                // Search disabled, and Exit labelled Exit. The selection is posted
                                // with BeginInvoke so it runs from the message loop, outside this
                                // callback.
                                f.BeginInvoke((Action)(() => found.SelectedIndex = found.Items.IndexOf(found.Items.Cast<string>().First(x => x.Contains("RS232")))));
                            }
                        }
                    // Once the main window is up with its connection timer running, device 2 is
                    // disconnected and the timer is shortened to 100 ms so that the loss is found
                    // quickly.
                    if (chosen && !lost && main.Visible && field<Timer>(main, "check_conn_tmr").Enabled)
                    {
                        lost = true;
                        // The RS232 transducer chosen above must be simulated device 2.
                        Assert.Equal(2, ST_TRANSDUCER.devid);
                        global::Module1.ST_Sim_Disconnect(2);
                        field<Timer>(main, "check_conn_tmr").Interval = 100;
                    }
                });
            }
            finally
            {
                // Reconnects device 2 even if the run threw, so later tests find it connected.
                SimDevice.Find(2).Connected = true;
                main.Dispose();
            }
            Assert.True(lost);
            Assert.Equal(new[] { "Connection to transducer lost, Transducer Control will exit" }, texts);
        }
    }
}
