/*
 * Shows and edits the transducer's Modbus settings in an MDI child form. The constructor validates
 * the transducer through ST_TRANSDUCER. It reads link flags, an optional secondary TCP port, an IP
 * access list and six data-format codes from fixed offsets of the internal block, and sets the
 * controls from them. Checkbox handlers then enable the groups that depend on them. The IP list
 * lives in iplist and is bound to the grid through iplist_bind, so every list change must be
 * followed by a binding reset before the grid shows it. The upload button builds a copy of the
 * stored block from the controls and reports all input errors in one message box; without errors
 * it sends the copy with SET_modbuscfg.
 */
using System;
using tran_ctrls;
using tran_base;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

namespace transducer_control
{
    unsafe public partial class modbus_frm : Form
    {
        /// <summary>
        /// Bit tested in the word at offset 686 of the internal block; while it is clear the Modbus
        /// TCP checkbox stays disabled, so TCP settings can be neither loaded nor uploaded.
        /// </summary>
        const ushort daq_cr1_modbus = 64;
        const ushort modbus_rtu_en = 1;
        const ushort modbus_tcp_en = 2;
        /// <summary>
        /// Both link bits together (1 | 2 = 3); when a control word has neither bit set, byte order
        /// and data formats are neither loaded nor checked.
        /// </summary>
        const ushort modbus_port_mask = 3;
        /// <summary>
        /// The four byte-order radio buttons map onto these two bits: Big Endian is 4, Big Endian
        /// (Word Swap) is 4 | 64 = 68, Little Endian sets neither, and Little Endian (Word Swap) is
        /// 64.
        /// </summary>
        const ushort modbus_big_endian = 4;
        const ushort modbus_access_control = 16;
        const ushort modbus_priority_pool_control = 32;
        const ushort modbus_word_swap = 64;
        /// <summary>
        /// Passed to Form_Loader.frmclosed when the form is disposed.
        /// </summary>
        const uint modbus_menu_cmd = 0x4000000;

        /// <summary>
        /// Sits between iplist and the grid. Because it is iplist's binding source, clearing it
        /// empties iplist itself.
        /// </summary>
        BindingSource iplist_bind;
        List<modbus_ip> iplist;                     //for tcp controls

        private modbustype_combo_ctrl modbus_tmp_mbcb;
        private modbustype_combo_ctrl modbus_deg_mbcb;
        private modbustype_combo_ctrl modbus_rot_mbcb;
        private modbustype_combo_ctrl modbus_pow_mbcb;
        private modbustype_combo_ctrl modbus_spd_mbcb;
        private modbustype_combo_ctrl modbus_trq_mbcb;
        private GroupBox modbus_payend_gb;
        private RadioButton modbus_paylitend_rb;
        private RadioButton modbus_paybigend_rb;
        private Label modbus_tmp_lab;
        private Label modbus_deg_lab;
        private Label modbus_rot_lab;
        private Label modbus_pow_lab;
        private System.Windows.Forms.Label modbus_spd_lab;
        private System.Windows.Forms.Label modbus_trq_lab;
        private System.Windows.Forms.CheckBox modbus_rtu_chb;
        private System.Windows.Forms.CheckBox modbustcp_chb;
        private TextBox mbrtuadd_tb;
        private System.Windows.Forms.Label mbrtuadd_lab;
        private System.Windows.Forms.Button upldcfg_but;
        private System.Windows.Forms.GroupBox mbtcp_gb;
        private System.Windows.Forms.TextBox port_tb;
        private System.Windows.Forms.CheckBox port_cb;
        private System.Windows.Forms.CheckBox ipprior_cb;
        private System.Windows.Forms.CheckBox ipaccess_cb;
        private System.Windows.Forms.GroupBox mbrtu_gb;
        private System.Windows.Forms.DataGridView mbiplist_dv;
        private System.Windows.Forms.Button del_but;
        private System.Windows.Forms.Button add_but;
        private DataGridViewTextBoxColumn ipadd;
        private DataGridViewCheckBoxColumn ippriority;
        private System.Windows.Forms.GroupBox mbdat_gb;
        private System.Windows.Forms.RadioButton modbus_paylitendswap_rb;
        private System.Windows.Forms.RadioButton modbus_paybigendswap_rb;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// If the transducer check fails, the form is closed before it gets an MDI parent or is
        /// shown.
        /// </summary>
        public modbus_frm(Form MyParent)
        {
            modbus_cfg_tmp* mbp;
            ushort control;
            ST_TRANSDUCER xdcr = new ST_TRANSDUCER();
            iplist = new List<modbus_ip>();
            iplist_bind = new BindingSource();
            // The grid exists only after InitializeComponent, so the bindings must be set after
            // this call.
            InitializeComponent();
            iplist_bind.DataSource = iplist;
            mbiplist_dv.DataSource = iplist_bind;
// main valid
            if (xdcr.Transducer_Main_Valid() != 0)
            {
                this.Close();
            }
            else
            {
                if (0 != (*(ushort*) (((IntPtr) xdcr.V3INTERNALS) + 686) & daq_cr1_modbus))
                {
                    modbustcp_chb.Enabled = true;
                }
                else
                {
                    modbustcp_chb.Enabled = false;
                }
                // When the stored block is not valid, every control keeps its designer default:
                // Big Endian, no format selected, and both links off.
                if (xdcr.modbuscfg_Valid() == 0)
                {
                    mbp = (modbus_cfg_tmp*) (((IntPtr) xdcr.V3INTERNALS) + 2070);
                    if (0 != (*(ushort*) (((IntPtr) mbp) + 2) & modbus_rtu_en))
                    {
                        // Setting Checked raises modbus_rtu_cb_CheckedChanged, which enables the
                        // address field; the RTU checkbox and group are hidden by the designer.
                        modbus_rtu_chb.Checked = true;
                        mbrtuadd_tb.Text = ((*(ushort*) (((IntPtr) xdcr.V3INTERNALS) + 2074)).ToString());
                    }
                    else
                    {
                        modbus_rtu_chb.Checked = false;
                    }
                    // A stored TCP bit is ignored when the capability bit is clear. The TCP
                    // checkbox then stays unchecked, so the next upload sends the bit cleared.
                    if (modbustcp_chb.Enabled && (0 != (*(ushort*) (((IntPtr) mbp) + 2) & modbus_tcp_en)))
                    {
                        // Raises modbustcp_chb_CheckedChanged, which enables the TCP group.
                        modbustcp_chb.Checked = true;
                        // A zero word means no secondary port, which matches the upload writing 0
                        // when the port box is unchecked.
                        if (0U < *(ushort*) (((IntPtr) mbp) + 6))
                        {
                            port_cb.Checked = true;
                            port_tb.Text = ((*(ushort*) (((IntPtr) mbp) + 6)).ToString());
                        }
                        // The list is loaded only when the access bit is set and the count word at
                        // offset 20 is nonzero.
                        if (0 != (*(ushort*) (((IntPtr) mbp) + 2) & modbus_access_control) &&
                            0U < *(ushort*) (((IntPtr) mbp) + 20))
                                {
                                    // Raises ipaccess_cb_CheckedChanged, which enables the grid,
                                    // the Add and Delete buttons and the priority checkbox.
                                    ipaccess_cb.Checked = true;
                                    if (0 != (*(ushort*) (((IntPtr) mbp) + 2) & modbus_priority_pool_control))
                                    {
                                        ipprior_cb.Checked = true;
                                    }
// load ips from config, order shouldn't matter, but we do a sort anyway
                                    int i;
                                    modbus_cfg_tmp* ipentry_ptr;

                                    i = 0;
                                    if (0U < *(ushort*) (((IntPtr) mbp) + 20))
                                    {
                                        // Entries start 24 bytes in and are 20 bytes apart; with a
                                        // count of 3 they are read at offsets 24, 44 and 64.
                                        ipentry_ptr = (modbus_cfg_tmp*)(((IntPtr)mbp) + 24);
                                        do {
                                            iplist.Add(new modbus_ip((modbus_ip_item*)ipentry_ptr));
                                            // The pointer moves through IntPtr arithmetic, so each
                                            // step is 20 bytes whatever the size of
                                            // modbus_cfg_tmp.
                                            i++; ipentry_ptr = (modbus_cfg_tmp*)(((IntPtr)ipentry_ptr) + 20);
                                        } while (i < *(ushort*)(((IntPtr)mbp) + 20));
                                    }
                                    // Sorts the loaded entries and refreshes the grid, which shows
                                    // nothing from iplist until a reset.
                                    iplist_sortreset();
                                }
                    }
                    // Read again here because byte order and formats are loaded whenever either
                    // link bit is set, not only inside the TCP branch.
                    control = *(ushort*) (((IntPtr) mbp) + 2);
                    if (0 != (control & modbus_port_mask))
                    {
                        if (0 != (control & modbus_big_endian)){
                            if (0 != (control & modbus_word_swap)){
                                modbus_paybigendswap_rb.Checked = true;
                            }
                            else{
                                modbus_paybigend_rb.Checked = true;
                            }
                        }
                        else {
                            if (0 != (control & modbus_word_swap)){
                                modbus_paylitendswap_rb.Checked = true;
                            }
                            else {
                                modbus_paylitend_rb.Checked = true;
                            }
                        }
                        // Format codes sit two bytes apart from offset 8 to 18, in the same order
                        // the upload writes formats[0] to formats[5].
                        modbus_trq_mbcb.modbustype =
                            (modbustypes) (*(ushort*) (((IntPtr) mbp) + 8));
                        modbus_spd_mbcb.modbustype =
                            (modbustypes) (*(ushort*) (((IntPtr) mbp) + 10));
                        modbus_pow_mbcb.modbustype =
                            (modbustypes) (*(ushort*) (((IntPtr) mbp) + 12));
                        modbus_rot_mbcb.modbustype =
                            (modbustypes) (*(ushort*) (((IntPtr) mbp) + 14));
                        modbus_deg_mbcb.modbustype =
                            (modbustypes) (*(ushort*) (((IntPtr) mbp) + 16));
                        modbus_tmp_mbcb.modbustype =
                            (modbustypes) (*(ushort*) (((IntPtr) mbp) + 18));
                    }
                }
                MdiParent = MyParent;
                this.Show();
            }
        }
        /// <summary>
        /// Cleanup runs only on an explicit dispose, and base.Dispose(true) sits in finally, so the
        /// form is disposed even if the cleanup throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    modbus_frm_dispose();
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
        private void modbus_frm_dispose()
        {
            if (components != null)
            {
                components.Dispose();
            }
            // Tells the loader that this form is gone, keyed by the menu command constant.
            Form_Loader.frmclosed(modbus_menu_cmd);
            GC.KeepAlive(this);
        }
        /// <summary>
        /// The grid columns bind to modbus_ip's ip_address and priority_pool by DataPropertyName,
        /// so those property names must match.
        /// </summary>
        private void InitializeComponent()
        { this.modbus_payend_gb = new System.Windows.Forms.GroupBox();
            this.modbus_paylitendswap_rb = new System.Windows.Forms.RadioButton();
            this.modbus_paybigendswap_rb = new System.Windows.Forms.RadioButton();
            this.modbus_paylitend_rb = new System.Windows.Forms.RadioButton();
            this.modbus_paybigend_rb = new System.Windows.Forms.RadioButton();
            this.modbus_tmp_lab = new System.Windows.Forms.Label();
            this.modbus_deg_lab = new System.Windows.Forms.Label();
            this.modbus_rot_lab = new System.Windows.Forms.Label();
            this.modbus_pow_lab = new System.Windows.Forms.Label();
            this.modbus_spd_lab = new System.Windows.Forms.Label();
            this.modbus_trq_lab = new System.Windows.Forms.Label();
            this.modbus_rtu_chb = new System.Windows.Forms.CheckBox();
            this.modbustcp_chb = new System.Windows.Forms.CheckBox();
            this.mbrtuadd_tb = new System.Windows.Forms.TextBox();
            this.mbrtuadd_lab = new System.Windows.Forms.Label();
            this.upldcfg_but = new System.Windows.Forms.Button();
            this.mbtcp_gb = new System.Windows.Forms.GroupBox();
            this.del_but = new System.Windows.Forms.Button();
            this.add_but = new System.Windows.Forms.Button();
            this.mbiplist_dv = new System.Windows.Forms.DataGridView();
            this.ipadd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ippriority = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ipprior_cb = new System.Windows.Forms.CheckBox();
            this.ipaccess_cb = new System.Windows.Forms.CheckBox();
            this.port_tb = new System.Windows.Forms.TextBox();
            this.port_cb = new System.Windows.Forms.CheckBox();
            this.mbrtu_gb = new System.Windows.Forms.GroupBox();
            this.mbdat_gb = new System.Windows.Forms.GroupBox();
            this.modbus_tmp_mbcb = new tran_ctrls.modbustype_combo_ctrl();
            this.modbus_deg_mbcb = new tran_ctrls.modbustype_combo_ctrl();
            this.modbus_rot_mbcb = new tran_ctrls.modbustype_combo_ctrl();
            this.modbus_pow_mbcb = new tran_ctrls.modbustype_combo_ctrl();
            this.modbus_spd_mbcb = new tran_ctrls.modbustype_combo_ctrl();
            this.modbus_trq_mbcb = new tran_ctrls.modbustype_combo_ctrl();
            this.modbus_payend_gb.SuspendLayout();
            this.mbtcp_gb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mbiplist_dv)).BeginInit();
            this.mbrtu_gb.SuspendLayout();
            this.mbdat_gb.SuspendLayout();
            this.SuspendLayout();
            // 
            // modbus_payend_gb
            // 
            this.modbus_payend_gb.Controls.Add(this.modbus_paylitendswap_rb);
            this.modbus_payend_gb.Controls.Add(this.modbus_paybigendswap_rb);
            this.modbus_payend_gb.Controls.Add(this.modbus_paylitend_rb);
            this.modbus_payend_gb.Controls.Add(this.modbus_paybigend_rb);
            this.modbus_payend_gb.Location = new System.Drawing.Point(242, 42);
            this.modbus_payend_gb.Name = "modbus_payend_gb";
            this.modbus_payend_gb.Size = new System.Drawing.Size(169, 117);
            this.modbus_payend_gb.TabIndex = 27;
            this.modbus_payend_gb.TabStop = false;
            this.modbus_payend_gb.Text = "Byte Order";
            // 
            // modbus_paylitendswap_rb
            // 
            this.modbus_paylitendswap_rb.AutoSize = true;
            this.modbus_paylitendswap_rb.Location = new System.Drawing.Point(13, 89);
            this.modbus_paylitendswap_rb.Name = "modbus_paylitendswap_rb";
            this.modbus_paylitendswap_rb.Size = new System.Drawing.Size(148, 17);
            this.modbus_paylitendswap_rb.TabIndex = 3;
            this.modbus_paylitendswap_rb.Text = "Little Endian (Word Swap)";
            this.modbus_paylitendswap_rb.UseVisualStyleBackColor = true;
            // 
            // modbus_paybigendswap_rb
            // 
            this.modbus_paybigendswap_rb.AutoSize = true;
            this.modbus_paybigendswap_rb.Location = new System.Drawing.Point(13, 66);
            this.modbus_paybigendswap_rb.Name = "modbus_paybigendswap_rb";
            this.modbus_paybigendswap_rb.Size = new System.Drawing.Size(141, 17);
            this.modbus_paybigendswap_rb.TabIndex = 2;
            this.modbus_paybigendswap_rb.Text = "Big Endian (Word Swap)";
            this.modbus_paybigendswap_rb.UseVisualStyleBackColor = true;
            // 
            // modbus_paylitend_rb
            // 
            this.modbus_paylitend_rb.AutoSize = true;
            this.modbus_paylitend_rb.Location = new System.Drawing.Point(13, 43);
            this.modbus_paylitend_rb.Name = "modbus_paylitend_rb";
            this.modbus_paylitend_rb.Size = new System.Drawing.Size(83, 17);
            this.modbus_paylitend_rb.TabIndex = 1;
            this.modbus_paylitend_rb.Text = "Little Endian";
            this.modbus_paylitend_rb.UseVisualStyleBackColor = true;
            // 
            // modbus_paybigend_rb
            // 
            this.modbus_paybigend_rb.AutoSize = true;
            this.modbus_paybigend_rb.Checked = true;
            this.modbus_paybigend_rb.Location = new System.Drawing.Point(13, 20);
            this.modbus_paybigend_rb.Name = "modbus_paybigend_rb";
            this.modbus_paybigend_rb.Size = new System.Drawing.Size(76, 17);
            this.modbus_paybigend_rb.TabIndex = 0;
            this.modbus_paybigend_rb.TabStop = true;
            this.modbus_paybigend_rb.Text = "Big Endian";
            this.modbus_paybigend_rb.UseVisualStyleBackColor = true;
            // 
            // modbus_tmp_lab
            // 
            this.modbus_tmp_lab.AutoSize = true;
            this.modbus_tmp_lab.Location = new System.Drawing.Point(9, 162);
            this.modbus_tmp_lab.Name = "modbus_tmp_lab";
            this.modbus_tmp_lab.Size = new System.Drawing.Size(67, 13);
            this.modbus_tmp_lab.TabIndex = 26;
            this.modbus_tmp_lab.Text = "Temperature";
            // 
            // modbus_deg_lab
            // 
            this.modbus_deg_lab.AutoSize = true;
            this.modbus_deg_lab.Location = new System.Drawing.Point(9, 135);
            this.modbus_deg_lab.Name = "modbus_deg_lab";
            this.modbus_deg_lab.Size = new System.Drawing.Size(47, 13);
            this.modbus_deg_lab.TabIndex = 25;
            this.modbus_deg_lab.Text = "Degrees";
            // 
            // modbus_rot_lab
            // 
            this.modbus_rot_lab.AutoSize = true;
            this.modbus_rot_lab.Location = new System.Drawing.Point(9, 108);
            this.modbus_rot_lab.Name = "modbus_rot_lab";
            this.modbus_rot_lab.Size = new System.Drawing.Size(47, 13);
            this.modbus_rot_lab.TabIndex = 24;
            this.modbus_rot_lab.Text = "Rotation";
            // 
            // modbus_pow_lab
            // 
            this.modbus_pow_lab.AutoSize = true;
            this.modbus_pow_lab.Location = new System.Drawing.Point(9, 81);
            this.modbus_pow_lab.Name = "modbus_pow_lab";
            this.modbus_pow_lab.Size = new System.Drawing.Size(37, 13);
            this.modbus_pow_lab.TabIndex = 23;
            this.modbus_pow_lab.Text = "Power";
            // 
            // modbus_spd_lab
            // 
            this.modbus_spd_lab.AutoSize = true;
            this.modbus_spd_lab.Location = new System.Drawing.Point(9, 54);
            this.modbus_spd_lab.Name = "modbus_spd_lab";
            this.modbus_spd_lab.Size = new System.Drawing.Size(38, 13);
            this.modbus_spd_lab.TabIndex = 22;
            this.modbus_spd_lab.Text = "Speed";
            // 
            // modbus_trq_lab
            // 
            this.modbus_trq_lab.AutoSize = true;
            this.modbus_trq_lab.Location = new System.Drawing.Point(9, 27);
            this.modbus_trq_lab.Name = "modbus_trq_lab";
            this.modbus_trq_lab.Size = new System.Drawing.Size(41, 13);
            this.modbus_trq_lab.TabIndex = 21;
            this.modbus_trq_lab.Text = "Torque";
            // 
            // modbus_rtu_chb
            // 
            this.modbus_rtu_chb.AutoSize = true;
            this.modbus_rtu_chb.Enabled = false;
            this.modbus_rtu_chb.Location = new System.Drawing.Point(24, 189);
            this.modbus_rtu_chb.Name = "modbus_rtu_chb";
            this.modbus_rtu_chb.Size = new System.Drawing.Size(132, 17);
            this.modbus_rtu_chb.TabIndex = 20;
            this.modbus_rtu_chb.Text = "Modbus RTU (RS232)";
            this.modbus_rtu_chb.UseVisualStyleBackColor = true;
            this.modbus_rtu_chb.Visible = false;
            this.modbus_rtu_chb.CheckedChanged += new System.EventHandler(this.modbus_rtu_cb_CheckedChanged);
            // 
            // modbustcp_chb
            // 
            this.modbustcp_chb.AutoSize = true;
            this.modbustcp_chb.Enabled = false;
            this.modbustcp_chb.Location = new System.Drawing.Point(24, 7);
            this.modbustcp_chb.Name = "modbustcp_chb";
            this.modbustcp_chb.Size = new System.Drawing.Size(88, 17);
            this.modbustcp_chb.TabIndex = 34;
            this.modbustcp_chb.Text = "Modbus TCP";
            this.modbustcp_chb.UseVisualStyleBackColor = true;
            this.modbustcp_chb.CheckedChanged += new System.EventHandler(this.modbustcp_chb_CheckedChanged);
            // 
            // mbrtuadd_tb
            // 
            this.mbrtuadd_tb.Enabled = false;
            this.mbrtuadd_tb.Location = new System.Drawing.Point(96, 21);
            this.mbrtuadd_tb.Name = "mbrtuadd_tb";
            this.mbrtuadd_tb.Size = new System.Drawing.Size(100, 20);
            this.mbrtuadd_tb.TabIndex = 35;
            this.mbrtuadd_tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // mbrtuadd_lab
            // 
            this.mbrtuadd_lab.AutoSize = true;
            this.mbrtuadd_lab.Enabled = false;
            this.mbrtuadd_lab.Location = new System.Drawing.Point(12, 24);
            this.mbrtuadd_lab.Name = "mbrtuadd_lab";
            this.mbrtuadd_lab.Size = new System.Drawing.Size(71, 13);
            this.mbrtuadd_lab.TabIndex = 36;
            this.mbrtuadd_lab.Text = "RTU Address";
            // 
            // upldcfg_but
            // 
            this.upldcfg_but.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upldcfg_but.Location = new System.Drawing.Point(24, 389);
            this.upldcfg_but.Name = "upldcfg_but";
            this.upldcfg_but.Size = new System.Drawing.Size(424, 37);
            this.upldcfg_but.TabIndex = 37;
            this.upldcfg_but.Text = "Upload Configuration";
            this.upldcfg_but.Click += new System.EventHandler(this.upldcfg_but_Click);
            // 
            // mbtcp_gb
            // 
            this.mbtcp_gb.Controls.Add(this.del_but);
            this.mbtcp_gb.Controls.Add(this.add_but);
            this.mbtcp_gb.Controls.Add(this.mbiplist_dv);
            this.mbtcp_gb.Controls.Add(this.ipprior_cb);
            this.mbtcp_gb.Controls.Add(this.ipaccess_cb);
            this.mbtcp_gb.Controls.Add(this.port_tb);
            this.mbtcp_gb.Controls.Add(this.port_cb);
            this.mbtcp_gb.Enabled = false;
            this.mbtcp_gb.Location = new System.Drawing.Point(24, 30);
            this.mbtcp_gb.Name = "mbtcp_gb";
            this.mbtcp_gb.Size = new System.Drawing.Size(424, 153);
            this.mbtcp_gb.TabIndex = 38;
            this.mbtcp_gb.TabStop = false;
            this.mbtcp_gb.Text = "Modbus TCP";
            // 
            // del_but
            // 
            this.del_but.Enabled = false;
            this.del_but.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.del_but.Location = new System.Drawing.Point(362, 113);
            this.del_but.Name = "del_but";
            this.del_but.Size = new System.Drawing.Size(49, 34);
            this.del_but.TabIndex = 44;
            this.del_but.Text = "Delete";
            this.del_but.UseVisualStyleBackColor = true;
            this.del_but.Click += new System.EventHandler(this.del_but_Click);
            // 
            // add_but
            // 
            this.add_but.Enabled = false;
            this.add_but.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.add_but.Location = new System.Drawing.Point(362, 73);
            this.add_but.Name = "add_but";
            this.add_but.Size = new System.Drawing.Size(49, 34);
            this.add_but.TabIndex = 43;
            this.add_but.Text = "Add";
            this.add_but.UseVisualStyleBackColor = true;
            this.add_but.Click += new System.EventHandler(this.add_but_Click);
            // 
            // mbiplist_dv
            // 
            this.mbiplist_dv.AllowUserToAddRows = false;
            this.mbiplist_dv.AllowUserToDeleteRows = false;
            this.mbiplist_dv.AllowUserToResizeColumns = false;
            this.mbiplist_dv.AllowUserToResizeRows = false;
            this.mbiplist_dv.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.mbiplist_dv.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.mbiplist_dv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mbiplist_dv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ipadd,
            this.ippriority});
            this.mbiplist_dv.Enabled = false;
            this.mbiplist_dv.Location = new System.Drawing.Point(143, 43);
            this.mbiplist_dv.Name = "mbiplist_dv";
            this.mbiplist_dv.ReadOnly = true;
            this.mbiplist_dv.RowHeadersVisible = false;
            this.mbiplist_dv.RowHeadersWidth = 20;
            this.mbiplist_dv.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.mbiplist_dv.RowTemplate.Height = 18;
            this.mbiplist_dv.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.mbiplist_dv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.mbiplist_dv.Size = new System.Drawing.Size(213, 104);
            this.mbiplist_dv.TabIndex = 42;
            this.mbiplist_dv.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.mbiplist_dv_CellContentDoubleClick);
            // 
            // ipadd
            // 
            this.ipadd.DataPropertyName = "ip_address";
            this.ipadd.HeaderText = "IP Address";
            this.ipadd.MaxInputLength = 15;
            this.ipadd.Name = "ipadd";
            this.ipadd.ReadOnly = true;
            // 
            // ippriority
            // 
            this.ippriority.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ippriority.DataPropertyName = "priority_pool";
            this.ippriority.HeaderText = "Priority Pool";
            this.ippriority.Name = "ippriority";
            this.ippriority.ReadOnly = true;
            this.ippriority.Width = 75;
            // 
            // ipprior_cb
            // 
            this.ipprior_cb.AutoSize = true;
            this.ipprior_cb.Enabled = false;
            this.ipprior_cb.Location = new System.Drawing.Point(15, 65);
            this.ipprior_cb.Name = "ipprior_cb";
            this.ipprior_cb.Size = new System.Drawing.Size(106, 17);
            this.ipprior_cb.TabIndex = 41;
            this.ipprior_cb.Text = "IP Priority Control";
            this.ipprior_cb.UseVisualStyleBackColor = true;
            // 
            // ipaccess_cb
            // 
            this.ipaccess_cb.AutoSize = true;
            this.ipaccess_cb.Location = new System.Drawing.Point(15, 42);
            this.ipaccess_cb.Name = "ipaccess_cb";
            this.ipaccess_cb.Size = new System.Drawing.Size(110, 17);
            this.ipaccess_cb.TabIndex = 40;
            this.ipaccess_cb.Text = "IP Access Control";
            this.ipaccess_cb.UseVisualStyleBackColor = true;
            this.ipaccess_cb.CheckedChanged += new System.EventHandler(this.ipaccess_cb_CheckedChanged);
            // 
            // port_tb
            // 
            this.port_tb.Enabled = false;
            this.port_tb.Location = new System.Drawing.Point(143, 17);
            this.port_tb.Name = "port_tb";
            this.port_tb.Size = new System.Drawing.Size(100, 20);
            this.port_tb.TabIndex = 39;
            this.port_tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // port_cb
            // 
            this.port_cb.AutoSize = true;
            this.port_cb.Location = new System.Drawing.Point(15, 19);
            this.port_cb.Name = "port_cb";
            this.port_cb.Size = new System.Drawing.Size(129, 17);
            this.port_cb.TabIndex = 0;
            this.port_cb.Text = "Secondary - TCP Port";
            this.port_cb.UseVisualStyleBackColor = true;
            this.port_cb.CheckedChanged += new System.EventHandler(this.port_cb_CheckedChanged);
            // 
            // mbrtu_gb
            // 
            this.mbrtu_gb.Controls.Add(this.mbrtuadd_tb);
            this.mbrtu_gb.Controls.Add(this.mbrtuadd_lab);
            this.mbrtu_gb.Enabled = false;
            this.mbrtu_gb.Location = new System.Drawing.Point(24, 212);
            this.mbrtu_gb.Name = "mbrtu_gb";
            this.mbrtu_gb.Size = new System.Drawing.Size(424, 54);
            this.mbrtu_gb.TabIndex = 39;
            this.mbrtu_gb.TabStop = false;
            this.mbrtu_gb.Text = "Modbus RTU";
            this.mbrtu_gb.Visible = false;
            // 
            // mbdat_gb
            // 
            this.mbdat_gb.Controls.Add(this.modbus_tmp_mbcb);
            this.mbdat_gb.Controls.Add(this.modbus_deg_mbcb);
            this.mbdat_gb.Controls.Add(this.modbus_rot_mbcb);
            this.mbdat_gb.Controls.Add(this.modbus_pow_mbcb);
            this.mbdat_gb.Controls.Add(this.modbus_spd_mbcb);
            this.mbdat_gb.Controls.Add(this.modbus_trq_mbcb);
            this.mbdat_gb.Controls.Add(this.modbus_payend_gb);
            this.mbdat_gb.Controls.Add(this.modbus_tmp_lab);
            this.mbdat_gb.Controls.Add(this.modbus_deg_lab);
            this.mbdat_gb.Controls.Add(this.modbus_rot_lab);
            this.mbdat_gb.Controls.Add(this.modbus_pow_lab);
            this.mbdat_gb.Controls.Add(this.modbus_spd_lab);
            this.mbdat_gb.Controls.Add(this.modbus_trq_lab);
            this.mbdat_gb.Location = new System.Drawing.Point(24, 185);
            this.mbdat_gb.Name = "mbdat_gb";
            this.mbdat_gb.Size = new System.Drawing.Size(424, 198);
            this.mbdat_gb.TabIndex = 40;
            this.mbdat_gb.TabStop = false;
            this.mbdat_gb.Text = "Modbus Data Formats";
            // 
            // modbus_tmp_mbcb
            // 
            this.modbus_tmp_mbcb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.modbus_tmp_mbcb.FormattingEnabled = true;
            this.modbus_tmp_mbcb.Location = new System.Drawing.Point(89, 159);
            this.modbus_tmp_mbcb.modbustype = ((tran_ctrls.modbustypes)(-1));
            this.modbus_tmp_mbcb.Name = "modbus_tmp_mbcb";
            this.modbus_tmp_mbcb.Size = new System.Drawing.Size(139, 21);
            this.modbus_tmp_mbcb.TabIndex = 33;
            // 
            // modbus_deg_mbcb
            // 
            this.modbus_deg_mbcb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.modbus_deg_mbcb.FormattingEnabled = true;
            this.modbus_deg_mbcb.Location = new System.Drawing.Point(89, 132);
            this.modbus_deg_mbcb.modbustype = ((tran_ctrls.modbustypes)(-1));
            this.modbus_deg_mbcb.Name = "modbus_deg_mbcb";
            this.modbus_deg_mbcb.Size = new System.Drawing.Size(139, 21);
            this.modbus_deg_mbcb.TabIndex = 32;
            // 
            // modbus_rot_mbcb
            // 
            this.modbus_rot_mbcb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.modbus_rot_mbcb.FormattingEnabled = true;
            this.modbus_rot_mbcb.Location = new System.Drawing.Point(89, 105);
            this.modbus_rot_mbcb.modbustype = ((tran_ctrls.modbustypes)(-1));
            this.modbus_rot_mbcb.Name = "modbus_rot_mbcb";
            this.modbus_rot_mbcb.Size = new System.Drawing.Size(139, 21);
            this.modbus_rot_mbcb.TabIndex = 31;
            // 
            // modbus_pow_mbcb
            // 
            this.modbus_pow_mbcb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.modbus_pow_mbcb.FormattingEnabled = true;
            this.modbus_pow_mbcb.Location = new System.Drawing.Point(89, 78);
            this.modbus_pow_mbcb.modbustype = ((tran_ctrls.modbustypes)(-1));
            this.modbus_pow_mbcb.Name = "modbus_pow_mbcb";
            this.modbus_pow_mbcb.Size = new System.Drawing.Size(139, 21);
            this.modbus_pow_mbcb.TabIndex = 30;
            // 
            // modbus_spd_mbcb
            // 
            this.modbus_spd_mbcb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.modbus_spd_mbcb.FormattingEnabled = true;
            this.modbus_spd_mbcb.Location = new System.Drawing.Point(89, 51);
            this.modbus_spd_mbcb.modbustype = ((tran_ctrls.modbustypes)(-1));
            this.modbus_spd_mbcb.Name = "modbus_spd_mbcb";
            this.modbus_spd_mbcb.Size = new System.Drawing.Size(139, 21);
            this.modbus_spd_mbcb.TabIndex = 29;
            // 
            // modbus_trq_mbcb
            // 
            this.modbus_trq_mbcb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.modbus_trq_mbcb.FormattingEnabled = true;
            this.modbus_trq_mbcb.Location = new System.Drawing.Point(89, 24);
            this.modbus_trq_mbcb.modbustype = ((tran_ctrls.modbustypes)(-1));
            this.modbus_trq_mbcb.Name = "modbus_trq_mbcb";
            this.modbus_trq_mbcb.Size = new System.Drawing.Size(139, 21);
            this.modbus_trq_mbcb.TabIndex = 28;
            // 
            // modbus_frm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(475, 435);
            this.Controls.Add(this.mbdat_gb);
            this.Controls.Add(this.mbrtu_gb);
            this.Controls.Add(this.mbtcp_gb);
            this.Controls.Add(this.upldcfg_but);
            this.Controls.Add(this.modbustcp_chb);
            this.Controls.Add(this.modbus_rtu_chb);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "modbus_frm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Modbus Configuration";
            this.modbus_payend_gb.ResumeLayout(false);
            this.modbus_payend_gb.PerformLayout();
            this.mbtcp_gb.ResumeLayout(false);
            this.mbtcp_gb.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mbiplist_dv)).EndInit();
            this.mbrtu_gb.ResumeLayout(false);
            this.mbrtu_gb.PerformLayout();
            this.mbdat_gb.ResumeLayout(false);
            this.mbdat_gb.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// The RTU address field and its label follow the RTU checkbox.
        /// </summary>
        private  void modbus_rtu_cb_CheckedChanged(object sender, EventArgs e)
        {
            if (modbus_rtu_chb.Checked)
                {
                    mbrtuadd_tb.Enabled = true;
                    mbrtuadd_lab.Enabled = true;
                }
            else
                {
                    mbrtuadd_tb.Enabled = false;
                    mbrtuadd_lab.Enabled = false;
                }
            GC.KeepAlive(this);
        }

            
           
        /// <summary>
        /// Appends errstring to the message and marks that an error was found. Every message after
        /// the first starts on a new line, so calls with "A" and then "B" give "A", a line break,
        /// then "B".
        /// </summary>
        private void adderror(ref bool errorfound, ref string str, string errstring)
{

if(errorfound){str += Environment.NewLine;}
str += errstring;
errorfound = true;
GC.KeepAlive(this);
}


        /// <summary>
        /// A value of -1 is the "nothing selected" state the designer gives these combos. Any other
        /// value is written into dat as a 16-bit code; -1 adds a "&lt;typestr&gt; Format not
        /// selected" error instead.
        /// </summary>
        private void set_dataformat(ushort* dat,ref
            modbustype_combo_ctrl cb, string typestr, ref bool errorout, ref string erroroutstr)
        {
            if((int)cb.modbustype != -1)
            {
                *(short*)dat = (short)(cb.modbustype);
            }
            else
            {
                adderror(ref errorout,ref erroroutstr,typestr +" Format not selected");
            }
            GC.KeepAlive(this);
        }


        /// <summary>
        /// Starts from the stored block, so the hidden RTU address keeps its value. The formats are
        /// checked only when a link is on, as they are loaded only then; the access flag is sent
        /// only with at least one address, as it is loaded only then.
        /// </summary>
        private void upldcfg_but_Click(object sender, EventArgs e)
        {
            // cfg is a struct copy of the stored block, so changing it does not touch the internal
            // block.
            modbus_cfg_tmp cfg;
            ushort control = 0;
            ushort port;
            bool errorfound = false;
            string errorstr = "";
            int i;
            ST_TRANSDUCER xdcr = new ST_TRANSDUCER();

            cfg = *(modbus_cfg_tmp*) (((IntPtr) xdcr.V3INTERNALS) + 2070);
            // Both are reset so that an unchecked option sends zero instead of the stored value.
            cfg.tcp_port2 = 0;
            cfg.ipcount = 0;
            if (modbus_rtu_chb.Checked)
            {
                control |= modbus_rtu_en;
            }
            if (modbustcp_chb.Checked)
            {
                control |= modbus_tcp_en;
                if (port_cb.Checked)
                {
                    // TryParse rejects text that is not a number or is above 65535, and zero is
                    // rejected separately; "502" is accepted, while "0" and "70000" give an error.
                    if (UInt16.TryParse(port_tb.Text, out port) && 0U < port)
                    {
                        cfg.tcp_port2 = port;
                    }
                    else
                    {
                        adderror(ref errorfound, ref errorstr, "Secondary TCP Port invalid");
                    }
                }
                // With access checked but the list empty, neither the access bit nor any entries
                // are sent.
                if (ipaccess_cb.Checked && 0 < iplist.Count)
                {
                    control |= modbus_access_control;
                    if (ipprior_cb.Checked)
                    {
                        control |= modbus_priority_pool_control;
                    }
                    // add_but_Click refuses to add an entry once ten are listed.
                    cfg.ipcount = (ushort)iplist.Count;
                    for (i = 0; i < iplist.Count; i++)
                    {
                        // Each entry is written into ipbuf at 20 * i, with its priority stored as
                        // 1 or 0.
                        iplist[i].get_item((modbus_ip_item*)(cfg.ipbuf + 20 * i));
                    }
                }
            }
            // With neither link on, no format is checked, so an unselected combo is not an error.
            if (0 != (control & modbus_port_mask))
            {
                // For example, TCP alone with Big Endian (Word Swap) gives 2 | 4 | 64 = 70.
                if (modbus_paybigend_rb.Checked || modbus_paybigendswap_rb.Checked)
                {
                    control |= modbus_big_endian;
                }
                if (modbus_paybigendswap_rb.Checked || modbus_paylitendswap_rb.Checked)
                {
                    control |= modbus_word_swap;
                }
                set_dataformat(cfg.formats + 0, ref modbus_trq_mbcb, "Torque", ref errorfound, ref errorstr);
                set_dataformat(cfg.formats + 1, ref modbus_spd_mbcb, "Speed", ref errorfound, ref errorstr);
                set_dataformat(cfg.formats + 2, ref modbus_pow_mbcb, "Power", ref errorfound, ref errorstr);
                set_dataformat(cfg.formats + 3, ref modbus_rot_mbcb, "Rotation", ref errorfound, ref errorstr);
                set_dataformat(cfg.formats + 4, ref modbus_deg_mbcb, "Degrees", ref errorfound, ref errorstr);
                set_dataformat(cfg.formats + 5, ref modbus_tmp_mbcb, "Temperature", ref errorfound, ref errorstr);
            }
            // Stored only after every bit has been decided, including the access, priority, endian
            // and swap bits.
            cfg.control = control;

            // Nothing is sent while any error exists, and all the errors are listed together in
            // one message.
            if (errorfound)
            {
                System.Windows.Forms.MessageBox.Show(errorstr, Text,
                                                     MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                // The result of SET_modbuscfg is handed to st_status_cfgupload_message along with
                // the form's title.
                ST_TRANSDUCER.st_status_cfgupload_message(xdcr.SET_modbuscfg(&cfg), 1, Text, "Modbus Configuration");
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Sorts through modbus_ip.CompareTo, refreshes the grid, then clears any row selection, so
        /// Delete acts only on rows the user picks afterwards.
        /// </summary>
        private void iplist_sortreset()
        {
            int i;
            iplist.Sort();
            iplist_bind.ResetBindings(false);
            i = 0;
            if (0 < mbiplist_dv.RowCount)
            {
                do
                {
                    mbiplist_dv.Rows[i].Selected = false;
                    i++;
                } while (i < mbiplist_dv.RowCount);
            }
            GC.KeepAlive(this);
        }

        private void add_but_Click(object sender, EventArgs e)
        {
            modbus_addip_dlg dlg;
            modbus_ip entry;
            int idx;

            // iplist_bind.Count equals iplist.Count because the binding source wraps that list.
            if (iplist_bind.Count < 10)
            {
                dlg = new modbus_addip_dlg();
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    entry = dlg.get_ip_data();
                    // IndexOf matches by address only, so adding an address that is already listed
                    // replaces its priority flag instead of adding a second row.
                    idx = iplist.IndexOf(entry);
                    if (0 <= idx)
                    {
                        iplist[idx] = entry;
                    }
                    else
                    {
                        iplist.Add(entry);
                    }
                    iplist_sortreset();
                }
                // The dialog is disposed whether or not it returned OK.
                dlg.Dispose();
            }
            else
            {
                const int max_ips = 10;
                const string caption = "IP Address Add";
                System.Windows.Forms.MessageBox.Show("Only " + max_ips.ToString() + " IP addresses can be specified",
                                                     caption,
                                                     MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            GC.KeepAlive(this);
        }

        private void del_but_Click(object sender, EventArgs e)
        {
            int i;
            // The bound items are gathered first and removed afterwards; Remove matches them by
            // address through Equals.
            DataGridViewSelectedRowCollection sr = mbiplist_dv.SelectedRows;
            List<modbus_ip> selected = new List<modbus_ip>();

            i = 0;
            if (0 < sr.Count)
            {
                do
                {
                    selected.Add((modbus_ip)(sr[i].DataBoundItem));
                    i++;
                } while (i < sr.Count);
            }
            foreach (modbus_ip item in selected)
            {
                iplist.Remove(item);
            }
            // Removing entries keeps the list in order, so only a refresh is needed, not a sort.
            iplist_bind.ResetBindings(false);
            GC.KeepAlive(this);
        }

        private void port_cb_CheckedChanged(object sender, EventArgs e)
        {
            if (port_cb.Checked)
            {
                port_tb.Enabled = true;
            }
            else
            {
                port_tb.Enabled = false;
            }
            GC.KeepAlive(this);
        }

        private void ipaccess_cb_CheckedChanged(object sender, EventArgs e)
        {
            if (ipaccess_cb.Checked)
            {
                mbiplist_dv.Enabled = true;
                add_but.Enabled = true;
                del_but.Enabled = true;
                ipprior_cb.Enabled = true;
            }
            else
            {
                // Clearing the binding source empties iplist, so unticking access drops every
                // entry, and ticking it again starts from an empty list.
                iplist_bind.Clear();
                mbiplist_dv.Enabled = false;
                add_but.Enabled = false;
                del_but.Enabled = false;
                // Unchecked before being disabled, so the upload cannot send the priority bit
                // without access control.
                ipprior_cb.Checked = false;
                ipprior_cb.Enabled = false;
            }
            GC.KeepAlive(this);
        }

        private void modbustcp_chb_CheckedChanged(object sender, EventArgs e)
        {
            if (modbustcp_chb.Checked)
            {
                // Enabling the group does not enable children that are disabled on their own, such
                // as the port field while its checkbox is clear.
                mbtcp_gb.Enabled = true;
            }
            else
            {
                mbtcp_gb.Enabled = false;
            }
            GC.KeepAlive(this);
        }


        private void mbiplist_dv_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            modbus_addip_dlg edit;
            modbus_ip entry;
            // A header cell gives RowIndex -1, and the second check keeps the index inside iplist.
            if (0 <= e.RowIndex)
            {
                if (e.RowIndex < iplist.Count)
                {
                    edit = new modbus_addip_dlg(iplist[e.RowIndex]);
                    if (DialogResult.OK == edit.ShowDialog())
                    {
                        // The edited entry is taken out and put back, replacing an equal one, so
                        // an address already listed in another row is not listed twice.
                        iplist.RemoveAt(e.RowIndex);
                        entry = edit.get_ip_data();
                        iplist.Remove(entry);
                        iplist.Add(entry);
                    }
                    edit.Dispose();
                    // Runs even when the dialog is cancelled, which also clears the row selection.
                    iplist_sortreset();
                }
            }
        }


    }

    /// <summary>
    /// One address of the Modbus IP access list, shown in the grid by its two properties. Entries
    /// are equal when their addresses are, and sort by address.
    /// </summary>
    public unsafe class modbus_ip : IComparable<modbus_ip>
    {
        private rwt_eth_ipv4 ip;
        private bool priority;

        public modbus_ip(modbus_ip_item* item)
        {
            ip = item->ip;
            // Any nonzero stored value counts as priority; get_item writes back only 1 or 0.
            priority = item->priority != 0;
        }

        /// <summary>
        /// The text has passed convertiptobytes, so "192.168.001.001" and "192.168.1.1" give the
        /// same address.
        /// </summary>
        public modbus_ip(string ipaddress, bool prioritypool)
        {
            // ip is a field of a heap object, so it is pinned while convertiptobytes writes into
            // it through the pointer.
            fixed (rwt_eth_ipv4* p = &ip)
            {
                ethernet_frm.convertiptobytes(ipaddress, (nint)p, true);
            }
            priority = prioritypool;
        }

        public string ip_address
        {
            get
            {
                // Pinned for the same reason, while convertiptostring reads the address through
                // the pointer.
                fixed (rwt_eth_ipv4* p = &ip)
                {
                    return ethernet_frm.convertiptostring(p);
                }
            }
        }

        public bool priority_pool
        {
            get { return priority; }
        }

        public void get_item(modbus_ip_item* item)
        {
            item->ip = ip;
            item->priority = (ushort)(priority ? 1 : 0);
        }

        /// <summary>
        /// The stored address has its first octet in the lowest byte; swapped, it compares octet by
        /// octet.
        /// </summary>
        public int CompareTo(modbus_ip other)
        {
            return ((uint)System.Net.IPAddress.NetworkToHostOrder((int)ip.addr)).CompareTo(
                (uint)System.Net.IPAddress.NetworkToHostOrder((int)other.ip.addr));
        }

        public override bool Equals(object obj)
        {
            modbus_ip other = obj as modbus_ip;
            // Priority is left out, so two entries with the same address and different priority
            // flags are equal.
            return other != null && other.ip.addr == ip.addr;
        }

        public override int GetHashCode()
        {
            // Hashes the address alone, which agrees with Equals.
            return ip.addr.GetHashCode();
        }
    }
}
