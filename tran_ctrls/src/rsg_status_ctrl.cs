/*
 * Shows RSG status flags as small coloured boxes beside labels inside one group box. Every box
 * starts red, and status_word repaints them from the bits of a 16-bit register. Six boxes are
 * plain on/off flags, and the ALC box has three colours or is blanked. Construction and disposal
 * follow the same guarded pattern as diag_rsg_ctrl.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace tran_ctrls
{
	public class rsg_status_ctrl : UserControl
	{
		private PictureBox _syncword_pb;

		private Label _syncword_lab;

		private GroupBox _status_gb;

		private PictureBox _tmpdat_pb;

		private Label _tmpdat_lab;

		private PictureBox _sgdat_pb;

		private Label _sgdat_lab;

		private PictureBox _checksum_pb;

		private Label _checksum_lab;

		private PictureBox _sgpwr_pb;

		private Label _sgpwr_lab;

		private PictureBox _sgdac_pb;

		private Label _sgdac_lab;

		private PictureBox _sgalc_pb;

		private Label _sgalc_lab;

		private IContainer components;
		public rsg_status_ctrl()
		{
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
			GC.KeepAlive(this);
		}

		private void InitializeComponent()
		{
			_syncword_pb = new PictureBox();
			_syncword_lab = new Label();
			_status_gb = new GroupBox();
			_sgpwr_pb = new PictureBox();
			_sgpwr_lab = new Label();
			_tmpdat_pb = new PictureBox();
			_tmpdat_lab = new Label();
			_sgdat_pb = new PictureBox();
			_sgdat_lab = new Label();
			_checksum_pb = new PictureBox();
			_checksum_lab = new Label();
			_sgalc_pb = new PictureBox();
			_sgalc_lab = new Label();
			_sgdac_pb = new PictureBox();
			_sgdac_lab = new Label();
			((ISupportInitialize)_syncword_pb).BeginInit();
			_status_gb.SuspendLayout();
			((ISupportInitialize)_sgpwr_pb).BeginInit();
			((ISupportInitialize)_tmpdat_pb).BeginInit();
			((ISupportInitialize)_sgdat_pb).BeginInit();
			((ISupportInitialize)_checksum_pb).BeginInit();
			((ISupportInitialize)_sgalc_pb).BeginInit();
			((ISupportInitialize)_sgdac_pb).BeginInit();
			SuspendLayout();
			_syncword_pb.BackColor = Color.Red;
			_syncword_pb.BorderStyle = BorderStyle.FixedSingle;
			_syncword_pb.Location = new Point(26, 25);
			_syncword_pb.Name = "syncword_pb";
			_syncword_pb.Size = new Size(41, 16);
			_syncword_pb.TabIndex = 24;
			_syncword_pb.TabStop = false;
			_syncword_lab.AutoSize = true;
			_syncword_lab.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			_syncword_lab.Location = new Point(73, 25);
			_syncword_lab.Name = "syncword_lab";
			_syncword_lab.Size = new Size(73, 16);
			_syncword_lab.TabIndex = 25;
			_syncword_lab.Text = "Sync Word";
			_status_gb.Controls.Add(_sgdac_pb);
			_status_gb.Controls.Add(_sgdac_lab);
			_status_gb.Controls.Add(_sgalc_pb);
			_status_gb.Controls.Add(_sgalc_lab);
			_status_gb.Controls.Add(_sgpwr_pb);
			_status_gb.Controls.Add(_sgpwr_lab);
			_status_gb.Controls.Add(_tmpdat_pb);
			_status_gb.Controls.Add(_tmpdat_lab);
			_status_gb.Controls.Add(_sgdat_pb);
			_status_gb.Controls.Add(_sgdat_lab);
			_status_gb.Controls.Add(_checksum_pb);
			_status_gb.Controls.Add(_checksum_lab);
			_status_gb.Controls.Add(_syncword_pb);
			_status_gb.Controls.Add(_syncword_lab);
			_status_gb.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			_status_gb.Location = new Point(3, 3);
			_status_gb.Name = "status_gb";
			_status_gb.Size = new Size(213, 188);
			_status_gb.TabIndex = 26;
			_status_gb.TabStop = false;
			_status_gb.Text = "RSG Status Flags";
			_sgpwr_pb.BackColor = Color.Red;
			_sgpwr_pb.BorderStyle = BorderStyle.FixedSingle;
			_sgpwr_pb.Location = new Point(26, 113);
			_sgpwr_pb.Name = "sgpwr_pb";
			_sgpwr_pb.Size = new Size(41, 16);
			_sgpwr_pb.TabIndex = 32;
			_sgpwr_pb.TabStop = false;
			_sgpwr_lab.AutoSize = true;
			_sgpwr_lab.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			_sgpwr_lab.Location = new Point(73, 113);
			_sgpwr_lab.Name = "sgpwr_lab";
			_sgpwr_lab.Size = new Size(98, 16);
			_sgpwr_lab.TabIndex = 33;
			_sgpwr_lab.Text = "SG Power Data";
			_tmpdat_pb.BackColor = Color.Red;
			_tmpdat_pb.BorderStyle = BorderStyle.FixedSingle;
			_tmpdat_pb.Location = new Point(26, 91);
			_tmpdat_pb.Name = "tmpdat_pb";
			_tmpdat_pb.Size = new Size(41, 16);
			_tmpdat_pb.TabIndex = 30;
			_tmpdat_pb.TabStop = false;
			_tmpdat_lab.AutoSize = true;
			_tmpdat_lab.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			_tmpdat_lab.Location = new Point(73, 91);
			_tmpdat_lab.Name = "tmpdat_lab";
			_tmpdat_lab.Size = new Size(110, 16);
			_tmpdat_lab.TabIndex = 31;
			_tmpdat_lab.Text = "Temperature Data";
			_sgdat_pb.BackColor = Color.Red;
			_sgdat_pb.BorderStyle = BorderStyle.FixedSingle;
			_sgdat_pb.Location = new Point(26, 69);
			_sgdat_pb.Name = "sgdat_pb";
			_sgdat_pb.Size = new Size(41, 16);
			_sgdat_pb.TabIndex = 28;
			_sgdat_pb.TabStop = false;
			_sgdat_lab.AutoSize = true;
			_sgdat_lab.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			_sgdat_lab.Location = new Point(73, 69);
			_sgdat_lab.Name = "sgdat_lab";
			_sgdat_lab.Size = new Size(115, 16);
			_sgdat_lab.TabIndex = 29;
			_sgdat_lab.Text = "Strain Gauge Data";
			_checksum_pb.BackColor = Color.Red;
			_checksum_pb.BorderStyle = BorderStyle.FixedSingle;
			_checksum_pb.Location = new Point(26, 47);
			_checksum_pb.Name = "checksum_pb";
			_checksum_pb.Size = new Size(41, 16);
			_checksum_pb.TabIndex = 26;
			_checksum_pb.TabStop = false;
			_checksum_lab.AutoSize = true;
			_checksum_lab.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			_checksum_lab.Location = new Point(73, 47);
			_checksum_lab.Name = "checksum_lab";
			_checksum_lab.Size = new Size(70, 16);
			_checksum_lab.TabIndex = 27;
			_checksum_lab.Text = "Checksum";
			_sgalc_pb.BackColor = Color.Red;
			_sgalc_pb.BorderStyle = BorderStyle.FixedSingle;
			_sgalc_pb.Location = new Point(26, 135);
			_sgalc_pb.Name = "sgalc_pb";
			_sgalc_pb.Size = new Size(41, 16);
			_sgalc_pb.TabIndex = 34;
			_sgalc_pb.TabStop = false;
			_sgalc_lab.AutoSize = true;
			_sgalc_lab.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			_sgalc_lab.Location = new Point(73, 135);
			_sgalc_lab.Name = "sgalc_lab";
			_sgalc_lab.Size = new Size(33, 16);
			_sgalc_lab.TabIndex = 35;
			_sgalc_lab.Text = "ALC";
			_sgdac_pb.BackColor = Color.Red;
			_sgdac_pb.BorderStyle = BorderStyle.FixedSingle;
			_sgdac_pb.Location = new Point(26, 157);
			_sgdac_pb.Name = "sgdac_pb";
			_sgdac_pb.Size = new Size(41, 16);
			_sgdac_pb.TabIndex = 36;
			_sgdac_pb.TabStop = false;
			_sgdac_lab.AutoSize = true;
			_sgdac_lab.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			_sgdac_lab.Location = new Point(73, 157);
			_sgdac_lab.Name = "sgdac_lab";
			_sgdac_lab.Size = new Size(58, 16);
			_sgdac_lab.TabIndex = 37;
			_sgdac_lab.Text = "SG DAC";
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(_status_gb);
			Name = "rsg_status_ctrl";
			Size = new Size(222, 194);
			((ISupportInitialize)_syncword_pb).EndInit();
			_status_gb.ResumeLayout(false);
			_status_gb.PerformLayout();
			((ISupportInitialize)_sgpwr_pb).EndInit();
			((ISupportInitialize)_tmpdat_pb).EndInit();
			((ISupportInitialize)_sgdat_pb).EndInit();
			((ISupportInitialize)_checksum_pb).EndInit();
			((ISupportInitialize)_sgalc_pb).EndInit();
			((ISupportInitialize)_sgdac_pb).EndInit();
			ResumeLayout(false);
		}

		/// <summary>
		/// Any nonzero masked value turns the box green, and zero turns it red. The ref parameter
		/// only reaches the field and never reassigns it.
		/// </summary>
		private void set_box(ref PictureBox pb, ushort flag)
		{
			pb.BackColor = ((flag != 0) ? Color.Green : Color.Red);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Masks 1, 2, 4, 8, 0x20 and 0x400 drive sync word, checksum, strain gauge data,
		/// temperature data, SG power and SG DAC. For example, reg 0x0301 makes sync word green,
		/// the other five red and ALC green.
		/// </summary>
		public void status_word(ushort reg)
		{
			set_box(ref _syncword_pb, (ushort)(reg & 1u));
			set_box(ref _checksum_pb, (ushort)(reg & 2u));
			set_box(ref _sgdat_pb, (ushort)(reg & 4u));
			set_box(ref _tmpdat_pb, (ushort)(reg & 8u));
			set_box(ref _sgpwr_pb, (ushort)(reg & 0x20u));
			set_box(ref _sgdac_pb, (ushort)(reg & 0x400u));
			// Bit 0x100 enables the ALC indicator. Within it, 0x200 wins and gives green,
			// otherwise 0x800 gives red, and otherwise the box is orange.
			if (((uint)reg & 0x100u) != 0)
			{
				if (((uint)reg & 0x200u) != 0)
				{
					_sgalc_pb.BackColor = Color.Green;
				}
				else if (((uint)reg & 0x800u) != 0)
				{
					_sgalc_pb.BackColor = Color.Red;
				}
				else
				{
					_sgalc_pb.BackColor = Color.Orange;
				}
			}
			else
			{
				// With ALC disabled, the box takes the group box colour, so only its border shows.
				_sgalc_pb.BackColor = _status_gb.BackColor;
			}
			GC.KeepAlive(this);
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				// Base disposal with true still runs if freeing the components throws.
				try
				{
					dispose_components();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
	}
}
