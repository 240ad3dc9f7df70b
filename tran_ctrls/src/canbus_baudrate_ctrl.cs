/*
 * Shows a four-row list of CAN bit rates beside two read-only SJA1000 BTR0/BTR1 text boxes. It
 * turns the chosen row into bits per second and passes each selection change on to subscribers
 * through update_selection.
 */
namespace tran_ctrls
{
    public class canbus_baudrate_ctrl : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.Label can_btr1_lab;
        private System.Windows.Forms.TextBox can_btr1_tb;
        private System.Windows.Forms.Label can_btr0_lab;
        private System.Windows.Forms.TextBox can_btr0_tb;
        private System.Windows.Forms.Label can_sja1000_lab;
        private System.Windows.Forms.Label canbr_lab;
        private System.Windows.Forms.ListBox canbr_lb;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Raised on every SelectedIndexChanged of the list box, with the list box as sender.
        /// </summary>
        public event System.EventHandler update_selection;

        public canbus_baudrate_ctrl()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.can_btr1_lab = new System.Windows.Forms.Label();
            this.can_btr1_tb = new System.Windows.Forms.TextBox();
            this.can_btr0_lab = new System.Windows.Forms.Label();
            this.can_btr0_tb = new System.Windows.Forms.TextBox();
            this.can_sja1000_lab = new System.Windows.Forms.Label();
            this.canbr_lab = new System.Windows.Forms.Label();
            this.canbr_lb = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // can_btr1_lab
            // 
            this.can_btr1_lab.AutoSize = true;
            this.can_btr1_lab.Location = new System.Drawing.Point(380, 29);
            this.can_btr1_lab.Name = "can_btr1_lab";
            this.can_btr1_lab.Size = new System.Drawing.Size(35, 13);
            this.can_btr1_lab.TabIndex = 16;
            this.can_btr1_lab.Text = "BTR1";
            // 
            // can_btr1_tb
            // 
            this.can_btr1_tb.BackColor = System.Drawing.Color.White;
            this.can_btr1_tb.Location = new System.Drawing.Point(421, 26);
            this.can_btr1_tb.Name = "can_btr1_tb";
            this.can_btr1_tb.ReadOnly = true;
            this.can_btr1_tb.Size = new System.Drawing.Size(56, 20);
            this.can_btr1_tb.TabIndex = 15;
            this.can_btr1_tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // can_btr0_lab
            // 
            this.can_btr0_lab.AutoSize = true;
            this.can_btr0_lab.Location = new System.Drawing.Point(265, 29);
            this.can_btr0_lab.Name = "can_btr0_lab";
            this.can_btr0_lab.Size = new System.Drawing.Size(35, 13);
            this.can_btr0_lab.TabIndex = 14;
            this.can_btr0_lab.Text = "BTR0";
            // 
            // can_btr0_tb
            // 
            this.can_btr0_tb.BackColor = System.Drawing.Color.White;
            this.can_btr0_tb.Location = new System.Drawing.Point(306, 26);
            this.can_btr0_tb.Name = "can_btr0_tb";
            this.can_btr0_tb.ReadOnly = true;
            this.can_btr0_tb.Size = new System.Drawing.Size(56, 20);
            this.can_btr0_tb.TabIndex = 13;
            this.can_btr0_tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // can_sja1000_lab
            // 
            this.can_sja1000_lab.AutoSize = true;
            this.can_sja1000_lab.Location = new System.Drawing.Point(265, 0);
            this.can_sja1000_lab.Name = "can_sja1000_lab";
            this.can_sja1000_lab.Size = new System.Drawing.Size(151, 13);
            this.can_sja1000_lab.TabIndex = 12;
            this.can_sja1000_lab.Text = "SJA1000 Baud Rate Registers";
            // 
            // canbr_lab
            // 
            this.canbr_lab.AutoSize = true;
            this.canbr_lab.Location = new System.Drawing.Point(3, 0);
            this.canbr_lab.Name = "canbr_lab";
            this.canbr_lab.Size = new System.Drawing.Size(83, 13);
            this.canbr_lab.TabIndex = 11;
            this.canbr_lab.Text = "CAN Baud Rate";
            // 
            // canbr_lb
            // 
            this.canbr_lb.FormattingEnabled = true;
            this.canbr_lb.Items.AddRange(new object[] {
            "1000 (1Mbps) \tKbps",
            "500 \t\tKbps",
            "250 \t\tKbps",
            "100\t\tKbps"});
            this.canbr_lb.Location = new System.Drawing.Point(92, 0);
            this.canbr_lb.Name = "canbr_lb";
            this.canbr_lb.Size = new System.Drawing.Size(150, 56);
            this.canbr_lb.TabIndex = 10;
            this.canbr_lb.SelectedIndexChanged += new System.EventHandler(this.canbr_lb_SelectedIndexChanged);
            // 
            // canbus_baudrate_ctrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.can_btr1_lab);
            this.Controls.Add(this.can_btr1_tb);
            this.Controls.Add(this.can_btr0_lab);
            this.Controls.Add(this.can_btr0_tb);
            this.Controls.Add(this.can_sja1000_lab);
            this.Controls.Add(this.canbr_lab);
            this.Controls.Add(this.canbr_lb);
            this.Name = "canbus_baudrate_ctrl";
            this.Size = new System.Drawing.Size(484, 58);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The row index maps to a rate in bits per second, so row 2 gives 250 * 1000 = 250000;
        /// with no selection SelectedIndex is -1, and the default case returns 0.
        /// </summary>
        public uint get_baudrate_bps()
        {
            switch (canbr_lb.SelectedIndex)
            {
                case 0:
                    return 1000 * 1000;
                case 1:
                    return 500 * 1000;
                case 2:
                    return 250 * 1000;
                case 3:
                    return 100 * 1000;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Setting -1 clears the selection, and any set that changes the index also raises
        /// update_selection.
        /// </summary>
        public int baud_rate_index { get => canbr_lb.SelectedIndex; set => canbr_lb.SelectedIndex = value;}
        /// <summary>
        /// True once a row is chosen, which is also exactly when get_baudrate_bps returns a nonzero
        /// rate.
        /// </summary>
        public bool selection_valid() => canbr_lb.SelectedIndex >= 0 ? true : false;


        private void canbr_lb_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            update_selection?.Invoke(sender, e);
        }
    }
}
