/*
 * Builds a fixed 250x360 diagnostic panel with read-only, centred text boxes labelled for ADC raw,
 * filtered, temperature and SG power readings and a larger "Output Value" box. It also embeds an
 * rsg_status_ctrl at the top for the status flags. The layout is built once in the constructor,
 * and disposal frees the component container before base disposal.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace tran_ctrls
{
	public class diag_rsg_ctrl : UserControl
	{
		private Label _mainloop_lab;

		private TextBox _mainloop_tb;

		private Label _adcfilt_lab;

		private TextBox _adcfilt_tb;

		private Label _adcraw_lab;

		private TextBox _adcraw_tb;

		private Label _adctemp_lab;

		private TextBox _adctemp_tb;

		private rsg_status_ctrl _stat_rsgstatctrl;

		private Label _adcsgpwr_lab;

		private TextBox _adcsgpwr_tb;

		private IContainer components;
		public diag_rsg_ctrl()
		{
			// If InitializeComponent throws, the flag stays false and the finally block disposes
			// the partly built control before the exception propagates.
			bool constructed = false;
			try
			{
				InitializeComponent();
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					base.Dispose(true);
				}
			}
		}

		private void dispose_components()
		{
			if (components != null)
			{
				components.Dispose();
			}
			// Keeps this instance reachable until the container has been disposed.
			GC.KeepAlive(this);
		}

		private void InitializeComponent()
		{
			_mainloop_lab = new Label();
			_mainloop_tb = new TextBox();
			_adcfilt_lab = new Label();
			_adcfilt_tb = new TextBox();
			_adcraw_lab = new Label();
			_adcraw_tb = new TextBox();
			_adctemp_lab = new Label();
			_adctemp_tb = new TextBox();
			_stat_rsgstatctrl = new rsg_status_ctrl();
			_adcsgpwr_lab = new Label();
			_adcsgpwr_tb = new TextBox();
			SuspendLayout();
			_mainloop_lab.AutoSize = true;
			_mainloop_lab.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			_mainloop_lab.Location = new Point(11, 325);
			_mainloop_lab.Name = "mainloop_lab";
			_mainloop_lab.Size = new Size(120, 24);
			_mainloop_lab.TabIndex = 26;
			_mainloop_lab.Text = "Output Value";
			_mainloop_tb.BackColor = SystemColors.Window;
			_mainloop_tb.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			_mainloop_tb.Location = new Point(133, 322);
			_mainloop_tb.Name = "mainloop_tb";
			_mainloop_tb.ReadOnly = true;
			_mainloop_tb.Size = new Size(96, 29);
			_mainloop_tb.TabIndex = 25;
			_mainloop_tb.TextAlign = HorizontalAlignment.Center;
			_adcfilt_lab.AutoSize = true;
			_adcfilt_lab.Location = new Point(12, 233);
			_adcfilt_lab.Name = "adcfilt_lab";
			_adcfilt_lab.Size = new Size(60, 13);
			_adcfilt_lab.TabIndex = 24;
			_adcfilt_lab.Text = "ADC - Filter";
			_adcfilt_tb.BackColor = SystemColors.Window;
			_adcfilt_tb.Location = new Point(133, 230);
			_adcfilt_tb.Name = "adcfilt_tb";
			_adcfilt_tb.ReadOnly = true;
			_adcfilt_tb.Size = new Size(96, 20);
			_adcfilt_tb.TabIndex = 23;
			_adcfilt_tb.TextAlign = HorizontalAlignment.Center;
			_adcraw_lab.AutoSize = true;
			_adcraw_lab.Location = new Point(12, 207);
			_adcraw_lab.Name = "adcraw_lab";
			_adcraw_lab.Size = new Size(60, 13);
			_adcraw_lab.TabIndex = 22;
			_adcraw_lab.Text = "ADC - Raw";
			_adcraw_tb.BackColor = SystemColors.Window;
			_adcraw_tb.Location = new Point(133, 204);
			_adcraw_tb.Name = "adcraw_tb";
			_adcraw_tb.ReadOnly = true;
			_adcraw_tb.Size = new Size(96, 20);
			_adcraw_tb.TabIndex = 21;
			_adcraw_tb.TextAlign = HorizontalAlignment.Center;
			_adctemp_lab.AutoSize = true;
			_adctemp_lab.Location = new Point(12, 267);
			_adctemp_lab.Name = "adctemp_lab";
			_adctemp_lab.Size = new Size(98, 13);
			_adctemp_lab.TabIndex = 28;
			_adctemp_lab.Text = "ADC - Temperature";
			_adctemp_tb.BackColor = SystemColors.Window;
			_adctemp_tb.Location = new Point(133, 264);
			_adctemp_tb.Name = "adctemp_tb";
			_adctemp_tb.ReadOnly = true;
			_adctemp_tb.Size = new Size(96, 20);
			_adctemp_tb.TabIndex = 27;
			_adctemp_tb.TextAlign = HorizontalAlignment.Center;
			_stat_rsgstatctrl.Location = new Point(12, 3);
			_stat_rsgstatctrl.Name = "stat_rsgstatctrl";
			_stat_rsgstatctrl.Size = new Size(222, 196);
			_stat_rsgstatctrl.TabIndex = 29;
			_adcsgpwr_lab.AutoSize = true;
			_adcsgpwr_lab.Location = new Point(12, 293);
			_adcsgpwr_lab.Name = "adcsgpwr_lab";
			_adcsgpwr_lab.Size = new Size(86, 13);
			_adcsgpwr_lab.TabIndex = 31;
			_adcsgpwr_lab.Text = "ADC - SG Power";
			_adcsgpwr_tb.BackColor = SystemColors.Window;
			_adcsgpwr_tb.Location = new Point(133, 290);
			_adcsgpwr_tb.Name = "adcsgpwr_tb";
			_adcsgpwr_tb.ReadOnly = true;
			_adcsgpwr_tb.Size = new Size(96, 20);
			_adcsgpwr_tb.TabIndex = 30;
			_adcsgpwr_tb.TextAlign = HorizontalAlignment.Center;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(_adcsgpwr_lab);
			Controls.Add(_adcsgpwr_tb);
			Controls.Add(_stat_rsgstatctrl);
			Controls.Add(_adctemp_lab);
			Controls.Add(_adctemp_tb);
			Controls.Add(_mainloop_lab);
			Controls.Add(_mainloop_tb);
			Controls.Add(_adcfilt_lab);
			Controls.Add(_adcfilt_tb);
			Controls.Add(_adcraw_lab);
			Controls.Add(_adcraw_tb);
			Name = "diag_rsg_ctrl";
			Size = new Size(250, 360);
			base.Load += diag_rsg_ctrl_Load;
			ResumeLayout(false);
			PerformLayout();
		}

		private void diag_rsg_ctrl_Load(object sender, EventArgs e)
		{
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// The components are freed first, and base disposal still runs in finally if that
			// throws; the return skips the base.Dispose(false) call below.
			if (disposing)
			{
				try
				{
					dispose_components();
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			base.Dispose(false);
		}
	}
}
