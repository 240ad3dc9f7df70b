#pragma warning disable CA2213 // 'Disposable fields should be disposed'

namespace tran_ctrls
{
    public class peakstats_ctrl : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.GroupBox pkstat_gb;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox minmax_tb;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox max_tb;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox min_tb;
        private System.Windows.Forms.TextBox val_tb;
        private System.ComponentModel.Container components = null;

        public peakstats_ctrl()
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
            this.pkstat_gb = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.minmax_tb = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.max_tb = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.min_tb = new System.Windows.Forms.TextBox();
            this.val_tb = new System.Windows.Forms.TextBox();
            this.pkstat_gb.SuspendLayout();
            this.SuspendLayout();
            // 
            // pkstat_gb
            // 
            this.pkstat_gb.Controls.Add(this.label4);
            this.pkstat_gb.Controls.Add(this.minmax_tb);
            this.pkstat_gb.Controls.Add(this.label3);
            this.pkstat_gb.Controls.Add(this.max_tb);
            this.pkstat_gb.Controls.Add(this.label2);
            this.pkstat_gb.Controls.Add(this.min_tb);
            this.pkstat_gb.Controls.Add(this.val_tb);
            this.pkstat_gb.Font = new System.Drawing.Font("Arial", 9.75F);
            this.pkstat_gb.Location = new System.Drawing.Point(3, 3);
            this.pkstat_gb.Name = "pkstat_gb";
            this.pkstat_gb.Size = new System.Drawing.Size(329, 116);
            this.pkstat_gb.TabIndex = 1;
            this.pkstat_gb.TabStop = false;
            this.pkstat_gb.Text = "groupBox1";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(151, 74);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(62, 16);
            this.label4.TabIndex = 7;
            this.label4.Text = "Min>Max";
            // 
            // minmax_tb
            // 
            this.minmax_tb.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.minmax_tb.Location = new System.Drawing.Point(219, 71);
            this.minmax_tb.Name = "minmax_tb";
            this.minmax_tb.Size = new System.Drawing.Size(100, 22);
            this.minmax_tb.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(6, 87);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(33, 16);
            this.label3.TabIndex = 5;
            this.label3.Text = "Max";
            // 
            // max_tb
            // 
            this.max_tb.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.max_tb.Location = new System.Drawing.Point(45, 84);
            this.max_tb.Name = "max_tb";
            this.max_tb.Size = new System.Drawing.Size(100, 22);
            this.max_tb.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(6, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "Min";
            // 
            // min_tb
            // 
            this.min_tb.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.min_tb.Location = new System.Drawing.Point(45, 58);
            this.min_tb.Name = "min_tb";
            this.min_tb.Size = new System.Drawing.Size(100, 22);
            this.min_tb.TabIndex = 2;
            // 
            // val_tb
            // 
            this.val_tb.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.val_tb.Location = new System.Drawing.Point(9, 23);
            this.val_tb.Name = "val_tb";
            this.val_tb.Size = new System.Drawing.Size(310, 29);
            this.val_tb.TabIndex = 1;
            // 
            // peakstats_ctrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pkstat_gb);
            this.Name = "peakstats_ctrl";
            this.Size = new System.Drawing.Size(336, 122);
            this.pkstat_gb.ResumeLayout(false);
            this.pkstat_gb.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Replaces the designer's placeholder caption of the group box.
        /// </summary>
        public string peakstat_name { get => pkstat_gb.Text; set => pkstat_gb.Text = value; }
    }
}
