using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace tran_base
{
    public partial class FindDevices_FRM : Form
    {
        // indicates whether found devices can be autoloaded or not
        private bool allowflashproc = false;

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
            if(FD_Thread.IsBusy == true)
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
            if (e.Cancelled == false)
            {
                // Assigned here and appended to below, so text from a previous search does not
                // carry over.
                FDStatus_LB.Text = "Complete";

                // determine if search results were error-free
                if((UInt32)(e.Result) == 0)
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
