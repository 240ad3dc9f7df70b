using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace tran_ctrls
{
	public partial class USERCFG_ANALOG_CTRL : UserControl
	{
		private bool speedenabled;

		private analogdatatable andata;

		private uint unit;

		private double speedres;

		private Container components;

		private GroupBox AnalogVoltageScaling_GB;

		private TextBox VSwing_TB;

		private Label VS_LAB;

		private TrackBar VSwing_BAR;

		private TextBox ZOffset_TB;

		private Label ZO_LAB;

		private TrackBar ZOffset_BAR;

		private CheckBox Unipolar_CHB;

		private Label VSS_LAB;

		private ComboBox Voltage_Scale_Select_CB;

		private GroupBox AnalogDataSelect_GB;

		private Label DR_LAB;

		private Label DS_LAB;

		private TextBox DRange_TO_TB;

		private TextBox DRange_From_TB;

		private Label DRT_LAB;

		private Label DRF_LAB;

		private TrackBar DRange_From_BAR;

		private TrackBar DRange_TO_BAR;

		private ComboBox Data_Range_CB;

		private ANSCombo_CTRL dataselect_anscb;

		public USERCFG_ANALOG_CTRL()
		{
			try
			{
				InitializeComponent();
				andata = new analogdatatable();
			}
			catch
			{
				base.Dispose(true);
				throw;
			}
		}

		private void DisposeComponents()
		{
			if (components != null)
			{
				components.Dispose();
			}
			GC.KeepAlive(this);
		}

		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			AnalogVoltageScaling_GB = new System.Windows.Forms.GroupBox();
			VSwing_TB = new System.Windows.Forms.TextBox();
			VS_LAB = new System.Windows.Forms.Label();
			VSwing_BAR = new System.Windows.Forms.TrackBar();
			ZOffset_TB = new System.Windows.Forms.TextBox();
			ZO_LAB = new System.Windows.Forms.Label();
			ZOffset_BAR = new System.Windows.Forms.TrackBar();
			Unipolar_CHB = new System.Windows.Forms.CheckBox();
			VSS_LAB = new System.Windows.Forms.Label();
			Voltage_Scale_Select_CB = new System.Windows.Forms.ComboBox();
			AnalogDataSelect_GB = new System.Windows.Forms.GroupBox();
			dataselect_anscb = new tran_ctrls.ANSCombo_CTRL();
			DR_LAB = new System.Windows.Forms.Label();
			DS_LAB = new System.Windows.Forms.Label();
			DRange_TO_TB = new System.Windows.Forms.TextBox();
			DRange_From_TB = new System.Windows.Forms.TextBox();
			DRT_LAB = new System.Windows.Forms.Label();
			DRF_LAB = new System.Windows.Forms.Label();
			DRange_From_BAR = new System.Windows.Forms.TrackBar();
			DRange_TO_BAR = new System.Windows.Forms.TrackBar();
			Data_Range_CB = new System.Windows.Forms.ComboBox();
			AnalogVoltageScaling_GB.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)VSwing_BAR).BeginInit();
			((System.ComponentModel.ISupportInitialize)ZOffset_BAR).BeginInit();
			AnalogDataSelect_GB.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)DRange_From_BAR).BeginInit();
			((System.ComponentModel.ISupportInitialize)DRange_TO_BAR).BeginInit();
			SuspendLayout();
			AnalogVoltageScaling_GB.BackColor = System.Drawing.Color.Transparent;
			AnalogVoltageScaling_GB.Controls.Add(VSwing_TB);
			AnalogVoltageScaling_GB.Controls.Add(VS_LAB);
			AnalogVoltageScaling_GB.Controls.Add(VSwing_BAR);
			AnalogVoltageScaling_GB.Controls.Add(ZOffset_TB);
			AnalogVoltageScaling_GB.Controls.Add(ZO_LAB);
			AnalogVoltageScaling_GB.Controls.Add(ZOffset_BAR);
			AnalogVoltageScaling_GB.Controls.Add(Unipolar_CHB);
			AnalogVoltageScaling_GB.Controls.Add(VSS_LAB);
			AnalogVoltageScaling_GB.Controls.Add(Voltage_Scale_Select_CB);
			AnalogVoltageScaling_GB.Location = new System.Drawing.Point(10, 171);
			AnalogVoltageScaling_GB.Name = "AnalogVoltageScaling_GB";
			AnalogVoltageScaling_GB.Size = new System.Drawing.Size(507, 144);
			AnalogVoltageScaling_GB.TabIndex = 6;
			AnalogVoltageScaling_GB.TabStop = false;
			AnalogVoltageScaling_GB.Text = "Analog Voltage Scaling";
			VSwing_TB.BackColor = System.Drawing.SystemColors.Window;
			VSwing_TB.Location = new System.Drawing.Point(416, 93);
			VSwing_TB.Name = "VSwing_TB";
			VSwing_TB.ReadOnly = true;
			VSwing_TB.Size = new System.Drawing.Size(70, 20);
			VSwing_TB.TabIndex = 19;
			VSwing_TB.Text = "10";
			VSwing_TB.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			VS_LAB.AutoSize = true;
			VS_LAB.Location = new System.Drawing.Point(235, 78);
			VS_LAB.Name = "VS_LAB";
			VS_LAB.Size = new System.Drawing.Size(75, 13);
			VS_LAB.TabIndex = 18;
			VS_LAB.Text = "Voltage Swing";
			VSwing_BAR.BackColor = System.Drawing.SystemColors.Control;
			VSwing_BAR.Enabled = false;
			VSwing_BAR.Location = new System.Drawing.Point(224, 93);
			VSwing_BAR.Maximum = 100;
			VSwing_BAR.Minimum = 5;
			VSwing_BAR.Name = "VSwing_BAR";
			VSwing_BAR.Size = new System.Drawing.Size(186, 45);
			VSwing_BAR.TabIndex = 17;
			VSwing_BAR.TickFrequency = 5;
			VSwing_BAR.Value = 100;
			VSwing_BAR.Scroll += VSwing_BAR_Scroll;
			VSwing_BAR.ValueChanged += VSwing_BAR_Scroll;

			ZOffset_TB.BackColor = System.Drawing.SystemColors.Window;
			ZOffset_TB.Location = new System.Drawing.Point(416, 40);
			ZOffset_TB.Name = "ZOffset_TB";
			ZOffset_TB.ReadOnly = true;
			ZOffset_TB.Size = new System.Drawing.Size(70, 20);
			ZOffset_TB.TabIndex = 15;
			ZOffset_TB.Text = "0";
			ZOffset_TB.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			ZO_LAB.AutoSize = true;
			ZO_LAB.Location = new System.Drawing.Point(235, 24);
			ZO_LAB.Name = "ZO_LAB";
			ZO_LAB.Size = new System.Drawing.Size(60, 13);
			ZO_LAB.TabIndex = 14;
			ZO_LAB.Text = "Zero Offset";
			ZOffset_BAR.BackColor = System.Drawing.SystemColors.Control;
			ZOffset_BAR.Enabled = false;
			ZOffset_BAR.Location = new System.Drawing.Point(224, 40);
			ZOffset_BAR.Maximum = 95;
			ZOffset_BAR.Name = "ZOffset_BAR";
			ZOffset_BAR.Size = new System.Drawing.Size(186, 45);
			ZOffset_BAR.TabIndex = 11;
			ZOffset_BAR.TickFrequency = 5;
			ZOffset_BAR.Scroll += ZOffset_BAR_Scroll;
			ZOffset_BAR.ValueChanged += ZOffset_BAR_Scroll;

			Unipolar_CHB.AutoSize = true;
			Unipolar_CHB.Enabled = false;
			Unipolar_CHB.Location = new System.Drawing.Point(25, 92);
			Unipolar_CHB.Name = "Unipolar_CHB";
			Unipolar_CHB.Size = new System.Drawing.Size(147, 17);
			Unipolar_CHB.TabIndex = 10;
			Unipolar_CHB.Text = "Unipolar \\ Absolute Value";
			Unipolar_CHB.UseVisualStyleBackColor = true;
			VSS_LAB.AutoSize = true;
			VSS_LAB.Location = new System.Drawing.Point(22, 38);
			VSS_LAB.Name = "VSS_LAB";
			VSS_LAB.Size = new System.Drawing.Size(106, 13);
			VSS_LAB.TabIndex = 9;
			VSS_LAB.Text = "Voltage Scale Select";
			Voltage_Scale_Select_CB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			Voltage_Scale_Select_CB.FormattingEnabled = true;
			Voltage_Scale_Select_CB.Items.AddRange(new object[8] { "± 10 V, 0 V Zero", "±   5 V, 0 V Zero", "±   1 V, 0 V Zero", "±   5 V, 5 V Zero", "0 V > 10 V Unipolar", "0 V > 5 V Unipolar", "0 V > 1 V Unipolar", "User Defined Voltage" });
			Voltage_Scale_Select_CB.Location = new System.Drawing.Point(25, 56);
			Voltage_Scale_Select_CB.Name = "Voltage_Scale_Select_CB";
			Voltage_Scale_Select_CB.Size = new System.Drawing.Size(181, 21);
			Voltage_Scale_Select_CB.TabIndex = 8;
			Voltage_Scale_Select_CB.SelectedIndexChanged += Voltage_Scale_Select_CB_SelectedIndexChanged;
			AnalogDataSelect_GB.BackColor = System.Drawing.Color.Transparent;
			AnalogDataSelect_GB.Controls.Add(dataselect_anscb);
			AnalogDataSelect_GB.Controls.Add(DR_LAB);
			AnalogDataSelect_GB.Controls.Add(DS_LAB);
			AnalogDataSelect_GB.Controls.Add(DRange_TO_TB);
			AnalogDataSelect_GB.Controls.Add(DRange_From_TB);
			AnalogDataSelect_GB.Controls.Add(DRT_LAB);
			AnalogDataSelect_GB.Controls.Add(DRF_LAB);
			AnalogDataSelect_GB.Controls.Add(DRange_From_BAR);
			AnalogDataSelect_GB.Controls.Add(DRange_TO_BAR);
			AnalogDataSelect_GB.Controls.Add(Data_Range_CB);
			AnalogDataSelect_GB.Location = new System.Drawing.Point(10, 3);
			AnalogDataSelect_GB.Name = "AnalogDataSelect_GB";
			AnalogDataSelect_GB.Size = new System.Drawing.Size(507, 162);
			AnalogDataSelect_GB.TabIndex = 5;
			AnalogDataSelect_GB.TabStop = false;
			AnalogDataSelect_GB.Text = "Analog Data Select";
			dataselect_anscb.ANALOGCH = 0u;
			dataselect_anscb.ANALOGOPTION = 0u;
			dataselect_anscb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			dataselect_anscb.FormattingEnabled = true;
			dataselect_anscb.Location = new System.Drawing.Point(25, 43);
			dataselect_anscb.Name = "dataselect_anscb";
			dataselect_anscb.Size = new System.Drawing.Size(181, 21);
			dataselect_anscb.TabIndex = 9;
			dataselect_anscb.SelectedIndexChanged += dataselect_anscb_SelectedIndexChanged;
			DR_LAB.AutoSize = true;
			DR_LAB.Location = new System.Drawing.Point(22, 91);
			DR_LAB.Name = "DR_LAB";
			DR_LAB.Size = new System.Drawing.Size(65, 13);
			DR_LAB.TabIndex = 8;
			DR_LAB.Text = "Data Range";
			DS_LAB.AutoSize = true;
			DS_LAB.Location = new System.Drawing.Point(22, 27);
			DS_LAB.Name = "DS_LAB";
			DS_LAB.Size = new System.Drawing.Size(63, 13);
			DS_LAB.TabIndex = 7;
			DS_LAB.Text = "Data Select";
			DRange_TO_TB.BackColor = System.Drawing.SystemColors.Window;
			DRange_TO_TB.Location = new System.Drawing.Point(416, 109);
			DRange_TO_TB.Name = "DRange_TO_TB";
			DRange_TO_TB.ReadOnly = true;
			DRange_TO_TB.Size = new System.Drawing.Size(70, 20);
			DRange_TO_TB.TabIndex = 5;
			DRange_TO_TB.Text = "0";
			DRange_TO_TB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			DRange_From_TB.BackColor = System.Drawing.SystemColors.Window;
			DRange_From_TB.Location = new System.Drawing.Point(416, 45);
			DRange_From_TB.Name = "DRange_From_TB";
			DRange_From_TB.ReadOnly = true;
			DRange_From_TB.Size = new System.Drawing.Size(70, 20);
			DRange_From_TB.TabIndex = 5;
			DRange_From_TB.Text = "0";
			DRange_From_TB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			DRT_LAB.AutoSize = true;
			DRT_LAB.Location = new System.Drawing.Point(235, 93);
			DRT_LAB.Name = "DRT_LAB";
			DRT_LAB.Size = new System.Drawing.Size(64, 13);
			DRT_LAB.TabIndex = 4;
			DRT_LAB.Text = "Range High";
			DRF_LAB.AutoSize = true;
			DRF_LAB.Location = new System.Drawing.Point(235, 30);
			DRF_LAB.Name = "DRF_LAB";
			DRF_LAB.Size = new System.Drawing.Size(62, 13);
			DRF_LAB.TabIndex = 3;
			DRF_LAB.Text = "Range Low";
			DRange_From_BAR.BackColor = System.Drawing.SystemColors.Control;
			DRange_From_BAR.Enabled = false;
			DRange_From_BAR.Location = new System.Drawing.Point(224, 45);
			DRange_From_BAR.Maximum = 90;
			DRange_From_BAR.Name = "DRange_From_BAR";
			DRange_From_BAR.Size = new System.Drawing.Size(186, 45);
			DRange_From_BAR.TabIndex = 2;
			DRange_From_BAR.TickFrequency = 10;
			DRange_From_BAR.Scroll += DRange_From_BAR_Scroll;
			DRange_From_BAR.ValueChanged += DRange_From_BAR_Scroll;
			DRange_TO_BAR.BackColor = System.Drawing.SystemColors.Control;
			DRange_TO_BAR.Enabled = false;
			DRange_TO_BAR.Location = new System.Drawing.Point(224, 109);
			DRange_TO_BAR.Maximum = 100;
			DRange_TO_BAR.Minimum = 10;
			DRange_TO_BAR.Name = "DRange_TO_BAR";
			DRange_TO_BAR.Size = new System.Drawing.Size(186, 45);
			DRange_TO_BAR.TabIndex = 1;
			DRange_TO_BAR.TickFrequency = 10;
			DRange_TO_BAR.Value = 100;
			DRange_TO_BAR.Scroll += DRange_TO_BAR_Scroll;
			DRange_TO_BAR.ValueChanged += DRange_TO_BAR_Scroll;
			Data_Range_CB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			Data_Range_CB.Enabled = false;
			Data_Range_CB.FormattingEnabled = true;
			Data_Range_CB.Items.AddRange(new object[2] { "Default FSD Range", "User Defined" });
			Data_Range_CB.Location = new System.Drawing.Point(25, 109);
			Data_Range_CB.Name = "Data_Range_CB";
			Data_Range_CB.Size = new System.Drawing.Size(181, 21);
			Data_Range_CB.TabIndex = 0;
			Data_Range_CB.SelectedIndexChanged += Data_Range_CB_SelectedIndexChanged;
			base.BackColor = System.Drawing.SystemColors.Control;
			base.Controls.Add(AnalogVoltageScaling_GB);
			base.Controls.Add(AnalogDataSelect_GB);
			base.Name = "USERCFG_ANALOG_CTRL";
			base.Size = new System.Drawing.Size(529, 329);
			AnalogVoltageScaling_GB.ResumeLayout(false);
			AnalogVoltageScaling_GB.PerformLayout();
			((System.ComponentModel.ISupportInitialize)VSwing_BAR).EndInit();
			((System.ComponentModel.ISupportInitialize)ZOffset_BAR).EndInit();
			AnalogDataSelect_GB.ResumeLayout(false);
			AnalogDataSelect_GB.PerformLayout();
			((System.ComponentModel.ISupportInitialize)DRange_From_BAR).EndInit();
			((System.ComponentModel.ISupportInitialize)DRange_TO_BAR).EndInit();
			ResumeLayout(false);
		}

		private void DataItemEntry(uint id, double scale)
		{
			andata.DataItemEntry(id, scale, speedres);
			dataselect_anscb.add_item(id);
			GC.KeepAlive(this);
		}

		public string angletotext(double x, [MarshalAs(UnmanagedType.U1)] bool showrot)
		{
			string text;
			uint turns = (uint)(x / 360.0);
			double degrees = x - (double)(turns * 360);
			if (showrot)
			{
				text = turns.ToString("000") + "R" + Math.Round(degrees, 2).ToString("000.00") + "°";
			}
			else if (turns == 1 && degrees == 0.0)
			{
				text = "360.000°";
			}
			else
			{
				text = Math.Round(degrees, 3).ToString("000.000") + "°";
			}
			GC.KeepAlive(this);
			return text;
		}

		private void Voltage_Scale_Select_CB_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (Voltage_Scale_Select_CB.SelectedIndex < 8)
			{
				VSwing_BAR.Maximum = 100;
				VSwing_BAR.Minimum = 5;
				VSwing_BAR.Value = 100;
				VSwing_BAR.Enabled = false;
				ZOffset_BAR.Maximum = 95;
				ZOffset_BAR.Minimum = 0;
				ZOffset_BAR.Value = 0;
				ZOffset_BAR.Enabled = false;
				if (Voltage_Scale_Select_CB.SelectedIndex == 7)
				{
					Unipolar_CHB.Enabled = true;
					Unipolar_CHB.Checked = false;
				}
				else
				{
					Unipolar_CHB.Enabled = false;
					if (Voltage_Scale_Select_CB.SelectedIndex < 4)
					{
						Unipolar_CHB.Checked = false;
					}
					else
					{
						Unipolar_CHB.Checked = true;
					}
				}
				switch (Voltage_Scale_Select_CB.SelectedIndex)
				{
				case 0:
				case 4:
					VSwing_BAR.Value = 100;
					ZOffset_BAR.Value = 0;
					break;
				case 1:
				case 5:
					VSwing_BAR.Value = 50;
					ZOffset_BAR.Value = 0;
					break;
				case 2:
				case 6:
					VSwing_BAR.Value = 10;
					ZOffset_BAR.Value = 0;
					break;
				case 3:
					VSwing_BAR.Value = 50;
					ZOffset_BAR.Value = 50;
					break;
				case 7:
					VSwing_BAR.Enabled = true;
					ZOffset_BAR.Enabled = true;
					break;
				}
			}
			else
			{
				VSwing_BAR.Maximum = 20;
				VSwing_BAR.Minimum = 0;
				VSwing_BAR.Value = 20;
				VSwing_BAR.Enabled = false;
				ZOffset_BAR.Maximum = 20;
				ZOffset_BAR.Minimum = 0;
				ZOffset_BAR.Value = 0;
				ZOffset_BAR.Enabled = false;
				Unipolar_CHB.Enabled = false;
				switch (Voltage_Scale_Select_CB.SelectedIndex - 8)
				{
				case 0:
					VSwing_BAR.Value = 20;
					ZOffset_BAR.Value = 0;
					Unipolar_CHB.Checked = true;
					break;
				case 1:
					VSwing_BAR.Value = 16;
					ZOffset_BAR.Value = 4;
					Unipolar_CHB.Checked = true;
					break;
				case 2:
					VSwing_BAR.Value = 10;
					ZOffset_BAR.Value = 10;
					Unipolar_CHB.Checked = false;
					break;
				case 3:
					VSwing_BAR.Value = 8;
					ZOffset_BAR.Value = 12;
					Unipolar_CHB.Checked = false;
					break;
				}
				VSwing_BAR_Scroll(sender, e);
				ZOffset_BAR_Scroll(sender, e);
			}
		}

		private void dataselect_anscb_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (dataselect_anscb.SelectedIndex >= 0)
			{
				Data_Range_CB.Enabled = true;
				Data_Range_CB.SelectedIndex = 0;
				DRange_From_BAR.Minimum = 0;
				DRange_TO_BAR.Maximum = (int)andata.getdatatickmax(dataselect_anscb.SelectedIndex);
				if ((andata.getdataidforindex(dataselect_anscb.SelectedIndex) & 0x7F000) == 0)
				{
					DRange_From_BAR.Maximum = (int)Math.Round(andata.getdatatickmax(dataselect_anscb.SelectedIndex) * 0.8, 0);
					DRange_TO_BAR.Minimum = (int)Math.Round(andata.getdatatickmax(dataselect_anscb.SelectedIndex) * 0.2, 0);
				}
				else if ((andata.getdataidforindex(dataselect_anscb.SelectedIndex) & 0xF000) != 0)
				{
					DRange_From_BAR.Maximum = DRange_TO_BAR.Maximum - 10;
					DRange_TO_BAR.Minimum = 10;
				}
				else
				{
					DRange_From_BAR.Maximum = DRange_TO_BAR.Maximum - 60;
					DRange_TO_BAR.Minimum = 60;
				}
				double ticks = (DRange_TO_BAR.Maximum - DRange_TO_BAR.Minimum) / 10.0;
				if (ticks <= 1.0)
				{
					DRange_From_BAR.TickFrequency = 1;
					DRange_TO_BAR.TickFrequency = 1;
				}
				else
				{
					int tickFrequency = (int)ticks;
					DRange_From_BAR.TickFrequency = tickFrequency;
					DRange_TO_BAR.TickFrequency = tickFrequency;
				}
			}
			else
			{
				Data_Range_CB.Enabled = false;
				Data_Range_CB.SelectedIndex = -1;
			}
			Data_Range_CB_SelectedIndexChanged(sender, e);
		}

		private void VSwing_BAR_Scroll(object sender, EventArgs e)
		{
			if (Voltage_Scale_Select_CB.SelectedIndex < 8)
			{
				VSwing_TB.Text = (VSwing_BAR.Value / 10.0).ToString();
			}
			else
			{
				VSwing_TB.Text = VSwing_BAR.Value.ToString();
			}
			GC.KeepAlive(this);
		}

		private void ZOffset_BAR_Scroll(object sender, EventArgs e)
		{
			if (Voltage_Scale_Select_CB.SelectedIndex < 8)
			{
				ZOffset_TB.Text = (ZOffset_BAR.Value / 10.0).ToString();
				int value = 100 - ZOffset_BAR.Value;
				if (VSwing_BAR.Value > value)
				{
					VSwing_BAR.Value = value;
				}
				VSwing_BAR.Maximum = value;
			}
			else
			{
				int value2 = ZOffset_BAR.Value;
				ZOffset_TB.Text = value2.ToString();
			}
			GC.KeepAlive(this);
		}

		private void Data_Range_CB_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (Data_Range_CB.SelectedIndex >= 0)
			{
				if (Data_Range_CB.SelectedIndex == 0)
				{
					DRange_From_BAR.Enabled = false;
					DRange_TO_BAR.Enabled = false;
					DRange_From_BAR.Value = DRange_From_BAR.Minimum;
					DRange_TO_BAR.Value = DRange_TO_BAR.Maximum;
				}
				else
				{
					DRange_From_BAR.Enabled = true;
					DRange_TO_BAR.Enabled = true;
				}
				DRange_TO_BAR_Scroll(sender, e);
				DRange_From_BAR_Scroll(sender, e);
			}
		}

		private double DRangeBAR(int SIND, TextBox TB, TrackBar BAR)
		{
			double value = 0.0;
			if (SIND >= 0)
			{
				double datatickamount = andata.getdatatickamount(SIND);
				value = (double)BAR.Value * datatickamount;
				if ((andata.getdataidforindex(SIND) & 0x7F000) == 0)
				{
					if (andata.getdatascaleforindex(SIND) < 10.0)
					{
						value = Math.Round(value, 3);
						TB.Text = value.ToString("0.000");
					}
					else if (andata.getdatascaleforindex(SIND) < 100.0)
					{
						value = Math.Round(value, 2);
						TB.Text = value.ToString("0.00");
					}
					else if (andata.getdatascaleforindex(SIND) < 1000.0)
					{
						value = Math.Round(value, 1);
						TB.Text = value.ToString("0.0");
					}
					else
					{
						value = Math.Round(value, 0);
						TB.Text = value.ToString();
					}
				}
				else if ((andata.getdataidforindex(SIND) & 0xF000) != 0)
				{
					value = Math.Round(value, 0);
					TB.Text = value.ToString();
				}
				else
				{
					bool showrot = andata.getdataidforindex(SIND) == (uint)tran_base.analog_output.AM_SPEED_ROTATIONS;
					TB.Text = angletotext(value, showrot);
				}
			}
			GC.KeepAlive(this);
			return value;
		}

		private void DRange_From_BAR_Scroll(object sender, EventArgs e)
		{
			DRangeBAR(dataselect_anscb.SelectedIndex, DRange_From_TB, DRange_From_BAR);
		}

		private void DRange_TO_BAR_Scroll(object sender, EventArgs e)
		{
			DRangeBAR(dataselect_anscb.SelectedIndex, DRange_TO_TB, DRange_TO_BAR);
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					DisposeComponents();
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
