/*
 * Shows one LED as three colour boxes driven by two bits of a ushort code: 0x04 turns it on and
 * 0x08 picks its colour. Each button only raises its bit through led_change_req, and the boxes
 * change only when setcolour is called, not on a click.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace tran_ctrls
{
	public class led_io_r5_ctrl : led_io_ctrl
	{
		private System.Windows.Forms.PictureBox SYSIO_LEDA_PB;
		private System.Windows.Forms.Button SYSIO_LED_BUT;
		private System.Windows.Forms.Button SYSIO_LEDC_BUT;
		private System.Windows.Forms.Label SYSIO_LEDC_LAB;
		private System.Windows.Forms.PictureBox SYSIO_LEDC_PB;
		private System.Windows.Forms.Label SYSIO_LED_LAB;
		private System.Windows.Forms.PictureBox SYSIO_LED_PB;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public led_io_r5_ctrl()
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
			this.SYSIO_LEDA_PB = new System.Windows.Forms.PictureBox();
			this.SYSIO_LED_BUT = new System.Windows.Forms.Button();
			this.SYSIO_LEDC_BUT = new System.Windows.Forms.Button();
			this.SYSIO_LEDC_LAB = new System.Windows.Forms.Label();
			this.SYSIO_LEDC_PB = new System.Windows.Forms.PictureBox();
			this.SYSIO_LED_LAB = new System.Windows.Forms.Label();
			this.SYSIO_LED_PB = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.SYSIO_LEDA_PB)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SYSIO_LEDC_PB)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SYSIO_LED_PB)).BeginInit();
			this.SuspendLayout();
			// 
			// SYSIO_LEDA_PB
			// 
			this.SYSIO_LEDA_PB.BackColor = System.Drawing.Color.Red;
			this.SYSIO_LEDA_PB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.SYSIO_LEDA_PB.Location = new System.Drawing.Point(48, 37);
			this.SYSIO_LEDA_PB.Name = "SYSIO_LEDA_PB";
			this.SYSIO_LEDA_PB.Size = new System.Drawing.Size(26, 19);
			this.SYSIO_LEDA_PB.TabIndex = 30;
			this.SYSIO_LEDA_PB.TabStop = false;
			// 
			// SYSIO_LED_BUT
			// 
			this.SYSIO_LED_BUT.Location = new System.Drawing.Point(163, 28);
			this.SYSIO_LED_BUT.Name = "SYSIO_LED_BUT";
			this.SYSIO_LED_BUT.Size = new System.Drawing.Size(64, 23);
			this.SYSIO_LED_BUT.TabIndex = 29;
			this.SYSIO_LED_BUT.Text = "ON/OFF";
			this.SYSIO_LED_BUT.UseVisualStyleBackColor = true;
			this.SYSIO_LED_BUT.Click += new System.EventHandler(this.SYSIO_LED_BUT_Click);
			// 
			// SYSIO_LEDC_BUT
			// 
			this.SYSIO_LEDC_BUT.Location = new System.Drawing.Point(163, 54);
			this.SYSIO_LEDC_BUT.Name = "SYSIO_LEDC_BUT";
			this.SYSIO_LEDC_BUT.Size = new System.Drawing.Size(64, 23);
			this.SYSIO_LEDC_BUT.TabIndex = 28;
			this.SYSIO_LEDC_BUT.Text = "Change";
			this.SYSIO_LEDC_BUT.UseVisualStyleBackColor = true;
			this.SYSIO_LEDC_BUT.Click += new System.EventHandler(this.SYSIO_LEDC_BUT_Click);
			// 
			// SYSIO_LEDC_LAB
			// 
			this.SYSIO_LEDC_LAB.AutoSize = true;
			this.SYSIO_LEDC_LAB.Location = new System.Drawing.Point(80, 59);
			this.SYSIO_LEDC_LAB.Name = "SYSIO_LEDC_LAB";
			this.SYSIO_LEDC_LAB.Size = new System.Drawing.Size(61, 13);
			this.SYSIO_LEDC_LAB.TabIndex = 27;
			this.SYSIO_LEDC_LAB.Text = "LED Colour";
			// 
			// SYSIO_LEDC_PB
			// 
			this.SYSIO_LEDC_PB.BackColor = System.Drawing.Color.Red;
			this.SYSIO_LEDC_PB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.SYSIO_LEDC_PB.Location = new System.Drawing.Point(16, 53);
			this.SYSIO_LEDC_PB.Name = "SYSIO_LEDC_PB";
			this.SYSIO_LEDC_PB.Size = new System.Drawing.Size(26, 19);
			this.SYSIO_LEDC_PB.TabIndex = 26;
			this.SYSIO_LEDC_PB.TabStop = false;
			// 
			// SYSIO_LED_LAB
			// 
			this.SYSIO_LED_LAB.AutoSize = true;
			this.SYSIO_LED_LAB.Location = new System.Drawing.Point(80, 33);
			this.SYSIO_LED_LAB.Name = "SYSIO_LED_LAB";
			this.SYSIO_LED_LAB.Size = new System.Drawing.Size(28, 13);
			this.SYSIO_LED_LAB.TabIndex = 25;
			this.SYSIO_LED_LAB.Text = "LED";
			// 
			// SYSIO_LED_PB
			// 
			this.SYSIO_LED_PB.BackColor = System.Drawing.Color.White;
			this.SYSIO_LED_PB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.SYSIO_LED_PB.Location = new System.Drawing.Point(16, 27);
			this.SYSIO_LED_PB.Name = "SYSIO_LED_PB";
			this.SYSIO_LED_PB.Size = new System.Drawing.Size(26, 19);
			this.SYSIO_LED_PB.TabIndex = 24;
			this.SYSIO_LED_PB.TabStop = false;
			// 
			// led_io_r5_ctrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.SYSIO_LEDA_PB);
			this.Controls.Add(this.SYSIO_LED_BUT);
			this.Controls.Add(this.SYSIO_LEDC_BUT);
			this.Controls.Add(this.SYSIO_LEDC_LAB);
			this.Controls.Add(this.SYSIO_LEDC_PB);
			this.Controls.Add(this.SYSIO_LED_LAB);
			this.Controls.Add(this.SYSIO_LED_PB);
			this.Name = "led_io_r5_ctrl";
			this.Size = new System.Drawing.Size(245, 105);
			((System.ComponentModel.ISupportInitialize)(this.SYSIO_LEDA_PB)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SYSIO_LEDC_PB)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SYSIO_LED_PB)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void SYSIO_LEDC_BUT_Click(object sender, System.EventArgs e)
		{
			raise_led_change_req(0x08);
		}

		private void SYSIO_LED_BUT_Click(object sender, System.EventArgs e)
		{
			raise_led_change_req(0x04);
		}

		public override void setcolour(ushort ledin)
		{
			Color ledc;
		
			// Bit 0x04 set paints the on/off box green, and clear paints it white.
			if((ledin & 0x04) != 0)
			{
				SYSIO_LED_PB.BackColor = Color.Green;
			}
			else
			{
				SYSIO_LED_PB.BackColor = Color.White;
			}
			// Bit 0x08 picks the colour box: green when set, red when clear.
			if((ledin & 0x08) != 0)
			{
				SYSIO_LEDC_PB.BackColor = Color.Green;
			}
			else
			{
				SYSIO_LEDC_PB.BackColor = Color.Red;
			}
			// The combined box copies the colour box, so this step must follow it. It shows that
			// colour while on and white while off: 0x0C gives green, 0x04 gives red, and 0x08
			// gives white.
			if((ledin & 0x04) != 0)
			{
				ledc = SYSIO_LEDC_PB.BackColor;
			}	
			else
			{
				ledc = Color.White;
			}
			SYSIO_LEDA_PB.BackColor = ledc;
		}

	}
}
