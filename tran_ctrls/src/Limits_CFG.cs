/*
 * A WinForms user control edits one limit-alarm record for a transducer and converts it to and
 * from a raw Limits_TMP record. set_limit unpacks the record's flag word, thresholds, sample delay
 * and timeout into the check boxes, radio buttons and track bars. get_setget_limit packs the
 * current form state back into the same record. The bars hold percent of full scale, and calcvalue
 * and workoutpercent convert between percent and engineering units using the full scales passed to
 * setproperties. The CheckedChanged handlers chain into one another to enable, disable and reset
 * dependent controls, and several features are gated on FimwareCompatible results.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace tran_ctrls
{
    public class Limits_CFG : UserControl
    {
        /// <summary>
        /// Set by setproperties; when false, Enable Limits leaves both speed channel buttons
        /// disabled so only torque can be chosen.
        /// </summary>
        protected bool speedenable;
        protected bool block;
        /// <summary>
        /// Full-scale values used for every percent conversion; they default to 10 and 1000 until
        /// setproperties replaces them.
        /// </summary>
        protected uint torquefsd;
        protected uint speedfsd;
        /// <summary>
        /// Records which range set the limit bars hold, 0 for torque and 1 for speed, so GENYupdate
        /// re-ranges the bars only when the channel really changes or when forced.
        /// </summary>
        protected uint lastmode;

        private GroupBox Output_GB;
        private RadioButton ACTIVEL_RB;
        private RadioButton ACTIVEH_RB;
        private GroupBox Limits_GB;
        private TextBox Limit_High_TB;
        private TextBox Limit_Low_TB;
        private TrackBar Limit_High_TBAR;
        private TrackBar Limit_Low_TBAR;
        private CheckBox Limit_High_CHB;
        private CheckBox Limit_Low_CHB;
        private CheckBox Limit_Enable_CHB;
        private GroupBox chanselect_GB;
        private RadioButton SSRB;
        private RadioButton SFRB;
        private RadioButton TRB;
        private TextBox LimitDelay_TB;
        private TrackBar LimitDelay_TBAR;
        private Label LimitDelay_LAB;
        private CheckBox timeout_cb;
        private TextBox timeout_tb;
        private TrackBar timeout_bar;
        private GroupBox areset_gb;
        private CheckBox areset_cb;
        private System.ComponentModel.Container components;

        public Limits_CFG()
        {
            this.InitializeComponent();
            // Starts at 0 to match TRB, which InitializeComponent checks by default, and the
            // torque ranges the bars were created with.
            this.lastmode = 0;
            this.block = false;
            this.speedenable = false;
            this.torquefsd = 10;
            this.speedfsd = 1000;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Limits_GB = new GroupBox();
            this.areset_gb = new GroupBox();
            this.areset_cb = new CheckBox();
            this.timeout_cb = new CheckBox();
            this.timeout_tb = new TextBox();
            this.timeout_bar = new TrackBar();
            this.LimitDelay_LAB = new Label();
            this.LimitDelay_TB = new TextBox();
            this.LimitDelay_TBAR = new TrackBar();
            this.Output_GB = new GroupBox();
            this.ACTIVEL_RB = new RadioButton();
            this.ACTIVEH_RB = new RadioButton();
            this.chanselect_GB = new GroupBox();
            this.SSRB = new RadioButton();
            this.SFRB = new RadioButton();
            this.TRB = new RadioButton();
            this.Limit_High_CHB = new CheckBox();
            this.Limit_Low_CHB = new CheckBox();
            this.Limit_Enable_CHB = new CheckBox();
            this.Limit_High_TB = new TextBox();
            this.Limit_Low_TB = new TextBox();
            this.Limit_High_TBAR = new TrackBar();
            this.Limit_Low_TBAR = new TrackBar();
            this.Limits_GB.SuspendLayout();
            this.areset_gb.SuspendLayout();
            ((ISupportInitialize) this.timeout_bar).BeginInit();
            ((ISupportInitialize) this.LimitDelay_TBAR).BeginInit();
            this.Output_GB.SuspendLayout();
            this.chanselect_GB.SuspendLayout();
            ((ISupportInitialize) this.Limit_High_TBAR).BeginInit();
            ((ISupportInitialize) this.Limit_Low_TBAR).BeginInit();
            this.SuspendLayout();

            this.Limits_GB.Controls.Add(this.areset_gb);
            this.Limits_GB.Controls.Add(this.LimitDelay_LAB);
            this.Limits_GB.Controls.Add(this.LimitDelay_TB);
            this.Limits_GB.Controls.Add(this.LimitDelay_TBAR);
            this.Limits_GB.Controls.Add(this.Output_GB);
            this.Limits_GB.Controls.Add(this.chanselect_GB);
            this.Limits_GB.Controls.Add(this.Limit_High_CHB);
            this.Limits_GB.Controls.Add(this.Limit_Low_CHB);
            this.Limits_GB.Controls.Add(this.Limit_Enable_CHB);
            this.Limits_GB.Controls.Add(this.Limit_High_TB);
            this.Limits_GB.Controls.Add(this.Limit_Low_TB);
            this.Limits_GB.Controls.Add(this.Limit_High_TBAR);
            this.Limits_GB.Controls.Add(this.Limit_Low_TBAR);
            this.Limits_GB.Location = new Point(3, 3);
            this.Limits_GB.Name = "Limits_GB";
            this.Limits_GB.Size = new Size(458, 305);
            this.Limits_GB.TabIndex = 0;
            this.Limits_GB.TabStop = false;
            this.Limits_GB.Text = "Limits";

            this.areset_gb.Controls.Add(this.areset_cb);
            this.areset_gb.Controls.Add(this.timeout_cb);
            this.areset_gb.Controls.Add(this.timeout_tb);
            this.areset_gb.Controls.Add(this.timeout_bar);
            this.areset_gb.Enabled = false;
            this.areset_gb.Location = new Point(6, 217);
            this.areset_gb.Name = "areset_gb";
            this.areset_gb.Size = new Size(446, 79);
            this.areset_gb.TabIndex = 17;
            this.areset_gb.TabStop = false;
            this.areset_gb.Text = "Auto Reset";

            this.areset_cb.AutoSize = true;
            this.areset_cb.Enabled = false;
            this.areset_cb.Location = new Point(13, 19);
            this.areset_cb.Name = "areset_cb";
            this.areset_cb.Size = new Size(103, 17);
            this.areset_cb.TabIndex = 17;
            this.areset_cb.Text = "Auto Reset Limit";
            this.areset_cb.UseVisualStyleBackColor = true;
            this.areset_cb.CheckedChanged += new EventHandler(this.areset_cb_CheckedChanged);

            this.timeout_cb.AutoSize = true;
            this.timeout_cb.Enabled = false;
            this.timeout_cb.Location = new Point(13, 42);
            this.timeout_cb.Name = "timeout_cb";
            this.timeout_cb.Size = new Size(64, 17);
            this.timeout_cb.TabIndex = 16;
            this.timeout_cb.Text = "Timeout";
            this.timeout_cb.UseVisualStyleBackColor = true;
            this.timeout_cb.CheckedChanged += new EventHandler(this.timeout_cb_CheckedChanged);

            this.timeout_tb.BackColor = SystemColors.Window;
            this.timeout_tb.Enabled = false;
            this.timeout_tb.Location = new Point(353, 40);
            this.timeout_tb.Name = "timeout_tb";
            this.timeout_tb.ReadOnly = true;
            this.timeout_tb.Size = new Size(79, 20);
            this.timeout_tb.TabIndex = 15;
            this.timeout_tb.TextAlign = HorizontalAlignment.Center;

            this.timeout_bar.Enabled = false;
            this.timeout_bar.Location = new Point(83, 33);
            this.timeout_bar.Maximum = 100;
            this.timeout_bar.Minimum = 1;
            this.timeout_bar.Name = "timeout_bar";
            this.timeout_bar.Size = new Size(264, 45);
            this.timeout_bar.TabIndex = 14;
            this.timeout_bar.TickFrequency = 10;
            this.timeout_bar.Value = 1;
            this.timeout_bar.ValueChanged += new EventHandler(this.timeout_bar_Scroll);
            this.timeout_bar.Scroll += new EventHandler(this.timeout_bar_Scroll);

            this.LimitDelay_LAB.AutoSize = true;
            this.LimitDelay_LAB.Location = new Point(16, 82);
            this.LimitDelay_LAB.Name = "LimitDelay_LAB";
            this.LimitDelay_LAB.Size = new Size(163, 13);
            this.LimitDelay_LAB.TabIndex = 13;
            this.LimitDelay_LAB.Text = "Samples Required Before Trigger";

            this.LimitDelay_TB.BackColor = SystemColors.Window;
            this.LimitDelay_TB.Enabled = false;
            this.LimitDelay_TB.Location = new Point(359, 105);
            this.LimitDelay_TB.Name = "LimitDelay_TB";
            this.LimitDelay_TB.ReadOnly = true;
            this.LimitDelay_TB.Size = new Size(79, 20);
            this.LimitDelay_TB.TabIndex = 12;
            this.LimitDelay_TB.TextAlign = HorizontalAlignment.Center;

            this.LimitDelay_TBAR.Enabled = false;
            this.LimitDelay_TBAR.Location = new Point(19, 98);
            this.LimitDelay_TBAR.Maximum = 100;
            this.LimitDelay_TBAR.Name = "LimitDelay_TBAR";
            this.LimitDelay_TBAR.Size = new Size(334, 45);
            this.LimitDelay_TBAR.TabIndex = 11;
            this.LimitDelay_TBAR.TickFrequency = 10;
            this.LimitDelay_TBAR.Scroll += new EventHandler(this.LimitDelay_TBAR_Scroll);

            this.Output_GB.Controls.Add(this.ACTIVEL_RB);
            this.Output_GB.Controls.Add(this.ACTIVEH_RB);
            this.Output_GB.Location = new Point(348, 13);
            this.Output_GB.Name = "Output_GB";
            this.Output_GB.Size = new Size(104, 63);
            this.Output_GB.TabIndex = 10;
            this.Output_GB.TabStop = false;
            this.Output_GB.Text = "Output Mode";

            this.ACTIVEL_RB.AutoSize = true;
            this.ACTIVEL_RB.Enabled = false;
            this.ACTIVEL_RB.Location = new Point(12, 39);
            this.ACTIVEL_RB.Name = "ACTIVEL_RB";
            this.ACTIVEL_RB.Size = new Size(78, 17);
            this.ACTIVEL_RB.TabIndex = 4;
            this.ACTIVEL_RB.Text = "Active Low";
            this.ACTIVEL_RB.UseVisualStyleBackColor = true;

            this.ACTIVEH_RB.AutoSize = true;
            this.ACTIVEH_RB.Checked = true;
            this.ACTIVEH_RB.Enabled = false;
            this.ACTIVEH_RB.Location = new Point(12, 19);
            this.ACTIVEH_RB.Name = "ACTIVEH_RB";
            this.ACTIVEH_RB.Size = new Size(80, 17);
            this.ACTIVEH_RB.TabIndex = 3;
            this.ACTIVEH_RB.TabStop = true;
            this.ACTIVEH_RB.Text = "Active High";
            this.ACTIVEH_RB.UseVisualStyleBackColor = true;

            this.chanselect_GB.Controls.Add(this.SSRB);
            this.chanselect_GB.Controls.Add(this.SFRB);
            this.chanselect_GB.Controls.Add(this.TRB);
            this.chanselect_GB.Location = new Point(235, 13);
            this.chanselect_GB.Name = "chanselect_GB";
            this.chanselect_GB.Size = new Size(107, 85);
            this.chanselect_GB.TabIndex = 9;
            this.chanselect_GB.TabStop = false;
            this.chanselect_GB.Text = "Channel Select";

            this.SSRB.AutoSize = true;
            this.SSRB.Enabled = false;
            this.SSRB.Location = new Point(12, 62);
            this.SSRB.Name = "SSRB";
            this.SSRB.Size = new Size(88, 17);
            this.SSRB.TabIndex = 2;
            this.SSRB.Text = "Speed (Slow)";
            this.SSRB.UseVisualStyleBackColor = true;
            this.SSRB.CheckedChanged += new EventHandler(this.GENY_CheckedChanged);

            this.SFRB.AutoSize = true;
            this.SFRB.Enabled = false;
            this.SFRB.Location = new Point(12, 39);
            this.SFRB.Name = "SFRB";
            this.SFRB.Size = new Size(85, 17);
            this.SFRB.TabIndex = 1;
            this.SFRB.Text = "Speed (Fast)";
            this.SFRB.UseVisualStyleBackColor = true;
            this.SFRB.CheckedChanged += new EventHandler(this.GENY_CheckedChanged);

            this.TRB.AutoSize = true;
            this.TRB.Checked = true;
            this.TRB.Enabled = false;
            this.TRB.Location = new Point(12, 16);
            this.TRB.Name = "TRB";
            this.TRB.Size = new Size(59, 17);
            this.TRB.TabIndex = 0;
            this.TRB.TabStop = true;
            this.TRB.Text = "Torque";
            this.TRB.UseVisualStyleBackColor = true;
            this.TRB.CheckedChanged += new EventHandler(this.GENY_CheckedChanged);

            this.Limit_High_CHB.AutoSize = true;
            this.Limit_High_CHB.Enabled = false;
            this.Limit_High_CHB.Location = new Point(19, 187);
            this.Limit_High_CHB.Name = "Limit_High_CHB";
            this.Limit_High_CHB.Size = new Size(48, 17);
            this.Limit_High_CHB.TabIndex = 8;
            this.Limit_High_CHB.Text = "High";
            this.Limit_High_CHB.UseVisualStyleBackColor = true;
            this.Limit_High_CHB.CheckedChanged += new EventHandler(this.Limit_High_CHB_CheckedChanged);

            this.Limit_Low_CHB.AutoSize = true;
            this.Limit_Low_CHB.Enabled = false;
            this.Limit_Low_CHB.Location = new Point(19, 149);
            this.Limit_Low_CHB.Name = "Limit_Low_CHB";
            this.Limit_Low_CHB.Size = new Size(46, 17);
            this.Limit_Low_CHB.TabIndex = 7;
            this.Limit_Low_CHB.Text = "Low";
            this.Limit_Low_CHB.UseVisualStyleBackColor = true;
            this.Limit_Low_CHB.CheckedChanged += new EventHandler(this.Limit_Low_CHB_CheckedChanged);

            this.Limit_Enable_CHB.AutoSize = true;
            this.Limit_Enable_CHB.Location = new Point(19, 35);
            this.Limit_Enable_CHB.Name = "Limit_Enable_CHB";
            this.Limit_Enable_CHB.Size = new Size(88, 17);
            this.Limit_Enable_CHB.TabIndex = 6;
            this.Limit_Enable_CHB.Text = "Enable Limits";
            this.Limit_Enable_CHB.UseVisualStyleBackColor = true;
            this.Limit_Enable_CHB.CheckedChanged += new EventHandler(this.Limit_Enable_CHB_CheckedChanged);

            this.Limit_High_TB.BackColor = SystemColors.Window;
            this.Limit_High_TB.Enabled = false;
            this.Limit_High_TB.Location = new Point(359, 185);
            this.Limit_High_TB.Name = "Limit_High_TB";
            this.Limit_High_TB.ReadOnly = true;
            this.Limit_High_TB.Size = new Size(79, 20);
            this.Limit_High_TB.TabIndex = 3;
            this.Limit_High_TB.TextAlign = HorizontalAlignment.Center;

            this.Limit_Low_TB.BackColor = SystemColors.Window;
            this.Limit_Low_TB.Enabled = false;
            this.Limit_Low_TB.Location = new Point(359, 147);
            this.Limit_Low_TB.Name = "Limit_Low_TB";
            this.Limit_Low_TB.ReadOnly = true;
            this.Limit_Low_TB.Size = new Size(79, 20);
            this.Limit_Low_TB.TabIndex = 2;
            this.Limit_Low_TB.TextAlign = HorizontalAlignment.Center;

            this.Limit_High_TBAR.Enabled = false;
            this.Limit_High_TBAR.Location = new Point(73, 178);
            this.Limit_High_TBAR.Maximum = 100;
            this.Limit_High_TBAR.Minimum = -100;
            this.Limit_High_TBAR.Name = "Limit_High_TBAR";
            this.Limit_High_TBAR.Size = new Size(280, 45);
            this.Limit_High_TBAR.TabIndex = 1;
            this.Limit_High_TBAR.TickFrequency = 10;
            this.Limit_High_TBAR.Value = 100;
            this.Limit_High_TBAR.Scroll += new EventHandler(this.Limit_High_TBAR_Scroll);

            this.Limit_Low_TBAR.Enabled = false;
            this.Limit_Low_TBAR.Location = new Point(73, 142);
            this.Limit_Low_TBAR.Maximum = 100;
            this.Limit_Low_TBAR.Minimum = -100;
            this.Limit_Low_TBAR.Name = "Limit_Low_TBAR";
            this.Limit_Low_TBAR.Size = new Size(280, 45);
            this.Limit_Low_TBAR.TabIndex = 0;
            this.Limit_Low_TBAR.TickFrequency = 10;
            this.Limit_Low_TBAR.Value = -100;
            this.Limit_Low_TBAR.Scroll += new EventHandler(this.Limit_Low_TBAR_Scroll);

            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.Limits_GB);
            this.Name = "Limits_CFG";
            this.Size = new Size(464, 313);
            this.Limits_GB.ResumeLayout(false);
            this.Limits_GB.PerformLayout();
            this.areset_gb.ResumeLayout(false);
            this.areset_gb.PerformLayout();
            ((ISupportInitialize) this.timeout_bar).EndInit();
            ((ISupportInitialize) this.LimitDelay_TBAR).EndInit();
            this.Output_GB.ResumeLayout(false);
            this.Output_GB.PerformLayout();
            this.chanselect_GB.ResumeLayout(false);
            this.chanselect_GB.PerformLayout();
            ((ISupportInitialize) this.Limit_High_TBAR).EndInit();
            ((ISupportInitialize) this.Limit_Low_TBAR).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Only stores the values and does not refresh the text boxes, so call it before set_limit
        /// or before the user starts editing.
        /// </summary>
        public void setproperties(bool speedenables, uint tfsd, uint sfsd)
        {
            this.speedenable = speedenables;
            this.torquefsd = tfsd;
            this.speedfsd = sfsd;
        }

        /// <summary>
        /// Converts a stored threshold to a whole percent of full scale. Flag bit 0x100 picks the
        /// torque full scale, and any other channel picks the speed one. For example, with
        /// torquefsd 10 and val -7.5, 7.5 * 10 rounds to 75 and the sign is restored, giving -75.
        /// With speedfsd 1000 and val 250, the result is 25.
        /// </summary>
        public int workoutpercent(uint flags, float val)
        {
            int percent;
            if ((flags & 0x100) != 0)
            {
                percent = (int) this.torquefsd;
            }
            else
            {
                percent = (int) this.speedfsd;
            }
            // Rounds the magnitude and reapplies the sign afterwards so negative values round the
            // same way as positive ones.
            percent = (int) Math.Round((double) (Math.Abs(val) * (((double) 100) / ((double) percent))), 0);
            if (val < 0f)
            {
                percent = -percent;
            }
            return percent;
        }

        /// <summary>
        /// Returns true when limits are off or exactly one bound is on. With both bounds on, the
        /// low bar must sit at least 10 percent below the high bar: low 20 with high 30 passes, but
        /// with high 29 it fails. When validation fails, the reason is written to str; on success
        /// str is left unchanged.
        /// </summary>
        public bool validatedata(ref string str)
        {
            bool valid = false;
            if (this.Limit_Enable_CHB.Checked)
            {
                if (this.Limit_High_CHB.Checked && this.Limit_Low_CHB.Checked)
                {
                    if ((this.Limit_Low_TBAR.Value + 10) <= this.Limit_High_TBAR.Value)
                    {
                        valid = true;
                    }
                    else
                    {
                        str = "Low to High difference must be greater than 10% of FSD";
                    }
                }
                else if (!this.Limit_High_CHB.Checked && !this.Limit_Low_CHB.Checked)
                {
                    str = "No Limit Selected";
                }
                else
                {
                    valid = true;
                }
            }
            else
            {
                valid = true;
            }
            return valid;
        }

        /// <summary>
        /// Turns a bar percent into the value shown in the text box, using the full scale of the
        /// selected channel. For torque with fsd 10, 55 percent gives 5.5. Speed values are rounded
        /// to whole units, so fsd 1000 at 33 percent gives 330. The text is formatted in the
        /// current culture, which get_setget_limit reads back with Convert.ToSingle.
        /// </summary>
        private string calcvalue(int percent)
        {
            uint fsd;
            if (this.TRB.Checked)
            {
                fsd = this.torquefsd;
            }
            else
            {
                fsd = this.speedfsd;
            }
            float value = (float) (((float) fsd) / 100.0 * ((float) percent));
            if (!this.TRB.Checked)
            {
                value = (float) Math.Round((double) value);
            }
            return value.ToString();
        }

        /// <summary>
        /// Fills the record at limwrite and returns the same pointer. The code uses this layout: a
        /// flag word at offset 0, the sample delay as a short at 2, the high and low thresholds as
        /// floats at 4 and 8, and the timeout as a short at 12. Bits 0x100, 0x200 and 0x400 select
        /// torque, fast speed or slow speed. Bits 2 and 4 mark high and low limits, 8 or 0x10 set
        /// active high or active low output, 0x20 turns on auto reset and 0x40 turns on the
        /// timeout.
        /// </summary>
        public unsafe Limits_TMP* get_setget_limit(Limits_TMP* limwrite)
        {
            *((short*) limwrite) = 0;
            if (this.Limit_Enable_CHB.Enabled)
            {
                // Unchecking Enable Limits clears both bound boxes, so a disabled form leaves the
                // flag word at 0, and set_limit reads a 0 flag word as no limits.
                if (this.Limit_High_CHB.Checked || this.Limit_Low_CHB.Checked)
                {
                    if (this.TRB.Checked)
                    {
                        *((short*) limwrite) = (short) (*((ushort*) limwrite) | 0x100);
                    }
                    else if (this.SFRB.Checked)
                    {
                        *((short*) limwrite) = (short) (*((ushort*) limwrite) | 0x200);
                    }
                    else
                    {
                        *((short*) limwrite) = (short) (*((ushort*) limwrite) | 0x400);
                    }
                    // Refreshes the bar ranges for the current channel and rewrites both text
                    // boxes from the bars, so the text parsed below matches the present bar
                    // positions and full scale.
                    this.GENY_CheckedChanged(this, new EventArgs());
                    if (this.Limit_High_CHB.Checked)
                    {
                        *((short*) limwrite) = (short) (*((ushort*) limwrite) | 2);
                        *((float*) ((byte*) limwrite + 4)) = Convert.ToSingle(this.Limit_High_TB.Text);
                    }
                    if (this.Limit_Low_CHB.Checked)
                    {
                        *((short*) limwrite) = (short) (*((ushort*) limwrite) | 4);
                        *((float*) ((byte*) limwrite + 8)) = Convert.ToSingle(this.Limit_Low_TB.Text);
                    }
                    // Exactly one output-mode bit is always set, and the delay is stored as ten
                    // times the bar value, matching the number the text box shows.
                    if (this.ACTIVEH_RB.Checked)
                    {
                        *((short*) limwrite) = (short) (*((ushort*) limwrite) | 8);
                    }
                    else
                    {
                        *((short*) limwrite) = (short) (*((ushort*) limwrite) | 0x10);
                    }
                    *((short*) ((byte*) limwrite + 2)) = (short) (this.LimitDelay_TBAR.Value * 10);
                    // The timeout slot at offset 12 holds the raw bar value from 1 to 100, not the
                    // milliseconds shown on screen. That slot is written only when both auto reset
                    // and the timeout are selected.
                    if ((tran_base.ST_TRANSDUCER.FimwareCompatible(0x370) != 0) && this.areset_cb.Checked)
                    {
                        *((short*) limwrite) = (short) (*((ushort*) limwrite) | 0x20);
                        if (this.timeout_cb.Checked)
                        {
                            *((short*) limwrite) = (short) (*((ushort*) limwrite) | 0x40);
                            *((short*) ((byte*) limwrite + 12)) = (short) this.timeout_bar.Value;
                        }
                    }
                }
            }
            return limwrite;
        }

        /// <summary>
        /// Shows a device record laid out as get_setget_limit writes it. A flag word of 0 leaves
        /// the limits disabled. setproperties must have set the full scales first, since the bars
        /// are placed at workoutpercent of the stored values.
        /// </summary>
        public unsafe void set_limit(Limits_TMP* limread)
        {
            // Setting these controls raises their CheckedChanged handlers. Checking Enable Limits
            // forces the bar ranges for the current channel, and selecting the channel radio
            // button then re-ranges the bars if the channel changed. For this reason, the channel
            // is chosen before any bar value is placed.
            uint flags = *((ushort*) limread);
            if (flags != 0)
            {
                this.Limit_Enable_CHB.Checked = true;
                if ((flags & 0x200) != 0)
                {
                    this.SFRB.Checked = true;
                }
                else if ((flags & 0x400) != 0)
                {
                    this.SSRB.Checked = true;
                }
                else
                {
                    this.TRB.Checked = true;
                }
                // Checking a bound box runs its handler, which moves the bar to its widest
                // position. The stored value then overrides that position.
                this.Limit_High_CHB.Checked = (flags & 2) != 0;
                this.Limit_Low_CHB.Checked = (flags & 4) != 0;
                if (this.Limit_High_CHB.Checked)
                {
                    // The percent is clamped to the bar's current range, and the scroll handler is
                    // called directly because setting Value from code does not run it.
                    this.trackbarsortout(this.workoutpercent(flags, *((float*) ((byte*) limread + 4))), this.Limit_High_TBAR);
                    this.Limit_High_TBAR_Scroll(this, new EventArgs());
                }
                if (this.Limit_Low_CHB.Checked)
                {
                    this.trackbarsortout(this.workoutpercent(flags, *((float*) ((byte*) limread + 8))), this.Limit_Low_TBAR);
                    this.Limit_Low_TBAR_Scroll(this, new EventArgs());
                }
                if ((flags & 0x10) != 0)
                {
                    this.ACTIVEL_RB.Checked = true;
                }
                else
                {
                    this.ACTIVEH_RB.Checked = true;
                }
                // Integer division undoes the times-ten used when writing, so a stored 250 puts
                // the bar at 25, and 255 also gives 25.
                this.trackbarsortout(*((ushort*) ((byte*) limread + 2)) / 10, this.LimitDelay_TBAR);
                this.LimitDelay_TBAR_Scroll(this, new EventArgs());
                if (tran_base.ST_TRANSDUCER.FimwareCompatible(0x370) != 0)
                {
                    // Auto reset is set before the timeout because its handler enables the timeout
                    // box and, when auto reset is off, clears it.
                    this.areset_cb.Checked = (flags & 0x20) != 0;
                    this.timeout_cb.Checked = (flags & 0x40) != 0;
                    if (this.timeout_cb.Checked)
                    {
                        // The timeout bar's ValueChanged handler updates its text box, so no
                        // explicit refresh is needed here.
                        this.trackbarsortout(*((ushort*) ((byte*) limread + 12)), this.timeout_bar);
                    }
                }
            }
        }

        private void Limit_Enable_CHB_CheckedChanged(object sender, EventArgs e)
        {
            if (this.Limit_Enable_CHB.Checked)
            {
                // Forcing the update ranges the bars for whichever channel is currently selected,
                // even when lastmode already matches it.
                this.GENYupdate(1);
                this.Limit_Low_CHB.Enabled = true;
                this.Limit_High_CHB.Enabled = true;
                this.chanselect_GB.Enabled = true;
                this.Output_GB.Enabled = true;
                this.LimitDelay_TBAR.Enabled = true;
                // The text shows 0 because the disable branch resets the delay bar to 0.
                this.LimitDelay_TB.Text = "0";
                this.LimitDelay_TB.Enabled = true;
                this.LimitDelay_LAB.Enabled = true;
                int index = 0;
                if (0 < this.Output_GB.Controls.Count)
                {
                    do
                    {
                        this.Output_GB.Controls[index].Enabled = true;
                        index++;
                    }
                    while (index < this.Output_GB.Controls.Count);
                }
                this.TRB.Enabled = true;
                // Fast speed needs speedenable, and slow speed also needs a nonzero
                // FimwareCompatible(0x360) result.
                if (this.speedenable)
                {
                    this.SFRB.Enabled = true;
                    if (tran_base.ST_TRANSDUCER.FimwareCompatible(0x360) != 0)
                    {
                        this.SSRB.Enabled = true;
                    }
                }
                // The auto-reset group is offered only when FimwareCompatible(0x370) returns
                // nonzero.
                if (tran_base.ST_TRANSDUCER.FimwareCompatible(0x370) != 0)
                {
                    this.areset_gb.Enabled = true;
                    this.areset_cb.Enabled = true;
                }
            }
            else
            {
                this.Limit_Low_CHB.Checked = false;
                this.Limit_High_CHB.Checked = false;
                // Checking TRB runs GENYupdate, which restores the torque ranges and, because both
                // bound boxes are now unchecked, blanks their text boxes.
                this.TRB.Checked = true;
                this.ACTIVEH_RB.Checked = true;
                this.LimitDelay_TBAR.Value = 0;
                this.LimitDelay_TB.Text = "";
                this.Limit_Low_TB.Text = "";
                this.Limit_High_TB.Text = "";
                int index = 0;
                if (0 < this.Limits_GB.Controls.Count)
                {
                    do
                    {
                        // Every direct child of the Limits group box except the enable box itself
                        // is disabled, so the user can still turn limits back on. The radio
                        // buttons inside the child groups are disabled separately below.
                        if (this.Limits_GB.Controls[index].Name != "Limit_Enable_CHB")
                        {
                            this.Limits_GB.Controls[index].Enabled = false;
                        }
                        index++;
                    }
                    while (index < this.Limits_GB.Controls.Count);
                }
                index = 0;
                if (0 < this.chanselect_GB.Controls.Count)
                {
                    do
                    {
                        this.chanselect_GB.Controls[index].Enabled = false;
                        index++;
                    }
                    while (index < this.chanselect_GB.Controls.Count);
                }
                index = 0;
                if (0 < this.Output_GB.Controls.Count)
                {
                    do
                    {
                        this.Output_GB.Controls[index].Enabled = false;
                        index++;
                    }
                    while (index < this.Output_GB.Controls.Count);
                }
                this.areset_gb.Enabled = false;
                this.areset_cb.Enabled = false;
                this.areset_cb.Checked = false;
                // The handler is called directly because setting Checked to false on a box that is
                // already unchecked raises no event, and the timeout controls still need to be
                // cleared.
                this.areset_cb_CheckedChanged(this, new EventArgs());
            }
        }

        private void Limit_Low_CHB_CheckedChanged(object sender, EventArgs e)
        {
            if (this.Limit_Low_CHB.Checked)
            {
                this.Limit_Low_TBAR.Enabled = true;
                this.Limit_Low_TB.Enabled = true;
                // A newly enabled low bound starts at the bottom of its range, so it trips only at
                // the extreme until the user moves it.
                this.Limit_Low_TBAR.Value = this.Limit_Low_TBAR.Minimum;
                this.Limit_Low_TBAR_Scroll(sender, e);
            }
            else
            {
                this.Limit_Low_TBAR.Enabled = false;
                this.Limit_Low_TB.Enabled = false;
                this.Limit_Low_TBAR.Value = this.Limit_Low_TBAR.Minimum;
                this.Limit_Low_TB.Text = "";
            }
        }

        private void Limit_High_CHB_CheckedChanged(object sender, EventArgs e)
        {
            if (this.Limit_High_CHB.Checked)
            {
                this.Limit_High_TBAR.Enabled = true;
                this.Limit_High_TB.Enabled = true;
                // A newly enabled high bound starts at the top of its range.
                this.Limit_High_TBAR.Value = this.Limit_High_TBAR.Maximum;
                this.Limit_High_TBAR_Scroll(sender, e);
            }
            else
            {
                this.Limit_High_TBAR.Enabled = false;
                this.Limit_High_TB.Enabled = false;
                this.Limit_High_TBAR.Value = this.Limit_High_TBAR.Maximum;
                this.Limit_High_TB.Text = "";
            }
        }

        private void Limit_Low_TBAR_Scroll(object sender, EventArgs e)
        {
            this.Limit_Low_TB.Text = this.calcvalue(this.Limit_Low_TBAR.Value);
        }

        private void Limit_High_TBAR_Scroll(object sender, EventArgs e)
        {
            this.Limit_High_TB.Text = this.calcvalue(this.Limit_High_TBAR.Value);
        }

        /// <summary>
        /// Re-ranges both limit bars for the selected channel and then refreshes their text boxes.
        /// Torque uses -100 to 100 on both bars when FimwareCompatible(0x360) is nonzero. Otherwise
        /// the low bar is limited to -100 to 0 and the high bar to 0 to 100. Speed uses 0 to 100 on
        /// both bars. After a re-range, low sits at its minimum and high at its maximum.
        /// </summary>
        private void GENYupdate(int force)
        {
            if (this.TRB.Checked)
            {
                if ((this.lastmode != 0) || (force != 0))
                {
                    this.lastmode = 0;
                    if (tran_base.ST_TRANSDUCER.FimwareCompatible(0x360) != 0)
                    {
                        // Each bar is parked at 0 first because 0 lies inside every range used
                        // here, so each bar's value stays within the range while its minimum and
                        // maximum move.
                        this.Limit_Low_TBAR.Value = 0;
                        this.Limit_High_TBAR.Value = 0;
                        this.Limit_Low_TBAR.Minimum = -100;
                        this.Limit_High_TBAR.Minimum = -100;
                        this.Limit_Low_TBAR.Maximum = 100;
                        this.Limit_High_TBAR.Maximum = 100;
                        this.Limit_Low_TBAR.Value = -100;
                        this.Limit_High_TBAR.Value = 100;
                    }
                    else
                    {
                        this.Limit_Low_TBAR.Value = 0;
                        this.Limit_High_TBAR.Value = 0;
                        this.Limit_Low_TBAR.Minimum = -100;
                        this.Limit_High_TBAR.Minimum = 0;
                        this.Limit_Low_TBAR.Maximum = 0;
                        this.Limit_High_TBAR.Maximum = 100;
                        this.Limit_Low_TBAR.Value = -100;
                        this.Limit_High_TBAR.Value = 100;
                    }
                }
            }
            else if ((this.lastmode != 1) || (force != 0))
            {
                this.lastmode = 1;
                this.Limit_Low_TBAR.Value = 0;
                this.Limit_High_TBAR.Value = 0;
                this.Limit_Low_TBAR.Minimum = 0;
                this.Limit_High_TBAR.Minimum = 0;
                this.Limit_Low_TBAR.Maximum = 100;
                this.Limit_High_TBAR.Maximum = 100;
                this.Limit_Low_TBAR.Value = 0;
                this.Limit_High_TBAR.Value = 100;
            }
            // Text is refreshed even when no re-range happened, so a change of full scale or
            // channel is reflected. Disabled bounds show blank.
            if (this.Limit_Low_CHB.Checked)
            {
                this.Limit_Low_TB.Text = this.calcvalue(this.Limit_Low_TBAR.Value);
            }
            else
            {
                this.Limit_Low_TB.Text = "";
            }
            if (this.Limit_High_CHB.Checked)
            {
                this.Limit_High_TB.Text = this.calcvalue(this.Limit_High_TBAR.Value);
            }
            else
            {
                this.Limit_High_TB.Text = "";
            }
        }

        private void GENY_CheckedChanged(object sender, EventArgs e)
        {
            this.GENYupdate(0);
        }

        /// <summary>
        /// The bar runs from 0 to 100 and the value is shown times ten, so the displayed sample
        /// count goes from 0 to 1000 in steps of 10.
        /// </summary>
        private void LimitDelay_TBAR_Scroll(object sender, EventArgs e)
        {
            this.LimitDelay_TB.Text = (this.LimitDelay_TBAR.Value * 10).ToString();
        }

        /// <summary>
        /// Bar values 1 to 100 are shown times 100, so 5 reads "500 ms". This handler is also wired
        /// to ValueChanged, so value changes made in code update the text too.
        /// </summary>
        private void timeout_bar_Scroll(object sender, EventArgs e)
        {
            this.timeout_tb.Text = (this.timeout_bar.Value * 100) + " ms";
        }

        private void timeout_cb_CheckedChanged(object sender, EventArgs e)
        {
            if (this.timeout_cb.Checked)
            {
                this.timeout_bar.Enabled = true;
                this.timeout_tb.Enabled = true;
                this.timeout_bar_Scroll(this, new EventArgs());
            }
            else
            {
                this.timeout_bar.Enabled = false;
                this.timeout_tb.Enabled = false;
                // Resetting the value fires ValueChanged, which writes "100 ms". The next line
                // must follow it to blank the text.
                this.timeout_bar.Value = this.timeout_bar.Minimum;
                this.timeout_tb.Text = "";
            }
        }

        /// <summary>
        /// Auto reset controls whether the timeout box is available. Turning it off also unchecks
        /// the timeout, and both branches then run the timeout handler so the bar and text match.
        /// </summary>
        private void areset_cb_CheckedChanged(object sender, EventArgs e)
        {
            if (this.areset_cb.Checked)
            {
                this.timeout_cb.Enabled = true;
                this.timeout_cb_CheckedChanged(this, new EventArgs());
            }
            else
            {
                this.timeout_cb.Enabled = false;
                this.timeout_cb.Checked = false;
                this.timeout_cb_CheckedChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Clamps x into the bar's range before assigning it, because TrackBar.Value throws
        /// ArgumentOutOfRangeException when given a value outside Minimum to Maximum. For example,
        /// 120 on a 0 to 100 speed bar becomes 100.
        /// </summary>
        private void trackbarsortout(int x, TrackBar tbar)
        {
            if (x > tbar.Maximum)
            {
                tbar.Value = tbar.Maximum;
            }
            else if (x < tbar.Minimum)
            {
                tbar.Value = tbar.Minimum;
            }
            else
            {
                tbar.Value = x;
            }
        }
    }
}
