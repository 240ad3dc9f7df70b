/*
 * Tests of the user configuration window against the simulated transducer: uploaded settings come
 * back when the window opens again, limits that are too close are refused, the LED choice reaches
 * the device, and the output list depends on the device. A new ST_TRANSDUCER holds the settings
 * read when it is built, which the tests use both to check an upload and to save the state they
 * restore in finally. user_block takes a raw 228-byte snapshot so that comparing two snapshots
 * shows whether anything was written.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using tran_base;
using tran_ctrls;
using Xunit;
using static transducer_control.tests.dialogs;

namespace transducer_control.tests
{
    [Collection("device")]
    public unsafe class user_config_tests : window_tests
    {
        /// <summary>
        /// Copies the first 228 bytes of V3INTERNALS into a managed array, so two snapshots can be
        /// compared with Assert.Equal.
        /// </summary>
        static byte[] user_block()
        {
            ST_TRANSDUCER x = new ST_TRANSDUCER();
            byte[] b = new byte[228];
            System.Runtime.InteropServices.Marshal.Copy((IntPtr)x.V3INTERNALS, b, 0, 228);
            return b;
        }

        [Fact]
        public void uploaded_settings_come_back_when_the_window_opens_again()
        {
            // Taken before any change, so finally can write the transducer's own settings back.
            ST_TRANSDUCER orig = new ST_TRANSDUCER();
            try
            {
                USERCONFIG_FRM frm = new USERCONFIG_FRM(parent);
                control<ANSCombo_CTRL>(frm, "dataselect_anscb").ANALOGOPTION = (uint)analog_output.AM_SPEED_FAST;
                // Index 1 is the range that set_analog fills from the stored low and high. Without
                // it, the From and To bars would not come back.
                control<ComboBox>(frm, "Data_Range_CB").SelectedIndex = 1;
                control<TrackBar>(frm, "DRange_From_BAR").Value = 1000;
                control<TrackBar>(frm, "DRange_TO_BAR").Value = 9000;
                // Scale 7 is the one for which set_analog restores swing, zero offset and
                // unipolar. With any other scale, those three are not read back.
                control<ComboBox>(frm, "Voltage_Scale_Select_CB").SelectedIndex = 7;
                control<TrackBar>(frm, "ZOffset_BAR").Value = 20;
                control<TrackBar>(frm, "VSwing_BAR").Value = 60;
                control<CheckBox>(frm, "Unipolar_CHB").Checked = true;
                control<CheckBox>(frm, "Limit_Enable_CHB").Checked = true;
                control<RadioButton>(frm, "SFRB").Checked = true;
                control<CheckBox>(frm, "Limit_Low_CHB").Checked = true;
                control<CheckBox>(frm, "Limit_High_CHB").Checked = true;
                control<TrackBar>(frm, "Limit_Low_TBAR").Value = 20;
                control<TrackBar>(frm, "Limit_High_TBAR").Value = 80;
                control<RadioButton>(frm, "ACTIVEL_RB").Checked = true;
                control<TrackBar>(frm, "LimitDelay_TBAR").Value = 5;
                control<CheckBox>(frm, "areset_cb").Checked = true;
                control<CheckBox>(frm, "timeout_cb").Checked = true;
                control<TrackBar>(frm, "timeout_bar").Value = 30;
                // A CAN v1 upload made while the window is open is kept.
                ST_TRANSDUCER can = new ST_TRANSDUCER();
                can.V3INTERNALS->V1User.CAN_Ctrl_ID = 777;
                can.SET_User();
                // The upload shows exactly one box, titled "User Configuration".
                Assert.Equal(new[] { "User Configuration" }, click(frm, "upload_but", captions: true));
                frm.Dispose();

                ST_TRANSDUCER x = new ST_TRANSDUCER();
                Assert.Equal(777, x.V3INTERNALS->V1User.CAN_Ctrl_ID);
                Assert.Equal(0u, x.User_Valid());
                Assert.Equal(0x1000u, x.V3INTERNALS->V2User.Analog.dataid);
                Assert.Equal(0x200 | 2 | 4 | 0x10 | 0x20 | 0x40, x.V3INTERNALS->V2User.Limits.flags);
                // Limit bars at 80 and 20 come back as 8000 and 2000, which is 100 per bar step on
                // this transducer.
                Assert.Equal(8000f, x.V3INTERNALS->V2User.Limits.high);
                Assert.Equal(2000f, x.V3INTERNALS->V2User.Limits.low);

                // A new window reads its settings from the transducer, so each control below must
                // show the value that was uploaded.
                frm = new USERCONFIG_FRM(parent);
                Assert.Equal((uint)analog_output.AM_SPEED_FAST, control<ANSCombo_CTRL>(frm, "dataselect_anscb").ANALOGOPTION);
                Assert.Equal(1, control<ComboBox>(frm, "Data_Range_CB").SelectedIndex);
                Assert.Equal(1000, control<TrackBar>(frm, "DRange_From_BAR").Value);
                Assert.Equal(9000, control<TrackBar>(frm, "DRange_TO_BAR").Value);
                Assert.Equal(7, control<ComboBox>(frm, "Voltage_Scale_Select_CB").SelectedIndex);
                Assert.Equal(20, control<TrackBar>(frm, "ZOffset_BAR").Value);
                Assert.Equal(60, control<TrackBar>(frm, "VSwing_BAR").Value);
                Assert.True(control<CheckBox>(frm, "Unipolar_CHB").Checked);
                Assert.True(control<RadioButton>(frm, "SFRB").Checked);
                Assert.Equal(20, control<TrackBar>(frm, "Limit_Low_TBAR").Value);
                Assert.Equal(80, control<TrackBar>(frm, "Limit_High_TBAR").Value);
                // The text box shows the engineering value for bar position 80.
                Assert.Equal("8000", control<TextBox>(frm, "Limit_High_TB").Text);
                Assert.True(control<RadioButton>(frm, "ACTIVEL_RB").Checked);
                Assert.Equal(5, control<TrackBar>(frm, "LimitDelay_TBAR").Value);
                Assert.True(control<CheckBox>(frm, "areset_cb").Checked);
                Assert.Equal(30, control<TrackBar>(frm, "timeout_bar").Value);
                frm.Dispose();
            }
            finally
            {
                orig.SET_User();
            }
        }

        [Fact]
        public void limits_too_close_are_refused_with_their_message()
        {
            byte[] before = user_block();
            USERCONFIG_FRM frm = new USERCONFIG_FRM(parent);
            control<CheckBox>(frm, "Limit_Enable_CHB").Checked = true;
            control<CheckBox>(frm, "Limit_Low_CHB").Checked = true;
            control<CheckBox>(frm, "Limit_High_CHB").Checked = true;
            control<TrackBar>(frm, "Limit_Low_TBAR").Value = 30;
            // 39 - 30 = 9 bar steps, which is under the 10% gap the message asks for, so the
            // upload is refused.
            control<TrackBar>(frm, "Limit_High_TBAR").Value = 39;
            Assert.Equal(new[] { "Low to High difference must be greater than 10% of FSD" }, click(frm, "upload_but"));
            // An identical snapshot proves the refused upload wrote nothing.
            Assert.Equal(before, user_block());
        }

        [Fact]
        public void led_request_reaches_the_transducer_and_shows_its_report()
        {
            ST_TranStatus ss;
            ST_TRANSDUCER.STATUSINFO(&ss);
            ushort prev = ss.switches;
            USERCONFIG_FRM frm = new USERCONFIG_FRM(parent);
            try
            {
                // Checking the radio button sends the switches at once, with no upload click. The
                // picture box then shows the colour the device reports.
                control<RadioButton>(frm, "SYSIO_LED_GRN_rb").Checked = true;
                ST_TRANSDUCER.STATUSINFO(&ss);
                Assert.Equal(0x0C, ss.switches);
                Assert.Equal(Color.Green, control<PictureBox>(frm, "SYSIO_LED_PB").BackColor);
            }
            finally
            {
                // Restores the switches saved at the start, so later tests see the same LED state.
                new ST_TRANSDUCER().SET_Switches(prev);
            }
        }

        [Fact]
        public void speed_outputs_are_offered_only_with_speed()
        {
            Assert.Equal(0u, ST_TRANSDUCER.Open_Device(2));
            // Transducer 2 gives 10 items, the 8 torque and 2 temperature entries that setup lists
            // without speed.
            Assert.Equal(10, control<ANSCombo_CTRL>(new USERCONFIG_FRM(parent), "dataselect_anscb").Items.Count);
            Assert.Equal(0u, ST_TRANSDUCER.Open_Device(1));
            // Transducer 1 adds the 7 speed and 4 power items, which makes 21.
            Assert.Equal(21, control<ANSCombo_CTRL>(new USERCONFIG_FRM(parent), "dataselect_anscb").Items.Count);
        }
    }
}
