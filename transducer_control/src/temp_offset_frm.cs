/*
 * Builds a temperature offset window that holds only a timer. The constructor checks
 * Transducer_Main_Valid. On zero it calls Calibration_Valid and attaches the form to the parent.
 * Otherwise it shows a setup message and closes. Disposal releases the component container and
 * passes a code to Form_Loader.frmclosed.
 */
using System;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using tran_base;
namespace transducer_control
{
	 public class temp_offset_frm : global::System.Windows.Forms.Form
	{
	private global::System.Windows.Forms.Timer timer1;
	private global::System.ComponentModel.IContainer components;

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
	public temp_offset_frm(global::System.Windows.Forms.Form MyParent)
    {
		bool constructed = false;
		try
		{
			ST_TRANSDUCER stTransducer = new ST_TRANSDUCER();
			InitializeComponent();
			if (stTransducer.Transducer_Main_Valid() == 0U)
			{
				stTransducer.Calibration_Valid();
				base.MdiParent = MyParent;
				constructed = true;
			}
			else
			{
				// Any non-zero validation result ends here, before the form is attached to the
				// parent.
				global::System.Windows.Forms.MessageBox.Show("Please ensure the Transducer is correctly configured before proceeding", "Setup Error Detected");
				base.Close();
				// Both branches set the flag, so the finally disposes the form only when an
				// exception escapes.
				constructed = true;
			}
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
			// InitializeComponent always creates components, so after normal construction this
			// notification is sent on disposal.
			Form_Loader.frmclosed(8388608U);
		}
		global::System.GC.KeepAlive(this);
	}
	#region Windows Form Designer generated code

	private void InitializeComponent()
	{
		this.components = new global::System.ComponentModel.Container();
		this.timer1 = new global::System.Windows.Forms.Timer(this.components);
		base.SuspendLayout();
		this.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
		this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
		base.ClientSize = new global::System.Drawing.Size(516, 402);
		base.MaximizeBox = false;
		base.Name = "temp_offset_frm";
		this.Text = "Temperature Offset";
		base.ResumeLayout(false);
	}
	#endregion

    } // end main class
} // end name space
