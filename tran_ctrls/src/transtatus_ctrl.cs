/*
 * Builds a status panel with a speed box, a CAN box and an error word box and text field, all red
 * until status_info is first called. status_info takes one ST_TranStatus and recolours each box
 * through set_box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace tran_ctrls
{
	/// <summary>
	/// Shows what ST_TRANSDUCER.STATUSINFO returns: a box per status bit, green when the bit is
	/// set, and the error word, with its box green only while the word is 0.
	/// </summary>
	public class transtatus_ctrl : UserControl
	{
		private GroupBox _status_gb;

		private PictureBox _speed_pb;

		private Label _speed_lab;

		private PictureBox _can_pb;

		private Label _can_lab;

		private GroupBox _errors_gb;

		private PictureBox _errors_pb;

		private Label _errors_lab;

		private TextBox _errors_tb;

		public transtatus_ctrl()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			_status_gb = new GroupBox();
			_speed_pb = new PictureBox();
			_speed_lab = new Label();
			_can_pb = new PictureBox();
			_can_lab = new Label();
			_errors_gb = new GroupBox();
			_errors_pb = new PictureBox();
			_errors_lab = new Label();
			_errors_tb = new TextBox();
			((ISupportInitialize)_speed_pb).BeginInit();
			((ISupportInitialize)_can_pb).BeginInit();
			((ISupportInitialize)_errors_pb).BeginInit();
			_status_gb.SuspendLayout();
			_errors_gb.SuspendLayout();
			SuspendLayout();
			_speed_pb.BackColor = Color.Red;
			_speed_pb.BorderStyle = BorderStyle.FixedSingle;
			_speed_pb.Location = new Point(26, 25);
			_speed_pb.Name = "speed_pb";
			_speed_pb.Size = new Size(41, 16);
			_speed_pb.TabStop = false;
			_speed_lab.AutoSize = true;
			_speed_lab.Location = new Point(73, 25);
			_speed_lab.Name = "speed_lab";
			_speed_lab.Text = "Speed Fitted";
			_can_pb.BackColor = Color.Red;
			_can_pb.BorderStyle = BorderStyle.FixedSingle;
			_can_pb.Location = new Point(26, 54);
			_can_pb.Name = "can_pb";
			_can_pb.Size = new Size(41, 16);
			_can_pb.TabStop = false;
			_can_lab.AutoSize = true;
			_can_lab.Location = new Point(73, 54);
			_can_lab.Name = "can_lab";
			_can_lab.Text = "CAN Bus Fitted";
			_status_gb.Controls.Add(_speed_pb);
			_status_gb.Controls.Add(_speed_lab);
			_status_gb.Controls.Add(_can_pb);
			_status_gb.Controls.Add(_can_lab);
			_status_gb.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			_status_gb.Location = new Point(3, 3);
			_status_gb.Name = "status_gb";
			_status_gb.Size = new Size(265, 85);
			_status_gb.TabStop = false;
			_status_gb.Text = "Status";
			_errors_pb.BackColor = Color.Red;
			_errors_pb.BorderStyle = BorderStyle.FixedSingle;
			_errors_pb.Location = new Point(26, 25);
			_errors_pb.Name = "errors_pb";
			_errors_pb.Size = new Size(41, 16);
			_errors_pb.TabStop = false;
			_errors_lab.AutoSize = true;
			_errors_lab.Location = new Point(73, 25);
			_errors_lab.Name = "errors_lab";
			_errors_lab.Text = "Error Word";
			_errors_tb.BackColor = SystemColors.ControlLightLight;
			_errors_tb.Location = new Point(26, 50);
			_errors_tb.Name = "errors_tb";
			_errors_tb.ReadOnly = true;
			_errors_tb.Size = new Size(134, 22);
			_errors_tb.TabStop = false;
			_errors_tb.TextAlign = HorizontalAlignment.Center;
			_errors_gb.Controls.Add(_errors_pb);
			_errors_gb.Controls.Add(_errors_lab);
			_errors_gb.Controls.Add(_errors_tb);
			_errors_gb.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			_errors_gb.Location = new Point(274, 3);
			_errors_gb.Name = "errors_gb";
			_errors_gb.Size = new Size(265, 85);
			_errors_gb.TabStop = false;
			_errors_gb.Text = "Errors";
			Controls.Add(_status_gb);
			Controls.Add(_errors_gb);
			Name = "transtatus_ctrl";
			Size = new Size(547, 433);
			((ISupportInitialize)_speed_pb).EndInit();
			((ISupportInitialize)_can_pb).EndInit();
			((ISupportInitialize)_errors_pb).EndInit();
			_status_gb.ResumeLayout(false);
			_status_gb.PerformLayout();
			_errors_gb.ResumeLayout(false);
			_errors_gb.PerformLayout();
			ResumeLayout(false);
		}

		private void set_box(PictureBox pb, bool flag)
		{
			pb.BackColor = (flag ? Color.Green : Color.Red);
			// GC.KeepAlive keeps the control reachable until this point in the method.
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Status bit 0 is speed fitted and bit 1 CAN bus fitted; the error word shows in hex.
		/// </summary>
		public void status_info(ST_TranStatus ss)
		{
			// Each mask tests one bit. For example, a status of 3 turns both boxes green, and a
			// status of 2 turns only the CAN box green.
			set_box(_speed_pb, (ss.status & 1u) != 0);
			set_box(_can_pb, (ss.status & 2u) != 0);
			set_box(_errors_pb, ss.errors == 0);
			// X8 pads to eight hex digits, so an error word of 0x1A shows as 0000001A.
			_errors_tb.Text = ss.errors.ToString("X8");
			GC.KeepAlive(this);
		}
	}
}
