using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using tran_base;
using tran_ctrls;
using Xunit;

namespace transducer_control.tests
{
    [Collection("device")]
    public unsafe class user_config_tests
    {
        static T ctl<T>(Control c, string name) where T : Control
        {
            return (T)c.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Runs action and closes each message box it shows; returns the boxes' captions.
        /// </summary>
        static string close_boxes(Action action)
        {
            string seen = "";
            Timer t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                foreach (Form f in new ArrayList(Application.OpenForms))
                    if (f.Modal) { seen += f.Text; f.Close(); }
            };
            t.Start();
            action();
            t.Dispose();
            return seen;
        }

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
            Assert.Equal(0u, ST_TRANSDUCER.Open_Device(1));
            ST_TRANSDUCER orig = new ST_TRANSDUCER();
            Form mdi = new Form { IsMdiContainer = true };
            mdi.Show();
            try
            {
                USERCONFIG_FRM frm = new USERCONFIG_FRM(mdi);
                ctl<ANSCombo_CTRL>(frm, "dataselect_anscb").ANALOGOPTION = (uint)analog_output.AM_SPEED_FAST;
                ctl<ComboBox>(frm, "Data_Range_CB").SelectedIndex = 1;
                ctl<TrackBar>(frm, "DRange_From_BAR").Value = 1000;
                ctl<TrackBar>(frm, "DRange_TO_BAR").Value = 9000;
                ctl<ComboBox>(frm, "Voltage_Scale_Select_CB").SelectedIndex = 7;
                ctl<TrackBar>(frm, "ZOffset_BAR").Value = 20;
                ctl<TrackBar>(frm, "VSwing_BAR").Value = 60;
                ctl<CheckBox>(frm, "Unipolar_CHB").Checked = true;
                ctl<CheckBox>(frm, "Limit_Enable_CHB").Checked = true;
                ctl<RadioButton>(frm, "SFRB").Checked = true;
                ctl<CheckBox>(frm, "Limit_Low_CHB").Checked = true;
                ctl<CheckBox>(frm, "Limit_High_CHB").Checked = true;
                ctl<TrackBar>(frm, "Limit_Low_TBAR").Value = 20;
                ctl<TrackBar>(frm, "Limit_High_TBAR").Value = 80;
                ctl<RadioButton>(frm, "ACTIVEL_RB").Checked = true;
                ctl<TrackBar>(frm, "LimitDelay_TBAR").Value = 5;
                ctl<CheckBox>(frm, "areset_cb").Checked = true;
                ctl<CheckBox>(frm, "timeout_cb").Checked = true;
                ctl<TrackBar>(frm, "timeout_bar").Value = 30;
                Assert.Equal("User Configuration", close_boxes(() => ctl<Button>(frm, "upload_but").PerformClick()));
                frm.Dispose();

                ST_TRANSDUCER x = new ST_TRANSDUCER();
                Assert.Equal(0u, x.User_Valid());
                Assert.Equal(0x1000u, x.V3INTERNALS->V2User.Analog.dataid);
                Assert.Equal(0x200 | 2 | 4 | 0x10 | 0x20 | 0x40, x.V3INTERNALS->V2User.Limits.flags);
                Assert.Equal(8000f, x.V3INTERNALS->V2User.Limits.high);
                Assert.Equal(2000f, x.V3INTERNALS->V2User.Limits.low);

                frm = new USERCONFIG_FRM(mdi);
                Assert.Equal((uint)analog_output.AM_SPEED_FAST, ctl<ANSCombo_CTRL>(frm, "dataselect_anscb").ANALOGOPTION);
                Assert.Equal(1, ctl<ComboBox>(frm, "Data_Range_CB").SelectedIndex);
                Assert.Equal(1000, ctl<TrackBar>(frm, "DRange_From_BAR").Value);
                Assert.Equal(9000, ctl<TrackBar>(frm, "DRange_TO_BAR").Value);
                Assert.Equal(7, ctl<ComboBox>(frm, "Voltage_Scale_Select_CB").SelectedIndex);
                Assert.Equal(20, ctl<TrackBar>(frm, "ZOffset_BAR").Value);
                Assert.Equal(60, ctl<TrackBar>(frm, "VSwing_BAR").Value);
                Assert.True(ctl<CheckBox>(frm, "Unipolar_CHB").Checked);
                Assert.True(ctl<RadioButton>(frm, "SFRB").Checked);
                Assert.Equal(20, ctl<TrackBar>(frm, "Limit_Low_TBAR").Value);
                Assert.Equal(80, ctl<TrackBar>(frm, "Limit_High_TBAR").Value);
                Assert.Equal("8000", ctl<TextBox>(frm, "Limit_High_TB").Text);
                Assert.True(ctl<RadioButton>(frm, "ACTIVEL_RB").Checked);
                Assert.Equal(5, ctl<TrackBar>(frm, "LimitDelay_TBAR").Value);
                Assert.True(ctl<CheckBox>(frm, "areset_cb").Checked);
                Assert.Equal(30, ctl<TrackBar>(frm, "timeout_bar").Value);
                frm.Dispose();
            }
            finally
            {
                orig.SET_User();
                mdi.Dispose();
            }
        }

        [Fact]
        public void limits_too_close_are_refused_with_their_message()
        {
            Assert.Equal(0u, ST_TRANSDUCER.Open_Device(1));
            byte[] before = user_block();
            Form mdi = new Form { IsMdiContainer = true };
            mdi.Show();
            USERCONFIG_FRM frm = new USERCONFIG_FRM(mdi);
            ctl<CheckBox>(frm, "Limit_Enable_CHB").Checked = true;
            ctl<CheckBox>(frm, "Limit_Low_CHB").Checked = true;
            ctl<CheckBox>(frm, "Limit_High_CHB").Checked = true;
            ctl<TrackBar>(frm, "Limit_Low_TBAR").Value = 30;
            ctl<TrackBar>(frm, "Limit_High_TBAR").Value = 39;
            string err = "";
            Assert.False(ctl<Limits_CFG>(frm, "limits_cfg").validatedata(ref err));
            Assert.Equal("Low to High difference must be greater than 10% of FSD", err);
            Assert.Equal("User Configuration", close_boxes(() => ctl<Button>(frm, "upload_but").PerformClick()));
            Assert.Equal(before, user_block());
            mdi.Dispose();
        }

        [Fact]
        public void led_request_reaches_the_transducer_and_shows_its_report()
        {
            Assert.Equal(0u, ST_TRANSDUCER.Open_Device(1));
            ST_TranStatus ss;
            ST_TRANSDUCER.STATUSINFO(&ss);
            ushort prev = ss.switches;
            Form mdi = new Form { IsMdiContainer = true };
            USERCONFIG_FRM frm = new USERCONFIG_FRM(mdi);
            try
            {
                ctl<RadioButton>(frm, "SYSIO_LED_GRN_rb").Checked = true;
                ST_TRANSDUCER.STATUSINFO(&ss);
                Assert.Equal(0x0C, ss.switches);
                Assert.Equal(Color.Green, ctl<PictureBox>(frm, "SYSIO_LED_PB").BackColor);
            }
            finally
            {
                new ST_TRANSDUCER().SET_Switches(prev);
                mdi.Dispose();
            }
        }

        [Fact]
        public void speed_outputs_are_offered_only_with_speed()
        {
            try
            {
                Assert.Equal(0u, ST_TRANSDUCER.Open_Device(2));
                Form mdi = new Form { IsMdiContainer = true };
                Assert.Equal(10, ctl<ANSCombo_CTRL>(new USERCONFIG_FRM(mdi), "dataselect_anscb").Items.Count);
                Assert.Equal(0u, ST_TRANSDUCER.Open_Device(1));
                Assert.Equal(21, ctl<ANSCombo_CTRL>(new USERCONFIG_FRM(mdi), "dataselect_anscb").Items.Count);
                mdi.Dispose();
            }
            finally
            {
                ST_TRANSDUCER.Open_Device(1);
            }
        }
    }
}
