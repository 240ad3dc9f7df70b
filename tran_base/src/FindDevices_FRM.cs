using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace tran_base
{
    public partial class FindDevices_FRM : Form
    {
        // indicates whether found devices can be autoloaded or not
        private bool allowflashproc = false;

        // device ids of the found transducers, in the order TranFnd_LB lists them
        private List<uint> foundids = new List<uint>();

        public FindDevices_FRM(bool allowflash)
        {
            InitializeComponent();
            allowflashproc = allowflash;
        }


        /// <summary>
        /// Called when the exit button is clicked.  If a search is running, it will
        /// terminate the search, otherwise it will just close the form.
        /// </summary>
        private void Exit_B_Click(object sender, EventArgs e)
        {
            // Terminate search in progress
            if(FD_Thread.IsBusy)
            {
                // CancelAsync only requests a stop; the worker ends later, and RunWorkerCompleted
                // then sees Cancelled, clears the list and re-enables the search controls.
                FDStatus_LB.Text = "Terminating search";
                // Disabled so a second click cannot reach the else branch and close the dialog
                // while the worker still runs; RunWorkerCompleted re-enables it.
                Exit_B.Enabled = false;
                FD_Thread.CancelAsync();
            }
            else
            {
                // no search running, close the form
                DialogResult = DialogResult.Abort;
            }
        }


        /// <summary>
        /// Updates the search completion progress bar and will add found transducers to
        /// the list box as they are discovered
        /// </summary>
        private void FD_Thread_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // update progress bar
            Stat_PB.Value = e.ProgressPercentage;

            // add transducer information to list box
            if ((string)(e.UserState) != "NONE")
                TranFnd_LB.Items.Add((string)(e.UserState));
        }


        /// <summary>
        /// Called when the search thread has completed / been terminated.  If the search was
        /// allowed to complete without being terminated early or an error occurring, this function
        /// will determine if the search determined that there were more than 1 devices found and
        /// will allow the user to select one.  If there was only one device found, this function
        /// will trigger the selection of this device so that it can automatically be selected for
        /// the user and the autoload procedure can be followed if the firmware is out of revision.
        /// 
        /// If the search was terminated early or an error occurred, the search parameters can be
        /// changed and a new search can be triggered.
        /// </summary>
        private void FD_Thread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Filled on every outcome, including cancellation and error.
            Stat_PB.Value = 100;
            Exit_B.Text = "Exit";
            Exit_B.Enabled = true;

            // determine if the search was allowed to complete
            if (!e.Cancelled)
            {
                // Assigned here and appended to below, so text from a previous search does not
                // carry over.
                FDStatus_LB.Text = "Complete";

                // determine if search results were error-free
                if(e.Error == null && (UInt32)(e.Result) == 0)
                {
                    // determine if any devices were found
                    if(TranFnd_LB.Items.Count > 0)
                    {
                        // if a single device was found and firmware is out
                        // of rev, start the autoload procedure
                        if (TranFnd_LB.Items.Count == 1)
                        {
                            // This path and the multiple-device path leave the search controls
                            // disabled; only the no-device, error and cancel paths re-enable them.
                            // The handler is called directly with the completion sender and args.
                            FDStatus_LB.Text += " - Autoloading";

                            // automatically run the selected index changed procedure
                            TranFnd_LB_SelectedIndexChanged(sender, e);
                        }
                        // otherwise, allow the user to select one of the found
                        // transducers
                        else
                            FDStatus_LB.Text += " - Multiple devices detected, please select one.";
                    }
                    else
                    {
                        // no devices found
                        FDStatus_LB.Text += " - No devices were found, please search again.";
                        reenable_after_search();
                    }
                }
                else
                {
                    FDStatus_LB.Text += " - An error occurred";
                    // The box is modal, so the controls come back only after it is dismissed.
                    MessageBox.Show("An error occurred during detection process.", "Error Detected", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    reenable_after_search();
                }
            }
            else
            {
                // Devices reported before the stop are dropped so a partial list is not left for
                // selection.
                TranFnd_LB.Items.Clear();
                FDStatus_LB.Text = "Search terminated";
                reenable_after_search();
            }
        }


        /// <summary>
        /// Starts the search of the checked links, one search argument per connection method.
        /// The found list is cleared, and the exit button stops the search while it runs.
        /// </summary>
        private void Search_B_Click(object sender, EventArgs e)
        {
            // filter strings indexed by ST_CONN_METHOD
            string[] filtstr = { "", "", "", "" };
            foreach (FindDevices_Item item in searchlist_lb.CheckedItems)
                filtstr[item.filt] = searchcompile(filtstr[item.filt], item.id);

            List<FindDevices_arg> args = new List<FindDevices_arg>();
            for (uint filt = (uint)ST_CONN_METHOD.USB; filt <= (uint)ST_CONN_METHOD.NET; filt++)
            {
                if (filtstr[filt] != "")
                    args.Add(new FindDevices_arg(filt, filtstr[filt]));
            }

            TranFnd_LB.Items.Clear();
            foundids.Clear();
            Stat_PB.Value = 0;
            FDStatus_LB.Text = "Searching";
            Exit_B.Text = "Stop";
            disable_for_search();
            FD_Thread.RunWorkerAsync(args);
        }


        /// <summary>
        /// Probes each link of each search argument in turn. A device that answers is reported
        /// with its text and its id is kept in foundids at the same index; the result is 0 when
        /// no link gave an error.
        /// </summary>
        private unsafe void FD_Thread_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            List<FindDevices_arg> args = (List<FindDevices_arg>)e.Argument;
            sbyte* desc = stackalloc sbyte[128];
            uint id, ret, index;
            uint links = 0, done = 0;
            UInt32 result = 0;

            foreach (FindDevices_arg arg in args)
                links += (uint)new string(arg.filtstring).Split(',').Length;

            foreach (FindDevices_arg arg in args)
            {
                for (index = 0; result == 0 && !e.Cancel; index++)
                {
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        break;
                    }

                    ret = Module1.ST_Find_Devices(arg.filt, arg.filtstring, index, &id, desc, 128);
                    // past the last link of this argument
                    if (ret == 3)
                        break;

                    done++;
                    if (ret == 0)
                    {
                        lock (foundids)
                            foundids.Add(id);
                        worker.ReportProgress((int)(done * 100 / links), ST_TRANSDUCER.TRAN_CHARA_TO_STRING(desc));
                    }
                    else if (ret == 1)
                        worker.ReportProgress((int)(done * 100 / links), "NONE");
                    else
                        result = ret;
                }
                Module1.delete(arg.filtstring);
            }

            e.Result = result;
        }


        /// <summary>
        /// Connects to the chosen transducer. Called directly after a search that found one
        /// device, with nothing selected, so item 0 is taken then; a -1 from clearing the list is
        /// ignored. Out of revision firmware is updated when this form allows it. A failed
        /// connection is reported and the search controls come back.
        /// </summary>
        private void TranFnd_LB_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = TranFnd_LB.SelectedIndex;
            uint id, ret;

            if (index == -1)
            {
                if (TranFnd_LB.Items.Count != 1)
                    return;
                index = 0;
            }

            lock (foundids)
                id = foundids[index];

            ret = ST_TRANSDUCER.Open_Device(id);
            if (ret == 0)
            {
                if (allowflashproc && Module1.ST_Firmware_OutOfRevision(id) == 1)
                {
                    using (flash_prog_dlg flashdlg = new flash_prog_dlg())
                    {
                        // read the version the update left
                        if (flashdlg.ShowDialog() == DialogResult.OK)
                            ST_TRANSDUCER.Refresh_Device(true);
                    }
                }
                DialogResult = DialogResult.OK;
            }
            else
            {
                FDStatus_LB.Text = "Connection failed, please search again.";
                ST_TRANSDUCER.st_status_message(ret, 0, "Error Detected", "Transducer", "Connection");
                reenable_after_search();
            }
        }


        /// <summary>
        /// Builds the list of links to search, all checked: USB, the RS232 ports, the network
        /// broadcast on the stored UDP port and each stored IP/host, which the driver is given
        /// in the same order.
        /// </summary>
        private unsafe void searchlist_update()
        {
            List<string> hosts = finddevices_param_frm.iphosts;
            // Not TRAN_STRING_TO_CHARA: its byte length would cut a list of many hosts short.
            byte[] hostlist = System.Text.Encoding.ASCII.GetBytes(string.Join(",", hosts) + "\0");
            fixed (byte* bufstr = hostlist)
                Module1.ST_Set_Search_Hosts(finddevices_param_frm.udpport, (sbyte*)bufstr);

            searchlist_lb.Items.Clear();
            searchlist_lb.Items.Add(new FindDevices_Item("USB", (uint)ST_CONN_METHOD.USB, 0), true);
            for (uint com = 1; com <= 4; com++)
                searchlist_lb.Items.Add(new FindDevices_Item("RS232 COM" + com, (uint)ST_CONN_METHOD.RS232, com), true);
            searchlist_lb.Items.Add(new FindDevices_Item("Network Broadcast (UDP Port " + finddevices_param_frm.udpport + ")",
                (uint)ST_CONN_METHOD.NET, 0), true);
            for (int i = 0; i < hosts.Count; i++)
                searchlist_lb.Items.Add(new FindDevices_Item("IP/Host " + hosts[i], (uint)ST_CONN_METHOD.NET, (uint)(i + 1)), true);
        }


        /// <summary>
        /// Called when the search param button is selected, shows the ethernet search parameters
        /// form and updates the search parameters
        /// </summary>
        private void searchparam_but_Click(object sender, EventArgs e)
        {
            // show the ethernet search parameters form
            if(new finddevices_param_frm().ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // update the search parameters to reflect the new checking values
                searchlist_update();
            }
        }

        /// <summary>
        /// The check list is built here and rebuilt only when the parameters dialog returns OK.
        /// </summary>
        private void FindDevices_FRM_Load(object sender, EventArgs e)
        {
            // build the search list for checking
            searchlist_update();
        }
    }
}
