using System;
using System.Windows.Forms;

namespace tran_ctrls
{
	public partial class USERCFG_ANALOG_CTRL
	{
		/// <summary>
		/// Lists the outputs in the order of ANSCombo_CTRL's User mode, each with its full scale:
		/// the torque items at torquefsd; with speed, the speed items at speedfsd, rotations over ten
		/// turns and the angles over one, in steps of sres, and the power items at the power of both
		/// full scales in tunit; then the temperatures at 150. Items go in only through
		/// DataItemEntry, so the table and the combo keep the same indexes.
		/// </summary>
		public void setup(bool speed, uint tunit, double sres, double torquefsd, uint speedfsd)
		{
			speedenabled = speed;
			unit = tunit;
			speedres = sres;
			DataItemEntry((uint)tran_base.analog_output.AM_TORQUE_AUTOASSIGN, torquefsd);
			DataItemEntry((uint)tran_base.analog_output.AM_TORQUE_ACTUAL, torquefsd);
			DataItemEntry((uint)tran_base.analog_output.AM_TORQUE_PEAK, torquefsd);
			DataItemEntry((uint)tran_base.analog_output.AM_TORQUE_AUTORESET, torquefsd);
			DataItemEntry((uint)tran_base.analog_output.AM_TORQUE_PEAKCW, torquefsd);
			DataItemEntry((uint)tran_base.analog_output.AM_TORQUE_PEAKCCW, torquefsd);
			DataItemEntry((uint)tran_base.analog_output.AM_TORQUE_MIN, torquefsd);
			DataItemEntry((uint)tran_base.analog_output.AM_TORQUE_MAX, torquefsd);
			if (speedenabled)
			{
				double powerfsd = tran_base.ST_TRANSDUCER.CALCULATEPOWER((float)torquefsd, speedfsd, 0, unit);
				DataItemEntry((uint)tran_base.analog_output.AM_SPEED_FAST, speedfsd);
				DataItemEntry((uint)tran_base.analog_output.AM_SPEED_SLOW, speedfsd);
				DataItemEntry((uint)tran_base.analog_output.AM_SPEED_FASTPEAK, speedfsd);
				DataItemEntry((uint)tran_base.analog_output.AM_SPEED_SLOWPEAK, speedfsd);
				DataItemEntry((uint)tran_base.analog_output.AM_SPEED_ROTATIONS, 3600.0);
				DataItemEntry((uint)tran_base.analog_output.AM_SPEED_ANGLE, 360.0);
				DataItemEntry((uint)tran_base.analog_output.AM_SPEED_ANGLEABS, 360.0);
				DataItemEntry((uint)tran_base.analog_output.AM_POWER_FAST, powerfsd);
				DataItemEntry((uint)tran_base.analog_output.AM_POWER_SLOW, powerfsd);
				DataItemEntry((uint)tran_base.analog_output.AM_POWER_FASTPEAK, powerfsd);
				DataItemEntry((uint)tran_base.analog_output.AM_POWER_SLOWPEAK, powerfsd);
			}
			DataItemEntry((uint)tran_base.analog_output.AM_TEMP_SHAFT, 150.0);
			DataItemEntry((uint)tran_base.analog_output.AM_TEMP_INTERNAL, 150.0);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Shows the stored settings. An id that setup did not list leaves no data selected; the
		/// range values are placed only for a user defined range, and swing, zero offset and
		/// unipolar only for the user defined voltage, since the presets fix them.
		/// </summary>
		public unsafe void set_analog(UserAnalog_TMP* src)
		{
			int index;

			if (andata.getindexfordataid(src->dataid, &index))
			{
				dataselect_anscb.SelectedIndex = index;
				if ((src->flags & 0x02) != 0)
				{
					Data_Range_CB.SelectedIndex = 1;
					DRange_From_BAR.Value = barposition(src->low / andata.getdatatickamount(index), DRange_From_BAR);
					DRange_TO_BAR.Value = barposition(src->high / andata.getdatatickamount(index), DRange_TO_BAR);
				}
			}
			if (src->scale < Voltage_Scale_Select_CB.Items.Count)
			{
				Voltage_Scale_Select_CB.SelectedIndex = src->scale;
				if (src->scale == 7)
				{
					// The zero offset goes first, since it sets the swing's maximum.
					ZOffset_BAR.Value = barposition(src->zero, ZOffset_BAR);
					VSwing_BAR.Value = barposition(src->swing, VSwing_BAR);
					Unipolar_CHB.Checked = (src->flags & 0x01) != 0;
				}
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Writes the settings as shown: the range low and high are the engineering values of the
		/// bars, and with no data selected the id and both values are 0.
		/// </summary>
		public unsafe void get_analog(UserAnalog_TMP* dst)
		{
			dst->dataid = dataselect_anscb.ANALOGOPTION;
			dst->low = (float)DRangeBAR(dataselect_anscb.SelectedIndex, DRange_From_TB, DRange_From_BAR);
			dst->high = (float)DRangeBAR(dataselect_anscb.SelectedIndex, DRange_TO_TB, DRange_TO_BAR);
			dst->scale = (ushort)Voltage_Scale_Select_CB.SelectedIndex;
			dst->swing = (ushort)VSwing_BAR.Value;
			dst->zero = (ushort)ZOffset_BAR.Value;
			dst->flags = 0;
			if (Unipolar_CHB.Checked)
			{
				dst->flags |= 0x01;
			}
			if (Data_Range_CB.SelectedIndex == 1)
			{
				dst->flags |= 0x02;
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Rounds x to a step of the bar and keeps it inside the bar's range, since an out-of-range
		/// Value would throw.
		/// </summary>
		private int barposition(double x, TrackBar bar)
		{
			int pos = (int)Math.Round(x, 0);
			return Math.Max(bar.Minimum, Math.Min(bar.Maximum, pos));
		}
	}
}
