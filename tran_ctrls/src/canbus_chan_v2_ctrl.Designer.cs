namespace tran_ctrls
{
    partial class canbus_chan_v2_ctrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose (bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose ();
            }
            base.Dispose (disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent ()
        {
            this.id_lab = new System.Windows.Forms.Label ();
            this.id_tb = new System.Windows.Forms.TextBox ();
            this.ch_lab = new System.Windows.Forms.Label ();
            this.pkt_pb = new System.Windows.Forms.PictureBox ();
            this.add_but = new System.Windows.Forms.Button ();
            this.rem_but = new System.Windows.Forms.Button ();
            this.edit_but = new System.Windows.Forms.Button ();
            this.select_cb = new System.Windows.Forms.CheckBox ();
            this.freq_cb = new System.Windows.Forms.ComboBox ();
            this.freq_lab = new System.Windows.Forms.Label ();
            this.chngd_data_cb = new System.Windows.Forms.CheckBox ();
            ((System.ComponentModel.ISupportInitialize) (this.pkt_pb)).BeginInit ();
            this.SuspendLayout ();
            // 
            // id_lab
            // 
            this.id_lab.AutoSize = true;
            this.id_lab.Location = new System.Drawing.Point (74, 8);
            this.id_lab.Name = "id_lab";
            this.id_lab.Size = new System.Drawing.Size (64, 13);
            this.id_lab.TabIndex = 13;
            this.id_lab.Text = "Message ID";
            // 
            // id_tb
            // 
            this.id_tb.Location = new System.Drawing.Point (144, 5);
            this.id_tb.Name = "id_tb";
            this.id_tb.Size = new System.Drawing.Size (91, 20);
            this.id_tb.TabIndex = 12;
            this.id_tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ch_lab
            // 
            this.ch_lab.AutoSize = true;
            this.ch_lab.Font = new System.Drawing.Font ("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.ch_lab.Location = new System.Drawing.Point (5, 2);
            this.ch_lab.Name = "ch_lab";
            this.ch_lab.Size = new System.Drawing.Size (57, 25);
            this.ch_lab.TabIndex = 17;
            this.ch_lab.Text = "CH0";
            // 
            // pkt_pb
            // 
            this.pkt_pb.Location = new System.Drawing.Point (77, 30);
            this.pkt_pb.Name = "pkt_pb";
            this.pkt_pb.Size = new System.Drawing.Size (642, 32);
            this.pkt_pb.TabIndex = 18;
            this.pkt_pb.TabStop = false;
            this.pkt_pb.MouseClick += new System.Windows.Forms.MouseEventHandler (this.pkt_pb_MouseClick);
            this.pkt_pb.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler (this.pkt_pb_MouseDoubleClick);
            // 
            // add_but
            // 
            this.add_but.Location = new System.Drawing.Point (414, 66);
            this.add_but.Name = "add_but";
            this.add_but.Size = new System.Drawing.Size (97, 20);
            this.add_but.TabIndex = 19;
            this.add_but.Text = "Add Data";
            this.add_but.UseVisualStyleBackColor = true;
            this.add_but.Click += new System.EventHandler (this.add_but_Click);
            // 
            // rem_but
            // 
            this.rem_but.Location = new System.Drawing.Point (620, 66);
            this.rem_but.Name = "rem_but";
            this.rem_but.Size = new System.Drawing.Size (97, 20);
            this.rem_but.TabIndex = 20;
            this.rem_but.Text = "Remove Data";
            this.rem_but.UseVisualStyleBackColor = true;
            this.rem_but.Click += new System.EventHandler (this.rem_but_Click);
            // 
            // edit_but
            // 
            this.edit_but.Location = new System.Drawing.Point (517, 66);
            this.edit_but.Name = "edit_but";
            this.edit_but.Size = new System.Drawing.Size (97, 20);
            this.edit_but.TabIndex = 21;
            this.edit_but.Text = "Edit Data";
            this.edit_but.UseVisualStyleBackColor = true;
            this.edit_but.Click += new System.EventHandler (this.edit_but_Click);
            // 
            // select_cb
            // 
            this.select_cb.AutoSize = true;
            this.select_cb.Location = new System.Drawing.Point (28, 40);
            this.select_cb.Name = "select_cb";
            this.select_cb.Size = new System.Drawing.Size (15, 14);
            this.select_cb.TabIndex = 22;
            this.select_cb.UseVisualStyleBackColor = true;
            // 
            // freq_cb
            // 
            this.freq_cb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.freq_cb.FormattingEnabled = true;
            this.freq_cb.Location = new System.Drawing.Point (425, 5);
            this.freq_cb.Name = "freq_cb";
            this.freq_cb.Size = new System.Drawing.Size (176, 21);
            this.freq_cb.TabIndex = 15;
            this.freq_cb.SelectedIndexChanged += new System.EventHandler (this.freq_cb_SelectedIndexChanged);
            // 
            // freq_lab
            // 
            this.freq_lab.AutoSize = true;
            this.freq_lab.Location = new System.Drawing.Point (255, 8);
            this.freq_lab.Name = "freq_lab";
            this.freq_lab.Size = new System.Drawing.Size (164, 13);
            this.freq_lab.TabIndex = 16;
            this.freq_lab.Text = "Frequency (Records per Second)";
            // 
            // chngd_data_cb
            // 
            this.chngd_data_cb.AutoSize = true;
            this.chngd_data_cb.Location = new System.Drawing.Point (624, 7);
            this.chngd_data_cb.Name = "chngd_data_cb";
            this.chngd_data_cb.Size = new System.Drawing.Size (95, 17);
            this.chngd_data_cb.TabIndex = 23;
            this.chngd_data_cb.Text = "Changed Data";
            this.chngd_data_cb.UseVisualStyleBackColor = true;
            // 
            // canbus_chan_v2_ctrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add (this.chngd_data_cb);
            this.Controls.Add (this.select_cb);
            this.Controls.Add (this.edit_but);
            this.Controls.Add (this.rem_but);
            this.Controls.Add (this.add_but);
            this.Controls.Add (this.pkt_pb);
            this.Controls.Add (this.ch_lab);
            this.Controls.Add (this.freq_lab);
            this.Controls.Add (this.freq_cb);
            this.Controls.Add (this.id_lab);
            this.Controls.Add (this.id_tb);
            this.Name = "canbus_chan_v2_ctrl";
            this.Size = new System.Drawing.Size (730, 90);
            this.Load += new System.EventHandler (this.canbus_chan_v2_Load);
            ((System.ComponentModel.ISupportInitialize) (this.pkt_pb)).EndInit ();
            this.ResumeLayout (false);
            this.PerformLayout ();

        }

        #endregion

        private System.Windows.Forms.Label id_lab;
        private System.Windows.Forms.TextBox id_tb;
        private System.Windows.Forms.Label ch_lab;
        private System.Windows.Forms.PictureBox pkt_pb;
        private System.Windows.Forms.Button add_but;
        private System.Windows.Forms.Button rem_but;
        private System.Windows.Forms.Button edit_but;
        private System.Windows.Forms.CheckBox select_cb;
        private System.Windows.Forms.ComboBox freq_cb;
        private System.Windows.Forms.Label freq_lab;
        private System.Windows.Forms.CheckBox chngd_data_cb;
    }
}
