using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO.Ports;

namespace tran_ctrls
{
	public partial class canbus_ctrl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.RadioButton variablefreq_rb;
		private System.Windows.Forms.RadioButton fixedfreq_rb;
		private System.Windows.Forms.ComboBox freq_cb;
		private System.Windows.Forms.Label id_lab;
		private System.Windows.Forms.TextBox id_tb;
		private System.Windows.Forms.GroupBox outputfreq_gb;

		private System.ComponentModel.Container components = null;
		private string myname;
		int baudrate;
		int outputmode;
		int rps;
		bool freqcmd;  // has this message been selected -> TRUE
		
		/// <summary>
		/// Starts with no baud rate, no output mode, a variable rate (rps 0) and the rate group
		/// flagged as not selected.
		/// </summary>
		public canbus_ctrl()
		{
			try
			{
				InitializeComponent();
				// Initialise custom variables
				baudrate = 0;
				rps = 0;
				outputmode = 0;
				freqcmd = false;
				myname = "";
			}
			catch
			{
				// Frees whatever InitializeComponent already built before the exception goes on to
				// the caller.
				base.Dispose(true);
				throw;
			}
		}

		// Clean up any resources being used.
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					if (components != null)
					{
						components.Dispose();
					}
					GC.KeepAlive(this);
				}
				finally
				{
					// In finally so the base control is disposed even if a component's Dispose
					// throws.
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.variablefreq_rb = new System.Windows.Forms.RadioButton();
			this.fixedfreq_rb = new System.Windows.Forms.RadioButton();
			this.freq_cb = new System.Windows.Forms.ComboBox();
			this.id_lab = new System.Windows.Forms.Label();
			this.id_tb = new System.Windows.Forms.TextBox();
			this.outputfreq_gb = new System.Windows.Forms.GroupBox();
			this.outputfreq_gb.SuspendLayout();
			this.SuspendLayout();
			// 
			// variablefreq_rb
			// 
			this.variablefreq_rb.AutoSize = true;
			this.variablefreq_rb.Checked = true;
			this.variablefreq_rb.Location = new System.Drawing.Point(18, 20);
			this.variablefreq_rb.Name = "variablefreq_rb";
			this.variablefreq_rb.Size = new System.Drawing.Size(172, 17);
			this.variablefreq_rb.TabIndex = 15;
			this.variablefreq_rb.TabStop = true;
			this.variablefreq_rb.Text = "System Capture Rate (Variable)";
			this.variablefreq_rb.UseVisualStyleBackColor = true;
			// 
			// fixedfreq_rb
			// 
			this.fixedfreq_rb.AutoSize = true;
			this.fixedfreq_rb.Location = new System.Drawing.Point(18, 43);
			this.fixedfreq_rb.Name = "fixedfreq_rb";
			this.fixedfreq_rb.Size = new System.Drawing.Size(183, 17);
			this.fixedfreq_rb.TabIndex = 14;
			this.fixedfreq_rb.TabStop = true;
			this.fixedfreq_rb.Text = "Fixed Rate (Records per Second)";
			this.fixedfreq_rb.UseVisualStyleBackColor = true;
			this.fixedfreq_rb.CheckedChanged += new System.EventHandler(this.fixedfreq_rb_CheckedChanged);
			// 
			// freq_cb
			// 
			this.freq_cb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.freq_cb.FormattingEnabled = true;
			this.freq_cb.Location = new System.Drawing.Point(37, 66);
			this.freq_cb.Name = "freq_cb";
			this.freq_cb.Size = new System.Drawing.Size(164, 21);
			this.freq_cb.TabIndex = 12;
			this.freq_cb.SelectedIndexChanged += new System.EventHandler(this.freq_cb_SelectedIndexChanged);
			// 
			// id_lab
			// 
			this.id_lab.AutoSize = true;
			this.id_lab.Location = new System.Drawing.Point(24, 26);
			this.id_lab.Name = "id_lab";
			this.id_lab.Size = new System.Drawing.Size(106, 13);
			this.id_lab.TabIndex = 11;
			this.id_lab.Text = "Message ID (1-2047)";
			// 
			// id_tb
			// 
			this.id_tb.Location = new System.Drawing.Point(27, 54);
			this.id_tb.Name = "id_tb";
			this.id_tb.Size = new System.Drawing.Size(112, 20);
			this.id_tb.TabIndex = 10;
			this.id_tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// outputfreq_gb
			// 
			this.outputfreq_gb.Controls.Add(this.variablefreq_rb);
			this.outputfreq_gb.Controls.Add(this.fixedfreq_rb);
			this.outputfreq_gb.Controls.Add(this.freq_cb);
			this.outputfreq_gb.Location = new System.Drawing.Point(188, 6);
			this.outputfreq_gb.Name = "outputfreq_gb";
			this.outputfreq_gb.Size = new System.Drawing.Size(247, 96);
			this.outputfreq_gb.TabIndex = 16;
			this.outputfreq_gb.TabStop = false;
			this.outputfreq_gb.Text = "Output Rate";
			// 
			// canbus_ctrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.outputfreq_gb);
			this.Controls.Add(this.id_lab);
			this.Controls.Add(this.id_tb);
			this.Name = "canbus_ctrl";
			this.Size = new System.Drawing.Size(460, 110);
			this.outputfreq_gb.ResumeLayout(false);
			this.outputfreq_gb.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public string messagename
		{
			set{myname = value;}
			get{return myname;}
		}

		public bool enablefreq
		{
			[return: MarshalAs(UnmanagedType.U1)] get{return freqcmd;}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				freqcmd = value;
				if(value)
				{
					outputfreq_gb.Enabled = true;
					fixedfreq_rb.Enabled = true;
					variablefreq_rb.Enabled = true;
					freq_cb.Enabled = true;
				}
				else
				{
					outputfreq_gb.Enabled = false;
					fixedfreq_rb.Enabled = false;
					variablefreq_rb.Enabled = false;
					freq_cb.Enabled = false;
				}
				GC.KeepAlive(this);
				return;
			}
		}
		
		public int output_mode
		{
			get{return outputmode;}
			// Both this and baud_rate store the new value before calling updatespeeds, so
			// updatespeeds sees it.
			set{outputmode = value; updatespeeds();}
		}


		public int baud_rate
		{
			get{return baudrate;}
			set
			{
				baudrate = value; 
				updatespeeds();
				return;
			}
		}

		public int freq
		{
			// Returns 0 for the variable capture rate, the same value the setter takes to select
			// it, and -1 for a fixed rate with none selected.
			get
			{
				int ffreq;

				// freq(uint16) is read as the standard resolution outputrates uint16 array that is attached to the combo box
				if (fixedfreq_rb.Checked) ffreq = (freq_cb.SelectedIndex < 0) ? -1 : System.Convert.ToInt32(outputrates[freq_cb.SelectedIndex]);  // a fixed frequency is being used so return the selected fixed record rate
				else ffreq = 0;  // no fixed frequency selected so return '0' freq

			    return ffreq;
			}

			set
			{
				rps = value;  // stores the record rate associated with the message
				if (value == 0)  // a value of 0 means a variable output rate
				{
					variablefreq_rb.Checked = true;
					freq_cb.SelectedIndex = -1;
				}
				else  // there's a fixed output rate
				{
					fixedfreq_rb.Checked = true;
					// The cast keeps the low 16 bits, so a value above 65535 wraps (65536 becomes
					// 0).
					searchoutrps((ushort)value);
				}
				// CheckedChanged only fires when Checked actually changes, so this call keeps
				// freq_cb in step when the button was already set.
				fixedfreq_rb_CheckedChanged(this, new System.EventArgs());  // artificially fires the checkedChanged event
				return;
			}
		}

		public int message_id
		{
			// Text that is not a whole number gives -1, an out-of-range id that validate refuses.
			get{int intid; return int.TryParse(id_tb.Text, out intid) ? intid : -1;}
			set
			{
				int intid;
				intid = value;
				id_tb.Text = System.Convert.ToString(intid);
				GC.KeepAlive(this);
				return;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool validate(ref string str)
		{
			bool valid = true;

			// Overwrites str; the reasons follow the name, joined by ", ", e.g. "name - Message ID
			// invalid, Output Rate not selected".
			str = myname + " - ";
			// 2047 is 0x7FF, the largest 11-bit standard CAN identifier; 0 is rejected as well.
			if((message_id < 1)||(message_id > 2047))
			{
				valid = false;
				str += "Message ID invalid";
			}
			if(freq == -1)
			{
				if(!valid)
				{
					str += ", ";
				}
				str += "Output Rate not selected";
				valid = false;
			}
			GC.KeepAlive(this);
			return(valid);
		}

		private void fixedfreq_rb_CheckedChanged(object sender, System.EventArgs e)
		{
			if(fixedfreq_rb.Checked)
			{
				freq_cb.Enabled = true; 
			}
			else
			{
				freq_cb.Enabled = false;
			}
			GC.KeepAlive(this);
			return;
		}

		/// <summary>
		/// Lists the fixed rates one message can sustain on the bus: baudrate is the list index (0 1
		/// Mbps, 1 500k, 2 250k, 3 100k, -1 none, which leaves the list empty), and a frame is 47
		/// bits plus 8 per payload byte, 8 bytes for ASCII (output mode 2) and 4 otherwise. The
		/// stored rps is selected again when a fixed rate is chosen.
		/// </summary>
		private void updatespeeds()
		{
			int keeprps = rps;
			int[] busbps = { 1000000, 500000, 250000, 100000 };
			ushort[] rates = { 1, 2, 5, 10, 20, 50, 100, 200, 500, 1000, 2000, 5000 };
			System.Collections.Generic.List<ushort> fits = new System.Collections.Generic.List<ushort>();

			if ((baudrate >= 0) && (baudrate < busbps.Length))
			{
				int framebits = 47 + ((outputmode == 2) ? 64 : 32);
				foreach (ushort r in rates)
				{
					if (r * framebits <= busbps[baudrate]) fits.Add(r);
				}
			}
			outputrates = fits.ToArray();
			freq_cb.Items.Clear();
			foreach (ushort r in outputrates) freq_cb.Items.Add(r.ToString());
			if (fixedfreq_rb.Checked) searchoutrps((ushort)keeprps);
			rps = keeprps;  // a rate the new list lacks is kept for the next rebuild
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Selects val in the rate list, or nothing when it is not listed.
		/// </summary>
		private void searchoutrps(ushort val)
		{
			freq_cb.SelectedIndex = Array.IndexOf(outputrates, val);
			GC.KeepAlive(this);
		}

		private ushort[] outputrates = new ushort[0];

		/// <summary>
		/// Keeps rps in step with the user's pick in the combo box.
		/// </summary>
		private void freq_cb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			rps = this.freq;
		}

	}
}
