/*
 * Shows a live transducer status window. The constructor first fills the firmware line. When the
 * overload log is valid, it also fills the torque and temperature exceedance counts and maxima,
 * once only. After that, a one-second timer keeps asking ST_TRANSDUCER for a status snapshot and
 * hands each one to the status control. Disposal frees the designer components and reports the
 * closing to Form_Loader.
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
    public partial class statuscode_FRM : Form
    {
        /// <summary>
        /// Instance used for the overload log and the torque unit; the firmware and status queries
        /// are static calls.
        /// </summary>
        private ST_TRANSDUCER STTMP;

        private TextBox firm_tb;

        private string statcode_prefix;

        private Timer statusreload;

        private GroupBox overlog_gb;

        private GroupBox opcond_tmp_gb;

        private Label extmpmax_lab;

        private Label extmpcnt_lab;

        private TextBox extmpmax_tb;

        private TextBox extmpcnt_tb;

        private GroupBox opcond_trq_gb;

        private Label extrqmax_lab;

        private Label extrqcnt_lab;

        private TextBox extrqmax_tb;

        private TextBox extrqcnt_tb;

        private transtatus_ctrl transtat_ctrl;

        private IContainer components;

        /// <summary>
        /// Makes itself an MDI child of MyParent and shows at once. The overload counts are read
        /// once, the status at once and then every second.
        /// </summary>
        public unsafe statuscode_FRM(Form MyParent)
        {
            InitializeComponent();
            STTMP = new ST_TRANSDUCER();
            firm_tb.Text = "Firmware Version " + ST_TRANSDUCER.firmware_rev_string() + " Build " + ST_TRANSDUCER.firmware_build().ToString();
            // The four overload boxes are filled only when Overlog_Valid returns 0; otherwise they
            // stay empty for the life of the form.
            if (STTMP.Overlog_Valid() == 0)
            {
                Overlog_TMP* overlog = &STTMP.V3INTERNALS->overlog;
                extrqcnt_tb.Text = overlog->torque_count.ToString();
                extrqmax_tb.Text = overlog->torque_max.ToString("0.000") + " " + STTMP.GET_Torque_Unit();
                extmpcnt_tb.Text = overlog->temp_count.ToString();
                // temp_max is kept in hundredths of a degree, so a stored 2534 is shown as 25.34
                // °C.
                extmpmax_tb.Text = tempcalc(overlog->temp_max).ToString("0.00") + " °C";
            }
            // Calling the handler directly fills the status control now rather than one second
            // later, when the timer first fires.
            statusreload_Tick(this, EventArgs.Empty);
            statusreload.Enabled = true;
            MdiParent = MyParent;
            Show();
        }

        private unsafe void statusreload_Tick(object sender, EventArgs e)
        {
            ST_TranStatus ss;

            // A nonzero result skips the update, so the control keeps showing the previous
            // snapshot until a later tick succeeds.
            if (ST_TRANSDUCER.STATUSINFO(&ss) == 0)
            {
                transtat_ctrl.status_info(ss);
            }
            // Keeps the form reachable until the handler has finished with its fields.
            GC.KeepAlive(this);
        }

        private void ReleaseComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
            // Reached only when disposing, after the designer components are freed.
            Form_Loader.frmclosed(4096u);
            GC.KeepAlive(this);
        }

        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            components = new Container();
            statusreload = new Timer(components);
            overlog_gb = new GroupBox();
            opcond_tmp_gb = new GroupBox();
            extmpmax_lab = new Label();
            extmpcnt_lab = new Label();
            extmpmax_tb = new TextBox();
            extmpcnt_tb = new TextBox();
            opcond_trq_gb = new GroupBox();
            extrqmax_lab = new Label();
            extrqcnt_lab = new Label();
            extrqmax_tb = new TextBox();
            extrqcnt_tb = new TextBox();
            firm_tb = new TextBox();
            transtat_ctrl = new transtatus_ctrl();
            overlog_gb.SuspendLayout();
            opcond_tmp_gb.SuspendLayout();
            opcond_trq_gb.SuspendLayout();
            SuspendLayout();
            statusreload.Interval = 1000;
            statusreload.Tick += statusreload_Tick;
            overlog_gb.Controls.Add(opcond_tmp_gb);
            overlog_gb.Controls.Add(opcond_trq_gb);
            overlog_gb.Location = new Point(12, 438);
            overlog_gb.Name = "overlog_gb";
            overlog_gb.Size = new Size(531, 102);
            overlog_gb.TabIndex = 12;
            overlog_gb.TabStop = false;
            overlog_gb.Text = "Maximum Operating Conditions Exceeded";
            opcond_tmp_gb.Controls.Add(extmpmax_lab);
            opcond_tmp_gb.Controls.Add(extmpcnt_lab);
            opcond_tmp_gb.Controls.Add(extmpmax_tb);
            opcond_tmp_gb.Controls.Add(extmpcnt_tb);
            opcond_tmp_gb.Location = new Point(269, 18);
            opcond_tmp_gb.Name = "opcond_tmp_gb";
            opcond_tmp_gb.Size = new Size(253, 72);
            opcond_tmp_gb.TabIndex = 1;
            opcond_tmp_gb.TabStop = false;
            opcond_tmp_gb.Text = "Temperature";
            extmpmax_lab.AutoSize = true;
            extmpmax_lab.Location = new Point(6, 48);
            extmpmax_lab.Name = "extmpmax_lab";
            extmpmax_lab.Size = new Size(101, 13);
            extmpmax_lab.TabIndex = 7;
            extmpmax_lab.Text = "Maximum Recorded";
            extmpcnt_lab.AutoSize = true;
            extmpcnt_lab.Location = new Point(6, 22);
            extmpcnt_lab.Name = "extmpcnt_lab";
            extmpcnt_lab.Size = new Size(86, 13);
            extmpcnt_lab.TabIndex = 6;
            extmpcnt_lab.Text = "Exceeded Count";
            extmpmax_tb.BackColor = SystemColors.ControlLightLight;
            extmpmax_tb.Location = new Point(113, 45);
            extmpmax_tb.Name = "extmpmax_tb";
            extmpmax_tb.ReadOnly = true;
            extmpmax_tb.Size = new Size(134, 20);
            extmpmax_tb.TabIndex = 5;
            extmpmax_tb.TabStop = false;
            extmpmax_tb.TextAlign = HorizontalAlignment.Center;
            extmpcnt_tb.BackColor = SystemColors.ControlLightLight;
            extmpcnt_tb.Location = new Point(113, 19);
            extmpcnt_tb.Name = "extmpcnt_tb";
            extmpcnt_tb.ReadOnly = true;
            extmpcnt_tb.Size = new Size(134, 20);
            extmpcnt_tb.TabIndex = 4;
            extmpcnt_tb.TabStop = false;
            extmpcnt_tb.TextAlign = HorizontalAlignment.Center;
            opcond_trq_gb.Controls.Add(extrqmax_lab);
            opcond_trq_gb.Controls.Add(extrqcnt_lab);
            opcond_trq_gb.Controls.Add(extrqmax_tb);
            opcond_trq_gb.Controls.Add(extrqcnt_tb);
            opcond_trq_gb.Location = new Point(9, 18);
            opcond_trq_gb.Name = "opcond_trq_gb";
            opcond_trq_gb.Size = new Size(253, 72);
            opcond_trq_gb.TabIndex = 0;
            opcond_trq_gb.TabStop = false;
            opcond_trq_gb.Text = "Torque";
            extrqmax_lab.AutoSize = true;
            extrqmax_lab.Location = new Point(6, 48);
            extrqmax_lab.Name = "extrqmax_lab";
            extrqmax_lab.Size = new Size(101, 13);
            extrqmax_lab.TabIndex = 3;
            extrqmax_lab.Text = "Maximum Recorded";
            extrqcnt_lab.AutoSize = true;
            extrqcnt_lab.Location = new Point(6, 22);
            extrqcnt_lab.Name = "extrqcnt_lab";
            extrqcnt_lab.Size = new Size(86, 13);
            extrqcnt_lab.TabIndex = 2;
            extrqcnt_lab.Text = "Exceeded Count";
            extrqmax_tb.BackColor = SystemColors.ControlLightLight;
            extrqmax_tb.Location = new Point(113, 45);
            extrqmax_tb.Name = "extrqmax_tb";
            extrqmax_tb.ReadOnly = true;
            extrqmax_tb.Size = new Size(134, 20);
            extrqmax_tb.TabIndex = 1;
            extrqmax_tb.TabStop = false;
            extrqmax_tb.TextAlign = HorizontalAlignment.Center;
            extrqcnt_tb.BackColor = SystemColors.ControlLightLight;
            extrqcnt_tb.Location = new Point(113, 19);
            extrqcnt_tb.Name = "extrqcnt_tb";
            extrqcnt_tb.ReadOnly = true;
            extrqcnt_tb.Size = new Size(134, 20);
            extrqcnt_tb.TabIndex = 0;
            extrqcnt_tb.TabStop = false;
            extrqcnt_tb.TextAlign = HorizontalAlignment.Center;
            firm_tb.BackColor = SystemColors.Control;
            firm_tb.BorderStyle = BorderStyle.None;
            firm_tb.Font = new Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            firm_tb.Location = new Point(133, 546);
            firm_tb.Name = "firm_tb";
            firm_tb.Size = new Size(410, 13);
            firm_tb.TabIndex = 14;
            firm_tb.TabStop = false;
            firm_tb.TextAlign = HorizontalAlignment.Right;
            transtat_ctrl.Location = new Point(4, 3);
            transtat_ctrl.Name = "transtat_ctrl";
            transtat_ctrl.Size = new Size(547, 433);
            transtat_ctrl.TabIndex = 15;
            transtat_ctrl.TabStop = false;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(556, 566);
            Controls.Add(transtat_ctrl);
            Controls.Add(firm_tb);
            Controls.Add(overlog_gb);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "statuscode_FRM";
            Text = "Transducer Status";
            overlog_gb.ResumeLayout(false);
            opcond_tmp_gb.ResumeLayout(false);
            opcond_tmp_gb.PerformLayout();
            opcond_trq_gb.ResumeLayout(false);
            opcond_trq_gb.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        private int tempchange(int tin)
        {
            int distance = Math.Abs(tin - 25);
            GC.KeepAlive(this);
            return distance;
        }

        private float tempcalc(int tin)
        {
            return tin / 100f;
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
                // The finally ensures the base form is disposed even if ReleaseComponents throws.
                base.Dispose(disposing);
            }
        }
    }
}
