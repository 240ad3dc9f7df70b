using System;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace tran_base
{
    public partial class flash_prog_dlg : Form
    {
		unsafe flash_isp_progress* prog;
		Thread th;
		/// <summary>
		/// The timer tick reads prog only while holding mut.
		/// </summary>
		Mutex mut;
		int stagedisplay;
		int laststatus;
		bool commsok;

		public unsafe flash_prog_dlg()
		{
			try
			{
				InitializeComponent();
				//allocate progress
				prog = (flash_isp_progress*)Module1.@new(8u);
				// The thread is created here but started only in Load, after the user confirms.
				th = new Thread(firmupdate_th);
				mut = new Mutex();
				laststatus = 0;
				commsok = true;
			}
			catch
			{
				base.Dispose(true);
				throw;
			} //End try
		} //End function flash_prog_dlg

		private void update_list(string str)
		{
			updateprog_lb.Items.Add(str);
			// Scrolls so the newest line stays visible.
			updateprog_lb.TopIndex = updateprog_lb.Items.Count - 1;
			GC.KeepAlive(this);
		} //End function update_list

		unsafe void progupdate_tmr_Tick(System.Object sender, System.EventArgs e)
		{
			string str = "";
			// Waits at most 10 ms so the UI thread is not held. If the mutex is not acquired, this
			// tick does nothing and the next one retries.
			if (mut.WaitOne(10))
			{

				if (prog->complete != 0)
				{
					// While bits 2 and 4 of laststatus are clear the update is still running. The
					// tick after a finishing status is recorded takes the else branch instead.
					if ((laststatus & 6) == 0)
					{
						stagefrom_tb.Text = (prog->stage).ToString();
						stageto_tb.Text = (prog->stages).ToString();
						// Maximum is set before Value so the new Value stays in range.
						update_pbar.Maximum = prog->stages;
						update_pbar.Value = prog->stage;

						// Adds one line for every stage from the local count up to the reported
						// one, so stages passed between ticks still appear. Example: local 2 and
						// reported 5 list stages 2, 3 and 4, and the local count becomes 5.
						if (stagedisplay < (prog->stagedisplay))
						{
							do
							{
								switch(stagedisplay)
								{
									case 0:
										str = "Initialising";
										break;
									case 1:
										str = "Checking Hex File";
										break;
									case 2:
										str = "Initiating ISP";
										break;
									case 3:
										str = "Syncing Communications";
										break;
									case 4:
										str = "Unlocking";
										break;
									case 5:
										str = "Erasing Code Space";
										break;
									case 6:
										str = "Programming";
										break;
									case 7:
										str = "Verifying";
										break;
									case 8:
										str = "Rebooting Processor";
										break;
									case 9:
										str = "Validating Update";
										break;
								} //End switch
								update_list(str);
							} while (++stagedisplay < prog->stagedisplay) ;
						} //End if

						ushort status = prog->complete;
						if((status & 6) != 0)
						{
							laststatus = status;
							// Only 2 counts as success; any other finishing value is a failure.
							if(prog->complete == 2)
							{
								update_list("Update Success");
							}
							else
							{
								update_list("Update Failure");
							} //End if
						} //End if
					}
					else
					{
						// Blocks the UI thread until the worker exits. Setting DialogResult below
						// closes the modal dialog.
						th.Join();
						progupdate_tmr.Enabled = false;
						if(prog->complete == 2)
						{
							MessageBox.Show("Firmware Update Success."
								+ "\n\nTo ensure correct operation, a transducer power cycle as advised.",
								"Transducer Firmware Update",
								MessageBoxButtons.OK, MessageBoxIcon.Information);
							DialogResult = DialogResult.OK;
						}
						else
						{
							// commsok selects which failure message is shown.
							if(commsok)
							{
								MessageBox.Show("Firmware Update Failure."
									+ "\n\nA unrecoverable error occured, please power cycle the ethernet module and transducer.",
									"Transducer Firmware Update",
									MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
							else
							{
								MessageBox.Show("Firmware Update Failure."
									+ "\n\nThe ethernet module/transducer has stopped responding, but may still be programming."
									+ " Please wait 5 minutes, then try to reconnect.",
									"Transducer Firmware Update",
									MessageBoxButtons.OK, MessageBoxIcon.Error);
							} //End if
							DialogResult = DialogResult.No;
						} //End if
					} //End if
				} //End if
				mut.ReleaseMutex();
			} //end mutex

			GC.KeepAlive(this);
		} //End function progupdate_tmr_Tick
		
		/// <summary>
		/// Runs the update of the open transducer; the driver writes the stages and the finishing
		/// status into prog as it goes. commsok is read only after th.Join, so it is set without
		/// mut, which is never waited on once the status is final.
		/// </summary>
		unsafe void firmupdate_th()
		{
			// 2: the transducer stopped answering part way through
			if (Module1.ST_Firmware_Update((UInt32)ST_TRANSDUCER.devid, prog) == 2)
			{
				commsok = false;
			} //End if
		} //End function firmupdate_th

		unsafe void flash_prog_dlg_Load(System.Object sender, System.EventArgs e)
		{
			string caption = "Transducer Firmware Update";
			if (MessageBox.Show("WARNING: This process must not be interrupted. Any interruption may leave the transducer in an unusable state."
			                    + "\n\nPlease ensure all cables are properly connected and a stable power supply is used."
			                    + "\n\nDo you want to continue?",
			                    caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
			{
				stagedisplay = 0;
				// Reset before the thread and timer start, so the first tick sees no leftover
				// completion status.
				prog->complete = 0;
				th.Start();
				progupdate_tmr.Enabled = true;
			}
			else
			{
				// Declining closes the dialog as Cancel without starting the thread.
				DialogResult = System.Windows.Forms.DialogResult.Cancel;
			} //End if
		} //End flash_prog_dlg_Load
    } //End class flash_prog_dlg
} //End namespace tran_base
