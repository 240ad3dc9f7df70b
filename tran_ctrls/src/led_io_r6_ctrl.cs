/*
 * Shows one LED as a single box in one of four states, taken from bits 0x0C of a ushort code: 0x00
 * white, 0x04 red, 0x08 yellow and 0x0C green. Each of the four radio buttons raises its matching
 * code through led_change_req when it becomes checked. The box itself changes only when setcolour
 * is called, which ignores all other bits.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace tran_ctrls
{
	public class led_io_r6_ctrl : led_io_ctrl
	{
		private System.Windows.Forms.PictureBox SYSIO_LED_PB;
		/// <summary>
		/// No button starts checked, and setcolour never checks one, so the buttons show the last
		/// click rather than the state shown in the box.
		/// </summary>
		private System.Windows.Forms.RadioButton SYSIO_LED_OFF_rb;
		private System.Windows.Forms.RadioButton SYSIO_LED_RED_rb;
		private System.Windows.Forms.RadioButton SYSIO_LED_YELL_rb;
		private System.Windows.Forms.RadioButton SYSIO_LED_GRN_rb;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public led_io_r6_ctrl()
		{
			try
			{
				// This call is required by the Windows.Forms Designer.
				InitializeComponent();
			}
			catch
			{
				base.Dispose(true);
				throw;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SYSIO_LED_PB = new System.Windows.Forms.PictureBox();
			this.SYSIO_LED_OFF_rb = new System.Windows.Forms.RadioButton();
			this.SYSIO_LED_RED_rb = new System.Windows.Forms.RadioButton();
			this.SYSIO_LED_YELL_rb = new System.Windows.Forms.RadioButton();
			this.SYSIO_LED_GRN_rb = new System.Windows.Forms.RadioButton();
			((System.ComponentModel.ISupportInitialize)(this.SYSIO_LED_PB)).BeginInit();
			this.SuspendLayout();
			// 
			// SYSIO_LED_PB
			// 
			this.SYSIO_LED_PB.BackColor = System.Drawing.Color.White;
			this.SYSIO_LED_PB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.SYSIO_LED_PB.Location = new System.Drawing.Point(17, 27);
			this.SYSIO_LED_PB.Name = "SYSIO_LED_PB";
			this.SYSIO_LED_PB.Size = new System.Drawing.Size(58, 45);
			this.SYSIO_LED_PB.TabIndex = 31;
			this.SYSIO_LED_PB.TabStop = false;
			// 
			// SYSIO_LED_OFF_rb
			// 
			this.SYSIO_LED_OFF_rb.Appearance = System.Windows.Forms.Appearance.Button;
			this.SYSIO_LED_OFF_rb.Location = new System.Drawing.Point(94, 40);
			this.SYSIO_LED_OFF_rb.Name = "SYSIO_LED_OFF_rb";
			this.SYSIO_LED_OFF_rb.Size = new System.Drawing.Size(64, 23);
			this.SYSIO_LED_OFF_rb.TabIndex = 37;
			this.SYSIO_LED_OFF_rb.TabStop = true;
			this.SYSIO_LED_OFF_rb.Text = "OFF";
			this.SYSIO_LED_OFF_rb.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.SYSIO_LED_OFF_rb.UseVisualStyleBackColor = true;
			this.SYSIO_LED_OFF_rb.CheckedChanged += new System.EventHandler(this.SYSIO_LED_OFF_rb_CheckedChanged);
			// 
			// SYSIO_LED_RED_rb
			// 
			this.SYSIO_LED_RED_rb.Appearance = System.Windows.Forms.Appearance.Button;
			this.SYSIO_LED_RED_rb.ForeColor = System.Drawing.Color.Red;
			this.SYSIO_LED_RED_rb.Location = new System.Drawing.Point(164, 11);
			this.SYSIO_LED_RED_rb.Name = "SYSIO_LED_RED_rb";
			this.SYSIO_LED_RED_rb.Size = new System.Drawing.Size(64, 23);
			this.SYSIO_LED_RED_rb.TabIndex = 38;
			this.SYSIO_LED_RED_rb.TabStop = true;
			this.SYSIO_LED_RED_rb.Text = "RED";
			this.SYSIO_LED_RED_rb.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.SYSIO_LED_RED_rb.UseVisualStyleBackColor = true;
			this.SYSIO_LED_RED_rb.CheckedChanged += new System.EventHandler(this.SYSIO_LED_RED_rb_CheckedChanged);
			// 
			// SYSIO_LED_YELL_rb
			// 
			this.SYSIO_LED_YELL_rb.Appearance = System.Windows.Forms.Appearance.Button;
			this.SYSIO_LED_YELL_rb.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
			this.SYSIO_LED_YELL_rb.Location = new System.Drawing.Point(164, 40);
			this.SYSIO_LED_YELL_rb.Name = "SYSIO_LED_YELL_rb";
			this.SYSIO_LED_YELL_rb.Size = new System.Drawing.Size(64, 23);
			this.SYSIO_LED_YELL_rb.TabIndex = 39;
			this.SYSIO_LED_YELL_rb.TabStop = true;
			this.SYSIO_LED_YELL_rb.Text = "YELLOW";
			this.SYSIO_LED_YELL_rb.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.SYSIO_LED_YELL_rb.UseVisualStyleBackColor = true;
			this.SYSIO_LED_YELL_rb.CheckedChanged += new System.EventHandler(this.SYSIO_LED_YELL_rb_CheckedChanged);
			// 
			// SYSIO_LED_GRN_rb
			// 
			this.SYSIO_LED_GRN_rb.Appearance = System.Windows.Forms.Appearance.Button;
			this.SYSIO_LED_GRN_rb.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
			this.SYSIO_LED_GRN_rb.Location = new System.Drawing.Point(164, 69);
			this.SYSIO_LED_GRN_rb.Name = "SYSIO_LED_GRN_rb";
			this.SYSIO_LED_GRN_rb.Size = new System.Drawing.Size(64, 23);
			this.SYSIO_LED_GRN_rb.TabIndex = 40;
			this.SYSIO_LED_GRN_rb.TabStop = true;
			this.SYSIO_LED_GRN_rb.Text = "GREEN";
			this.SYSIO_LED_GRN_rb.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.SYSIO_LED_GRN_rb.UseVisualStyleBackColor = true;
			this.SYSIO_LED_GRN_rb.CheckedChanged += new System.EventHandler(this.SYSIO_LED_GRN_rb_CheckedChanged);
			// 
			// led_io_r6_ctrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.SYSIO_LED_GRN_rb);
			this.Controls.Add(this.SYSIO_LED_YELL_rb);
			this.Controls.Add(this.SYSIO_LED_RED_rb);
			this.Controls.Add(this.SYSIO_LED_OFF_rb);
			this.Controls.Add(this.SYSIO_LED_PB);
			this.Name = "led_io_r6_ctrl";
			this.Size = new System.Drawing.Size(245, 105);
			((System.ComponentModel.ISupportInitialize)(this.SYSIO_LED_PB)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// CheckedChanged fires on uncheck as well as check, so only the button being checked
		/// raises its code.
		/// </summary>
		private void SYSIO_LED_OFF_rb_CheckedChanged(object sender, System.EventArgs e)
		{
			if (((RadioButton)sender).Checked)
				raise_led_change_req(0x00);
		}

		/// <summary>
		/// Clicking the button that is already checked fires no CheckedChanged, so no request is
		/// raised again until another button is chosen.
		/// </summary>
		private void SYSIO_LED_RED_rb_CheckedChanged(object sender, System.EventArgs e)
		{
			if (((RadioButton)sender).Checked)
				raise_led_change_req(0x04);
		}

		private void SYSIO_LED_YELL_rb_CheckedChanged(object sender, System.EventArgs e)
		{
			if (((RadioButton)sender).Checked)
				raise_led_change_req(0x08);
		}

		private void SYSIO_LED_GRN_rb_CheckedChanged(object sender, System.EventArgs e)
		{
			if (((RadioButton)sender).Checked)
				raise_led_change_req(0x0C);
		}

		public override void setcolour(ushort ledin)
		{
			// Masking with 0x000C leaves exactly the four case values, so one case always matches;
			// for example, 0x0D masks to 0x0C and shows green.
			switch ((ledin & 0x000C))
			{
				case 0x00:
					SYSIO_LED_PB.BackColor = Color.White;
					break;
				case 0x04:
					SYSIO_LED_PB.BackColor = Color.Red;
					break;
				case 0x08:
					SYSIO_LED_PB.BackColor = Color.Yellow;
					break;
				case 0x0C:
					SYSIO_LED_PB.BackColor = Color.Green;
					break;
			}
			return;
		}
	}
}
