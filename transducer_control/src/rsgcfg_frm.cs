/*
 * Edits the RSG settings held in one ST_TRANSDUCER instance. The constructor greys out options
 * when FimwareCompatible returns zero. It loads bits of Flags.RSGFLAGS and the MCURSG values into
 * the controls when rsgcfg_Valid succeeds, then shows itself as an MDI child. The arrow button
 * copies a live ADC reading from GET_DIAG. Save validates the MCU fields, rebuilds the flags,
 * writes MCURSG and uploads through SET_rsgcfg. Disposal reports this form to
 * Form_Loader.frmclosed.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using tran_base;
namespace transducer_control
{
public partial class rsgcfg_frm : global::System.Windows.Forms.Form
	{
	/// <summary>
	/// Shared by the constructor, the ADC load and the save, which read and write V3INTERNALS and
	/// DIAGDAT through it with pointers.
	/// </summary>
	private ST_TRANSDUCER STTMP;
	private global::System.Windows.Forms.CheckBox invertuart_cb;
	private global::System.Windows.Forms.GroupBox temp_gb;
	private global::System.Windows.Forms.RadioButton mcutemp_rb;
	private global::System.Windows.Forms.RadioButton shaft_rb;
	private global::System.Windows.Forms.GroupBox tempint_gb;
	private global::System.Windows.Forms.Button adcload_but;
	private global::System.Windows.Forms.Label temp_lab;
	private global::System.Windows.Forms.TextBox temp_tb;
	private global::System.Windows.Forms.Label adcoff_lab;
	private global::System.Windows.Forms.TextBox adcoff_tb;
	private global::System.Windows.Forms.Button save_but;
	private global::System.Windows.Forms.CheckBox manc_bias_chb;
	private global::System.ComponentModel.Container components;

		// Form overrides dispose to clean up the component list
	protected override void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			try
			{
				this.ReleaseComponents();
			}
			finally
			{
				base.Dispose(true);
			}
		}
		else
		{
			base.Dispose(false);
		}
	}
	public unsafe rsgcfg_frm(global::System.Windows.Forms.Form MyParent)
    {
		bool constructed = false;
		try
		{
			InitializeComponent();
			STTMP = new ST_TRANSDUCER();
			if(ST_TRANSDUCER.FimwareCompatible(0x600)==0)
			{
		    	this.invertuart_cb.Enabled=false;
		    	this.invertuart_cb.Checked=false;
			}
			// The bias box is disabled only when both version checks return zero.
			if(ST_TRANSDUCER.FimwareCompatible(0x642)==0 && ST_TRANSDUCER.FimwareCompatible(0x530,0x5FF)==0)
			{
		    	this.manc_bias_chb.Enabled=false;
		    	this.manc_bias_chb.Checked=false;
			}
			// A non-zero result leaves the designer defaults in place: shaft sensor selected and
			// both fields empty.
			if(STTMP.rsgcfg_Valid()==0)
			{
				// Bit 1 is invert UART and bit 4 is the Manchester bias. For RSGFLAGS 0x16,
				// (0x16>>1)&1 gives 1 and (0x16>>4)&1 gives 1, so both boxes are ticked.
				this.invertuart_cb.Checked=((STTMP.V3INTERNALS->Flags.RSGFLAGS >> 1) & 0x01) == 1;
				
				this.manc_bias_chb.Checked=((STTMP.V3INTERNALS->Flags.RSGFLAGS >> 4) & 0x01) == 1;
				
				if((STTMP.V3INTERNALS->Flags.RSGFLAGS & 0x04)!=0)
				{
					this.mcutemp_rb.Checked=true;
					this.adcoff_tb.Text=STTMP.V3INTERNALS->MCURSG.ADCOFFSET.ToString();
					// CALERROR is held in hundredths, so a stored 2534 shows as 25.34.
					this.temp_tb.Text=((float)(STTMP.V3INTERNALS->MCURSG.CALERROR/100.0)).ToString("0.00");
					this.tempint_gb.Enabled=true;
				}
				else
				{
					this.shaft_rb.Checked=true;
					this.adcoff_tb.Text=("");
					this.temp_tb.Text=("");
					this.tempint_gb.Enabled=false;
				}
    
			}
			// MdiParent must be set before Show so the window opens inside the parent's MDI area.
			// Show also raises Load here.
			MdiParent=MyParent;
			Show();
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				base.Dispose(true);
			}
		}
    }
	private void ReleaseComponents()
	{
		if (this.components != null)
		{
			this.components.Dispose();
		}
		Form_Loader.frmclosed(16777216u);
		global::System.GC.KeepAlive(this);
	}

	#region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
	private void InitializeComponent()
	{
		this.invertuart_cb = new global::System.Windows.Forms.CheckBox();
		this.temp_gb = new global::System.Windows.Forms.GroupBox();
		this.mcutemp_rb = new global::System.Windows.Forms.RadioButton();
		this.shaft_rb = new global::System.Windows.Forms.RadioButton();
		this.tempint_gb = new global::System.Windows.Forms.GroupBox();
		this.adcload_but = new global::System.Windows.Forms.Button();
		this.temp_lab = new global::System.Windows.Forms.Label();
		this.temp_tb = new global::System.Windows.Forms.TextBox();
		this.adcoff_lab = new global::System.Windows.Forms.Label();
		this.adcoff_tb = new global::System.Windows.Forms.TextBox();
		this.save_but = new global::System.Windows.Forms.Button();
		this.manc_bias_chb = new global::System.Windows.Forms.CheckBox();
		this.temp_gb.SuspendLayout();
		this.tempint_gb.SuspendLayout();
		base.SuspendLayout();
		this.invertuart_cb.AutoSize = true;
		this.invertuart_cb.Font = new global::System.Drawing.Font("Arial", 9.75f);
		this.invertuart_cb.Location = new global::System.Drawing.Point(24, 12);
		this.invertuart_cb.Name = "invertuart_cb";
		this.invertuart_cb.Size = new global::System.Drawing.Size(94, 20);
		this.invertuart_cb.TabIndex = 0;
		this.invertuart_cb.Text = "Invert UART";
		this.invertuart_cb.UseVisualStyleBackColor = true;
		this.temp_gb.Controls.Add(this.mcutemp_rb);
		this.temp_gb.Controls.Add(this.shaft_rb);
		this.temp_gb.Controls.Add(this.tempint_gb);
		this.temp_gb.Font = new global::System.Drawing.Font("Arial", 9.75f);
		this.temp_gb.Location = new global::System.Drawing.Point(24, 65);
		this.temp_gb.Name = "temp_gb";
		this.temp_gb.Size = new global::System.Drawing.Size(307, 173);
		this.temp_gb.TabIndex = 1;
		this.temp_gb.TabStop = false;
		this.temp_gb.Text = "Temperature";
		this.mcutemp_rb.AutoSize = true;
		this.mcutemp_rb.Location = new global::System.Drawing.Point(9, 45);
		this.mcutemp_rb.Name = "mcutemp_rb";
		this.mcutemp_rb.Size = new global::System.Drawing.Size(99, 20);
		this.mcutemp_rb.TabIndex = 2;
		this.mcutemp_rb.Text = "MCU Sensor";
		this.mcutemp_rb.UseVisualStyleBackColor = true;
		this.mcutemp_rb.CheckedChanged += new global::System.EventHandler(this.mcutemp_rb_CheckedChanged);
		this.shaft_rb.AutoSize = true;
		this.shaft_rb.Checked = true;
		this.shaft_rb.Location = new global::System.Drawing.Point(9, 19);
		this.shaft_rb.Name = "shaft_rb";
		this.shaft_rb.Size = new global::System.Drawing.Size(100, 20);
		this.shaft_rb.TabIndex = 1;
		this.shaft_rb.TabStop = true;
		this.shaft_rb.Text = "Shaft Sensor";
		this.shaft_rb.UseVisualStyleBackColor = true;
		this.tempint_gb.Controls.Add(this.adcload_but);
		this.tempint_gb.Controls.Add(this.temp_lab);
		this.tempint_gb.Controls.Add(this.temp_tb);
		this.tempint_gb.Controls.Add(this.adcoff_lab);
		this.tempint_gb.Controls.Add(this.adcoff_tb);
		this.tempint_gb.Location = new global::System.Drawing.Point(6, 71);
		this.tempint_gb.Name = "tempint_gb";
		this.tempint_gb.Size = new global::System.Drawing.Size(294, 97);
		this.tempint_gb.TabIndex = 0;
		this.tempint_gb.TabStop = false;
		this.tempint_gb.Text = "Internal Adjust";
		this.adcload_but.Location = new global::System.Drawing.Point(255, 31);
		this.adcload_but.Name = "adcload_but";
		this.adcload_but.Size = new global::System.Drawing.Size(26, 22);
		this.adcload_but.TabIndex = 4;
		this.adcload_but.Text = "<";
		this.adcload_but.UseVisualStyleBackColor = true;
		this.adcload_but.Click += new global::System.EventHandler(this.adcload_but_Click);
		this.temp_lab.AutoSize = true;
		this.temp_lab.Location = new global::System.Drawing.Point(9, 62);
		this.temp_lab.Name = "temp_lab";
		this.temp_lab.Size = new global::System.Drawing.Size(78, 16);
		this.temp_lab.TabIndex = 3;
		this.temp_lab.Text = "Temperature";
		this.temp_tb.Location = new global::System.Drawing.Point(94, 59);
		this.temp_tb.Name = "temp_tb";
		this.temp_tb.Size = new global::System.Drawing.Size(155, 22);
		this.temp_tb.TabIndex = 2;
		this.adcoff_lab.AutoSize = true;
		this.adcoff_lab.Location = new global::System.Drawing.Point(9, 34);
		this.adcoff_lab.Name = "adcoff_lab";
		this.adcoff_lab.Size = new global::System.Drawing.Size(72, 16);
		this.adcoff_lab.TabIndex = 1;
		this.adcoff_lab.Text = "ADC Offset";
		this.adcoff_tb.Location = new global::System.Drawing.Point(94, 31);
		this.adcoff_tb.Name = "adcoff_tb";
		this.adcoff_tb.Size = new global::System.Drawing.Size(155, 22);
		this.adcoff_tb.TabIndex = 0;
		this.save_but.Font = new global::System.Drawing.Font("Arial", 9.75f);
		this.save_but.Location = new global::System.Drawing.Point(24, 244);
		this.save_but.Name = "save_but";
		this.save_but.Size = new global::System.Drawing.Size(307, 25);
		this.save_but.TabIndex = 2;
		this.save_but.Text = "Save RSG Configuration";
		this.save_but.UseVisualStyleBackColor = true;
		this.save_but.Click += new global::System.EventHandler(this.save_but_Click);
		this.manc_bias_chb.AutoSize = true;
		this.manc_bias_chb.Font = new global::System.Drawing.Font("Arial", 9.75f);
		this.manc_bias_chb.Location = new global::System.Drawing.Point(24, 38);
		this.manc_bias_chb.Name = "manc_bias_chb";
		this.manc_bias_chb.Size = new global::System.Drawing.Size(161, 20);
		this.manc_bias_chb.TabIndex = 3;
		this.manc_bias_chb.Text = "Manchester Bias Clone";
		this.manc_bias_chb.UseVisualStyleBackColor = true;
		this.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
		this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
		base.ClientSize = new global::System.Drawing.Size(355, 283);
		base.Controls.Add(this.manc_bias_chb);
		base.Controls.Add(this.save_but);
		base.Controls.Add(this.temp_gb);
		base.Controls.Add(this.invertuart_cb);
		base.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedSingle;
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.Name = "rsgcfg_frm";
		base.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "RSG Configuration";
		base.Load += new global::System.EventHandler(this.rsgcfg_frm_Load);
		this.temp_gb.ResumeLayout(false);
		this.temp_gb.PerformLayout();
		this.tempint_gb.ResumeLayout(false);
		this.tempint_gb.PerformLayout();
		base.ResumeLayout(false);
		base.PerformLayout();
	}
	#endregion


        private string errstr_add(string errstrin, string newstr)
        {
        // Joins messages with a newline and skips the separator for the first one. Adding "A" to
        // "" gives "A", and adding "B" then gives "A", a newline, "B".
        if(errstrin != "" ) 
        {
            errstrin = errstrin + System.Environment.NewLine;
        }
        return errstrin + newstr;
        }


        /// <summary>
        /// Loads the MCU sensor's live ADC reading, so that temp_tb can take the true temperature
        /// that goes with it.
        /// </summary>
        private unsafe void adcload_but_Click(object sender, EventArgs e)
        {
        // Only a zero result writes the reading; any other result leaves the box unchanged.
        if(STTMP.GET_DIAG()==0)
        {
            this.adcoff_tb.Text=STTMP.DIAGDAT->mcutemp_adc.ToString();
        }
        GC.KeepAlive(this);
        }

        /// <summary>
        /// Sets bits 1, 2 and 4 of RSGFLAGS from the form and keeps the others. The MCU values are
        /// checked and stored only when the MCU sensor is selected.
        /// </summary>
        private unsafe void save_but_Click(object sender, EventArgs e)
        {
        string errstr = "";
        short adcoffset = 0;
        float temperature = 0;
        ushort flags;

        // The fields are validated only when the MCU sensor is chosen, because a shaft save
        // ignores them.
        if(this.mcutemp_rb.Checked)
        {
            if(!short.TryParse(this.adcoff_tb.Text, out adcoffset))
            {
                errstr = errstr_add(errstr, "ADC Offset must be a whole number from -32768 to 32767");
            }
            // The limits keep temperature×100 inside a short: 327.67 gives 32767 and -327.68 gives
            // -32768.
            if(!float.TryParse(this.temp_tb.Text, out temperature) || temperature < -327.68f || temperature > 327.67f)
            {
                errstr = errstr_add(errstr, "Temperature must be a number from -327.68 to 327.67");
            }
        }
        if(errstr != "")
        {
            // All collected errors are shown together, and nothing is written or uploaded.
            MessageBox.Show(errstr, "RSG Configuration", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        else
        {
            // ~0x16 clears bits 1, 2 and 4 (0x02|0x04|0x10) and keeps the rest. For example, 0x37
            // becomes 0x21, and with invert and MCU ticked it then becomes 0x27.
            flags = (ushort)(STTMP.V3INTERNALS->Flags.RSGFLAGS & ~0x16);
            if(this.invertuart_cb.Checked)
                flags |= 0x02;
            if(this.mcutemp_rb.Checked)
            {
                flags |= 0x04;
                // With the shaft sensor chosen, MCURSG keeps whatever values V3INTERNALS already
                // held.
                STTMP.V3INTERNALS->MCURSG.ADCOFFSET=adcoffset;
                // The value is rounded to the nearest hundredth count, so -1.5 is stored as -150.
                STTMP.V3INTERNALS->MCURSG.CALERROR=(short)Math.Round(temperature*100.0);
            }
            if(this.manc_bias_chb.Checked)
                flags |= 0x10;
            STTMP.V3INTERNALS->Flags.RSGFLAGS=flags;
            // The result of SET_rsgcfg goes straight to st_status_cfgupload_message, which reports
            // the upload.
            ST_TRANSDUCER.st_status_cfgupload_message(STTMP.SET_rsgcfg(), 1, "RSG Configuration", "RSG Configuration");
        }
        GC.KeepAlive(this);
        }

        private void mcutemp_rb_CheckedChanged(object sender, EventArgs e)
        {
        // Both radio buttons share temp_gb, so toggling either one fires this and keeps the group
        // enabled exactly when the MCU sensor is selected.
        if(this.mcutemp_rb.Checked)
        {
            this.tempint_gb.Enabled=true;
        }
        else
        {
            this.tempint_gb.Enabled=false;
        }
        }

        private void rsgcfg_frm_Load(object sender, EventArgs e)
        {
        	// Syncs the group with the radio state on load, which disables it when the designer
        	// default (shaft) is still selected.
        	mcutemp_rb_CheckedChanged(sender,e);
        }
	}
}
