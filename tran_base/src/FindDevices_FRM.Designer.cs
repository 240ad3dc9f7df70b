namespace tran_base
{
    partial class FindDevices_FRM
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Disables uneeded buttons before starting a search
        /// </summary>
        private void disable_for_search()
        {
            // disable search buttons
            Search_B.Enabled = false;
            searchparam_but.Enabled = false;
            searchlist_lb.Enabled = false;
        }


        private void reenable_after_search()
        {
            Search_B.Enabled = true;
            searchparam_but.Enabled = true;
            searchlist_lb.Enabled = true;
        }


        /// <summary>
        /// Appends "=" and the given id to the search string, separated from
        /// any previous entries by a comma
        /// </summary>
        private string searchcompile(string strin, uint id)
        {
            if (strin != "")
                strin = strin + ",";

            return (strin + "=" + id.ToString());

        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SearchParam = new System.Windows.Forms.GroupBox();
            this.searchlist_lb = new System.Windows.Forms.CheckedListBox();
            this.searchparam_but = new System.Windows.Forms.Button();
            this.SelectPort_Cap = new System.Windows.Forms.Label();
            this.Search_B = new System.Windows.Forms.Button();
            this.Stat_PB = new System.Windows.Forms.ProgressBar();
            this.TranFnd_LB = new System.Windows.Forms.ListBox();
            this.FDStatus_LB = new System.Windows.Forms.Label();
            this.Status_LB = new System.Windows.Forms.Label();
            this.Exit_B = new System.Windows.Forms.Button();
            this.FD_Thread = new System.ComponentModel.BackgroundWorker();
            this.SearchParam.SuspendLayout();
            this.SuspendLayout();
            // 
            // SearchParam
            // 
            this.SearchParam.Controls.Add(this.searchlist_lb);
            this.SearchParam.Controls.Add(this.searchparam_but);
            this.SearchParam.Controls.Add(this.SelectPort_Cap);
            this.SearchParam.Controls.Add(this.Search_B);
            this.SearchParam.Location = new System.Drawing.Point(12, 12);
            this.SearchParam.Name = "SearchParam";
            this.SearchParam.Size = new System.Drawing.Size(374, 166);
            this.SearchParam.TabIndex = 0;
            this.SearchParam.TabStop = false;
            this.SearchParam.Text = "Search Parameters";
            // 
            // searchlist_lb
            // 
            this.searchlist_lb.CheckOnClick = true;
            this.searchlist_lb.FormattingEnabled = true;
            this.searchlist_lb.Location = new System.Drawing.Point(9, 38);
            this.searchlist_lb.Name = "searchlist_lb";
            this.searchlist_lb.ScrollAlwaysVisible = true;
            this.searchlist_lb.Size = new System.Drawing.Size(297, 94);
            this.searchlist_lb.TabIndex = 6;
            // 
            // searchparam_but
            // 
            this.searchparam_but.Location = new System.Drawing.Point(9, 138);
            this.searchparam_but.Name = "searchparam_but";
            this.searchparam_but.Size = new System.Drawing.Size(359, 20);
            this.searchparam_but.TabIndex = 8;
            this.searchparam_but.Text = "Ethernet Search Parameters";
            this.searchparam_but.UseVisualStyleBackColor = true;
            this.searchparam_but.Click += new System.EventHandler(this.searchparam_but_Click);
            // 
            // SelectPort_Cap
            // 
            this.SelectPort_Cap.AutoSize = true;
            this.SelectPort_Cap.Location = new System.Drawing.Point(6, 20);
            this.SelectPort_Cap.Name = "SelectPort_Cap";
            this.SelectPort_Cap.Size = new System.Drawing.Size(112, 13);
            this.SelectPort_Cap.TabIndex = 7;
            this.SelectPort_Cap.Text = "Select Port To Search";
            // 
            // Search_B
            // 
            this.Search_B.Location = new System.Drawing.Point(312, 38);
            this.Search_B.Name = "Search_B";
            this.Search_B.Size = new System.Drawing.Size(56, 94);
            this.Search_B.TabIndex = 6;
            this.Search_B.Text = "Search";
            this.Search_B.UseVisualStyleBackColor = true;
            this.Search_B.Click += new System.EventHandler(this.Search_B_Click);
            // 
            // Stat_PB
            // 
            this.Stat_PB.Location = new System.Drawing.Point(12, 313);
            this.Stat_PB.Name = "Stat_PB";
            this.Stat_PB.Size = new System.Drawing.Size(283, 26);
            this.Stat_PB.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.Stat_PB.TabIndex = 1;
            // 
            // TranFnd_LB
            // 
            this.TranFnd_LB.FormattingEnabled = true;
            this.TranFnd_LB.Location = new System.Drawing.Point(12, 212);
            this.TranFnd_LB.Name = "TranFnd_LB";
            this.TranFnd_LB.Size = new System.Drawing.Size(374, 95);
            this.TranFnd_LB.TabIndex = 2;
            this.TranFnd_LB.SelectedIndexChanged += new System.EventHandler(this.TranFnd_LB_SelectedIndexChanged);
            // 
            // FDStatus_LB
            // 
            this.FDStatus_LB.AutoSize = true;
            this.FDStatus_LB.Location = new System.Drawing.Point(55, 187);
            this.FDStatus_LB.Name = "FDStatus_LB";
            this.FDStatus_LB.Size = new System.Drawing.Size(38, 13);
            this.FDStatus_LB.TabIndex = 3;
            this.FDStatus_LB.Text = "Ready";
            // 
            // Status_LB
            // 
            this.Status_LB.AutoSize = true;
            this.Status_LB.Location = new System.Drawing.Point(9, 187);
            this.Status_LB.Name = "Status_LB";
            this.Status_LB.Size = new System.Drawing.Size(40, 13);
            this.Status_LB.TabIndex = 4;
            this.Status_LB.Text = "Status:";
            // 
            // Exit_B
            // 
            this.Exit_B.Location = new System.Drawing.Point(301, 313);
            this.Exit_B.Name = "Exit_B";
            this.Exit_B.Size = new System.Drawing.Size(85, 26);
            this.Exit_B.TabIndex = 5;
            this.Exit_B.Text = "Exit";
            this.Exit_B.UseVisualStyleBackColor = true;
            this.Exit_B.Click += new System.EventHandler(this.Exit_B_Click);
            // 
            // FD_Thread
            // 
            this.FD_Thread.WorkerReportsProgress = true;
            this.FD_Thread.WorkerSupportsCancellation = true;
            this.FD_Thread.DoWork += new System.ComponentModel.DoWorkEventHandler(this.FD_Thread_DoWork);
            this.FD_Thread.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.FD_Thread_ProgressChanged);
            this.FD_Thread.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.FD_Thread_RunWorkerCompleted);
            // 
            // FindDevices_FRM
            // 
            this.AcceptButton = this.Search_B;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(398, 350);
            this.Controls.Add(this.Exit_B);
            this.Controls.Add(this.Status_LB);
            this.Controls.Add(this.FDStatus_LB);
            this.Controls.Add(this.TranFnd_LB);
            this.Controls.Add(this.Stat_PB);
            this.Controls.Add(this.SearchParam);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindDevices_FRM";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Search for connected transducers";
            this.Load += new System.EventHandler(this.FindDevices_FRM_Load);
            this.SearchParam.ResumeLayout(false);
            this.SearchParam.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox SearchParam;
        private System.Windows.Forms.ProgressBar Stat_PB;
        private System.Windows.Forms.ListBox TranFnd_LB;
        private System.Windows.Forms.Label SelectPort_Cap;
        private System.Windows.Forms.Button Search_B;
        private System.Windows.Forms.Label FDStatus_LB;
        private System.Windows.Forms.Label Status_LB;
        private System.Windows.Forms.Button Exit_B;
        private System.ComponentModel.BackgroundWorker FD_Thread;
        private System.Windows.Forms.Button searchparam_but;
        private System.Windows.Forms.CheckedListBox searchlist_lb;
    }
}
