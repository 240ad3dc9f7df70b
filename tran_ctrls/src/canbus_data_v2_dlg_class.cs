/*
 * A Windows Forms dialog that edits one CAN bus channel data record: a data source chosen in
 * dataselect_cb, a data format and a byte order. The pointer constructor loads a can_ch_dat_tmp_v2
 * record through set_txdatacfg, and get_txdatacfg writes the choices back as a uint selection at
 * offset 0 and a ushort of flags at offset 4. In those flags floating point is 1, fixed point 2,
 * ASCII 4 and integer 8, ORed with 16 for little endian or 32 for big endian.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace tran_ctrls
{
	public partial class canbus_data_v2_dlg : Form
	{
		/// <summary>
		/// ASCII fills all eight bytes, so hideascii hides it when other items leave less room. The
		/// data sources are the full list without Auto Assign; speed, angle and power only when the
		/// transducer has speed.
		/// </summary>
		public canbus_data_v2_dlg([MarshalAs(UnmanagedType.U1)] bool hideascii)
		{
			this.InitializeComponent();
			this.ascii_rb.Visible = !hideascii;
			tran_base.ST_TRANSDUCER xdcr = new tran_base.ST_TRANSDUCER();
			this.dataselect_cb.set_analogmode(xdcr.is_speed() ? 1 : 0, ANSComboMode.None);
			GC.KeepAlive(this);
		}

		public unsafe canbus_data_v2_dlg([MarshalAs(UnmanagedType.U1)] bool hideascii, can_ch_dat_tmp_v2 *datptr)
			: this(hideascii)
		{
			// If set_txdatacfg throws, flag stays false and the finally block disposes the
			// half-built form before the exception propagates.
			bool flag = false;
			try
			{
				this.set_txdatacfg(datptr);
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					this.Dispose();
				}
			}
		}

		private void free_components()
		{
			if (this.components != null)
			{
				this.components.Dispose();
			}
			GC.KeepAlive(this);
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.free_components();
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

		private void InitializeComponent()
		{
			this.endianness_gb = new GroupBox();
			this.bigend_rb = new RadioButton();
			this.litend_rb = new RadioButton();
			this.datafmt_gb = new GroupBox();
			this.int_rb = new RadioButton();
			this.ascii_rb = new RadioButton();
			this.fixed_rb = new RadioButton();
			this.float_rb = new RadioButton();
			this.dataselect_lab = new Label();
			this.ok_but = new Button();
			this.dataselect_cb = new ANSCombo_CTRL();
			this.endianness_gb.SuspendLayout();
			this.datafmt_gb.SuspendLayout();
			base.SuspendLayout();
			this.endianness_gb.Controls.Add(this.bigend_rb);
			this.endianness_gb.Controls.Add(this.litend_rb);
			this.endianness_gb.Location = new Point(161, 63);
			this.endianness_gb.Name = "endianness_gb";
			this.endianness_gb.Size = new Size(143, 86);
			this.endianness_gb.TabIndex = 0;
			this.endianness_gb.TabStop = false;
			this.endianness_gb.Text = "Endianness";
			this.bigend_rb.AutoSize = true;
			this.bigend_rb.Location = new Point(30, 49);
			this.bigend_rb.Name = "bigend_rb";
			this.bigend_rb.Size = new Size(76, 17);
			this.bigend_rb.TabIndex = 1;
			this.bigend_rb.Text = "Big Endian";
			this.bigend_rb.UseVisualStyleBackColor = true;
			this.litend_rb.AutoSize = true;
			this.litend_rb.Checked = true;
			this.litend_rb.Location = new Point(30, 26);
			this.litend_rb.Name = "litend_rb";
			this.litend_rb.Size = new Size(83, 17);
			this.litend_rb.TabIndex = 0;
			this.litend_rb.TabStop = true;
			this.litend_rb.Text = "Little Endian";
			this.litend_rb.UseVisualStyleBackColor = true;
			this.datafmt_gb.Controls.Add(this.int_rb);
			this.datafmt_gb.Controls.Add(this.ascii_rb);
			this.datafmt_gb.Controls.Add(this.fixed_rb);
			this.datafmt_gb.Controls.Add(this.float_rb);
			this.datafmt_gb.Location = new Point(12, 63);
			this.datafmt_gb.Name = "datafmt_gb";
			this.datafmt_gb.Size = new Size(143, 130);
			this.datafmt_gb.TabIndex = 2;
			this.datafmt_gb.TabStop = false;
			this.datafmt_gb.Text = "Data Format";
			this.int_rb.AutoSize = true;
			this.int_rb.Location = new Point(30, 95);
			this.int_rb.Name = "int_rb";
			this.int_rb.Size = new Size(58, 17);
			this.int_rb.TabIndex = 3;
			this.int_rb.Text = "Integer";
			this.int_rb.UseVisualStyleBackColor = true;
			this.ascii_rb.AutoSize = true;
			this.ascii_rb.Location = new Point(30, 72);
			this.ascii_rb.Name = "ascii_rb";
			this.ascii_rb.Size = new Size(52, 17);
			this.ascii_rb.TabIndex = 2;
			this.ascii_rb.Text = "ASCII";
			this.ascii_rb.UseVisualStyleBackColor = true;
			this.ascii_rb.CheckedChanged += new EventHandler(this.ascii_rb_CheckedChanged);
			this.fixed_rb.AutoSize = true;
			this.fixed_rb.Location = new Point(30, 49);
			this.fixed_rb.Name = "fixed_rb";
			this.fixed_rb.Size = new Size(77, 17);
			this.fixed_rb.TabIndex = 1;
			this.fixed_rb.Text = "Fixed Point";
			this.fixed_rb.UseVisualStyleBackColor = true;
			this.float_rb.AutoSize = true;
			this.float_rb.Checked = true;
			this.float_rb.Location = new Point(30, 26);
			this.float_rb.Name = "float_rb";
			this.float_rb.Size = new Size(89, 17);
			this.float_rb.TabIndex = 0;
			this.float_rb.TabStop = true;
			this.float_rb.Text = "Floating Point";
			this.float_rb.UseVisualStyleBackColor = true;
			this.dataselect_lab.AutoSize = true;
			this.dataselect_lab.Location = new Point(12, 9);
			this.dataselect_lab.Name = "dataselect_lab";
			this.dataselect_lab.Size = new Size(63, 13);
			this.dataselect_lab.TabIndex = 4;
			this.dataselect_lab.Text = "Data Select";
			this.ok_but.Location = new Point(161, 155);
			this.ok_but.Name = "ok_but";
			this.ok_but.Size = new Size(143, 38);
			this.ok_but.TabIndex = 5;
			this.ok_but.Text = "OK";
			this.ok_but.UseVisualStyleBackColor = true;
			this.ok_but.Click += new EventHandler(this.ok_but_Click);
			this.dataselect_cb.ANALOGCH = 0u;
			this.dataselect_cb.ANALOGOPTION = 0u;
			this.dataselect_cb.FormattingEnabled = true;
			this.dataselect_cb.Location = new Point(15, 29);
			this.dataselect_cb.Name = "dataselect_cb";
			this.dataselect_cb.Size = new Size(289, 21);
			this.dataselect_cb.TabIndex = 6;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(316, 203);
			base.Controls.Add(this.dataselect_cb);
			base.Controls.Add(this.ok_but);
			base.Controls.Add(this.dataselect_lab);
			base.Controls.Add(this.datafmt_gb);
			base.Controls.Add(this.endianness_gb);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "canbus_data_v2_dlg";
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "CAN Bus Data Configuration";
			this.endianness_gb.ResumeLayout(false);
			this.endianness_gb.PerformLayout();
			this.datafmt_gb.ResumeLayout(false);
			this.datafmt_gb.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		public unsafe uint get_data()
		{
			uint dataid = this.dataselect_cb.ANALOGOPTION;
			GC.KeepAlive(this);
			return dataid;
		}

		/// <summary>
		/// Returns 0 only when neither byte-order button is checked, which makes get_format reject
		/// the whole format.
		/// </summary>
		public uint get_endy()
		{
			if (this.litend_rb.Checked)
			{
				GC.KeepAlive(this);
				return 16u;
			}
			if (this.bigend_rb.Checked)
			{
				GC.KeepAlive(this);
				return 32u;
			}
			return 0u;
		}

		public uint get_format()
		{
			uint format;
			if (this.float_rb.Checked)
			{
				format = 1u;
			}
			else
			{
				if (this.fixed_rb.Checked)
				{
					format = 2u;
				}
				else
				{
					if (this.ascii_rb.Checked)
					{
						format = 4u;
					}
					else
					{
						if (this.int_rb.Checked)
						{
							format = 8u;
						}
						else
						{
							return 0u;
						}
					}
				}
			}
			// Example: Fixed Point with Big Endian gives 2 | 32 = 34; with no byte order checked
			// the result is 0.
			uint endy = this.get_endy();
			if (endy != 0)
			{
				format |= endy;
			}
			else
			{
				format = 0u;
			}
			return format;
		}

		private unsafe void set_txdatacfg(can_ch_dat_tmp_v2 *datptr)
		{
			this.dataselect_cb.ANALOGOPTION = *(uint*)datptr;
			// The ushort at byte offset 4 holds the format flags that get_txdatacfg writes.
			ushort format = *(ushort*)((sbyte*)datptr + 4);
			// ASCII is tested first, so bit 4 wins over the others. A value with none of bits 1, 2
			// and 4 set, such as 8 or 0, shows as Integer. Example: 17 shows Floating Point,
			// Little Endian.
			if ((format & 4) != 0)
			{
				this.ascii_rb.Checked = true;
			}
			else
			{
				if ((format & 1) != 0)
				{
					this.float_rb.Checked = true;
				}
				else
				{
					if ((format & 2) != 0)
					{
						this.fixed_rb.Checked = true;
					}
					else
					{
						this.int_rb.Checked = true;
					}
				}
			}
			// Bit 16 clear selects big endian even when bit 32 is also clear.
			if ((*(ushort*)((sbyte*)datptr + 4) & 16) != 0)
			{
				this.litend_rb.Checked = true;
			}
			else
			{
				this.bigend_rb.Checked = true;
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The mirror of set_txdatacfg. False when no data source or no format is chosen; otherwise
		/// the selection and the format flags are written to datptr unless it is null.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool get_txdatacfg(can_ch_dat_tmp_v2 *datptr)
		{
			uint data = this.get_data();
			uint format = this.get_format();
			if (data == 0 || format == 0)
			{
				return false;
			}
			// A null pointer only validates; ok_but_Click uses this to check the form before
			// closing.
			if (datptr != null)
			{
				*(uint*)datptr = data;
				*(ushort*)((sbyte*)datptr + 4) = (ushort)format;
			}
			GC.KeepAlive(this);
			return true;
		}

		private void ascii_rb_CheckedChanged(object sender, EventArgs e)
		{
			// Choosing ASCII forces big endian; leaving ASCII keeps whatever byte order is set.
			if (this.ascii_rb.Checked)
			{
				this.bigend_rb.Checked = true;
			}
			GC.KeepAlive(this);
		}

		private unsafe void ok_but_Click(object sender, EventArgs e)
		{
			if (this.get_txdatacfg(null))
			{
				base.DialogResult = DialogResult.OK;
			}
			else
			{
				MessageBox.Show("Form error exists, please correct", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			GC.KeepAlive(this);
		}

		private Container components;

		private GroupBox endianness_gb;

		private RadioButton bigend_rb;

		private RadioButton litend_rb;

		private GroupBox datafmt_gb;

		private RadioButton fixed_rb;

		private RadioButton float_rb;

		private RadioButton ascii_rb;

		private RadioButton int_rb;

		private Label dataselect_lab;

		private Button ok_but;

		private ANSCombo_CTRL dataselect_cb;
	}
}
