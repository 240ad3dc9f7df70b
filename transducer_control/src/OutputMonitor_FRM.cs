/*
 * A Windows Forms MDI child polls a transducer every 50 ms and shows its torque, speed, power,
 * angle and temperature readings, with buttons that zero the transducer or reset chosen peaks. The
 * constructor builds the controls, creates an ST_TRANSDUCER and derives number formats from the
 * full-scale torque and speed ranges before showing itself. The timer is enabled in
 * InitializeComponent, so ticks begin once the message loop runs. Each tick fetches a data block
 * into STTMP and fills the text boxes from it. Dispose disposes the component container, which
 * holds the timer, and reports the closure to Form_Loader.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace transducer_control
{
    /// <summary>
    /// this is a form that will show the transducers output
    /// </summary>
    public partial class OutputMonitor_FRM : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label T_L;
        private System.Windows.Forms.TextBox T_TB;
        private System.Windows.Forms.TextBox TP_TB;
        private System.Windows.Forms.Label TP_L;
        private System.Windows.Forms.TextBox TPAR_TB;
        private System.Windows.Forms.Label TPAR_L;
        private System.Windows.Forms.GroupBox T_GB;
        private System.Windows.Forms.Button AVZERO_BUT;
        private System.Windows.Forms.Button TZERO_BUT;
        private System.Windows.Forms.Button RPEAK_BUT;
        private System.Windows.Forms.Label T_MIN_L;
        private System.Windows.Forms.TextBox TMIN_TB;
        private System.Windows.Forms.Label TMAX_L;
        private System.Windows.Forms.TextBox TMAX_TB;
        private System.Windows.Forms.Label TPCCW_L;
        private System.Windows.Forms.TextBox TPCCW_TB;
        private System.Windows.Forms.Label TPCW;
        private System.Windows.Forms.TextBox TPCW_TB;
        private System.Windows.Forms.GroupBox S_GB;
        private System.Windows.Forms.TextBox SFASTP_TB;
        private System.Windows.Forms.TextBox SSLOWP_TB;
        private System.Windows.Forms.TextBox SFAST_TB;
        private System.Windows.Forms.TextBox SSLOW_TB;
        private System.Windows.Forms.Label SFAST_L;
        private System.Windows.Forms.Label SSLOW_L;
        private System.Windows.Forms.Label SP_L;
        private System.Windows.Forms.Label SC_L;
        private System.Windows.Forms.GroupBox P_GB;
        private System.Windows.Forms.Label PPSS_L;
        private System.Windows.Forms.Label PCSS_L;
        private System.Windows.Forms.TextBox PHPCSS_TB;
        private System.Windows.Forms.TextBox PWPSS_TB;
        private System.Windows.Forms.TextBox PHPPSS_TB;
        private System.Windows.Forms.TextBox PWCSS_TB;
        private System.Windows.Forms.Label PPSF_L;
        private System.Windows.Forms.Label PHP_L;
        private System.Windows.Forms.Label PCSF_L;
        private System.Windows.Forms.Label PW_L;
        private System.Windows.Forms.TextBox PHPCSF_TB;
        private System.Windows.Forms.TextBox PWPSF_TB;
        private System.Windows.Forms.TextBox PHPPSF_TB;
        private System.Windows.Forms.TextBox PWCSF_TB;
        private System.Windows.Forms.Label PSS_L;
        private System.Windows.Forms.Label PSF_L;
        private System.Windows.Forms.GroupBox TMP_GB;
        private System.Windows.Forms.Label TMPA_L;
        private System.Windows.Forms.TextBox TMPA_TB;
        private System.Windows.Forms.Label TMPS_L;
        private System.Windows.Forms.TextBox TMPS_TB;
        private System.Windows.Forms.Timer Get_DAT;
        private System.Windows.Forms.Button SPEEDFR_BUT;
        private System.Windows.Forms.Button SPEEDSR_BUT;
        private System.Windows.Forms.GroupBox angle_GB;
        private System.Windows.Forms.Label Adegrees_lab;
        private System.Windows.Forms.Label Arotations_LAB;
        private System.Windows.Forms.TextBox Adegrees_TB;
        private System.Windows.Forms.TextBox Arotations_TB;
        private System.Windows.Forms.Button resetpeak_CMD;
        private System.Windows.Forms.Button anglereset_but;
        private System.Windows.Forms.Label TMPE_L;
        private System.Windows.Forms.TextBox TMPE_TB;
        private System.Windows.Forms.CheckBox Aabsdegrees_cb;
        private System.ComponentModel.IContainer components;
        protected string tfmty = "";
        protected string sfmty = "";
        protected string pfmty = "";
        protected string pfmtyhp = "";
        private tran_base.ST_TRANSDUCER STTMP;
        /// <summary>
        /// Converts the device's watt peaks to horsepower in the tick handler.
        /// </summary>
        private const float WATTS_PER_HP = 745.6999f;

        /// <summary>
        /// Makes itself an MDI child of MyParent and shows at once. The formats give each value
        /// five figures at the transducer's full scale: 20 Nm shows as 20.000.
        /// </summary>
        public unsafe OutputMonitor_FRM(Form MyParent)
        {
            InitializeComponent();

            // The ranges are read once, here, so the formats stay fixed if the transducer's ranges
            // change while the form is open.
            STTMP = new tran_base.ST_TRANSDUCER();
            Transducer_Main_V2_TMP* tmain = &STTMP.V3INTERNALS->main;
            tfmty = fullscale_format(tmain->torque_range);
            sfmty = fullscale_format(tmain->speed_range);
            // Full-scale power is taken at full torque and full speed, so the power formats fit
            // the largest power the ranges allow; mode 0 feeds the watt boxes and mode 1 the
            // horsepower boxes.
            pfmty = fullscale_format(tran_base.ST_TRANSDUCER.CALCULATEPOWER(tmain->torque_range, tmain->speed_range, 0, tmain->torque_unit));
            pfmtyhp = fullscale_format(tran_base.ST_TRANSDUCER.CALCULATEPOWER(tmain->torque_range, tmain->speed_range, 1, tmain->torque_unit));
            MdiParent = MyParent;
            Show();
        }

        private string fullscale_format(double fullscale)
        {
            // Gives five significant figures at full scale. For 20: Log10 is 1.30, floor 1, so 3
            // decimals and "0.000". For 5000: floor 3, so "0.0". For 100000: floor 5 gives -1, so
            // "0". Values below 1 are clamped to 1, giving "0.0000" and keeping Log10 away from
            // zero or negative input.
            int decimals = 4 - (int)Math.Floor(Math.Log10(Math.Max(fullscale, 1.0)));
            return (decimals > 0) ? "0." + new string('0', decimals) : "0";
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose(bool disposing)
        {
            // The finally runs base.Dispose even if Exit_Form throws.
            try
            {
                if (disposing)
                {
                    // Only on explicit disposal; the finalizer path neither touches components nor
                    // notifies Form_Loader.
                    Exit_Form();
                }
            }

            finally
            {
                base.Dispose(disposing);
            }
        }

        private void Exit_Form()
        {
            if (this.components is object)
            {
                // The Get_DAT timer was created with this container, so this also disposes it and
                // stops further ticks against a closing form.
                this.components.Dispose();
            }

            Form_Loader.frmclosed(1U);
            GC.KeepAlive(this);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            T_L = new Label();
            T_TB = new TextBox();
            TP_TB = new TextBox();
            TP_L = new Label();
            TPAR_TB = new TextBox();
            TPAR_L = new Label();
            T_GB = new GroupBox();
            AVZERO_BUT = new Button();
            AVZERO_BUT.Click += new EventHandler(AVZERO_BUT_Click);
            TZERO_BUT = new Button();
            TZERO_BUT.Click += new EventHandler(TZERO_BUT_Click);
            RPEAK_BUT = new Button();
            RPEAK_BUT.Click += new EventHandler(RPEAK_BUT_Click);
            T_MIN_L = new Label();
            TMIN_TB = new TextBox();
            TMAX_L = new Label();
            TMAX_TB = new TextBox();
            TPCCW_L = new Label();
            TPCCW_TB = new TextBox();
            TPCW = new Label();
            TPCW_TB = new TextBox();
            S_GB = new GroupBox();
            SPEEDFR_BUT = new Button();
            SPEEDFR_BUT.Click += new EventHandler(SPEEDFR_BUT_Click);
            SPEEDSR_BUT = new Button();
            SPEEDSR_BUT.Click += new EventHandler(SPEEDSR_BUT_Click);
            SP_L = new Label();
            SSLOW_L = new Label();
            SC_L = new Label();
            SFAST_L = new Label();
            SSLOW_TB = new TextBox();
            SFASTP_TB = new TextBox();
            SSLOWP_TB = new TextBox();
            SFAST_TB = new TextBox();
            P_GB = new GroupBox();
            resetpeak_CMD = new Button();
            resetpeak_CMD.Click += new EventHandler(resetpeak_CMD_Click);
            PSS_L = new Label();
            PSF_L = new Label();
            PPSS_L = new Label();
            PCSS_L = new Label();
            PHPCSS_TB = new TextBox();
            PWPSS_TB = new TextBox();
            PHPPSS_TB = new TextBox();
            PWCSS_TB = new TextBox();
            PPSF_L = new Label();
            PHP_L = new Label();
            PCSF_L = new Label();
            PW_L = new Label();
            PHPCSF_TB = new TextBox();
            PWPSF_TB = new TextBox();
            PHPPSF_TB = new TextBox();
            PWCSF_TB = new TextBox();
            TMP_GB = new GroupBox();
            TMPE_L = new Label();
            TMPE_TB = new TextBox();
            TMPS_L = new Label();
            TMPA_L = new Label();
            TMPS_TB = new TextBox();
            TMPA_TB = new TextBox();
            Get_DAT = new Timer(components);
            Get_DAT.Tick += new EventHandler(Get_DAT_Tick);
            angle_GB = new GroupBox();
            Aabsdegrees_cb = new CheckBox();
            anglereset_but = new Button();
            anglereset_but.Click += new EventHandler(anglereset_but_Click);
            Adegrees_lab = new Label();
            Arotations_LAB = new Label();
            Adegrees_TB = new TextBox();
            Arotations_TB = new TextBox();
            T_GB.SuspendLayout();
            S_GB.SuspendLayout();
            P_GB.SuspendLayout();
            TMP_GB.SuspendLayout();
            angle_GB.SuspendLayout();
            SuspendLayout();
            // 
            // T_L
            // 
            T_L.AutoSize = true;
            T_L.Location = new Point(137, 24);
            T_L.Name = "T_L";
            T_L.Size = new Size(41, 13);
            T_L.TabIndex = 0;
            T_L.Text = "Current";
            // 
            // T_TB
            // 
            T_TB.BackColor = SystemColors.Window;
            T_TB.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            T_TB.Location = new Point(90, 42);
            T_TB.Name = "T_TB";
            T_TB.ReadOnly = true;
            T_TB.Size = new Size(132, 29);
            T_TB.TabIndex = 1;
            T_TB.TextAlign = HorizontalAlignment.Center;
            // 
            // TP_TB
            // 
            TP_TB.BackColor = SystemColors.Window;
            TP_TB.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            TP_TB.Location = new Point(90, 99);
            TP_TB.Name = "TP_TB";
            TP_TB.ReadOnly = true;
            TP_TB.Size = new Size(132, 29);
            TP_TB.TabIndex = 3;
            TP_TB.TextAlign = HorizontalAlignment.Center;
            // 
            // TP_L
            // 
            TP_L.AutoSize = true;
            TP_L.Location = new Point(140, 81);
            TP_L.Name = "TP_L";
            TP_L.Size = new Size(32, 13);
            TP_L.TabIndex = 2;
            TP_L.Text = "Peak";
            // 
            // TPAR_TB
            // 
            TPAR_TB.BackColor = SystemColors.Window;
            TPAR_TB.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            TPAR_TB.Location = new Point(90, 209);
            TPAR_TB.Name = "TPAR_TB";
            TPAR_TB.ReadOnly = true;
            TPAR_TB.Size = new Size(132, 29);
            TPAR_TB.TabIndex = 5;
            TPAR_TB.TextAlign = HorizontalAlignment.Center;
            // 
            // TPAR_L
            // 
            TPAR_L.AutoSize = true;
            TPAR_L.Location = new Point(114, 191);
            TPAR_L.Name = "TPAR_L";
            TPAR_L.Size = new Size(88, 13);
            TPAR_L.TabIndex = 4;
            TPAR_L.Text = "Peak Auto Reset";
            // 
            // T_GB
            // 
            T_GB.Controls.Add(AVZERO_BUT);
            T_GB.Controls.Add(TZERO_BUT);
            T_GB.Controls.Add(RPEAK_BUT);
            T_GB.Controls.Add(T_MIN_L);
            T_GB.Controls.Add(TMIN_TB);
            T_GB.Controls.Add(TMAX_L);
            T_GB.Controls.Add(TMAX_TB);
            T_GB.Controls.Add(TPCCW_L);
            T_GB.Controls.Add(TPCCW_TB);
            T_GB.Controls.Add(TPCW);
            T_GB.Controls.Add(TPCW_TB);
            T_GB.Controls.Add(T_L);
            T_GB.Controls.Add(TPAR_TB);
            T_GB.Controls.Add(T_TB);
            T_GB.Controls.Add(TPAR_L);
            T_GB.Controls.Add(TP_L);
            T_GB.Controls.Add(TP_TB);
            T_GB.Location = new Point(12, 12);
            T_GB.Name = "T_GB";
            T_GB.Size = new Size(313, 306);
            T_GB.TabIndex = 6;
            T_GB.TabStop = false;
            T_GB.Text = "Torque Values";
            // 
            // AVZERO_BUT
            // 
            AVZERO_BUT.Location = new Point(231, 56);
            AVZERO_BUT.Name = "AVZERO_BUT";
            AVZERO_BUT.Size = new Size(65, 22);
            AVZERO_BUT.TabIndex = 18;
            AVZERO_BUT.Text = "AV Zero";
            AVZERO_BUT.UseVisualStyleBackColor = true;
            // 
            // TZERO_BUT
            // 
            TZERO_BUT.Location = new Point(231, 33);
            TZERO_BUT.Name = "TZERO_BUT";
            TZERO_BUT.Size = new Size(65, 22);
            TZERO_BUT.TabIndex = 17;
            TZERO_BUT.Text = "Zero";
            TZERO_BUT.UseVisualStyleBackColor = true;
            // 
            // RPEAK_BUT
            // 
            RPEAK_BUT.Location = new Point(231, 93);
            RPEAK_BUT.Name = "RPEAK_BUT";
            RPEAK_BUT.Size = new Size(64, 35);
            RPEAK_BUT.TabIndex = 16;
            RPEAK_BUT.Text = "Reset Peaks";
            RPEAK_BUT.UseVisualStyleBackColor = true;
            // 
            // T_MIN_L
            // 
            T_MIN_L.AutoSize = true;
            T_MIN_L.Location = new Point(68, 246);
            T_MIN_L.Name = "T_MIN_L";
            T_MIN_L.Size = new Size(24, 13);
            T_MIN_L.TabIndex = 12;
            T_MIN_L.Text = "Min";
            // 
            // TMIN_TB
            // 
            TMIN_TB.BackColor = SystemColors.Window;
            TMIN_TB.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            TMIN_TB.Location = new Point(15, 263);
            TMIN_TB.Name = "TMIN_TB";
            TMIN_TB.ReadOnly = true;
            TMIN_TB.Size = new Size(132, 29);
            TMIN_TB.TabIndex = 13;
            TMIN_TB.TextAlign = HorizontalAlignment.Center;
            // 
            // TMAX_L
            // 
            TMAX_L.AutoSize = true;
            TMAX_L.Location = new Point(217, 246);
            TMAX_L.Name = "TMAX_L";
            TMAX_L.Size = new Size(27, 13);
            TMAX_L.TabIndex = 10;
            TMAX_L.Text = "Max";
            // 
            // TMAX_TB
            // 
            TMAX_TB.BackColor = SystemColors.Window;
            TMAX_TB.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            TMAX_TB.Location = new Point(165, 263);
            TMAX_TB.Name = "TMAX_TB";
            TMAX_TB.ReadOnly = true;
            TMAX_TB.Size = new Size(132, 29);
            TMAX_TB.TabIndex = 11;
            TMAX_TB.TextAlign = HorizontalAlignment.Center;
            // 
            // TPCCW_L
            // 
            TPCCW_L.AutoSize = true;
            TPCCW_L.Location = new Point(51, 137);
            TPCCW_L.Name = "TPCCW_L";
            TPCCW_L.Size = new Size(60, 13);
            TPCCW_L.TabIndex = 8;
            TPCCW_L.Text = "Peak CCW";
            // 
            // TPCCW_TB
            // 
            TPCCW_TB.BackColor = SystemColors.Window;
            TPCCW_TB.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            TPCCW_TB.Location = new Point(15, 155);
            TPCCW_TB.Name = "TPCCW_TB";
            TPCCW_TB.ReadOnly = true;
            TPCCW_TB.Size = new Size(132, 29);
            TPCCW_TB.TabIndex = 9;
            TPCCW_TB.TextAlign = HorizontalAlignment.Center;
            // 
            // TPCW
            // 
            TPCW.AutoSize = true;
            TPCW.Location = new Point(205, 137);
            TPCW.Name = "TPCW";
            TPCW.Size = new Size(53, 13);
            TPCW.TabIndex = 6;
            TPCW.Text = "Peak CW";
            // 
            // TPCW_TB
            // 
            TPCW_TB.BackColor = SystemColors.Window;
            TPCW_TB.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            TPCW_TB.Location = new Point(165, 155);
            TPCW_TB.Name = "TPCW_TB";
            TPCW_TB.ReadOnly = true;
            TPCW_TB.Size = new Size(132, 29);
            TPCW_TB.TabIndex = 7;
            TPCW_TB.TextAlign = HorizontalAlignment.Center;
            // 
            // S_GB
            // 
            S_GB.Controls.Add(SPEEDFR_BUT);
            S_GB.Controls.Add(SPEEDSR_BUT);
            S_GB.Controls.Add(SP_L);
            S_GB.Controls.Add(SSLOW_L);
            S_GB.Controls.Add(SC_L);
            S_GB.Controls.Add(SFAST_L);
            S_GB.Controls.Add(SSLOW_TB);
            S_GB.Controls.Add(SFASTP_TB);
            S_GB.Controls.Add(SSLOWP_TB);
            S_GB.Controls.Add(SFAST_TB);
            S_GB.Location = new Point(331, 12);
            S_GB.Name = "S_GB";
            S_GB.Size = new Size(295, 115);
            S_GB.TabIndex = 7;
            S_GB.TabStop = false;
            S_GB.Text = "Speed Values";
            // 
            // SPEEDFR_BUT
            // 
            SPEEDFR_BUT.Location = new Point(256, 35);
            SPEEDFR_BUT.Name = "SPEEDFR_BUT";
            SPEEDFR_BUT.Size = new Size(25, 29);
            SPEEDFR_BUT.TabIndex = 24;
            SPEEDFR_BUT.Text = "R";
            SPEEDFR_BUT.UseVisualStyleBackColor = true;
            // 
            // SPEEDSR_BUT
            // 
            SPEEDSR_BUT.Location = new Point(256, 70);
            SPEEDSR_BUT.Name = "SPEEDSR_BUT";
            SPEEDSR_BUT.Size = new Size(25, 29);
            SPEEDSR_BUT.TabIndex = 23;
            SPEEDSR_BUT.Text = "R";
            SPEEDSR_BUT.UseVisualStyleBackColor = true;
            // 
            // SP_L
            // 
            SP_L.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            SP_L.AutoSize = true;
            SP_L.Location = new Point(184, 18);
            SP_L.Name = "SP_L";
            SP_L.Size = new Size(32, 13);
            SP_L.TabIndex = 13;
            SP_L.Text = "Peak";
            SP_L.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // SSLOW_L
            // 
            SSLOW_L.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            SSLOW_L.AutoSize = true;
            SSLOW_L.Location = new Point(16, 78);
            SSLOW_L.Name = "SSLOW_L";
            SSLOW_L.Size = new Size(30, 13);
            SSLOW_L.TabIndex = 11;
            SSLOW_L.Text = "Slow";
            SSLOW_L.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // SC_L
            // 
            SC_L.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            SC_L.AutoSize = true;
            SC_L.Location = new Point(78, 18);
            SC_L.Name = "SC_L";
            SC_L.Size = new Size(41, 13);
            SC_L.TabIndex = 12;
            SC_L.Text = "Current";
            SC_L.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // SFAST_L
            // 
            SFAST_L.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            SFAST_L.AutoSize = true;
            SFAST_L.Location = new Point(19, 43);
            SFAST_L.Name = "SFAST_L";
            SFAST_L.Size = new Size(27, 13);
            SFAST_L.TabIndex = 10;
            SFAST_L.Text = "Fast";
            SFAST_L.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // SSLOW_TB
            // 
            SSLOW_TB.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            SSLOW_TB.BackColor = SystemColors.Window;
            SSLOW_TB.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            SSLOW_TB.Location = new Point(52, 70);
            SSLOW_TB.Name = "SSLOW_TB";
            SSLOW_TB.ReadOnly = true;
            SSLOW_TB.Size = new Size(96, 29);
            SSLOW_TB.TabIndex = 8;
            SSLOW_TB.TextAlign = HorizontalAlignment.Center;
            // 
            // SFASTP_TB
            // 
            SFASTP_TB.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            SFASTP_TB.BackColor = SystemColors.Window;
            SFASTP_TB.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            SFASTP_TB.Location = new Point(154, 35);
            SFASTP_TB.Name = "SFASTP_TB";
            SFASTP_TB.ReadOnly = true;
            SFASTP_TB.Size = new Size(96, 29);
            SFASTP_TB.TabIndex = 5;
            SFASTP_TB.TextAlign = HorizontalAlignment.Center;
            // 
            // SSLOWP_TB
            // 
            SSLOWP_TB.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            SSLOWP_TB.BackColor = SystemColors.Window;
            SSLOWP_TB.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            SSLOWP_TB.Location = new Point(154, 70);
            SSLOWP_TB.Name = "SSLOWP_TB";
            SSLOWP_TB.ReadOnly = true;
            SSLOWP_TB.Size = new Size(96, 29);
            SSLOWP_TB.TabIndex = 7;
            SSLOWP_TB.TextAlign = HorizontalAlignment.Center;
            // 
            // SFAST_TB
            // 
            SFAST_TB.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            SFAST_TB.BackColor = SystemColors.Window;
            SFAST_TB.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            SFAST_TB.Location = new Point(52, 35);
            SFAST_TB.Name = "SFAST_TB";
            SFAST_TB.ReadOnly = true;
            SFAST_TB.Size = new Size(96, 29);
            SFAST_TB.TabIndex = 9;
            SFAST_TB.TextAlign = HorizontalAlignment.Center;
            // 
            // P_GB
            // 
            P_GB.Controls.Add(resetpeak_CMD);
            P_GB.Controls.Add(PSS_L);
            P_GB.Controls.Add(PSF_L);
            P_GB.Controls.Add(PPSS_L);
            P_GB.Controls.Add(PCSS_L);
            P_GB.Controls.Add(PHPCSS_TB);
            P_GB.Controls.Add(PWPSS_TB);
            P_GB.Controls.Add(PHPPSS_TB);
            P_GB.Controls.Add(PWCSS_TB);
            P_GB.Controls.Add(PPSF_L);
            P_GB.Controls.Add(PHP_L);
            P_GB.Controls.Add(PCSF_L);
            P_GB.Controls.Add(PW_L);
            P_GB.Controls.Add(PHPCSF_TB);
            P_GB.Controls.Add(PWPSF_TB);
            P_GB.Controls.Add(PHPPSF_TB);
            P_GB.Controls.Add(PWCSF_TB);
            P_GB.Location = new Point(52, 324);
            P_GB.Name = "P_GB";
            P_GB.Size = new Size(545, 124);
            P_GB.TabIndex = 8;
            P_GB.TabStop = false;
            P_GB.Text = "Power Values";
            // 
            // resetpeak_CMD
            // 
            resetpeak_CMD.Location = new Point(475, 48);
            resetpeak_CMD.Name = "resetpeak_CMD";
            resetpeak_CMD.Size = new Size(54, 64);
            resetpeak_CMD.TabIndex = 30;
            resetpeak_CMD.Text = "Reset Peaks";
            resetpeak_CMD.UseVisualStyleBackColor = true;
            // 
            // PSS_L
            // 
            PSS_L.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            PSS_L.AutoSize = true;
            PSS_L.Location = new Point(308, 13);
            PSS_L.Name = "PSS_L";
            PSS_L.Size = new Size(110, 13);
            PSS_L.TabIndex = 29;
            PSS_L.Text = "Speed - Slow Capture";
            PSS_L.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // PSF_L
            // 
            PSF_L.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            PSF_L.AutoSize = true;
            PSF_L.Location = new Point(111, 13);
            PSF_L.Name = "PSF_L";
            PSF_L.Size = new Size(107, 13);
            PSF_L.TabIndex = 28;
            PSF_L.Text = "Speed - Fast Capture";
            PSF_L.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // PPSS_L
            // 
            PPSS_L.Anchor = AnchorStyles.None;
            PPSS_L.AutoSize = true;
            PPSS_L.Location = new Point(401, 29);
            PPSS_L.Name = "PPSS_L";
            PPSS_L.Size = new Size(32, 13);
            PPSS_L.TabIndex = 27;
            PPSS_L.Text = "Peak";
            PPSS_L.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // PCSS_L
            // 
            PCSS_L.Anchor = AnchorStyles.None;
            PCSS_L.AutoSize = true;
            PCSS_L.Location = new Point(295, 29);
            PCSS_L.Name = "PCSS_L";
            PCSS_L.Size = new Size(41, 13);
            PCSS_L.TabIndex = 26;
            PCSS_L.Text = "Current";
            PCSS_L.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // PHPCSS_TB
            // 
            PHPCSS_TB.Anchor = AnchorStyles.None;
            PHPCSS_TB.BackColor = SystemColors.Window;
            PHPCSS_TB.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            PHPCSS_TB.Location = new Point(267, 83);
            PHPCSS_TB.Name = "PHPCSS_TB";
            PHPCSS_TB.ReadOnly = true;
            PHPCSS_TB.Size = new Size(88, 29);
            PHPCSS_TB.TabIndex = 24;
            PHPCSS_TB.TextAlign = HorizontalAlignment.Center;
            // 
            // PWPSS_TB
            // 
            PWPSS_TB.Anchor = AnchorStyles.None;
            PWPSS_TB.BackColor = SystemColors.Window;
            PWPSS_TB.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            PWPSS_TB.Location = new Point(369, 48);
            PWPSS_TB.Name = "PWPSS_TB";
            PWPSS_TB.ReadOnly = true;
            PWPSS_TB.Size = new Size(88, 29);
            PWPSS_TB.TabIndex = 22;
            PWPSS_TB.TextAlign = HorizontalAlignment.Center;
            // 
            // PHPPSS_TB
            // 
            PHPPSS_TB.Anchor = AnchorStyles.None;
            PHPPSS_TB.BackColor = SystemColors.Window;
            PHPPSS_TB.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            PHPPSS_TB.Location = new Point(369, 83);
            PHPPSS_TB.Name = "PHPPSS_TB";
            PHPPSS_TB.ReadOnly = true;
            PHPPSS_TB.Size = new Size(88, 29);
            PHPPSS_TB.TabIndex = 23;
            PHPPSS_TB.TextAlign = HorizontalAlignment.Center;
            // 
            // PWCSS_TB
            // 
            PWCSS_TB.Anchor = AnchorStyles.None;
            PWCSS_TB.BackColor = SystemColors.Window;
            PWCSS_TB.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            PWCSS_TB.Location = new Point(267, 48);
            PWCSS_TB.Name = "PWCSS_TB";
            PWCSS_TB.ReadOnly = true;
            PWCSS_TB.Size = new Size(88, 29);
            PWCSS_TB.TabIndex = 25;
            PWCSS_TB.TextAlign = HorizontalAlignment.Center;
            // 
            // PPSF_L
            // 
            PPSF_L.Anchor = AnchorStyles.None;
            PPSF_L.AutoSize = true;
            PPSF_L.Location = new Point(197, 29);
            PPSF_L.Name = "PPSF_L";
            PPSF_L.Size = new Size(32, 13);
            PPSF_L.TabIndex = 21;
            PPSF_L.Text = "Peak";
            PPSF_L.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // PHP_L
            // 
            PHP_L.Anchor = AnchorStyles.None;
            PHP_L.AutoSize = true;
            PHP_L.Location = new Point(22, 94);
            PHP_L.Name = "PHP_L";
            PHP_L.Size = new Size(22, 13);
            PHP_L.TabIndex = 19;
            PHP_L.Text = "HP";
            PHP_L.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // PCSF_L
            // 
            PCSF_L.Anchor = AnchorStyles.None;
            PCSF_L.AutoSize = true;
            PCSF_L.Location = new Point(91, 29);
            PCSF_L.Name = "PCSF_L";
            PCSF_L.Size = new Size(41, 13);
            PCSF_L.TabIndex = 20;
            PCSF_L.Text = "Current";
            PCSF_L.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // PW_L
            // 
            PW_L.Anchor = AnchorStyles.None;
            PW_L.AutoSize = true;
            PW_L.Location = new Point(22, 59);
            PW_L.Name = "PW_L";
            PW_L.Size = new Size(35, 13);
            PW_L.TabIndex = 18;
            PW_L.Text = "Watts";
            PW_L.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // PHPCSF_TB
            // 
            PHPCSF_TB.Anchor = AnchorStyles.None;
            PHPCSF_TB.BackColor = SystemColors.Window;
            PHPCSF_TB.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            PHPCSF_TB.Location = new Point(63, 83);
            PHPCSF_TB.Name = "PHPCSF_TB";
            PHPCSF_TB.ReadOnly = true;
            PHPCSF_TB.Size = new Size(88, 29);
            PHPCSF_TB.TabIndex = 16;
            PHPCSF_TB.TextAlign = HorizontalAlignment.Center;
            // 
            // PWPSF_TB
            // 
            PWPSF_TB.Anchor = AnchorStyles.None;
            PWPSF_TB.BackColor = SystemColors.Window;
            PWPSF_TB.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            PWPSF_TB.Location = new Point(165, 48);
            PWPSF_TB.Name = "PWPSF_TB";
            PWPSF_TB.ReadOnly = true;
            PWPSF_TB.Size = new Size(88, 29);
            PWPSF_TB.TabIndex = 14;
            PWPSF_TB.TextAlign = HorizontalAlignment.Center;
            // 
            // PHPPSF_TB
            // 
            PHPPSF_TB.Anchor = AnchorStyles.None;
            PHPPSF_TB.BackColor = SystemColors.Window;
            PHPPSF_TB.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            PHPPSF_TB.Location = new Point(165, 83);
            PHPPSF_TB.Name = "PHPPSF_TB";
            PHPPSF_TB.ReadOnly = true;
            PHPPSF_TB.Size = new Size(88, 29);
            PHPPSF_TB.TabIndex = 15;
            PHPPSF_TB.TextAlign = HorizontalAlignment.Center;
            // 
            // PWCSF_TB
            // 
            PWCSF_TB.Anchor = AnchorStyles.None;
            PWCSF_TB.BackColor = SystemColors.Window;
            PWCSF_TB.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            PWCSF_TB.Location = new Point(63, 48);
            PWCSF_TB.Name = "PWCSF_TB";
            PWCSF_TB.ReadOnly = true;
            PWCSF_TB.Size = new Size(88, 29);
            PWCSF_TB.TabIndex = 17;
            PWCSF_TB.TextAlign = HorizontalAlignment.Center;
            // 
            // TMP_GB
            // 
            TMP_GB.Controls.Add(TMPE_L);
            TMP_GB.Controls.Add(TMPE_TB);
            TMP_GB.Controls.Add(TMPS_L);
            TMP_GB.Controls.Add(TMPA_L);
            TMP_GB.Controls.Add(TMPS_TB);
            TMP_GB.Controls.Add(TMPA_TB);
            TMP_GB.Location = new Point(331, 242);
            TMP_GB.Name = "TMP_GB";
            TMP_GB.Size = new Size(295, 76);
            TMP_GB.TabIndex = 9;
            TMP_GB.TabStop = false;
            TMP_GB.Text = "Temperature Values";
            // 
            // TMPE_L
            // 
            TMPE_L.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            TMPE_L.AutoSize = true;
            TMPE_L.Location = new Point(211, 16);
            TMPE_L.Name = "TMPE_L";
            TMPE_L.Size = new Size(59, 13);
            TMPE_L.TabIndex = 15;
            TMPE_L.Text = "Electronics";
            TMPE_L.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // TMPE_TB
            // 
            TMPE_TB.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            TMPE_TB.BackColor = SystemColors.Window;
            TMPE_TB.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            TMPE_TB.Location = new Point(196, 33);
            TMPE_TB.Name = "TMPE_TB";
            TMPE_TB.ReadOnly = true;
            TMPE_TB.Size = new Size(87, 29);
            TMPE_TB.TabIndex = 14;
            TMPE_TB.TextAlign = HorizontalAlignment.Center;
            // 
            // TMPS_L
            // 
            TMPS_L.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            TMPS_L.AutoSize = true;
            TMPS_L.Location = new Point(41, 16);
            TMPS_L.Name = "TMPS_L";
            TMPS_L.Size = new Size(32, 13);
            TMPS_L.TabIndex = 13;
            TMPS_L.Text = "Shaft";
            TMPS_L.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // TMPA_L
            // 
            TMPA_L.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            TMPA_L.AutoSize = true;
            TMPA_L.Location = new Point(126, 16);
            TMPA_L.Name = "TMPA_L";
            TMPA_L.Size = new Size(45, 13);
            TMPA_L.TabIndex = 12;
            TMPA_L.Text = "Ambient";
            TMPA_L.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // TMPS_TB
            // 
            TMPS_TB.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            TMPS_TB.BackColor = SystemColors.Window;
            TMPS_TB.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            TMPS_TB.Location = new Point(10, 33);
            TMPS_TB.Name = "TMPS_TB";
            TMPS_TB.ReadOnly = true;
            TMPS_TB.Size = new Size(87, 29);
            TMPS_TB.TabIndex = 5;
            TMPS_TB.TextAlign = HorizontalAlignment.Center;
            // 
            // TMPA_TB
            // 
            TMPA_TB.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            TMPA_TB.BackColor = SystemColors.Window;
            TMPA_TB.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            TMPA_TB.Location = new Point(103, 33);
            TMPA_TB.Name = "TMPA_TB";
            TMPA_TB.ReadOnly = true;
            TMPA_TB.Size = new Size(87, 29);
            TMPA_TB.TabIndex = 9;
            TMPA_TB.TextAlign = HorizontalAlignment.Center;
            // 
            // Get_DAT
            // 
            Get_DAT.Enabled = true;
            Get_DAT.Interval = 50;
            // 
            // angle_GB
            // 
            angle_GB.Controls.Add(Aabsdegrees_cb);
            angle_GB.Controls.Add(anglereset_but);
            angle_GB.Controls.Add(Adegrees_lab);
            angle_GB.Controls.Add(Arotations_LAB);
            angle_GB.Controls.Add(Adegrees_TB);
            angle_GB.Controls.Add(Arotations_TB);
            angle_GB.Location = new Point(331, 133);
            angle_GB.Name = "angle_GB";
            angle_GB.Size = new Size(295, 103);
            angle_GB.TabIndex = 10;
            angle_GB.TabStop = false;
            angle_GB.Text = "Angle";
            // 
            // Aabsdegrees_cb
            // 
            Aabsdegrees_cb.AutoSize = true;
            Aabsdegrees_cb.Location = new Point(84, 72);
            Aabsdegrees_cb.Name = "Aabsdegrees_cb";
            Aabsdegrees_cb.Size = new Size(137, 17);
            Aabsdegrees_cb.TabIndex = 25;
            Aabsdegrees_cb.Text = "Show absolute degrees";
            Aabsdegrees_cb.UseVisualStyleBackColor = true;
            // 
            // anglereset_but
            // 
            anglereset_but.Location = new Point(256, 35);
            anglereset_but.Name = "anglereset_but";
            anglereset_but.Size = new Size(25, 29);
            anglereset_but.TabIndex = 24;
            anglereset_but.Text = "R";
            anglereset_but.UseVisualStyleBackColor = true;
            // 
            // Adegrees_lab
            // 
            Adegrees_lab.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Adegrees_lab.AutoSize = true;
            Adegrees_lab.Location = new Point(177, 17);
            Adegrees_lab.Name = "Adegrees_lab";
            Adegrees_lab.Size = new Size(47, 13);
            Adegrees_lab.TabIndex = 13;
            Adegrees_lab.Text = "Degrees";
            Adegrees_lab.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // Arotations_LAB
            // 
            Arotations_LAB.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Arotations_LAB.AutoSize = true;
            Arotations_LAB.Location = new Point(71, 18);
            Arotations_LAB.Name = "Arotations_LAB";
            Arotations_LAB.Size = new Size(52, 13);
            Arotations_LAB.TabIndex = 12;
            Arotations_LAB.Text = "Rotations";
            Arotations_LAB.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // Adegrees_TB
            // 
            Adegrees_TB.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Adegrees_TB.BackColor = SystemColors.Window;
            Adegrees_TB.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            Adegrees_TB.Location = new Point(152, 35);
            Adegrees_TB.Name = "Adegrees_TB";
            Adegrees_TB.ReadOnly = true;
            Adegrees_TB.Size = new Size(96, 29);
            Adegrees_TB.TabIndex = 5;
            Adegrees_TB.TextAlign = HorizontalAlignment.Center;
            // 
            // Arotations_TB
            // 
            Arotations_TB.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Arotations_TB.BackColor = SystemColors.Window;
            Arotations_TB.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            Arotations_TB.Location = new Point(50, 35);
            Arotations_TB.Name = "Arotations_TB";
            Arotations_TB.ReadOnly = true;
            Arotations_TB.Size = new Size(96, 29);
            Arotations_TB.TabIndex = 9;
            Arotations_TB.TextAlign = HorizontalAlignment.Center;
            // 
            // OutputMonitor_FRM
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(638, 459);
            Controls.Add(angle_GB);
            Controls.Add(TMP_GB);
            Controls.Add(P_GB);
            Controls.Add(S_GB);
            Controls.Add(T_GB);
            MaximizeBox = false;
            Name = "OutputMonitor_FRM";
            Text = "Output Monitor";
            T_GB.ResumeLayout(false);
            T_GB.PerformLayout();
            S_GB.ResumeLayout(false);
            S_GB.PerformLayout();
            P_GB.ResumeLayout(false);
            P_GB.PerformLayout();
            TMP_GB.ResumeLayout(false);
            TMP_GB.PerformLayout();
            angle_GB.ResumeLayout(false);
            angle_GB.PerformLayout();
            ResumeLayout(false);
        }

        private unsafe void Get_DAT_Tick(object sender, EventArgs e)
        {
            // A nonzero result skips every update, so the boxes keep their last values until a
            // fetch succeeds.
            if (STTMP.GET_ST_DATA_BLOCK() == 0)
            {
                DB* db = STTMP.DAT_B;
                // Read on each tick and passed to CALCULATEPOWER so current power matches the
                // transducer's torque unit.
                uint tunit = STTMP.V3INTERNALS->main.torque_unit;

                T_TB.Text = db->torque.ToString(tfmty);
                TP_TB.Text = db->torque_peak.ToString(tfmty);
                TPCW_TB.Text = db->torque_peakcw.ToString(tfmty);
                TPCCW_TB.Text = db->torque_peakccw.ToString(tfmty);
                TPAR_TB.Text = db->torque_autoreset.ToString(tfmty);
                TMIN_TB.Text = db->torque_min.ToString(tfmty);
                TMAX_TB.Text = db->torque_max.ToString(tfmty);

                SFAST_TB.Text = db->speed_fast.ToString(sfmty);
                SFASTP_TB.Text = db->speed_fastpeak.ToString(sfmty);
                SSLOW_TB.Text = db->speed_slow.ToString(sfmty);
                SSLOWP_TB.Text = db->speed_slowpeak.ToString(sfmty);

                // The device keeps the power peaks in watts only.
                PWCSF_TB.Text = tran_base.ST_TRANSDUCER.CALCULATEPOWER(db->torque, db->speed_fast, 0, tunit).ToString(pfmty);
                // Current power is computed here from torque with both the fast and the slow
                // speed, while peak power below comes from the device.
                PHPCSF_TB.Text = tran_base.ST_TRANSDUCER.CALCULATEPOWER(db->torque, db->speed_fast, 1, tunit).ToString(pfmtyhp);
                PWCSS_TB.Text = tran_base.ST_TRANSDUCER.CALCULATEPOWER(db->torque, db->speed_slow, 0, tunit).ToString(pfmty);
                PHPCSS_TB.Text = tran_base.ST_TRANSDUCER.CALCULATEPOWER(db->torque, db->speed_slow, 1, tunit).ToString(pfmtyhp);
                PWPSF_TB.Text = db->power_fastpeak.ToString(pfmty);
                // Horsepower peaks are derived from the watt peaks: 1491.4 W / 745.6999 gives
                // 2.0000 HP.
                PHPPSF_TB.Text = (db->power_fastpeak / WATTS_PER_HP).ToString(pfmtyhp);
                PWPSS_TB.Text = db->power_slowpeak.ToString(pfmty);
                PHPPSS_TB.Text = (db->power_slowpeak / WATTS_PER_HP).ToString(pfmtyhp);

                // Rotations use default formatting. The checkbox is read on every tick, so
                // toggling it shows within one 50 ms interval.
                Arotations_TB.Text = db->rotations.ToString();
                if (Aabsdegrees_cb.Checked)
                    Adegrees_TB.Text = db->degrees_abs.ToString("0.00");
                else
                    Adegrees_TB.Text = db->degrees.ToString("0.00");

                // Temperatures use a fixed one-decimal format, not the full-scale formats.
                TMPS_TB.Text = db->temp_shaft.ToString("0.0");
                TMPA_TB.Text = db->temp_ambient.ToString("0.0");
                TMPE_TB.Text = db->temp_internal.ToString("0.0");
            }
            GC.KeepAlive(this);
        }

        private void TZERO_BUT_Click(object sender, EventArgs e)
        {
            // A static call that does not go through the STTMP instance.
            tran_base.ST_TRANSDUCER.Zero_Transducer();
            GC.KeepAlive(this);
        }

        private void AVZERO_BUT_Click(object sender, EventArgs e)
        {
            tran_base.ST_TRANSDUCER.ZeroAverage_Transducer();
            GC.KeepAlive(this);
        }

        private void RPEAK_BUT_Click(object sender, EventArgs e)
        {
            // RESET_Peaks takes a bit mask. The buttons pass disjoint masks: 0x7C here (bits 2 to
            // 6), 0x80 and 0x100 for the speed buttons, 0x600 (bits 9 and 10) for power and 0x800
            // for angle.
            tran_base.ST_TRANSDUCER.RESET_Peaks(0x7cU);
            GC.KeepAlive(this);
        }

        private void SPEEDFR_BUT_Click(object sender, EventArgs e)
        {
            tran_base.ST_TRANSDUCER.RESET_Peaks(0x80U);
            GC.KeepAlive(this);
        }

        private void SPEEDSR_BUT_Click(object sender, EventArgs e)
        {
            tran_base.ST_TRANSDUCER.RESET_Peaks(0x100U);
            GC.KeepAlive(this);
        }

        private void resetpeak_CMD_Click(object sender, EventArgs e)
        {
            tran_base.ST_TRANSDUCER.RESET_Peaks(0x600U);
            GC.KeepAlive(this);
        }

        private void anglereset_but_Click(object sender, EventArgs e)
        {
            tran_base.ST_TRANSDUCER.RESET_Peaks(0x800U);
            GC.KeepAlive(this);
        }
    }
}
