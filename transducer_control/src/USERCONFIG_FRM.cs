/*
 * Holds one ST_TRANSDUCER for the form's whole life. The constructor gives the analog and limits
 * controls the speed mode and ranges, then loads the stored user block into them if it is valid.
 * It then hooks the LED control and shows the form as an MDI child. Upload reads the block again,
 * copies the control values into its user section and sends it. LED requests go out as switch
 * codes and are then read back through STATUSINFO. Disposing the form also reports its closing to
 * Form_Loader.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using tran_base;
using tran_ctrls;

namespace transducer_control
{
    public class USERCONFIG_FRM : Form
    {
        private ST_TRANSDUCER STTMP;

        private USERCFG_ANALOG_CTRL analog_ctrl;

        private Limits_CFG limits_cfg;

        private led_io_ctrl led_ctrl;

        private Button upload_but;

        private IContainer components;

        /// <summary>
        /// Shows the user block of the connected transducer when it is valid, the defaults with a
        /// message otherwise, and the LED state the transducer reports.
        /// </summary>
        public unsafe USERCONFIG_FRM(Form MyParent)
        {
            InitializeComponent();
            STTMP = new ST_TRANSDUCER();
            // Both controls get their speed mode and ranges before any values are loaded, so they
            // are set up even when the user block is rejected below.
            limits_cfg.setproperties(STTMP.is_speed(), (uint)STTMP.V3INTERNALS->main.torque_range, STTMP.V3INTERNALS->main.speed_range);
            // Angles are offered in half-degree steps.
            analog_ctrl.setup(STTMP.is_speed(), STTMP.V3INTERNALS->main.torque_unit, 0.5, STTMP.V3INTERNALS->main.torque_range, STTMP.V3INTERNALS->main.speed_range);
            // User_Valid returns 0 for a usable block. On any other result the controls keep
            // whatever values setup gave them.
            if (STTMP.User_Valid() == 0)
            {
                analog_ctrl.set_analog(&STTMP.V3INTERNALS->V2User.Analog);
                limits_cfg.set_limit(&STTMP.V3INTERNALS->V2User.Limits);
            }
            else
            {
                MessageBox.Show("User settings not valid, defaults shown", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            // The handler is attached before the first showleds, so any later request both sends
            // and refreshes.
            led_ctrl.led_change_req += led_ctrl_led_change_req;
            showleds();
            // MdiParent is set before Show, so the form opens inside the parent window.
            MdiParent = MyParent;
            Show();
        }

        /// <summary>
        /// Runs only from Dispose when disposing is true.
        /// </summary>
        private void ReleaseComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
            Form_Loader.frmclosed(2u);
            GC.KeepAlive(this);
        }

        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            analog_ctrl = new USERCFG_ANALOG_CTRL();
            limits_cfg = new Limits_CFG();
            // Firmware 6.0.0 and later drive the four-colour LED, earlier firmware the on/off and
            // colour pair.
            if (ST_TRANSDUCER.FimwareCompatible(0x600) != 0)
            {
                led_ctrl = new led_io_r6_ctrl();
            }
            else
            {
                led_ctrl = new led_io_r5_ctrl();
            }
            upload_but = new Button();
            SuspendLayout();
            analog_ctrl.Location = new Point(3, 3);
            analog_ctrl.Name = "analog_ctrl";
            analog_ctrl.TabIndex = 0;
            limits_cfg.Location = new Point(535, 3);
            limits_cfg.Name = "limits_cfg";
            limits_cfg.TabIndex = 1;
            led_ctrl.Location = new Point(13, 335);
            led_ctrl.Name = "led_ctrl";
            led_ctrl.TabIndex = 2;
            upload_but.Location = new Point(538, 322);
            upload_but.Name = "upload_but";
            upload_but.Size = new Size(458, 23);
            upload_but.TabIndex = 3;
            upload_but.Text = "Upload User Configuration";
            upload_but.UseVisualStyleBackColor = true;
            upload_but.Click += upload_but_Click;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1004, 445);
            Controls.Add(upload_but);
            Controls.Add(led_ctrl);
            Controls.Add(limits_cfg);
            Controls.Add(analog_ctrl);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "USERCONFIG_FRM";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "User Configuration";
            ResumeLayout(false);
        }

        /// <summary>
        /// Nothing is sent while the limits fail their check; its message is shown instead.
        /// </summary>
        private unsafe void upload_but_Click(object sender, EventArgs e)
        {
            string limerr = "";
            if (!limits_cfg.validatedata(ref limerr))
            {
                MessageBox.Show(limerr, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                // The block is read again so that what another window stored meanwhile (CAN v1)
                // is sent back unchanged.
                STTMP.GET_V3Internals();
                // Only the Analog and Limits parts of the freshly read block are overwritten. The
                // rest goes back as it was read.
                analog_ctrl.get_analog(&STTMP.V3INTERNALS->V2User.Analog);
                limits_cfg.get_setget_limit(&STTMP.V3INTERNALS->V2User.Limits);
                // The return code from sending the block is passed straight to the shared upload
                // message.
                uint retcode = STTMP.SET_User();
                ST_TRANSDUCER.st_status_cfgupload_message(retcode, 1, Text, "User Configuration");
            }
            GC.KeepAlive(this);
        }

        private void led_ctrl_led_change_req(ushort code)
        {
            // The requested code is sent as it is. The display is then updated from what the
            // transducer reports.
            STTMP.SET_Switches(code);
            showleds();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The LED control shows the switches the transducer reports, not the request.
        /// </summary>
        private unsafe void showleds()
        {
            ST_TranStatus status;
            // A nonzero result leaves the LED control showing its previous colours.
            if (ST_TRANSDUCER.STATUSINFO(&status) == 0)
            {
                led_ctrl.setcolour(status.switches);
            }
            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            try
            {
                if (disposing)
                {
                    ReleaseComponents();
                }
            }
            finally
            {
                // Because this sits in finally, the base form is disposed even if
                // ReleaseComponents throws.
                base.Dispose(disposing);
            }
        }
    }
}
