/*
 * Edits the v1 CAN bus settings held in a transducer's user template through the Flags,
 * CAN_Baudrate, CAN_Format, ID and rate fields. On load, the template values are copied into the
 * controls only when the CAN flag is set. The upload button checks the baud rate and the three
 * message controls, writes every field back, and then calls SET_User. The baud rate control and
 * the format radio buttons push their choice into the torque, speed and zero message controls. The
 * constructor shows the form as an MDI child, and Dispose reports the close to Form_Loader.
 */
namespace transducer_control
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.IO.Ports;
    using tran_base;
    using tran_ctrls;

    public partial class canbuscfgv1_frm : System.Windows.Forms.Form
    {
        // user template flags
        private const int USER_CAN_ON = 0x0080;
        /// <summary>
        /// These are bits of the template's Flags word. The CAN bit decides whether the load reads
        /// the template at all, and the big endian bit picks the byte order radio button.
        /// </summary>
        private const int USER_CAN_BIGENDIAN = 0x0100;

        private bool speed_enabled;

        private GroupBox canend_gb;
        private RadioButton bigend_rb;
        private RadioButton littleend_rb;
        private GroupBox canform_gb;
        private RadioButton canform_ascii_rb;
        private RadioButton canform_fixed_rb;
        private RadioButton canform_float_rb;
        private TabControl can_tabs;
        private TabPage cantrq_tab;
        private canbus_ctrl cantrq_canctrl;
        private TabPage canspd_tab;
        private canbus_ctrl canspd_canctrl;
        private TabPage canzero_tab;
        private canbus_ctrl canzero_canctrl;
        private Label label1;
        private canbus_baudrate_ctrl br_cbbr;
        private Button upldcfg_but;
        private System.ComponentModel.Container components = null;

        public canbuscfgv1_frm(System.Windows.Forms.Form MyParent)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            speed_enabled = false;
            // The parent is set and the form shown right away, so constructing the form is enough
            // to display it.
            MdiParent = MyParent;
            Show();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
                // This runs only on explicit disposal, after the container is released, and passes
                // Form_Loader the literal 33554432u.
                Form_Loader.frmclosed(33554432u);
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.canend_gb = new System.Windows.Forms.GroupBox();
            this.bigend_rb = new System.Windows.Forms.RadioButton();
            this.littleend_rb = new System.Windows.Forms.RadioButton();
            this.canform_gb = new System.Windows.Forms.GroupBox();
            this.canform_ascii_rb = new System.Windows.Forms.RadioButton();
            this.canform_fixed_rb = new System.Windows.Forms.RadioButton();
            this.canform_float_rb = new System.Windows.Forms.RadioButton();
            this.can_tabs = new System.Windows.Forms.TabControl();
            this.cantrq_tab = new System.Windows.Forms.TabPage();
            this.cantrq_canctrl = new canbus_ctrl();
            this.canspd_tab = new System.Windows.Forms.TabPage();
            this.canspd_canctrl = new canbus_ctrl();
            this.canzero_tab = new System.Windows.Forms.TabPage();
            this.canzero_canctrl = new canbus_ctrl();
            this.label1 = new System.Windows.Forms.Label();
            this.br_cbbr = new canbus_baudrate_ctrl();
            this.upldcfg_but = new System.Windows.Forms.Button();
            this.canend_gb.SuspendLayout();
            this.canform_gb.SuspendLayout();
            this.can_tabs.SuspendLayout();
            this.cantrq_tab.SuspendLayout();
            this.canspd_tab.SuspendLayout();
            this.canzero_tab.SuspendLayout();
            this.SuspendLayout();
            // 
            // canend_gb
            // 
            this.canend_gb.Controls.Add(this.bigend_rb);
            this.canend_gb.Controls.Add(this.littleend_rb);
            this.canend_gb.Location = new System.Drawing.Point(266, 82);
            this.canend_gb.Name = "canend_gb";
            this.canend_gb.Size = new System.Drawing.Size(183, 49);
            this.canend_gb.TabIndex = 26;
            this.canend_gb.TabStop = false;
            this.canend_gb.Text = "Endianness";
            // 
            // bigend_rb
            // 
            this.bigend_rb.AutoSize = true;
            this.bigend_rb.Location = new System.Drawing.Point(98, 19);
            this.bigend_rb.Name = "bigend_rb";
            this.bigend_rb.Size = new System.Drawing.Size(76, 17);
            this.bigend_rb.TabIndex = 1;
            this.bigend_rb.TabStop = true;
            this.bigend_rb.Text = "Big Endian";
            this.bigend_rb.UseVisualStyleBackColor = true;
            // 
            // littleend_rb
            // 
            this.littleend_rb.AutoSize = true;
            this.littleend_rb.Checked = true;
            this.littleend_rb.Location = new System.Drawing.Point(9, 19);
            this.littleend_rb.Name = "littleend_rb";
            this.littleend_rb.Size = new System.Drawing.Size(83, 17);
            this.littleend_rb.TabIndex = 0;
            this.littleend_rb.TabStop = true;
            this.littleend_rb.Text = "Little Endian";
            this.littleend_rb.UseVisualStyleBackColor = true;
            // 
            // canform_gb
            // 
            this.canform_gb.Controls.Add(this.canform_ascii_rb);
            this.canform_gb.Controls.Add(this.canform_fixed_rb);
            this.canform_gb.Controls.Add(this.canform_float_rb);
            this.canform_gb.Location = new System.Drawing.Point(15, 82);
            this.canform_gb.Name = "canform_gb";
            this.canform_gb.Size = new System.Drawing.Size(245, 49);
            this.canform_gb.TabIndex = 25;
            this.canform_gb.TabStop = false;
            this.canform_gb.Text = "Output Format";
            // 
            // canform_ascii_rb
            // 
            this.canform_ascii_rb.AutoSize = true;
            this.canform_ascii_rb.Location = new System.Drawing.Point(187, 19);
            this.canform_ascii_rb.Name = "canform_ascii_rb";
            this.canform_ascii_rb.Size = new System.Drawing.Size(52, 17);
            this.canform_ascii_rb.TabIndex = 2;
            this.canform_ascii_rb.Text = "ASCII";
            this.canform_ascii_rb.UseVisualStyleBackColor = true;
            this.canform_ascii_rb.CheckedChanged += new System.EventHandler(this.canform_ascii_rb_CheckedChanged);
            // 
            // canform_fixed_rb
            // 
            this.canform_fixed_rb.AutoSize = true;
            this.canform_fixed_rb.Location = new System.Drawing.Point(104, 19);
            this.canform_fixed_rb.Name = "canform_fixed_rb";
            this.canform_fixed_rb.Size = new System.Drawing.Size(77, 17);
            this.canform_fixed_rb.TabIndex = 1;
            this.canform_fixed_rb.Text = "Fixed Point";
            this.canform_fixed_rb.UseVisualStyleBackColor = true;
            this.canform_fixed_rb.CheckedChanged += new System.EventHandler(this.canform_fixed_rb_CheckedChanged);
            // 
            // canform_float_rb
            // 
            this.canform_float_rb.AutoSize = true;
            this.canform_float_rb.Checked = true;
            this.canform_float_rb.Location = new System.Drawing.Point(9, 19);
            this.canform_float_rb.Name = "canform_float_rb";
            this.canform_float_rb.Size = new System.Drawing.Size(89, 17);
            this.canform_float_rb.TabIndex = 0;
            this.canform_float_rb.TabStop = true;
            this.canform_float_rb.Text = "Floating Point";
            this.canform_float_rb.UseVisualStyleBackColor = true;
            this.canform_float_rb.CheckedChanged += new System.EventHandler(this.canform_float_rb_CheckedChanged);
            // 
            // can_tabs
            // 
            this.can_tabs.Controls.Add(this.cantrq_tab);
            this.can_tabs.Controls.Add(this.canspd_tab);
            this.can_tabs.Controls.Add(this.canzero_tab);
            this.can_tabs.Location = new System.Drawing.Point(15, 165);
            this.can_tabs.Name = "can_tabs";
            this.can_tabs.SelectedIndex = 0;
            this.can_tabs.Size = new System.Drawing.Size(479, 155);
            this.can_tabs.TabIndex = 24;
            // 
            // cantrq_tab
            // 
            this.cantrq_tab.BackColor = System.Drawing.SystemColors.Control;
            this.cantrq_tab.Controls.Add(this.cantrq_canctrl);
            this.cantrq_tab.Location = new System.Drawing.Point(4, 22);
            this.cantrq_tab.Name = "cantrq_tab";
            this.cantrq_tab.Padding = new System.Windows.Forms.Padding(3);
            this.cantrq_tab.Size = new System.Drawing.Size(471, 129);
            this.cantrq_tab.TabIndex = 1;
            this.cantrq_tab.Text = "Torque";
            // 
            // cantrq_canctrl
            // 
            this.cantrq_canctrl.baud_rate = -1;
            this.cantrq_canctrl.enablefreq = true;
            this.cantrq_canctrl.freq = 0;
            this.cantrq_canctrl.Location = new System.Drawing.Point(5, 9);
            this.cantrq_canctrl.message_id = 0;
            this.cantrq_canctrl.messagename = "Torque";
            this.cantrq_canctrl.Name = "cantrq_canctrl";
            this.cantrq_canctrl.output_mode = 0;
            this.cantrq_canctrl.Size = new System.Drawing.Size(460, 110);
            this.cantrq_canctrl.TabIndex = 1;
            // 
            // canspd_tab
            // 
            this.canspd_tab.BackColor = System.Drawing.SystemColors.Control;
            this.canspd_tab.Controls.Add(this.canspd_canctrl);
            this.canspd_tab.Location = new System.Drawing.Point(4, 22);
            this.canspd_tab.Name = "canspd_tab";
            this.canspd_tab.Padding = new System.Windows.Forms.Padding(3);
            this.canspd_tab.Size = new System.Drawing.Size(471, 129);
            this.canspd_tab.TabIndex = 0;
            this.canspd_tab.Text = "Speed";
            // 
            // canspd_canctrl
            // 
            this.canspd_canctrl.baud_rate = -1;
            this.canspd_canctrl.enablefreq = true;
            this.canspd_canctrl.freq = 0;
            this.canspd_canctrl.Location = new System.Drawing.Point(5, 9);
            this.canspd_canctrl.message_id = 0;
            this.canspd_canctrl.messagename = "Speed";
            this.canspd_canctrl.Name = "canspd_canctrl";
            this.canspd_canctrl.output_mode = 0;
            this.canspd_canctrl.Size = new System.Drawing.Size(460, 110);
            this.canspd_canctrl.TabIndex = 1;
            // 
            // canzero_tab
            // 
            this.canzero_tab.BackColor = System.Drawing.SystemColors.Control;
            this.canzero_tab.Controls.Add(this.canzero_canctrl);
            this.canzero_tab.Location = new System.Drawing.Point(4, 22);
            this.canzero_tab.Name = "canzero_tab";
            this.canzero_tab.Padding = new System.Windows.Forms.Padding(3);
            this.canzero_tab.Size = new System.Drawing.Size(471, 129);
            this.canzero_tab.TabIndex = 2;
            this.canzero_tab.Text = "Zero";
            // 
            // canzero_canctrl
            // 
            this.canzero_canctrl.baud_rate = -1;
            this.canzero_canctrl.enablefreq = false;
            this.canzero_canctrl.freq = 0;
            this.canzero_canctrl.Location = new System.Drawing.Point(5, 9);
            this.canzero_canctrl.message_id = 0;
            this.canzero_canctrl.messagename = "Zero";
            this.canzero_canctrl.Name = "canzero_canctrl";
            this.canzero_canctrl.output_mode = 0;
            this.canzero_canctrl.Size = new System.Drawing.Size(460, 110);
            this.canzero_canctrl.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 149);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(264, 13);
            this.label1.TabIndex = 21;
            this.label1.Text = "CAN Bus implementation uses 11bit Identifiers (1-2047)";
            // 
            // br_cbbr
            // 
            this.br_cbbr.baud_rate_index = -1;
            this.br_cbbr.Location = new System.Drawing.Point(15, 12);
            this.br_cbbr.Name = "br_cbbr";
            this.br_cbbr.Size = new System.Drawing.Size(484, 58);
            this.br_cbbr.TabIndex = 27;
            this.br_cbbr.update_selection += new System.EventHandler(this.br_cbbr_update_selection);
            // 
            // upldcfg_but
            // 
            this.upldcfg_but.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upldcfg_but.Location = new System.Drawing.Point(15, 326);
            this.upldcfg_but.Name = "upldcfg_but";
            this.upldcfg_but.Size = new System.Drawing.Size(475, 37);
            this.upldcfg_but.TabIndex = 28;
            this.upldcfg_but.Text = "Upload Configuration";
            this.upldcfg_but.Click += new System.EventHandler(this.upldcfg_but_Click);
            // 
            // canbuscfgv1_frm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(511, 376);
            this.Controls.Add(this.upldcfg_but);
            this.Controls.Add(this.br_cbbr);
            this.Controls.Add(this.canend_gb);
            this.Controls.Add(this.canform_gb);
            this.Controls.Add(this.can_tabs);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "canbuscfgv1_frm";
            this.Text = "CAN Bus Configuration v1";
            this.Load += new System.EventHandler(this.canbuscfgv1_frm_Load);
            this.canend_gb.ResumeLayout(false);
            this.canend_gb.PerformLayout();
            this.canform_gb.ResumeLayout(false);
            this.canform_gb.PerformLayout();
            this.can_tabs.ResumeLayout(false);
            this.cantrq_tab.ResumeLayout(false);
            this.canspd_tab.ResumeLayout(false);
            this.canzero_tab.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// The v1 settings live in the user template, the block canbuscfgv2_frm's legacy branch
        /// reads; they are shown only when its CAN flag is set. Baud rate and format come first,
        /// as the rate lists follow them.
        /// </summary>
        private unsafe void canbuscfgv1_frm_Load(object sender, EventArgs e)
        {
            ST_TRANSDUCER xdcr = new ST_TRANSDUCER();
            // Every read below goes through this pointer into the V1User template reached through
            // V3INTERNALS, which is why the method is unsafe.
            User_Template_V2* ut = &xdcr.V3INTERNALS->V1User;

            // For example, Flags 0x0180 passes this test, but 0x0100 fails it. In that case
            // nothing is loaded, and the controls keep the designer defaults: baud index -1,
            // floating point, little endian and IDs of 0.
            if ((ut->Flags & USER_CAN_ON) != 0)
            {
                br_cbbr.baud_rate_index = ut->CAN_Baudrate;
                // Setting Checked raises CheckedChanged, so the format handlers also update
                // output_mode and the endianness group here. Any CAN_Format other than ASCII or
                // fixed point leaves floating point checked.
                if (ut->CAN_Format == GlobalVars.CANBusCfgOutputFormStdASCII)
                {
                    canform_ascii_rb.Checked = true;
                }
                else if (ut->CAN_Format == GlobalVars.CANBusCfgOutputFormStdFixPt)
                {
                    canform_fixed_rb.Checked = true;
                }
                // A clear bit leaves Little Endian checked, as the designer set it.
                if ((ut->Flags & USER_CAN_BIGENDIAN) != 0)
                {
                    bigend_rb.Checked = true;
                }
                cantrq_canctrl.message_id = ut->DispCanID1;
                cantrq_canctrl.freq = ut->CAN_Rate1;
                canspd_canctrl.message_id = ut->DispCanID2;
                canspd_canctrl.freq = ut->CAN_Rate2;
                // The zero message gets only an ID: the template holds no rate for it, and its
                // frequency entry is disabled in the designer.
                canzero_canctrl.message_id = ut->CAN_Ctrl_ID;
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Each message reports its own faults; all of them are shown at once and nothing is sent.
        /// </summary>
        private unsafe void upldcfg_but_Click(object sender, EventArgs e)
        {
            // Faults are collected instead of stopping at the first one, so the user can correct
            // them all in one pass.
            error_check_track errors = new error_check_track("");
            string msgerr = "";
            ST_TRANSDUCER xdcr = new ST_TRANSDUCER();
            User_Template_V2* ut = &xdcr.V3INTERNALS->V1User;

            if (!br_cbbr.selection_valid())
            {
                errors.error_add("CAN Baud Rate not selected");
            }
            // The same msgerr string is passed by ref to each validate call and is added only when
            // that call returns false.
            foreach (canbus_ctrl msg in new canbus_ctrl[] { cantrq_canctrl, canspd_canctrl, canzero_canctrl })
            {
                if (!msg.validate(ref msgerr))
                {
                    errors.error_add(msgerr);
                }
            }

            if (errors.is_error())
            {
                MessageBox.Show(errors.error_str, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                ut->Flags = (ushort)((ut->Flags | USER_CAN_ON) & ~USER_CAN_BIGENDIAN);
                // The endian button is read even when ASCII is selected and the group is disabled,
                // so the bit follows whichever button was last checked.
                if (bigend_rb.Checked)
                {
                    ut->Flags |= USER_CAN_BIGENDIAN;
                }
                ut->CAN_Baudrate = (ushort)br_cbbr.baud_rate_index;
                if (canform_ascii_rb.Checked)
                {
                    ut->CAN_Format = GlobalVars.CANBusCfgOutputFormStdASCII;
                }
                else if (canform_fixed_rb.Checked)
                {
                    ut->CAN_Format = GlobalVars.CANBusCfgOutputFormStdFixPt;
                }
                else
                {
                    ut->CAN_Format = GlobalVars.CANBusCfgOutputFormStdFloat;
                }
                // These narrowing casts truncate silently, so the values depend on validate having
                // passed above.
                ut->DispCanID1 = (ushort)cantrq_canctrl.message_id;
                ut->CAN_Rate1 = (ushort)cantrq_canctrl.freq;
                ut->DispCanID2 = (ushort)canspd_canctrl.message_id;
                ut->CAN_Rate2 = (ushort)canspd_canctrl.freq;
                ut->CAN_Ctrl_ID = (ushort)canzero_canctrl.message_id;
                // The template is sent only after every field above is filled. SET_User's result
                // goes to the status helper together with the form title.
                ST_TRANSDUCER.st_status_cfgupload_message(xdcr.SET_User(), 1, Text, "CAN Bus Configuration");
            }
            GC.KeepAlive(this);
        }

        private void br_cbbr_update_selection(object sender, EventArgs e)
        {
            // A negative index, such as the designer's -1, is ignored, so the message controls
            // keep the last rate they were given.
            if (br_cbbr.baud_rate_index >= 0)
            {
                cantrq_canctrl.baud_rate = br_cbbr.baud_rate_index;
                canspd_canctrl.baud_rate = br_cbbr.baud_rate_index;
                canzero_canctrl.baud_rate = br_cbbr.baud_rate_index;
            }
            GC.KeepAlive(this);
        }

        private void canform_ascii_rb_CheckedChanged(object sender, EventArgs e)
        {
            // ASCII output turns off the endianness choice, and the other two format handlers turn
            // it back on.
            canend_gb.Enabled = false;
            cantrq_canctrl.output_mode = GlobalVars.CANBusCfgOutputFormStdASCII;
            canspd_canctrl.output_mode = GlobalVars.CANBusCfgOutputFormStdASCII;
            canzero_canctrl.output_mode = GlobalVars.CANBusCfgOutputFormStdASCII;
            GC.KeepAlive(this);
        }

        private void canform_fixed_rb_CheckedChanged(object sender, EventArgs e)
        {
            canend_gb.Enabled = true;
            cantrq_canctrl.output_mode = GlobalVars.CANBusCfgOutputFormStdFixPt;
            canspd_canctrl.output_mode = GlobalVars.CANBusCfgOutputFormStdFixPt;
            canzero_canctrl.output_mode = GlobalVars.CANBusCfgOutputFormStdFixPt;
            GC.KeepAlive(this);
        }

        private void canform_float_rb_CheckedChanged(object sender, EventArgs e)
        {
            canend_gb.Enabled = true;
            cantrq_canctrl.output_mode = GlobalVars.CANBusCfgOutputFormStdFloat;
            canspd_canctrl.output_mode = GlobalVars.CANBusCfgOutputFormStdFloat;
            canzero_canctrl.output_mode = GlobalVars.CANBusCfgOutputFormStdFloat;
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// CAN v1 output format codes, as canbus_ctrl.output_mode and the user template hold them.
    /// </summary>
    public static class GlobalVars
    {
        /// <summary>
        /// The same codes are stored in CAN_Format and in output_mode. Floating point, 0, is also
        /// what the upload writes when neither of the other buttons is checked.
        /// </summary>
        public const int CANBusCfgOutputFormStdFloat = 0;
        public const int CANBusCfgOutputFormStdFixPt = 1;
        public const int CANBusCfgOutputFormStdASCII = 2;
    }
}
