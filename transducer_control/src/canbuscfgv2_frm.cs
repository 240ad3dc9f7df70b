/*
 * Edits and uploads a device's CAN bus v2 configuration: baud rate, frame mode, transducer
 * protocol IDs, control ID, status message mode and up to four data channel rows. On Load,
 * loadindata reads the stored v2 configuration through ST_TRANSDUCER, or falls back to a legacy
 * user template when cancfgv2_Valid does not return 0. Rows are canbus_chan_v2_ctrl controls kept
 * in ch_list and shown in ch_pan, and the list index is each row's channel number and its slot in
 * the uploaded table. Any change to rows, baud rate, frame mode or status mode redraws a bandwidth
 * bar from the summed per-row bit rates. Upload builds a canbus_cfg_v2_tmp, gathers every
 * validation error, checks for repeated IDs and sends only when nothing failed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using tran_ctrls;
using tran_base;

namespace transducer_control
{
    public partial class canbuscfgv2_frm : Form
    {
        // form id reported to the form loader on close
        private const uint FF_DEV_CANBUSCFGV2 = 0x02000000;

        // configuration flags
        private const int CAN_CFG_V2_FLAG_XdcrMode = 0x0010;
        /// <summary>
        /// Extended frame has no named constant: it is bit 5 (0x0020), read with a shift in
        /// loadindata and set literally in upldcfg_but_Click.
        /// </summary>
        private const int CAN_CFG_V2_FLAG_StatusTime = 0x0040;
        private const int CAN_CFG_V2_FLAG_StatusOnErr = 0x0080;
        private const int CAN_CFG_V2_FLAG_StatusRtr = 0x0100;
        private const int CAN_CFG_V2_FLAG_CTRL = 0x0200;

        // legacy template flag
        private const int USER_CAN_ON = 0x0080;

        // data item types
        private const UInt32 DATA_ITEM_FLOAT = 1;
        /// <summary>
        /// Each type is a single bit, so keyitem tests them with a mask in the order float, fixed
        /// point, ASCII, and labels any other value Integer.
        /// </summary>
        private const UInt32 DATA_ITEM_FIXPOINT = 2;
        private const UInt32 DATA_ITEM_ASCII = 4;
        private const UInt32 DATA_ITEM_INTEGER = 8;

        //
        // list of channel controls
        //
        List<canbus_chan_v2_ctrl> ch_list;

        private GroupBox chan_gb;
        private Button plus_but;
        private Panel ch_pan;
        private Button rem_but;
        private canbus_baudrate_ctrl baudrate_ctrl;
        private Label bw_lab;
        private TextBox bw_tb;
        private PictureBox bw_pb;
        private Button upldcfg_but;
        private GroupBox br_gb;
        private GroupBox tranprot_gb;
        private Label trantxid_lab;
        private CheckBox tranproten_cb;
        private TextBox tranrxid_tb;
        private Label tranrxid_lab;
        private TextBox trantxid_tb;
        private PictureBox keyint_pb;
        private Label key_lab;
        private PictureBox keyfloat_pb;
        private PictureBox keyfp_pb;
        private PictureBox keyascii_pb;
        private TextBox ctrlid_tb;
        private Label ctrlid_lab;
        private CheckBox extframe_cb;
        private GroupBox op_gb;
        private GroupBox status_gb;
        private TextBox statusid_tb;
        private Label status_lab;
        private RadioButton status_enabled_rb;
        private RadioButton status_onerr_rb;
        private RadioButton status_disabled_rb;
        private Label validid_lab;
        private RadioButton status_rtr_rb;
        private CheckBox ctrliden_cb;
        private GroupBox control_gb;
        private System.ComponentModel.Container components = null;

        public canbuscfgv2_frm(Form MyParent)
        {
            InitializeComponent();
            ch_list = new List<canbus_chan_v2_ctrl>();
            // Baud rate changes share ch_update with channel rows, because the bandwidth
            // percentage divides by the selected rate.
            baudrate_ctrl.update_selection += ch_update;

            // default button choices
            status_disabled_rb.Checked = true;

            // Runs after InitializeComponent so validid_lab exists; it shows the standard-frame
            // range until loadindata or the user ticks extframe_cb.
            update_valid_ids();

            // Show raises Load, and canbuscfg_frm_Load is where stored data is read in, so the
            // form must be fully built before this point.
            MdiParent = MyParent;
            Show();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // Reports this form's id to Form_Loader only on an explicit dispose.
                Form_Loader.frmclosed(FF_DEV_CANBUSCFGV2);
                GC.KeepAlive(this);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds, positions and wires every control; the transducer protocol group and the
        /// transducer and control ID boxes start disabled, and the status ID box is enabled or
        /// disabled later by handle_status_mode.
        /// </summary>
        private void InitializeComponent()
        {
            this.chan_gb = new System.Windows.Forms.GroupBox();
            this.key_lab = new System.Windows.Forms.Label();
            this.keyfloat_pb = new System.Windows.Forms.PictureBox();
            this.keyfp_pb = new System.Windows.Forms.PictureBox();
            this.keyascii_pb = new System.Windows.Forms.PictureBox();
            this.keyint_pb = new System.Windows.Forms.PictureBox();
            this.bw_tb = new System.Windows.Forms.TextBox();
            this.bw_pb = new System.Windows.Forms.PictureBox();
            this.bw_lab = new System.Windows.Forms.Label();
            this.rem_but = new System.Windows.Forms.Button();
            this.plus_but = new System.Windows.Forms.Button();
            this.ch_pan = new System.Windows.Forms.Panel();
            this.baudrate_ctrl = new tran_ctrls.canbus_baudrate_ctrl();
            this.upldcfg_but = new System.Windows.Forms.Button();
            this.br_gb = new System.Windows.Forms.GroupBox();
            this.tranprot_gb = new System.Windows.Forms.GroupBox();
            this.tranrxid_tb = new System.Windows.Forms.TextBox();
            this.tranrxid_lab = new System.Windows.Forms.Label();
            this.trantxid_tb = new System.Windows.Forms.TextBox();
            this.trantxid_lab = new System.Windows.Forms.Label();
            this.tranproten_cb = new System.Windows.Forms.CheckBox();
            this.ctrlid_tb = new System.Windows.Forms.TextBox();
            this.ctrlid_lab = new System.Windows.Forms.Label();
            this.extframe_cb = new System.Windows.Forms.CheckBox();
            this.op_gb = new System.Windows.Forms.GroupBox();
            this.validid_lab = new System.Windows.Forms.Label();
            this.ctrliden_cb = new System.Windows.Forms.CheckBox();
            this.status_gb = new System.Windows.Forms.GroupBox();
            this.status_rtr_rb = new System.Windows.Forms.RadioButton();
            this.status_enabled_rb = new System.Windows.Forms.RadioButton();
            this.status_onerr_rb = new System.Windows.Forms.RadioButton();
            this.status_disabled_rb = new System.Windows.Forms.RadioButton();
            this.statusid_tb = new System.Windows.Forms.TextBox();
            this.status_lab = new System.Windows.Forms.Label();
            this.control_gb = new System.Windows.Forms.GroupBox();
            this.chan_gb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.keyfloat_pb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyfp_pb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyascii_pb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyint_pb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bw_pb)).BeginInit();
            this.br_gb.SuspendLayout();
            this.tranprot_gb.SuspendLayout();
            this.op_gb.SuspendLayout();
            this.status_gb.SuspendLayout();
            this.control_gb.SuspendLayout();
            this.SuspendLayout();
            // 
            // chan_gb
            // 
            this.chan_gb.Controls.Add(this.key_lab);
            this.chan_gb.Controls.Add(this.keyfloat_pb);
            this.chan_gb.Controls.Add(this.keyfp_pb);
            this.chan_gb.Controls.Add(this.keyascii_pb);
            this.chan_gb.Controls.Add(this.keyint_pb);
            this.chan_gb.Controls.Add(this.bw_tb);
            this.chan_gb.Controls.Add(this.bw_pb);
            this.chan_gb.Controls.Add(this.bw_lab);
            this.chan_gb.Controls.Add(this.rem_but);
            this.chan_gb.Controls.Add(this.plus_but);
            this.chan_gb.Controls.Add(this.ch_pan);
            this.chan_gb.Location = new System.Drawing.Point(12, 166);
            this.chan_gb.Name = "chan_gb";
            this.chan_gb.Size = new System.Drawing.Size(799, 432);
            this.chan_gb.TabIndex = 0;
            this.chan_gb.TabStop = false;
            this.chan_gb.Text = "Message Channels";
            // 
            // key_lab
            // 
            this.key_lab.AutoSize = true;
            this.key_lab.Location = new System.Drawing.Point(741, 231);
            this.key_lab.Name = "key_lab";
            this.key_lab.Size = new System.Drawing.Size(51, 13);
            this.key_lab.TabIndex = 11;
            this.key_lab.Text = "Data Key";
            this.key_lab.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // keyfloat_pb
            // 
            this.keyfloat_pb.Location = new System.Drawing.Point(737, 247);
            this.keyfloat_pb.Name = "keyfloat_pb";
            this.keyfloat_pb.Size = new System.Drawing.Size(60, 33);
            this.keyfloat_pb.TabIndex = 10;
            this.keyfloat_pb.TabStop = false;
            // 
            // keyfp_pb
            // 
            this.keyfp_pb.Location = new System.Drawing.Point(737, 279);
            this.keyfp_pb.Name = "keyfp_pb";
            this.keyfp_pb.Size = new System.Drawing.Size(60, 33);
            this.keyfp_pb.TabIndex = 9;
            this.keyfp_pb.TabStop = false;
            // 
            // keyascii_pb
            // 
            this.keyascii_pb.Location = new System.Drawing.Point(737, 311);
            this.keyascii_pb.Name = "keyascii_pb";
            this.keyascii_pb.Size = new System.Drawing.Size(60, 33);
            this.keyascii_pb.TabIndex = 8;
            this.keyascii_pb.TabStop = false;
            // 
            // keyint_pb
            // 
            this.keyint_pb.Location = new System.Drawing.Point(737, 343);
            this.keyint_pb.Name = "keyint_pb";
            this.keyint_pb.Size = new System.Drawing.Size(60, 33);
            this.keyint_pb.TabIndex = 7;
            this.keyint_pb.TabStop = false;
            // 
            // bw_tb
            // 
            this.bw_tb.BackColor = System.Drawing.SystemColors.Window;
            this.bw_tb.Location = new System.Drawing.Point(742, 403);
            this.bw_tb.Name = "bw_tb";
            this.bw_tb.ReadOnly = true;
            this.bw_tb.Size = new System.Drawing.Size(51, 20);
            this.bw_tb.TabIndex = 14;
            this.bw_tb.TabStop = false;
            this.bw_tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // bw_pb
            // 
            this.bw_pb.BackColor = System.Drawing.Color.White;
            this.bw_pb.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.bw_pb.Location = new System.Drawing.Point(9, 403);
            this.bw_pb.Name = "bw_pb";
            this.bw_pb.Size = new System.Drawing.Size(727, 20);
            this.bw_pb.TabIndex = 5;
            this.bw_pb.TabStop = false;
            // 
            // bw_lab
            // 
            this.bw_lab.AutoSize = true;
            this.bw_lab.Location = new System.Drawing.Point(6, 387);
            this.bw_lab.Name = "bw_lab";
            this.bw_lab.Size = new System.Drawing.Size(140, 13);
            this.bw_lab.TabIndex = 4;
            this.bw_lab.Text = "Estimated Bandwidth Usage";
            // 
            // rem_but
            // 
            this.rem_but.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rem_but.Location = new System.Drawing.Point(737, 78);
            this.rem_but.Name = "rem_but";
            this.rem_but.Size = new System.Drawing.Size(60, 60);
            this.rem_but.TabIndex = 11;
            this.rem_but.Text = "-";
            this.rem_but.UseVisualStyleBackColor = true;
            this.rem_but.Click += new System.EventHandler(this.rem_but_Click);
            // 
            // plus_but
            // 
            this.plus_but.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.plus_but.Location = new System.Drawing.Point(737, 19);
            this.plus_but.Name = "plus_but";
            this.plus_but.Size = new System.Drawing.Size(60, 60);
            this.plus_but.TabIndex = 10;
            this.plus_but.Text = "+";
            this.plus_but.UseVisualStyleBackColor = true;
            this.plus_but.Click += new System.EventHandler(this.plus_but_Click);
            // 
            // ch_pan
            // 
            this.ch_pan.BackColor = System.Drawing.SystemColors.ControlDark;
            this.ch_pan.Location = new System.Drawing.Point(6, 19);
            this.ch_pan.Name = "ch_pan";
            this.ch_pan.Size = new System.Drawing.Size(730, 357);
            this.ch_pan.TabIndex = 12;
            // 
            // baudrate_ctrl
            // 
            this.baudrate_ctrl.baud_rate_index = -1;
            this.baudrate_ctrl.Location = new System.Drawing.Point(6, 19);
            this.baudrate_ctrl.Name = "baudrate_ctrl";
            this.baudrate_ctrl.Size = new System.Drawing.Size(484, 58);
            this.baudrate_ctrl.TabIndex = 1;
            // 
            // upldcfg_but
            // 
            this.upldcfg_but.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upldcfg_but.Location = new System.Drawing.Point(12, 604);
            this.upldcfg_but.Name = "upldcfg_but";
            this.upldcfg_but.Size = new System.Drawing.Size(799, 37);
            this.upldcfg_but.TabIndex = 15;
            this.upldcfg_but.Text = "Upload Configuration";
            this.upldcfg_but.Click += new System.EventHandler(this.upldcfg_but_Click);
            // 
            // br_gb
            // 
            this.br_gb.Controls.Add(this.baudrate_ctrl);
            this.br_gb.Location = new System.Drawing.Point(12, 9);
            this.br_gb.Name = "br_gb";
            this.br_gb.Size = new System.Drawing.Size(500, 84);
            this.br_gb.TabIndex = 3;
            this.br_gb.TabStop = false;
            this.br_gb.Text = "Baud Rate";
            // 
            // tranprot_gb
            // 
            this.tranprot_gb.Controls.Add(this.tranrxid_tb);
            this.tranprot_gb.Controls.Add(this.tranrxid_lab);
            this.tranprot_gb.Controls.Add(this.trantxid_tb);
            this.tranprot_gb.Controls.Add(this.trantxid_lab);
            this.tranprot_gb.Controls.Add(this.tranproten_cb);
            this.tranprot_gb.Enabled = false;
            this.tranprot_gb.Location = new System.Drawing.Point(516, 9);
            this.tranprot_gb.Name = "tranprot_gb";
            this.tranprot_gb.Size = new System.Drawing.Size(295, 84);
            this.tranprot_gb.TabIndex = 4;
            this.tranprot_gb.TabStop = false;
            this.tranprot_gb.Text = "Transducer Protocol";
            // 
            // tranrxid_tb
            // 
            this.tranrxid_tb.Enabled = false;
            this.tranrxid_tb.Location = new System.Drawing.Point(175, 47);
            this.tranrxid_tb.Name = "tranrxid_tb";
            this.tranrxid_tb.Size = new System.Drawing.Size(100, 20);
            this.tranrxid_tb.TabIndex = 4;
            // 
            // tranrxid_lab
            // 
            this.tranrxid_lab.AutoSize = true;
            this.tranrxid_lab.Location = new System.Drawing.Point(121, 50);
            this.tranrxid_lab.Name = "tranrxid_lab";
            this.tranrxid_lab.Size = new System.Drawing.Size(36, 13);
            this.tranrxid_lab.TabIndex = 3;
            this.tranrxid_lab.Text = "RX ID";
            // 
            // trantxid_tb
            // 
            this.trantxid_tb.Enabled = false;
            this.trantxid_tb.Location = new System.Drawing.Point(175, 22);
            this.trantxid_tb.Name = "trantxid_tb";
            this.trantxid_tb.Size = new System.Drawing.Size(100, 20);
            this.trantxid_tb.TabIndex = 2;
            // 
            // trantxid_lab
            // 
            this.trantxid_lab.AutoSize = true;
            this.trantxid_lab.Location = new System.Drawing.Point(121, 25);
            this.trantxid_lab.Name = "trantxid_lab";
            this.trantxid_lab.Size = new System.Drawing.Size(35, 13);
            this.trantxid_lab.TabIndex = 1;
            this.trantxid_lab.Text = "TX ID";
            // 
            // tranproten_cb
            // 
            this.tranproten_cb.AutoSize = true;
            this.tranproten_cb.Location = new System.Drawing.Point(19, 38);
            this.tranproten_cb.Name = "tranproten_cb";
            this.tranproten_cb.Size = new System.Drawing.Size(59, 17);
            this.tranproten_cb.TabIndex = 0;
            this.tranproten_cb.Text = "Enable";
            this.tranproten_cb.UseVisualStyleBackColor = true;
            this.tranproten_cb.CheckedChanged += new System.EventHandler(this.tranproten_cb_CheckedChanged);
            // 
            // ctrlid_tb
            // 
            this.ctrlid_tb.Enabled = false;
            this.ctrlid_tb.Location = new System.Drawing.Point(93, 38);
            this.ctrlid_tb.Name = "ctrlid_tb";
            this.ctrlid_tb.Size = new System.Drawing.Size(84, 20);
            this.ctrlid_tb.TabIndex = 4;
            this.ctrlid_tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ctrlid_lab
            // 
            this.ctrlid_lab.AutoSize = true;
            this.ctrlid_lab.Location = new System.Drawing.Point(13, 41);
            this.ctrlid_lab.Name = "ctrlid_lab";
            this.ctrlid_lab.Size = new System.Drawing.Size(54, 13);
            this.ctrlid_lab.TabIndex = 5;
            this.ctrlid_lab.Text = "Control ID";
            // 
            // extframe_cb
            // 
            this.extframe_cb.AutoSize = true;
            this.extframe_cb.Location = new System.Drawing.Point(44, 19);
            this.extframe_cb.Name = "extframe_cb";
            this.extframe_cb.Size = new System.Drawing.Size(103, 17);
            this.extframe_cb.TabIndex = 2;
            this.extframe_cb.Text = "Extended Frame";
            this.extframe_cb.UseVisualStyleBackColor = true;
            this.extframe_cb.CheckedChanged += new System.EventHandler(this.extframe_cb_CheckedChanged);
            // 
            // op_gb
            // 
            this.op_gb.Controls.Add(this.validid_lab);
            this.op_gb.Controls.Add(this.extframe_cb);
            this.op_gb.Location = new System.Drawing.Point(12, 96);
            this.op_gb.Name = "op_gb";
            this.op_gb.Size = new System.Drawing.Size(185, 67);
            this.op_gb.TabIndex = 7;
            this.op_gb.TabStop = false;
            this.op_gb.Text = "Options";
            // 
            // validid_lab
            // 
            this.validid_lab.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.validid_lab.Location = new System.Drawing.Point(9, 43);
            this.validid_lab.Name = "validid_lab";
            this.validid_lab.Size = new System.Drawing.Size(167, 15);
            this.validid_lab.TabIndex = 7;
            this.validid_lab.Text = "Valid ID";
            this.validid_lab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ctrliden_cb
            // 
            this.ctrliden_cb.AutoSize = true;
            this.ctrliden_cb.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ctrliden_cb.Location = new System.Drawing.Point(12, 17);
            this.ctrliden_cb.Name = "ctrliden_cb";
            this.ctrliden_cb.Size = new System.Drawing.Size(95, 17);
            this.ctrliden_cb.TabIndex = 3;
            this.ctrliden_cb.Text = "Control Enable";
            this.ctrliden_cb.UseVisualStyleBackColor = true;
            this.ctrliden_cb.CheckedChanged += new System.EventHandler(this.ctrliden_cb_CheckedChanged);
            // 
            // status_gb
            // 
            this.status_gb.Controls.Add(this.status_rtr_rb);
            this.status_gb.Controls.Add(this.status_enabled_rb);
            this.status_gb.Controls.Add(this.status_onerr_rb);
            this.status_gb.Controls.Add(this.status_disabled_rb);
            this.status_gb.Controls.Add(this.statusid_tb);
            this.status_gb.Controls.Add(this.status_lab);
            this.status_gb.Location = new System.Drawing.Point(403, 96);
            this.status_gb.Name = "status_gb";
            this.status_gb.Size = new System.Drawing.Size(408, 67);
            this.status_gb.TabIndex = 8;
            this.status_gb.TabStop = false;
            this.status_gb.Text = "Status";
            // 
            // status_rtr_rb
            // 
            this.status_rtr_rb.AutoSize = true;
            this.status_rtr_rb.Location = new System.Drawing.Point(98, 41);
            this.status_rtr_rb.Name = "status_rtr_rb";
            this.status_rtr_rb.Size = new System.Drawing.Size(137, 17);
            this.status_rtr_rb.TabIndex = 8;
            this.status_rtr_rb.Text = "Remote Frame Request";
            this.status_rtr_rb.UseVisualStyleBackColor = true;
            this.status_rtr_rb.CheckedChanged += new System.EventHandler(this.status_rtr_rb_CheckedChanged);
            // 
            // status_enabled_rb
            // 
            this.status_enabled_rb.AutoSize = true;
            this.status_enabled_rb.Location = new System.Drawing.Point(5, 41);
            this.status_enabled_rb.Name = "status_enabled_rb";
            this.status_enabled_rb.Size = new System.Drawing.Size(92, 17);
            this.status_enabled_rb.TabIndex = 6;
            this.status_enabled_rb.Text = "Every Second";
            this.status_enabled_rb.UseVisualStyleBackColor = true;
            this.status_enabled_rb.CheckedChanged += new System.EventHandler(this.status_enabled_rb_CheckedChanged);
            // 
            // status_onerr_rb
            // 
            this.status_onerr_rb.AutoSize = true;
            this.status_onerr_rb.Location = new System.Drawing.Point(98, 17);
            this.status_onerr_rb.Name = "status_onerr_rb";
            this.status_onerr_rb.Size = new System.Drawing.Size(92, 17);
            this.status_onerr_rb.TabIndex = 7;
            this.status_onerr_rb.Text = "Send On Error";
            this.status_onerr_rb.UseVisualStyleBackColor = true;
            this.status_onerr_rb.CheckedChanged += new System.EventHandler(this.status_onerr_rb_CheckedChanged);
            // 
            // status_disabled_rb
            // 
            this.status_disabled_rb.AutoSize = true;
            this.status_disabled_rb.Location = new System.Drawing.Point(5, 18);
            this.status_disabled_rb.Name = "status_disabled_rb";
            this.status_disabled_rb.Size = new System.Drawing.Size(66, 17);
            this.status_disabled_rb.TabIndex = 5;
            this.status_disabled_rb.Text = "Disabled";
            this.status_disabled_rb.UseVisualStyleBackColor = true;
            this.status_disabled_rb.CheckedChanged += new System.EventHandler(this.status_disabled_rb_CheckedChanged);
            // 
            // statusid_tb
            // 
            this.statusid_tb.Location = new System.Drawing.Point(288, 26);
            this.statusid_tb.Name = "statusid_tb";
            this.statusid_tb.Size = new System.Drawing.Size(100, 20);
            this.statusid_tb.TabIndex = 9;
            this.statusid_tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // status_lab
            // 
            this.status_lab.AutoSize = true;
            this.status_lab.Location = new System.Drawing.Point(234, 29);
            this.status_lab.Name = "status_lab";
            this.status_lab.Size = new System.Drawing.Size(51, 13);
            this.status_lab.TabIndex = 7;
            this.status_lab.Text = "Status ID";
            // 
            // control_gb
            // 
            this.control_gb.Controls.Add(this.ctrlid_tb);
            this.control_gb.Controls.Add(this.ctrlid_lab);
            this.control_gb.Controls.Add(this.ctrliden_cb);
            this.control_gb.Location = new System.Drawing.Point(203, 96);
            this.control_gb.Name = "control_gb";
            this.control_gb.Size = new System.Drawing.Size(194, 67);
            this.control_gb.TabIndex = 9;
            this.control_gb.TabStop = false;
            this.control_gb.Text = "Control";
            // 
            // canbuscfgv2_frm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(821, 653);
            this.Controls.Add(this.control_gb);
            this.Controls.Add(this.status_gb);
            this.Controls.Add(this.op_gb);
            this.Controls.Add(this.tranprot_gb);
            this.Controls.Add(this.br_gb);
            this.Controls.Add(this.upldcfg_but);
            this.Controls.Add(this.chan_gb);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "canbuscfgv2_frm";
            this.Text = "CAN Bus Configuration v2";
            this.Load += new System.EventHandler(this.canbuscfg_frm_Load);
            this.chan_gb.ResumeLayout(false);
            this.chan_gb.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.keyfloat_pb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyfp_pb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyascii_pb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keyint_pb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bw_pb)).EndInit();
            this.br_gb.ResumeLayout(false);
            this.tranprot_gb.ResumeLayout(false);
            this.tranprot_gb.PerformLayout();
            this.op_gb.ResumeLayout(false);
            this.op_gb.PerformLayout();
            this.status_gb.ResumeLayout(false);
            this.status_gb.PerformLayout();
            this.control_gb.ResumeLayout(false);
            this.control_gb.PerformLayout();
            this.ResumeLayout(false);
        }

        //
        // when form is moved, generate the prompt bitmap again
        //
        private void gen_ch_plus_prompt()
        {
            Bitmap map;
            int h;
            RectangleF rf;
            Graphics g;

            // The bitmap is sized to ch_pan and used as its background, so the prompt only shows
            // while no row covers it: add_channel clears it, and Load and rem_but_Click draw it
            // again when ch_list is empty.
            map = new Bitmap(ch_pan.Width, ch_pan.Height);
            g = Graphics.FromImage(map);
            h = ch_pan.Height;
            rf = new RectangleF(0, 0, ch_pan.Width, h);
            Brush b = new SolidBrush(Color.DarkGray);
            Font f = new Font("Arial", 18, FontStyle.Bold);
            Brush b1 = new SolidBrush(Color.Black);
            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;
            sf.Alignment = StringAlignment.Center;

            g.FillRectangle(b, rf);
            g.DrawString("Press \"+\" to add Data Channels", f, b1, rf, sf);

            ch_pan.BackgroundImage = map;

            GC.KeepAlive(this);
        }

        private unsafe void plus_but_Click(object sender, EventArgs e)
        {
            // A null source gives a row with no preset values.
            add_channel(null);
        }

        /// <summary>
        /// Adds a channel row, loaded from src or empty when src is null. The device table has four
        /// channel slots, which is also what the panel shows.
        /// </summary>
        private unsafe void add_channel(candat_ch_tmp_v2* src)
        {
            canbus_chan_v2_ctrl chan;

            // The cap matches the four ch slots that upldcfg_but_Click fills by list index and
            // loadindata reads back.
            if (ch_list.Count < 4)
            {
                chan = new canbus_chan_v2_ctrl(src);
                // channel_num is the row's index in ch_list; rem_but_Click renumbers the rows
                // after removals so the numbers stay 0 to Count-1.
                chan.channel_num = (uint)ch_list.Count;
                // loadindata sets the frame mode before any channel exists, so each new channel
                // takes it here.
                chan.enhanced_id = extframe_cb.Checked;
                // Edits inside a row raise update_selection, which redraws the bandwidth bar.
                chan.update_selection += ch_update;
                ch_list.Add(chan);
                ch_pan.Controls.Add(chan);
                // A channel covers the add prompt.
                ch_pan.BackgroundImage = null;
                draw_bandwidth_bar();
            }
            else
            {
                MessageBox.Show("Only 4 channels can be specified",
                Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Shows one v1 message of the user template as a channel at the system capture rate:
        /// one fixed-point item, dataid being its data item. An ID of 0 is no message.
        /// </summary>
        private unsafe void add_legacychannel(uint id, int scale, uint qx, uint dataid)
        {
            // A new struct starts zeroed, so every field not set below, including the other data
            // items, stays 0.
            candat_ch_tmp_v2 chdat = new candat_ch_tmp_v2();

            if (id != 0)
            {
                chdat.Canid = id;
                // Legacy messages have no rate of their own, so the row is set to the system
                // sample rate.
                chdat.freq = (short)canbus_freq.SampleRate;
                chdat.dat0.dataid = dataid;
                chdat.dat0.format = (ushort)DATA_ITEM_FIXPOINT;
                chdat.dat0.Qx = (ushort)qx;
                chdat.dat0.scale = scale;
                add_channel(&chdat);
            }
        }

        private void rem_but_Click(object sender, EventArgs e)
        {
            int i, j;
            int Num_removed = 0;

            if (ch_list.Count > 0)
            {
                // i only advances when nothing is removed, because Remove shifts the next row into
                // index i. Example: rows 0,1,2 with 0 and 1 selected: two removals at i=0, then
                // the former row 2 is checked at i=0 and i becomes 1.
                for (i = 0; i < ch_list.Count; )
                {
                    if (ch_list[i].ctrl_selected)
                    {
                        // channel is going away
                        ch_list.Remove(ch_list[i]);
                        Num_removed++;
                    }
                    else
                        i++;
                }
                if (Num_removed > 0)
                {
                    // The panel is rebuilt from the survivors so each row gets its new channel_num
                    // in list order.
                    ch_pan.Controls.Clear();

                    for (j = 0; j < ch_list.Count; j++)
                    {
                        ch_list[j].channel_num = (uint)j;
                        ch_pan.Controls.Add(ch_list[j]);
                    }

                    if (ch_list.Count == 0)
                        gen_ch_plus_prompt();
                }
                else 
                {
                    if (ch_list.Count > 0)
                    {
                        MessageBox.Show("Select channel checkbox, then click remove",
                        Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }              
                }
            }            

            // Runs on every click, including when nothing was removed.
            draw_bandwidth_bar();
        }

        private float get_bw_usage()
        {
            // Sum of each row's bitspersec, plus a status message when one is sent.
            UInt32 estimated_use = 0;
            int i;

            for (i = 0; i < ch_list.Count; i++)
            {
                estimated_use = ch_list[i].bitspersec() + estimated_use;
            }

            // Status every second or on error adds 32 plus 47 bits for standard or 67 for extended
            // frames; remote frame request and disabled add nothing.
            if (status_enabled_rb.Checked || status_onerr_rb.Checked)
            {
                // try and add in the status messages
                estimated_use = estimated_use + 32 + (!extframe_cb.Checked ? 47u : 67u);
            }

            // Percentage of the bus: for 500000 bps and 50000 estimated bits, 100 / 500000 * 50000
            // = 10.0. A rate of 0 returns 0, which clears the bar instead of dividing by zero.
            if (baudrate_ctrl.get_baudrate_bps() != 0)
            {
                return (float)((100.0 / (float)baudrate_ctrl.get_baudrate_bps()) * (float)estimated_use);
            }
            else
            {                               
                return 0;
            }
        }

        private void draw_bandwidth_bar()
        {
            float bw;
            // The old image is kept so it can be disposed only after bw_pb no longer shows it.
            Image old = bw_pb.Image;

            RectangleF rf;
            rf = new RectangleF();
  
            bw = get_bw_usage();

            // Only a positive usage draws a bar and updates the percentage text.
            if (bw > 0)
            {
                Bitmap map;
                int h;

                Graphics g;
                Brush b;

                map = new Bitmap(bw_pb.Width, bw_pb.Height);
                g = Graphics.FromImage(map);

                double bwx = Math.Round(bw, 1);
                bw_tb.Text = bwx.ToString("0.0") + "%";

                // Up to 90 percent is green, above 90 and below 100 is orange, both drawn in
                // proportion: for a 727 pixel box and 45 percent the bar is 727 / 100 * 45 =
                // 327.15 wide. 100 or more is a full-width red bar.
                if (bw < 100)
                {
                    if (bw > 90)
                    {
                        b = new SolidBrush(Color.Orange);
                    }
                    else
                    {
                        b = new SolidBrush(Color.Green);                        
                    }
                    h = bw_pb.Height;
                    rf = new RectangleF(0, 0, (float)(bw_pb.Width / 100.0 * bw), h);
                }
                else
                {
                    b = new SolidBrush(Color.Red);
                    h = bw_pb.Height;
                    rf = new RectangleF(0, 0, bw_pb.Width, h);
                }

                g.FillRectangle(b, rf);
                g.Dispose();
                b.Dispose();
                bw_pb.Image = map;
            }
            else
            {
                bw_pb.Image = null;
            }
            // Disposed after the swap so the picture box never holds a disposed image.
            if (old != null)
            {
                old.Dispose();
            }

            GC.KeepAlive(this);

        }

        /// <summary>
        /// Shared by the baud rate control and every channel row.
        /// </summary>
        private void ch_update(object sender, EventArgs e)
        {
            draw_bandwidth_bar();
        }

        private void tranproten_cb_CheckedChanged(object sender, EventArgs e)
        {
            // The ID boxes follow the checkbox; their text is kept while disabled, and upload
            // reads them only when it is ticked.
            if (tranproten_cb.Checked)
            {
                trantxid_tb.Enabled = true;
                tranrxid_tb.Enabled = true;
            }
            else
            {
                trantxid_tb.Enabled = false;
                tranrxid_tb.Enabled = false;
            }
            GC.KeepAlive(this);     
        }

        /// <summary>
        /// Draws one legend box in the same color canbus_chan_v2_ctrl uses for that data type, so
        /// the key matches the rows.
        /// </summary>
        private void keyitem(ref PictureBox pb, UInt32 datatype)
        {
            Bitmap map;
            string txt;
            RectangleF rf;
            Graphics g;
            map = new Bitmap(pb.Width, pb.Height);
            g = Graphics.FromImage(map);
            rf = new RectangleF();

            Pen p1 = new Pen(Color.Black, 1);
            Font f = new Font("Arial", 8, FontStyle.Bold);
            Brush b1 = new SolidBrush(Color.Black);
            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;
            sf.Alignment = StringAlignment.Center;

            Brush b = new SolidBrush (canbus_chan_v2_ctrl.get_item_color(datatype));
            // One pixel less in each direction keeps the right and bottom border lines inside the
            // bitmap.
            float h = pb.Height - 1;
            rf = new RectangleF(0, 0, pb.Width - 1, h);

            if ((datatype & DATA_ITEM_FLOAT) != 0)
            {
                txt = "Float";
            }
            else if ((datatype & DATA_ITEM_FIXPOINT) != 0)
            {
                txt = "Fixed" + Environment.NewLine + "Point";
            }
            else if ((datatype & DATA_ITEM_ASCII) != 0)
            {
                txt = "ASCII";
            }
            else
            {
                txt = "Integer";
            }


            g.FillRectangle (b, rf);
            g.DrawRectangle(p1, rf.X, rf.Y, rf.Width, rf.Height);
            g.DrawString(txt, f, b1, rf, sf);
            pb.Image = map;

            GC.KeepAlive(this); 
        }

        private unsafe void loadindata()
        {
            int i;
            byte extframe_bit;

            // cancfgv2_Valid returning 0 selects the v2 layout; any other value falls back to the
            // user template.
            ST_TRANSDUCER xdcr = new ST_TRANSDUCER();
            if (xdcr.cancfgv2_Valid() == 0)
            {
                // 
                // load in V3, version 2
                //
                canbus_cfg_v2_tmp* cbsv2;

                // base info
                cbsv2 = &xdcr.V3INTERNALS->v2cfg;
                baudrate_ctrl.baud_rate_index = cbsv2->baud_rate_index;
                // Bit 5 of flags is the extended frame flag that upload sets as 0x0020.
                extframe_bit = (byte)((cbsv2->flags >> 5) & 1);
                // When this changes the box, extframe_cb_CheckedChanged updates the valid ID text;
                // channels added further down read the box in add_channel.
                extframe_cb.Checked = extframe_bit != 0;

                // see if the transductions protocol is enabled
                if ((cbsv2->flags & CAN_CFG_V2_FLAG_XdcrMode) != 0)
                {
                    tranproten_cb.Checked = true;
                    trantxid_tb.Text = cbsv2->xdcr_txid.ToString();
                    tranrxid_tb.Text = cbsv2->xdcr_rxid.ToString();
                }

                // see if control is enabled
                if ((cbsv2->flags & CAN_CFG_V2_FLAG_CTRL) != 0)
                {
                    ctrliden_cb.Checked = true;
                    ctrlid_tb.Text = cbsv2->ctrl_id.ToString();
                }

                // status id
                if ((cbsv2->flags & (CAN_CFG_V2_FLAG_StatusRtr | CAN_CFG_V2_FLAG_StatusOnErr | CAN_CFG_V2_FLAG_StatusTime)) != 0)
                {
                    // If more than one status bit is set, every second wins over on error, which
                    // wins over remote frame request, the same order upload uses.
                    if ((cbsv2->flags & CAN_CFG_V2_FLAG_StatusTime) != 0)
                    {
                        status_enabled_rb.Checked = true;
                    }
                    else if ((cbsv2->flags & CAN_CFG_V2_FLAG_StatusOnErr) != 0)
                    {
                        status_onerr_rb.Checked = true;
                    }
                    else 
                    {
                        status_rtr_rb.Checked = true;
                    }

                    statusid_tb.Text = cbsv2->status_id.ToString();
                }
                else
                {
                    status_disabled_rb.Checked = true;
                }

                // load in channel decoding...
                for (i = 0; i < 4; i++)
                {
                    // The first slot with a Canid of 0 ends the list, so later slots are never
                    // read; upload leaves unused slots at 0 to match.
                    if (cbsv2->ch[i].Canid == 0)
                        break;

                    add_channel(&cbsv2->ch[i]);
                }
            }
            else
            {
                //
                // try and load in legacy data
                //
                User_Template_V2* ut;

                // User_Valid returning 0 selects the V2User template, otherwise V1User is read.
                if (xdcr.User_Valid() == 0)
                {
                    ut = &xdcr.V3INTERNALS->V2User;
                }
                else
                {
                    ut = &xdcr.V3INTERNALS->V1User;
                }

                if ((ut->Flags & USER_CAN_ON) != 0)
                {
                    // set baudrate
                    baudrate_ctrl.baud_rate_index = ut->CAN_Baudrate;

                    // set enable data from control control id...
                    ctrliden_cb.Checked = true;
                    // Setting the checkbox above runs ctrliden_cb_CheckedChanged, which enables
                    // this box.
                    ctrlid_tb.Text = ut->CAN_Ctrl_ID.ToString();

                    // load in data from first set
                    add_legacychannel(ut->DispCanID1, ut->DispScale1Qx, ut->DispQx, DATA_ITEM_FIXPOINT);
                    // Both legacy messages share DispQx and each gets its own scale; an ID of 0
                    // adds no row.
                    add_legacychannel(ut->DispCanID2, ut->DispScale2Qx, ut->DispQx, 0x1000u);
                }
            }

        }

        private void canbuscfg_frm_Load(object sender, EventArgs e)
        {
            // load in data
            loadindata();

            // declare data types and gen
            keyitem(ref keyfloat_pb, DATA_ITEM_FLOAT);
            // The legend is drawn after loading but does not depend on the loaded data.
            keyitem(ref keyfp_pb, DATA_ITEM_FIXPOINT);
            keyitem(ref keyascii_pb, DATA_ITEM_ASCII);
            keyitem(ref keyint_pb, DATA_ITEM_INTEGER);

            // Checked after loadindata so the prompt is drawn only when no stored channel was
            // loaded.
            if (ch_list.Count == 0)
            {
                gen_ch_plus_prompt();
            }
        }

        /// <summary>
        /// Every fault is gathered and shown at once, and nothing is sent. The IDs are compared
        /// for conflicts only once each one is valid. Channel slots after the last row stay at a
        /// Canid of 0, which ends the list.
        /// </summary>
        private unsafe void upldcfg_but_Click(object sender, EventArgs e)
        {
            // Zeroed struct: every flag, ID and channel slot not set below is sent as 0.
            canbus_cfg_v2_tmp cfg = new canbus_cfg_v2_tmp();
            string errstr = "";
            int i;

            if (baudrate_ctrl.selection_valid())
            {
                cfg.baud_rate_index = (ushort)baudrate_ctrl.baud_rate_index;
            }
            else
            {
                add_error(ref errstr, "Baud Rate not selected");
            }
            // extended frame, bit 5
            if (extframe_cb.Checked)
            {
                cfg.flags |= 0x0020;
            }
            if (tranproten_cb.Checked)
            {
                cfg.flags |= CAN_CFG_V2_FLAG_XdcrMode;
                // get_id writes only when the text is valid, so a failed ID stays 0 but the error
                // blocks the send.
                if (!get_id(ref trantxid_tb, &cfg.xdcr_txid))
                {
                    add_error(ref errstr, "Invalid TX ID");
                }
                if (!get_id(ref tranrxid_tb, &cfg.xdcr_rxid))
                {
                    add_error(ref errstr, "Invalid RX ID");
                }
            }
            if (ctrliden_cb.Checked)
            {
                cfg.flags |= CAN_CFG_V2_FLAG_CTRL;
                if (!get_id(ref ctrlid_tb, &cfg.ctrl_id))
                {
                    add_error(ref errstr, "Invalid Control ID");
                }
            }
            if (!status_disabled_rb.Checked)
            {
                if (status_enabled_rb.Checked)
                {
                    cfg.flags |= CAN_CFG_V2_FLAG_StatusTime;
                }
                else if (status_onerr_rb.Checked)
                {
                    cfg.flags |= CAN_CFG_V2_FLAG_StatusOnErr;
                }
                else
                {
                    cfg.flags |= CAN_CFG_V2_FLAG_StatusRtr;
                }
                if (!get_id(ref statusid_tb, &cfg.status_id))
                {
                    add_error(ref errstr, "Invalid Status ID");
                }
            }
            // Row i is written to slot i; validate appends its own messages, and get_cfg runs
            // regardless because errors already stop the send.
            for (i = 0; i < ch_list.Count; i++)
            {
                ch_list[i].validate(ref errstr);
                ch_list[i].get_cfg(&cfg.ch[i]);
            }
            // Duplicates are checked only when every ID already parsed and passed its range check.
            if (errstr == "" && checkfordupicateid_proc(&cfg))
            {
                add_error(ref errstr, "IDs must not be used twice");
            }

            if (errstr != "")
            {
                MessageBox.Show(errstr, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                ST_TRANSDUCER xdcr = new ST_TRANSDUCER();
                // The result of SET_cancfgv2 is passed to st_status_cfgupload_message, which
                // reports the outcome under the form's title.
                ST_TRANSDUCER.st_status_cfgupload_message(xdcr.SET_cancfgv2(&cfg), 1, Text, "CAN Bus Configuration");
            }
            GC.KeepAlive(this);
        }

        private void add_error(ref string str, string mess)
        {
            // Messages are joined one per line: "" then "A" gives "A", then adding "B" gives "A",
            // newline, "B".
            if (str != "")
            {
                str += Environment.NewLine;
            }
            str += mess;
            GC.KeepAlive(this);
        }

        private unsafe bool get_id(ref TextBox tb, UInt32* id)
        {
            UInt32 temp;
            // TryParse fails on empty text, signs, non-digits and values above UInt32.MaxValue; a
            // parsed value must also pass the range check for the current frame mode.
            if (UInt32.TryParse(tb.Text, out temp))
            {
                if (canbus_id_check.validate_id(temp, extframe_cb.Checked))
                {
                    *id = temp;
                    GC.KeepAlive(this);
                    return true;
                }
            }
            return false;
        }


        // make sure id's do not conflict with each other
        // false = no conflict
        // true = conflict
        private unsafe bool checkfordupicateid_proc(canbus_cfg_v2_tmp* cancfg)
        {
            // Collects only the IDs the flags enable, at most 8: control, transducer TX and RX,
            // status and four channels.
            List<UInt32> id_list = new List<UInt32>();
            int i, j;

            if ((cancfg->flags & CAN_CFG_V2_FLAG_CTRL) != 0)
            {
                id_list.Add(cancfg->ctrl_id);
            }
            if ((cancfg->flags & CAN_CFG_V2_FLAG_XdcrMode) != 0)
            {
                id_list.Add(cancfg->xdcr_txid);
                id_list.Add(cancfg->xdcr_rxid);
            }
            // The status ID takes part in the conflict check in every status mode: every second,
            // on error and on remote frame request.
            if ((cancfg->flags & (CAN_CFG_V2_FLAG_StatusTime | CAN_CFG_V2_FLAG_StatusOnErr | CAN_CFG_V2_FLAG_StatusRtr)) != 0)
            {
                id_list.Add(cancfg->status_id);
            }

            // Stops at the first empty slot, the same end rule loadindata uses.
            for (i = 0; i < 4; i++)
            {
                UInt32 canid = cancfg->ch[i].Canid;

                if (canid != 0)
                {
                    id_list.Add(canid);
                }
                else
                    break;
            }

            // Compares every pair once; for example a control ID of 256 and a channel Canid of 256
            // return true at the first match.
            if (id_list.Count >= 2)
            {
                for (i = 0; i < id_list.Count - 1; i++)
                {
                    for (j = i + 1; j < id_list.Count; j++)
                    {
                        if (id_list[i] == id_list[j])
                        {
                            GC.KeepAlive(this);
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        private void update_valid_ids()
        {
            // The range text comes from canbus_id_check for the current frame mode, the same check
            // get_id applies.
            validid_lab.Text = "Valid IDs: " + canbus_id_check.txtrange(extframe_cb.Checked);
            GC.KeepAlive(this);
        }

        private void extframe_cb_CheckedChanged(object sender, EventArgs e)
        {
            int i;

            update_valid_ids();

            // Rows get the new frame mode so their own ID checks and bit counts follow it.
            for (i = 0; i < ch_list.Count; i++)
            {
                ch_list[i].enhanced_id = extframe_cb.Checked;
            }

            draw_bandwidth_bar();
        }

        private void handle_status_mode()
        {
            // Clearing the text while disabled means a later mode change starts with an empty
            // Status ID that must be filled before upload.
            if (status_disabled_rb.Checked)
            {
                statusid_tb.Enabled = false;
                statusid_tb.Text = "";
            }
            else
            {
                statusid_tb.Enabled = true;
            }
            draw_bandwidth_bar();
        }

        // event handlers for status messages
        private void status_disabled_rb_CheckedChanged(object sender, EventArgs e)
        {
            // Switching modes raises CheckedChanged on both the old and new button, so
            // handle_status_mode runs twice; it only reads the current state, so the result is the
            // same.
            handle_status_mode();
        }

        private void status_enabled_rb_CheckedChanged(object sender, EventArgs e)
        {
            handle_status_mode();
        }

        private void status_onerr_rb_CheckedChanged(object sender, EventArgs e)
        {
            handle_status_mode();
        }

        private void status_rtr_rb_CheckedChanged(object sender, EventArgs e)
        {
            handle_status_mode();
        }

        private void ctrliden_cb_CheckedChanged(object sender, EventArgs e)
        {
            // Unticking clears the ID, so ticking again requires a new Control ID before upload
            // passes.
            if (ctrliden_cb.Checked)
            {
                ctrlid_tb.Enabled = true;
            }
            else
            {
                ctrlid_tb.Text = "";
                ctrlid_tb.Enabled = false;
            }
            GC.KeepAlive(this);
        }

    }
}
