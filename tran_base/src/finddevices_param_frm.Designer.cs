using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.ExceptionServices;

namespace tran_base
{
    partial class finddevices_param_frm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        } //End Dispose

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.broadcast_gb = new System.Windows.Forms.GroupBox();
            this.udp_tb = new System.Windows.Forms.TextBox();
            this.udp_lab = new System.Windows.Forms.Label();
            this.iplist_lb = new System.Windows.Forms.ListBox();
            this.iphost_gb = new System.Windows.Forms.GroupBox();
            this.del_but = new System.Windows.Forms.Button();
            this.add_but = new System.Windows.Forms.Button();
            this.iphost_tb = new System.Windows.Forms.TextBox();
            this.iphost_lab = new System.Windows.Forms.Label();
            this.ok_but = new System.Windows.Forms.Button();
            this.broadcast_gb.SuspendLayout();
            this.iphost_gb.SuspendLayout();
            this.SuspendLayout();
            // 
            // broadcast_gb
            // 
            this.broadcast_gb.Controls.Add(this.udp_tb);
            this.broadcast_gb.Controls.Add(this.udp_lab);
            this.broadcast_gb.Location = new System.Drawing.Point(12, 12);
            this.broadcast_gb.Name = "broadcast_gb";
            this.broadcast_gb.Size = new System.Drawing.Size(374, 58);
            this.broadcast_gb.TabIndex = 0;
            this.broadcast_gb.TabStop = false;
            this.broadcast_gb.Text = "Network Broadcast";
            // 
            // udp_tb
            // 
            this.udp_tb.Location = new System.Drawing.Point(67, 23);
            this.udp_tb.Name = "udp_tb";
            this.udp_tb.Size = new System.Drawing.Size(231, 20);
            this.udp_tb.TabIndex = 1;
            // 
            // udp_lab
            // 
            this.udp_lab.AutoSize = true;
            this.udp_lab.Location = new System.Drawing.Point(6, 26);
            this.udp_lab.Name = "udp_lab";
            this.udp_lab.Size = new System.Drawing.Size(52, 13);
            this.udp_lab.TabIndex = 0;
            this.udp_lab.Text = "UDP Port";
            // 
            // iplist_lb
            // 
            this.iplist_lb.FormattingEnabled = true;
            this.iplist_lb.Location = new System.Drawing.Point(9, 53);
            this.iplist_lb.Name = "iplist_lb";
            this.iplist_lb.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.iplist_lb.Size = new System.Drawing.Size(355, 95);
            this.iplist_lb.Sorted = true;
            this.iplist_lb.TabIndex = 1;
            this.iplist_lb.DoubleClick += new System.EventHandler(this.iplist_lb_DoubleClick);
            // 
            // iphost_gb
            // 
            this.iphost_gb.Controls.Add(this.del_but);
            this.iphost_gb.Controls.Add(this.add_but);
            this.iphost_gb.Controls.Add(this.iphost_tb);
            this.iphost_gb.Controls.Add(this.iphost_lab);
            this.iphost_gb.Controls.Add(this.iplist_lb);
            this.iphost_gb.Location = new System.Drawing.Point(12, 76);
            this.iphost_gb.Name = "iphost_gb";
            this.iphost_gb.Size = new System.Drawing.Size(374, 185);
            this.iphost_gb.TabIndex = 2;
            this.iphost_gb.TabStop = false;
            this.iphost_gb.Text = "IP/Host";
            // 
            // del_but
            // 
            this.del_but.Location = new System.Drawing.Point(9, 154);
            this.del_but.Name = "del_but";
            this.del_but.Size = new System.Drawing.Size(355, 20);
            this.del_but.TabIndex = 5;
            this.del_but.Text = "Delete Selected";
            this.del_but.UseVisualStyleBackColor = true;
            this.del_but.Click += new System.EventHandler(this.del_but_Click);
            // 
            // add_but
            // 
            this.add_but.Location = new System.Drawing.Point(304, 23);
            this.add_but.Name = "add_but";
            this.add_but.Size = new System.Drawing.Size(60, 20);
            this.add_but.TabIndex = 4;
            this.add_but.Text = "ADD";
            this.add_but.UseVisualStyleBackColor = true;
            this.add_but.Click += new System.EventHandler(this.add_but_Click);
            // 
            // iphost_tb
            // 
            this.iphost_tb.Location = new System.Drawing.Point(67, 23);
            this.iphost_tb.Name = "iphost_tb";
            this.iphost_tb.Size = new System.Drawing.Size(231, 20);
            this.iphost_tb.TabIndex = 3;
            // 
            // iphost_lab
            // 
            this.iphost_lab.AutoSize = true;
            this.iphost_lab.Location = new System.Drawing.Point(9, 26);
            this.iphost_lab.Name = "iphost_lab";
            this.iphost_lab.Size = new System.Drawing.Size(44, 13);
            this.iphost_lab.TabIndex = 2;
            this.iphost_lab.Text = "IP/Host";
            // 
            // ok_but
            // 
            this.ok_but.Location = new System.Drawing.Point(261, 267);
            this.ok_but.Name = "ok_but";
            this.ok_but.Size = new System.Drawing.Size(125, 26);
            this.ok_but.TabIndex = 6;
            this.ok_but.Text = "OK";
            this.ok_but.UseVisualStyleBackColor = true;
            this.ok_but.Click += new System.EventHandler(this.ok_but_Click);
            // 
            // finddevices_param_frm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Controls.Add(this.ok_but);
            this.Controls.Add(this.iphost_gb);
            this.Controls.Add(this.broadcast_gb);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "finddevices_param_frm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Search Parameters";
            this.Load += new System.EventHandler(this.finddevices_param_frm_Load);
            this.broadcast_gb.ResumeLayout(false);
            this.broadcast_gb.PerformLayout();
            this.iphost_gb.ResumeLayout(false);
            this.iphost_gb.PerformLayout();
            this.ResumeLayout(false);

        } //End InitializeComponent
        #endregion

        private GroupBox broadcast_gb;
        private TextBox udp_tb;
        private Label udp_lab;
        private ListBox iplist_lb;
        private GroupBox iphost_gb;
        private Button del_but;
        private Button add_but;
        private TextBox iphost_tb;
        private Label iphost_lab;
        private Button ok_but;
    } //End partial class finddevices_param_frm
} //End namespace tran_base
