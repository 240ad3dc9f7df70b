using System;
using System.Linq;
using System.Windows.Forms;
using tran_base;
using tran_ctrls;
using Xunit;
using static transducer_control.tests.dialogs;

namespace transducer_control.tests
{
    /// <summary>
    /// The CAN, Modbus and analog controls of tran_ctrls as the windows use them, with simulated
    /// transducer 1 connected.
    /// </summary>
    [Collection("device")]
    public unsafe class tran_ctrls_tests : window_tests
    {
        canbus_chan_v2_ctrl shown_channel(candat_ch_tmp_v2* src)
        {
            canbus_chan_v2_ctrl ch = new canbus_chan_v2_ctrl(src);
            parent.Controls.Add(ch);
            return ch;
        }

        /// <summary>Clicks the channel's data bar at x, as the user picks an item.</summary>
        static void click_bar(canbus_chan_v2_ctrl ch, int x)
        {
            call(control<PictureBox>(ch, "pkt_pb"), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, x, 10, 0));
        }

        /// <summary>
        /// Clicks "Add Data" and fills the data dialog it opens with id and format; returns whether
        /// the dialog offered ASCII.
        /// </summary>
        static bool add_item(canbus_chan_v2_ctrl ch, uint id, string format_rb, string endian_rb)
        {
            bool ascii = false;
            answering_boxes(() => control<Button>(ch, "add_but").PerformClick(), dialog: dlg =>
            {
                ascii = control<RadioButton>(dlg, "ascii_rb").Visible;
                control<ANSCombo_CTRL>(dlg, "dataselect_cb").ANALOGOPTION = id;
                control<RadioButton>(dlg, format_rb).Checked = true;
                control<RadioButton>(dlg, endian_rb).Checked = true;
                control<Button>(dlg, "ok_but").PerformClick();
            });
            return ascii;
        }

        [Fact]
        public void can_v2_channel_writes_back_two_added_items_and_refuses_a_third()
        {
            canbus_chan_v2_ctrl ch = shown_channel(null);
            Assert.True(add_item(ch, (uint)analog_output.AM_TORQUE_ACTUAL, "float_rb", "litend_rb"));
            // With four bytes used, ASCII (eight bytes) is no longer offered.
            Assert.False(add_item(ch, (uint)analog_output.AM_SPEED_FAST, "fixed_rb", "bigend_rb"));
            ch.mb_id = 0x101;
            ch.freq = canbus_freq.RPS100;
            ch.changed_data_flag = true;

            candat_ch_tmp_v2 rec;
            ch.get_cfg(&rec);
            Assert.Equal(0x101u, rec.Canid);
            Assert.Equal(100, rec.freq);
            Assert.Equal(1, rec.flags);
            Assert.Equal((uint)analog_output.AM_TORQUE_ACTUAL, rec.dat0.dataid);
            Assert.Equal(1 | 16, rec.dat0.format);
            Assert.Equal((uint)analog_output.AM_SPEED_FAST, rec.dat1.dataid);
            Assert.Equal(2 | 32, rec.dat1.format);

            Assert.Equal(new[] { "No room for another data item" },
                click(ch, "add_but"));
        }

        [Fact]
        public void can_v2_channel_loads_its_record_and_a_removed_item_leaves_the_other_in_slot_0()
        {
            candat_ch_tmp_v2 src = new candat_ch_tmp_v2();
            src.Canid = 0x1ABCDEF;
            src.freq = (short)canbus_freq.RTR;
            src.dat0.dataid = (uint)analog_output.AM_TORQUE_PEAK;
            src.dat0.format = 8 | 16;
            src.dat1.dataid = (uint)analog_output.AM_TEMP_SHAFT;
            src.dat1.format = 2 | 32;
            src.dat1.Qx = 8;
            src.dat1.scale = 1000;
            canbus_chan_v2_ctrl ch = shown_channel(&src);
            ch.enhanced_id = true;

            // The first item fills bytes 0-3 of the bar; selecting it and removing it moves the
            // second item down, scale and Qx included.
            click_bar(ch, 10);
            control<Button>(ch, "rem_but").PerformClick();
            candat_ch_tmp_v2 rec;
            ch.get_cfg(&rec);
            Assert.Equal(0x1ABCDEFu, rec.Canid);
            Assert.Equal((short)canbus_freq.RTR, rec.freq);
            Assert.Equal(src.dat1.dataid, rec.dat0.dataid);
            Assert.Equal(src.dat1.format, rec.dat0.format);
            Assert.Equal(8, rec.dat0.Qx);
            Assert.Equal(1000, rec.dat0.scale);
            Assert.Equal(0u, rec.dat1.dataid);
            Assert.Equal(0, rec.dat1.format);

            // With nothing selected, the only item left is the one removed.
            control<Button>(ch, "rem_but").PerformClick();
            ch.get_cfg(&rec);
            Assert.Equal(0u, rec.dat0.dataid);
            string err = "";
            Assert.False(ch.validate(ref err));
            Assert.Equal("CH0: No data selected", err);
        }

        [Fact]
        public void can_data_dialog_refuses_a_missing_data_source_or_format()
        {
            canbus_data_v2_dlg dlg = new canbus_data_v2_dlg(false);
            Assert.False(dlg.get_txdatacfg(null));
            control<ANSCombo_CTRL>(dlg, "dataselect_cb").ANALOGOPTION = (uint)analog_output.AM_POWER_FAST;
            Assert.True(dlg.get_txdatacfg(null));
            control<RadioButton>(dlg, "float_rb").Checked = false;
            Assert.False(dlg.get_txdatacfg(null));
            dlg.Dispose();

            // A stored ASCII item comes back from the dialog as it went in.
            can_ch_dat_tmp_v2 slot = new can_ch_dat_tmp_v2 { dataid = (uint)analog_output.AM_SPEED_ANGLE, format = 4 | 32 };
            can_ch_dat_tmp_v2 back = new can_ch_dat_tmp_v2();
            dlg = new canbus_data_v2_dlg(false, &slot);
            Assert.True(dlg.get_txdatacfg(&back));
            Assert.Equal(slot.dataid, back.dataid);
            Assert.Equal(slot.format, back.format);
            dlg.Dispose();
        }

        [Fact]
        public void can_v1_rate_list_follows_baud_rate_and_format_and_validate_reports_errors()
        {
            canbus_ctrl msg = new canbus_ctrl { messagename = "Torque" };
            ComboBox rates = control<ComboBox>(msg, "freq_cb");
            msg.baud_rate = 0;
            msg.output_mode = 0;
            msg.message_id = 1;
            msg.freq = 5000;
            Assert.Equal(5000, msg.freq);
            string err = "";
            Assert.True(msg.validate(ref err));

            // 100 kbps: float frames (79 bits) allow 1000 per second, ASCII frames (111 bits) 500.
            msg.baud_rate = 3;
            Assert.Equal("1000", rates.Items[rates.Items.Count - 1]);
            msg.output_mode = 2;
            Assert.Equal("500", rates.Items[rates.Items.Count - 1]);
            Assert.Equal(-1, msg.freq);
            msg.message_id = 2048;
            Assert.False(msg.validate(ref err));
            Assert.Equal("Torque - Message ID invalid, Output Rate not selected", err);

            // Back at 1 Mbps the stored rate is selected again.
            msg.baud_rate = 0;
            Assert.Equal(5000, msg.freq);

            // The variable rate needs no listed rate, nor a baud rate.
            msg.baud_rate = -1;
            msg.freq = 0;
            msg.message_id = 2047;
            Assert.Equal(0, msg.freq);
            Assert.True(msg.validate(ref err));
            msg.Dispose();
        }

        static string[] items(int options)
        {
            ANSCombo_CTRL cb = new ANSCombo_CTRL();
            cb.set_analogmode(options, ANSComboMode.None);
            string[] list = cb.Items.Cast<string>().ToArray();
            cb.Dispose();
            return list;
        }

        [Fact]
        public void ans_combo_lists_speed_angle_and_power_only_with_option_1()
        {
            // Torque and temperature always; speed, angle and power only with option 1.
            Assert.Equal(9, items(0).Length);
            Assert.Equal("Torque - Actual", items(1)[0]);
            Assert.Equal(20, items(1).Length);
        }

        [Fact]
        public void ans_combo_lookup_keeps_step_with_a_kept_an_empty_and_a_long_list()
        {
            // Ids the 21 named outputs do not cover are listed after them, each found again.
            ANSCombo_CTRL cb = new ANSCombo_CTRL();
            cb.set_analogmode(1, ANSComboMode.User);
            for (uint id = 0x101; id <= 0x140; id++)
                cb.ANALOGOPTION = id;
            cb.ANALOGOPTION = 0x102;
            Assert.Equal(new[] { 85, 22 }, new[] { cb.Items.Count, cb.SelectedIndex });
            cb.Dispose();

            // Channel 0 keeps its torque list when the options go to 0, and finds its ids in it.
            cb = new ANSCombo_CTRL();
            cb.set_analogmode(1, ANSComboMode.Build);
            cb.set_analogmode(0, ANSComboMode.Build);
            cb.ANALOGOPTION = (uint)analog_output.AM_TORQUE_ACTUAL;
            Assert.Equal(new[] { 4, 1 }, new[] { cb.Items.Count, cb.SelectedIndex });
            cb.Dispose();

            // Channel 1 of speed in mph on firmware below 6.0.0, with no speed or power option.
            Assert.Equal(0u, ST_TRANSDUCER.Open_Device(3));
            cb = new ANSCombo_CTRL { ANALOGCH = 1 };
            cb.set_analogmode(2, ANSComboMode.Build);
            Assert.Empty(cb.Items);
            cb.Dispose();
        }

        [Fact]
        public void analog_table_ticks_per_kind_of_data()
        {
            analogdatatable t = new analogdatatable();
            t.DataItemEntry((uint)analog_output.AM_TORQUE_ACTUAL, 200, 0);
            t.DataItemEntry((uint)analog_output.AM_SPEED_FAST, 2500.7, 0);
            t.DataItemEntry((uint)analog_output.AM_SPEED_ANGLE, 360, 0.5);
            t.DataItemEntry((uint)analog_output.AM_POWER_SLOW, 50, 0);
            t.DataItemEntry((uint)analog_output.AM_TEMP_SHAFT, 150, 0);
            t.DataItemEntry(0x80000000, 10, 0);
            Assert.Equal(new uint[] { 1000, 2500, 720, 1000, 100, 0 }, Enumerable.Range(0, 6).Select(i => t.getdatatickmax(i)));
            Assert.Equal(new double[] { 0.2, 1, 0.5, 0.05, 1.5, 0 }, Enumerable.Range(0, 6).Select(i => t.getdatatickamount(i)));
        }
    }
}
