using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.ExceptionServices;

namespace tran_base
{
    partial class flash_prog_dlg
    {
		[HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            } //End if
            base.Dispose(disposing);
        } //End Dispose

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
			this.tranfirmup_title_lab = new System.Windows.Forms.Label();
			this.updateprog_lb = new System.Windows.Forms.ListBox();
			this.updateprog_lab = new System.Windows.Forms.Label();
			this.update_pbar = new System.Windows.Forms.ProgressBar();
			this.stage_lab = new System.Windows.Forms.Label();
			this.stagefrom_tb = new System.Windows.Forms.TextBox();
			this.stageof_lab = new System.Windows.Forms.Label();
			this.stageto_tb = new System.Windows.Forms.TextBox();
			this.progupdate_tmr = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// tranfirmup_title_lab
			// 
			this.tranfirmup_title_lab.AutoSize = true;
			this.tranfirmup_title_lab.Font = new System.Drawing.Font("Arial", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tranfirmup_title_lab.Location = new System.Drawing.Point(50, 9);
			this.tranfirmup_title_lab.Name = "tranfirmup_title_lab";
			this.tranfirmup_title_lab.Size = new System.Drawing.Size(415, 34);
			this.tranfirmup_title_lab.TabIndex = 0;
			this.tranfirmup_title_lab.Text = "Transducer Firmware Update";
			// 
			// updateprog_lb
			// 
			this.updateprog_lb.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.updateprog_lb.FormattingEnabled = true;
			this.updateprog_lb.ItemHeight = 16;
			this.updateprog_lb.Location = new System.Drawing.Point(12, 88);
			this.updateprog_lb.Name = "updateprog_lb";
			this.updateprog_lb.Size = new System.Drawing.Size(488, 100);
			this.updateprog_lb.TabIndex = 1;
			// 
			// updateprog_lab
			// 
			this.updateprog_lab.AutoSize = true;
			this.updateprog_lab.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.updateprog_lab.Location = new System.Drawing.Point(10, 65);
			this.updateprog_lab.Name = "updateprog_lab";
			this.updateprog_lab.Size = new System.Drawing.Size(105, 16);
			this.updateprog_lab.TabIndex = 2;
			this.updateprog_lab.Text = "Update Progress";
			// 
			// update_pbar
			// 
			this.update_pbar.Location = new System.Drawing.Point(13, 232);
			this.update_pbar.Name = "update_pbar";
			this.update_pbar.Size = new System.Drawing.Size(488, 43);
			this.update_pbar.TabIndex = 3;
			// 
			// stage_lab
			// 
			this.stage_lab.AutoSize = true;
			this.stage_lab.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.stage_lab.Location = new System.Drawing.Point(13, 207);
			this.stage_lab.Name = "stage_lab";
			this.stage_lab.Size = new System.Drawing.Size(42, 16);
			this.stage_lab.TabIndex = 4;
			this.stage_lab.Text = "Stage";
			// 
			// stagefrom_tb
			// 
			this.stagefrom_tb.BackColor = System.Drawing.SystemColors.Window;
			this.stagefrom_tb.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.stagefrom_tb.Location = new System.Drawing.Point(59, 204);
			this.stagefrom_tb.Name = "stagefrom_tb";
			this.stagefrom_tb.ReadOnly = true;
			this.stagefrom_tb.Size = new System.Drawing.Size(57, 22);
			this.stagefrom_tb.TabIndex = 5;
			this.stagefrom_tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// stageof_lab
			// 
			this.stageof_lab.AutoSize = true;
			this.stageof_lab.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.stageof_lab.Location = new System.Drawing.Point(122, 207);
			this.stageof_lab.Name = "stageof_lab";
			this.stageof_lab.Size = new System.Drawing.Size(18, 16);
			this.stageof_lab.TabIndex = 6;
			this.stageof_lab.Text = "of";
			// 
			// stageto_tb
			// 
			this.stageto_tb.BackColor = System.Drawing.SystemColors.Window;
			this.stageto_tb.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.stageto_tb.Location = new System.Drawing.Point(146, 204);
			this.stageto_tb.Name = "stageto_tb";
			this.stageto_tb.ReadOnly = true;
			this.stageto_tb.Size = new System.Drawing.Size(57, 22);
			this.stageto_tb.TabIndex = 7;
			this.stageto_tb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// progupdate_tmr
			// 
			this.progupdate_tmr.Tick += new System.EventHandler(this.progupdate_tmr_Tick);
			// 
			// flash_prog_dlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(512, 290);
			this.ControlBox = false;
			this.Controls.Add(this.stageto_tb);
			this.Controls.Add(this.stageof_lab);
			this.Controls.Add(this.stagefrom_tb);
			this.Controls.Add(this.stage_lab);
			this.Controls.Add(this.update_pbar);
			this.Controls.Add(this.updateprog_lab);
			this.Controls.Add(this.updateprog_lb);
			this.Controls.Add(this.tranfirmup_title_lab);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.Name = "flash_prog_dlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Transducer Firmware Update";
			this.Load += new System.EventHandler(this.flash_prog_dlg_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

        } //End InitializeComponent

        #endregion
		private Label tranfirmup_title_lab;
		private ListBox updateprog_lb;
		private Label updateprog_lab;
		private ProgressBar update_pbar;
		private Label stage_lab;
		private TextBox stagefrom_tb;
		private Label stageof_lab;
		private TextBox stageto_tb;
		private Timer progupdate_tmr;
        private System.ComponentModel.IContainer components;
    } //End partial class flash_prog_dlg
} //End namespace tran_base
