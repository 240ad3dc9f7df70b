/*
 * Lets the user set the transducer's zero offset in one text box. The box starts with the stored
 * calibration offset. It can be cleared, or filled from a live raw reading scaled by the torque
 * factor, and the save button writes the parsed value into the calibration block and uploads it.
 * The torque factor is read once into unmanaged memory at construction and reused by both reading
 * buttons.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using tran_base;

namespace transducer_control
{
    public partial class zerooffset_frm : Form
    {
        private ST_TRANSDUCER STTMP;

        private TextBox offset_tb;

        private Button save_but;

        private Button clroffset_but;

        private Button loadapplied_but;

        private Button curzero_but;

        private Label offset_lab;

        private IContainer components;

        /// <summary>
        /// Points at a single float that GET_TorqueFactor fills in the constructor; Load Applied
        /// and Current Zero multiply raw counts by it.
        /// </summary>
        private unsafe float* fact;

        /// <summary>
        /// Makes itself an MDI child of MyParent and shows at once, with the stored offset when
        /// the calibration block is valid.
        /// </summary>
        public unsafe zerooffset_frm(Form MyParent)
        {
            InitializeComponent();
            STTMP = new ST_TRANSDUCER();
            fact = (float*)global::Module1.@new(sizeof(float));
            ST_TRANSDUCER.GET_TorqueFactor(fact);
            // The stored offset is shown only when Calibration_Valid returns 0; otherwise the box
            // starts empty.
            if (STTMP.Calibration_Valid() == 0)
            {
                offset_tb.Text = STTMP.V3INTERNALS->cal.zero_offset.ToString("0.000");
            }
            MdiParent = MyParent;
            Show();
        }

        private void ReleaseComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
            Form_Loader.frmclosed(32768u);
            GC.KeepAlive(this);
        }

        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            offset_tb = new TextBox();
            save_but = new Button();
            clroffset_but = new Button();
            loadapplied_but = new Button();
            curzero_but = new Button();
            offset_lab = new Label();
            SuspendLayout();
            offset_tb.Location = new Point(12, 43);
            offset_tb.Name = "offset_tb";
            offset_tb.Size = new Size(149, 20);
            offset_tb.TabIndex = 0;
            offset_tb.TextAlign = HorizontalAlignment.Center;
            save_but.Location = new Point(12, 99);
            save_but.Name = "save_but";
            save_but.Size = new Size(238, 23);
            save_but.TabIndex = 1;
            save_but.Text = "Save Zero Offset";
            save_but.UseVisualStyleBackColor = true;
            save_but.Click += save_but_Click;
            clroffset_but.Location = new Point(167, 41);
            clroffset_but.Name = "clroffset_but";
            clroffset_but.Size = new Size(83, 23);
            clroffset_but.TabIndex = 2;
            clroffset_but.Text = "Clear Offset";
            clroffset_but.UseVisualStyleBackColor = true;
            clroffset_but.Click += clroffset_but_Click;
            loadapplied_but.Location = new Point(167, 70);
            loadapplied_but.Name = "loadapplied_but";
            loadapplied_but.Size = new Size(83, 23);
            loadapplied_but.TabIndex = 3;
            loadapplied_but.Text = "Load Applied";
            loadapplied_but.UseVisualStyleBackColor = true;
            loadapplied_but.Click += loadapplied_but_Click;
            curzero_but.Location = new Point(167, 12);
            curzero_but.Name = "curzero_but";
            curzero_but.Size = new Size(83, 23);
            curzero_but.TabIndex = 4;
            curzero_but.Text = "Current Zero";
            curzero_but.UseVisualStyleBackColor = true;
            curzero_but.Click += curzero_but_Click;
            offset_lab.AutoSize = true;
            offset_lab.Location = new Point(12, 17);
            offset_lab.Name = "offset_lab";
            offset_lab.Size = new Size(102, 13);
            offset_lab.TabIndex = 5;
            offset_lab.Text = "Offset Torque Value";
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(263, 132);
            Controls.Add(offset_lab);
            Controls.Add(curzero_but);
            Controls.Add(loadapplied_but);
            Controls.Add(clroffset_but);
            Controls.Add(save_but);
            Controls.Add(offset_tb);
            MaximizeBox = false;
            Name = "zerooffset_frm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Zero Offset";
            ResumeLayout(false);
            PerformLayout();
        }

        private void clroffset_but_Click(object sender, EventArgs e)
        {
            // Only the text changes; nothing reaches the transducer until Save Zero Offset is
            // pressed.
            offset_tb.Text = "0.000";
            GC.KeepAlive(this);
        }

        private unsafe void loadapplied_but_Click(object sender, EventArgs e)
        {
            if (STTMP.GET_ST_DATA_BLOCK_RAW() == 0)
            {
                // Reads the int at the start of the raw data block and scales it by the torque
                // factor, e.g. 1000 counts with a factor of 0.002 gives 2.000.
                float value = (float)((float)(*(int*)STTMP.DAT_BRAW) * (double)(*fact));
                offset_tb.Text = value.ToString("0.000");
            }
            else
            {
                // Left as is, this text fails the number parse in save, so it cannot be written as
                // an offset.
                offset_tb.Text = "ERROR";
            }
            GC.KeepAlive(this);
        }

        private unsafe void curzero_but_Click(object sender, EventArgs e)
        {
            if (STTMP.GET_ST_DATA_BLOCK_RAW() == 0)
            {
                // Same scaling as Load Applied, but taken from the int 8 bytes into the raw block.
                float value = (float)((float)(*(int*)((byte*)STTMP.DAT_BRAW + 8)) * (double)(*fact));
                offset_tb.Text = value.ToString("0.000");
            }
            else
            {
                offset_tb.Text = "ERROR";
            }
            GC.KeepAlive(this);
        }

        private unsafe void save_but_Click(object sender, EventArgs e)
        {
            float offset;

            // The offset is kept in torque units in the calibration block.
            if (float.TryParse(offset_tb.Text, out offset))
            {
                // Parsing follows the current culture. The value goes into the calibration block
                // first, because SET_Calibration uploads that block, and its result code is passed
                // on for the status message.
                STTMP.V3INTERNALS->cal.zero_offset = offset;
                ST_TRANSDUCER.st_status_cfgupload_message(STTMP.SET_Calibration(), 1, "Zero Offset", "Zero Offset");
            }
            else
            {
                MessageBox.Show("The offset must be a number", "Zero Offset", MessageBoxButtons.OK, MessageBoxIcon.Hand);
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
                // The finally ensures the base form is disposed even if ReleaseComponents throws.
                base.Dispose(disposing);
            }
        }
    }
}
