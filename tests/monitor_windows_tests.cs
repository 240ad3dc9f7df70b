/*
 * Builds each monitoring and settings window directly, mostly against simulated transducer 1, and
 * checks what it shows, what it saves and what it refuses. Timer-driven updates are forced either
 * by calling the tick handler by name or by pump, which runs the message loop for a set time so
 * that timers and the capture can progress. The zero offset and RSG tests put the old settings
 * back at the end, and the capture test reconnects the device it disconnects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using tran_base;
using Xunit;
using static transducer_control.tests.dialogs;

namespace transducer_control.tests
{
    /// <summary>
    /// Output Monitor, Transducer Status, Zero Offset, Data Capture, RSG Configuration and About,
    /// each opened as Form_Loader opens it, with simulated transducer 1 connected.
    /// </summary>
    [Collection("device")]
    public unsafe class monitor_windows_tests : window_tests
    {
        /// <summary>
        /// Keeps the message loop running for ms milliseconds, with 10 ms between passes, so timer
        /// ticks and posted updates are handled while the test waits; a plain Sleep would block
        /// them.
        /// </summary>
        static void pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        [Fact]
        public void monitor_shows_the_torque_and_the_angle_and_a_peak_reset_clears_the_peak()
        {
            OutputMonitor_FRM frm = new OutputMonitor_FRM(parent);
            try
            {
                // This is the form's own transducer object, so after each tick its DAT_B holds the
                // values the text boxes are compared with.
                ST_TRANSDUCER st = field<ST_TRANSDUCER>(frm, "STTMP");
                // Calling the timer handler directly runs one update without waiting for the
                // timer.
                call(frm, "Get_DAT_Tick", null, EventArgs.Empty);
                Assert.Equal(st.DAT_B->torque.ToString("0.000"), field<TextBox>(frm, "T_TB").Text);

                // Raising the simulated peak to 1000 must show on the next tick as 1000.000.
                SimDevice.Find(1).Peaks.torque_peak = 1000f;
                call(frm, "Get_DAT_Tick", null, EventArgs.Empty);
                Assert.Equal("1000.000", field<TextBox>(frm, "TP_TB").Text);

                field<Button>(frm, "RPEAK_BUT").PerformClick();
                call(frm, "Get_DAT_Tick", null, EventArgs.Empty);
                // After the reset, the peak is back near the current torque magnitude, within 0.1.
                Assert.True(st.DAT_B->torque_peak < Math.Abs(st.DAT_B->torque) + 0.1f);
                Assert.Equal(st.DAT_B->torque_peak.ToString("0.000"), field<TextBox>(frm, "TP_TB").Text);

                // The angle shown is the relative one, or with the box ticked the absolute one.
                Assert.Equal(st.DAT_B->degrees.ToString("0.00"), field<TextBox>(frm, "Adegrees_TB").Text);
                // The box changes the source only from the next tick on, hence the extra call.
                field<CheckBox>(frm, "Aabsdegrees_cb").Checked = true;
                call(frm, "Get_DAT_Tick", null, EventArgs.Empty);
                Assert.Equal(st.DAT_B->degrees_abs.ToString("0.00"), field<TextBox>(frm, "Adegrees_TB").Text);
            }
            finally { frm.Dispose(); }
        }

        [Fact]
        public void status_window_shows_the_status_and_the_overload_counts()
        {
            statuscode_FRM frm = new statuscode_FRM(parent);
            try
            {
                tran_ctrls.transtatus_ctrl ctrl = field<tran_ctrls.transtatus_ctrl>(frm, "transtat_ctrl");
                // The expected values come from simulated transducer 1's status and overload
                // records: both lights green, three torque overloads peaking at 24 Nm, and one
                // temperature overload at 86.25 °C.
                Assert.Equal(System.Drawing.Color.Green, field<PictureBox>(ctrl, "_speed_pb").BackColor);
                Assert.Equal(System.Drawing.Color.Green, field<PictureBox>(ctrl, "_errors_pb").BackColor);
                Assert.Equal("3", field<TextBox>(frm, "extrqcnt_tb").Text);
                Assert.Equal("24.000 Nm", field<TextBox>(frm, "extrqmax_tb").Text);
                Assert.Equal("1", field<TextBox>(frm, "extmpcnt_tb").Text);
                Assert.Equal("86.25 °C", field<TextBox>(frm, "extmpmax_tb").Text);
                Assert.Equal("Firmware Version 6.5.0 Build 12", field<TextBox>(frm, "firm_tb").Text);
                // The reload timer is running, so the window keeps refreshing while open.
                Assert.True(field<System.Windows.Forms.Timer>(frm, "statusreload").Enabled);
            }
            finally { frm.Dispose(); }
        }

        [Fact]
        public void saved_zero_offset_comes_back_and_text_is_refused()
        {
            zerooffset_frm frm = new zerooffset_frm(parent);
            // The original offset text is kept so the device can be set back at the end.
            string before = field<TextBox>(frm, "offset_tb").Text;
            field<TextBox>(frm, "offset_tb").Text = "1.250";
            Assert.Equal(new[] { "Zero Offset Upload Success" }, click(frm, "save_but"));
            // Disposing and building a new form makes the reload come from the device.
            frm.Dispose();

            frm = new zerooffset_frm(parent);
            try
            {
                Assert.Equal("1.250", field<TextBox>(frm, "offset_tb").Text);
                field<TextBox>(frm, "offset_tb").Text = "abc";
                Assert.Equal(new[] { "The offset must be a number" }, click(frm, "save_but"));
                // The refused text left the stored offset at 1.25.
                Assert.Equal(1.25f, new ST_TRANSDUCER().V3INTERNALS->cal.zero_offset);

                // Saving the original text puts the device back as it was.
                field<TextBox>(frm, "offset_tb").Text = before;
                click(frm, "save_but");
            }
            finally { frm.Dispose(); }
        }

        [Fact]
        public void capture_writes_stamped_records_and_stops_on_stop_and_on_error()
        {
            // Only unused temp names are wanted; the files are deleted so the capture creates them
            // itself.
            string file1 = Path.GetTempFileName(), file2 = Path.GetTempFileName();
            File.Delete(file1);
            File.Delete(file2);
            hs_capture_frm frm = new hs_capture_frm(parent);
            try
            {
                Assert.Equal("Torque and Speed", field<TextBox>(frm, "mode_tb").Text);
                // The rate and the track bar limit both follow the device's 4000.
                Assert.Equal("4000", field<TextBox>(frm, "rps_tb").Text);
                Assert.Equal(4000, field<TrackBar>(frm, "cap_tbar").Maximum);

                field<TextBox>(frm, "file_tb").Text = file1;
                // The 40 to 80 record range checked below is sized around about 600 ms of pumping
                // at this setting of 100.
                field<TrackBar>(frm, "cap_tbar").Value = 100;
                Button capctrl = field<Button>(frm, "capctrl_but");
                capctrl.PerformClick();
                pump(300);
                // Two readings 300 ms apart show the record count still rising while the capture
                // runs.
                uint first = uint.Parse(field<TextBox>(frm, "reccnt_tb").Text);
                pump(300);
                Assert.True(uint.Parse(field<TextBox>(frm, "reccnt_tb").Text) > first);
                capctrl.PerformClick();
                Assert.False(field<bool>(frm, "started"));
                Assert.Equal("Start", capctrl.Text);

                string[] lines = File.ReadAllLines(file1);
                Assert.StartsWith("Start Date/Time,", lines[0]);
                Assert.Equal("Time (ms),Torque (Nm),Speed (rpm)", lines[1]);
                Assert.StartsWith("End Date/Time,", lines[lines.Length - 1]);
                // Three lines are the start stamp, the column header and the end stamp; the rest
                // are records of time, torque and speed.
                Assert.InRange(lines.Length - 3, 40, 80);
                Assert.Equal(3, lines[2].Split(',').Length);

                // The transducer stops answering: the capture ends and reports it, and can start again.
                field<TextBox>(frm, "file_tb").Text = file2;
                capctrl.PerformClick();
                pump(100);
                // Disconnecting mid-capture makes the next read fail, and the boxes raised during
                // the following pump are collected.
                global::Module1.ST_Sim_Disconnect(1);
                List<string> shown = answering_boxes(() => pump(500));
                // The device is reconnected at once; finally repeats this in case an earlier step
                // throws.
                SimDevice.Find(1).Connected = true;
                Assert.Equal(new[] { "Capture mode returned an error" }, shown);
                Assert.False(field<bool>(frm, "started"));
                Assert.Equal("Start", capctrl.Text);
                // The second file is still closed off with an end stamp after the error.
                Assert.StartsWith("End Date/Time,", File.ReadAllLines(file2).Last());
            }
            finally
            {
                SimDevice.Find(1).Connected = true;
                frm.Dispose();
                File.Delete(file1);
                File.Delete(file2);
            }
        }

        [Fact]
        public void saved_rsg_settings_come_back_and_wrong_numbers_are_refused()
        {
            ST_TRANSDUCER st = new ST_TRANSDUCER();
            // A copy of the RSG settings struct, written back in finally through SET_rsgcfg.
            rsg_config saved = st.V3INTERNALS->rsgcfg;
            rsgcfg_frm frm = new rsgcfg_frm(parent);
            try
            {
                field<CheckBox>(frm, "invertuart_cb").Checked = true;
                field<CheckBox>(frm, "manc_bias_chb").Checked = true;
                field<RadioButton>(frm, "mcutemp_rb").Checked = true;
                field<Button>(frm, "adcload_but").PerformClick();
                string adc = field<TextBox>(frm, "adcoff_tb").Text;
                Assert.InRange(int.Parse(adc), 30 * 16, 32 * 16);
                field<TextBox>(frm, "temp_tb").Text = "31.5";
                Assert.Equal(new[] { "RSG Configuration Upload Success" }, click(frm, "save_but"));
                frm.Dispose();

                frm = new rsgcfg_frm(parent);
                Assert.True(field<CheckBox>(frm, "invertuart_cb").Checked);
                Assert.True(field<CheckBox>(frm, "manc_bias_chb").Checked);
                Assert.True(field<RadioButton>(frm, "mcutemp_rb").Checked);
                Assert.Equal(adc, field<TextBox>(frm, "adcoff_tb").Text);
                // The saved 31.5 comes back formatted to two decimals.
                Assert.Equal("31.50", field<TextBox>(frm, "temp_tb").Text);

                field<TextBox>(frm, "adcoff_tb").Text = "12x";
                field<TextBox>(frm, "temp_tb").Text = "400";
                // Both errors come in one message. The ADC range is that of a 16-bit value, and
                // the temperature range is the same span in hundredths.
                Assert.Equal(new[] { "ADC Offset must be a whole number from -32768 to 32767" + Environment.NewLine
                    + "Temperature must be a number from -327.68 to 327.67" },
                    click(frm, "save_but"));
                st.GET_V3Internals();
                // Reread from the device, 3150 is the saved 31.5 in hundredths, unchanged by the
                // refused save.
                Assert.Equal(3150, st.V3INTERNALS->MCURSG.CALERROR);
            }
            finally
            {
                frm.Dispose();
                st.V3INTERNALS->rsgcfg = saved;
                st.SET_rsgcfg();
            }
        }

        [Fact]
        public void rsg_options_follow_the_firmware()
        {
            // 6.2.0: no Manchester bias clone.
            Assert.Equal(0u, ST_TRANSDUCER.Open_Device(2));
            rsgcfg_frm frm = new rsgcfg_frm(parent);
            Assert.True(field<CheckBox>(frm, "invertuart_cb").Enabled);
            Assert.False(field<CheckBox>(frm, "manc_bias_chb").Enabled);
            frm.Dispose();

            // 5.4.0: the bias clone, but no UART invert.
            Assert.Equal(0u, ST_TRANSDUCER.Open_Device(1));
            // The version is set after Open_Device and before the form is built, and the checks
            // below are made right after construction.
            ST_TRANSDUCER.firmver->ver = 0x540;
            frm = new rsgcfg_frm(parent);
            Assert.False(field<CheckBox>(frm, "invertuart_cb").Enabled);
            Assert.True(field<CheckBox>(frm, "manc_bias_chb").Enabled);
            frm.Dispose();
        }

        [Fact]
        public void about_opens_with_the_version()
        {
            using (about_tc about = new about_tc())
            {
                // Show is called so that the form's Load handling runs before the checks.
                about.Show();
                Assert.StartsWith("v", field<Label>(about, "version_lab").Text);
                Assert.NotNull(field<PictureBox>(about, "pictureBox1").Image);
            }
        }
    }
}
