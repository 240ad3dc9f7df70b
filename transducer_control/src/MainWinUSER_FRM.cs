/*
 * Runs the main MDI window for the transducer tools. Its menu items pass this form to a
 * Form_Loader method, show the about dialog, or exit. On Load, FindDevices_Load picks one of two
 * paths. A true result starts a timer that polls ST_TRANSDUCER.Connection_Active every 10 seconds.
 * A false result queues Application.Exit. When a poll reports no connection, the timer stops, the
 * MDI background turns red, a message is shown and the application exits.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;
using tran_base;
namespace transducer_control
{
	//*************************************************************************************
	//*************************************************************************************
	//****
	//****  MAIN MENU WINOVWS
	//***
	//*************************************************************************************
	//*************************************************************************************

public class MainWinUSER_FRM : global::System.Windows.Forms.Form
	{
	private global::System.Windows.Forms.MenuStrip MSTRIP;
	private global::System.Windows.Forms.ToolStripMenuItem File_MNU;
	private global::System.Windows.Forms.ToolStripMenuItem EXIT_MNU;
	private global::System.Windows.Forms.ToolStripMenuItem TRANCFG_MNU;
	private global::System.Windows.Forms.ToolStripMenuItem USERCFG_MNU;
	private global::System.Windows.Forms.ToolStripMenuItem TRANTEST_MNU;
	private global::System.Windows.Forms.ToolStripMenuItem OUTMON_MNU;
	private global::System.Windows.Forms.ToolStripMenuItem STATUSCODE_MNU;
	private global::System.Windows.Forms.ToolStripMenuItem help_MNU;
	private global::System.Windows.Forms.ToolStripMenuItem about_MNU;
	private global::System.Windows.Forms.ToolStripMenuItem zero_offset_mnu;
	private global::System.Windows.Forms.ToolStripMenuItem ethernet_mnu;
	private global::System.Windows.Forms.ToolStripMenuItem hscap_mnu;
	/// <summary>
	/// Starts disabled and is switched on only in the Load handler when device search succeeds, so
	/// no polling happens before that.
	/// </summary>
	private global::System.Windows.Forms.Timer check_conn_tmr;
	private global::System.Windows.Forms.ToolStripMenuItem canbus_mnu;
	private global::System.Windows.Forms.ToolStripMenuItem modbus_mnu;
	private global::System.Windows.Forms.ToolStripMenuItem rsgcfg_mnu;
	private global::System.ComponentModel.IContainer components;

		// Form overrides dispose to clean up the component list
	protected override void Dispose([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			// The finally makes base.Dispose run even if releasing the component container throws.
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
	public MainWinUSER_FRM()
    {
		// If InitializeComponent throws, the finally disposes the partly built form before the
		// exception leaves the constructor.
		bool constructed = false;
		try
		{
			InitializeComponent();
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
		global::System.GC.KeepAlive(this);
	}

	#region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
	private void InitializeComponent()
	{
		this.components = new global::System.ComponentModel.Container();
		this.MSTRIP = new global::System.Windows.Forms.MenuStrip();
		this.File_MNU = new global::System.Windows.Forms.ToolStripMenuItem();
		this.EXIT_MNU = new global::System.Windows.Forms.ToolStripMenuItem();
		this.TRANCFG_MNU = new global::System.Windows.Forms.ToolStripMenuItem();
		this.canbus_mnu = new global::System.Windows.Forms.ToolStripMenuItem();
		this.ethernet_mnu = new global::System.Windows.Forms.ToolStripMenuItem();
		this.modbus_mnu = new global::System.Windows.Forms.ToolStripMenuItem();
		this.USERCFG_MNU = new global::System.Windows.Forms.ToolStripMenuItem();
		this.zero_offset_mnu = new global::System.Windows.Forms.ToolStripMenuItem();
		this.rsgcfg_mnu = new global::System.Windows.Forms.ToolStripMenuItem();
		this.TRANTEST_MNU = new global::System.Windows.Forms.ToolStripMenuItem();
		this.hscap_mnu = new global::System.Windows.Forms.ToolStripMenuItem();
		this.OUTMON_MNU = new global::System.Windows.Forms.ToolStripMenuItem();
		this.STATUSCODE_MNU = new global::System.Windows.Forms.ToolStripMenuItem();
		this.help_MNU = new global::System.Windows.Forms.ToolStripMenuItem();
		this.about_MNU = new global::System.Windows.Forms.ToolStripMenuItem();
		this.check_conn_tmr = new global::System.Windows.Forms.Timer(this.components);
		this.MSTRIP.SuspendLayout();
		base.SuspendLayout();
		this.MSTRIP.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[]
		{
			this.File_MNU,
			this.TRANCFG_MNU,
			this.TRANTEST_MNU,
			this.help_MNU
		});
		this.MSTRIP.Location = new global::System.Drawing.Point(0, 0);
		this.MSTRIP.Name = "MSTRIP";
		this.MSTRIP.Size = new global::System.Drawing.Size(635, 24);
		this.MSTRIP.TabIndex = 1;
		this.MSTRIP.Text = "menuStrip1";
		this.File_MNU.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[]
		{
			this.EXIT_MNU
		});
		this.File_MNU.Name = "File_MNU";
		this.File_MNU.Size = new global::System.Drawing.Size(37, 20);
		this.File_MNU.Text = "File";
		this.EXIT_MNU.Name = "EXIT_MNU";
		this.EXIT_MNU.Size = new global::System.Drawing.Size(92, 22);
		this.EXIT_MNU.Text = "Exit";
		this.EXIT_MNU.Click += new global::System.EventHandler(this.EXIT_MNU_Click);
		this.TRANCFG_MNU.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[]
		{
			this.canbus_mnu,
			this.ethernet_mnu,
			this.modbus_mnu,
			this.USERCFG_MNU,
			this.zero_offset_mnu,
			this.rsgcfg_mnu
		});
		this.TRANCFG_MNU.Name = "TRANCFG_MNU";
		this.TRANCFG_MNU.Size = new global::System.Drawing.Size(154, 20);
		this.TRANCFG_MNU.Text = "Transducer Configuration";
		this.canbus_mnu.Name = "canbus_mnu";
		this.canbus_mnu.Size = new global::System.Drawing.Size(198, 22);
		this.canbus_mnu.Text = "CAN Bus Configuration";
		this.canbus_mnu.Click += new global::System.EventHandler(this.canbus_mnu_Click);
		this.ethernet_mnu.Name = "ethernet_mnu";
		this.ethernet_mnu.Size = new global::System.Drawing.Size(198, 22);
		this.ethernet_mnu.Text = "Ethernet Configuration";
		this.ethernet_mnu.Click += new global::System.EventHandler(this.ethernet_mnu_Click);
		this.modbus_mnu.Name = "modbus_mnu";
		this.modbus_mnu.Size = new global::System.Drawing.Size(198, 22);
		this.modbus_mnu.Text = "Modbus Configuration";
		this.modbus_mnu.Click += new global::System.EventHandler(this.modbus_mnu_Click);
		this.USERCFG_MNU.Name = "USERCFG_MNU";
		this.USERCFG_MNU.Size = new global::System.Drawing.Size(198, 22);
		this.USERCFG_MNU.Text = "User Configuration";
		this.USERCFG_MNU.Click += new global::System.EventHandler(this.USERCFG_MNU_Click);
		this.zero_offset_mnu.Name = "zero_offset_mnu";
		this.zero_offset_mnu.Size = new global::System.Drawing.Size(198, 22);
		this.zero_offset_mnu.Text = "Zero Offset";
		this.zero_offset_mnu.Click += new global::System.EventHandler(this.zero_offset_mnu_Click);
		this.rsgcfg_mnu.Name = "rsgcfg_mnu";
		this.rsgcfg_mnu.Size = new global::System.Drawing.Size(198, 22);
		this.rsgcfg_mnu.Text = "RSG Configuration";
		this.rsgcfg_mnu.Click += new global::System.EventHandler(this.rsgcfg_mnu_Click);
		this.TRANTEST_MNU.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[]
		{
			this.hscap_mnu,
			this.OUTMON_MNU,
			this.STATUSCODE_MNU
		});
		this.TRANTEST_MNU.Name = "TRANTEST_MNU";
		this.TRANTEST_MNU.Size = new global::System.Drawing.Size(101, 20);
		this.TRANTEST_MNU.Text = "Transducer Test";
		this.hscap_mnu.Name = "hscap_mnu";
		this.hscap_mnu.Size = new global::System.Drawing.Size(167, 22);
		this.hscap_mnu.Text = "Data Capture";
		this.hscap_mnu.Click += new global::System.EventHandler(this.hscap_mnu_Click);
		this.OUTMON_MNU.Name = "OUTMON_MNU";
		this.OUTMON_MNU.Size = new global::System.Drawing.Size(167, 22);
		this.OUTMON_MNU.Text = "Output Monitor";
		this.OUTMON_MNU.Click += new global::System.EventHandler(this.OUTMON_MNU_Click);
		this.STATUSCODE_MNU.Name = "STATUSCODE_MNU";
		this.STATUSCODE_MNU.Size = new global::System.Drawing.Size(167, 22);
		this.STATUSCODE_MNU.Text = "Transducer Status";
		this.STATUSCODE_MNU.Click += new global::System.EventHandler(this.STATUSCODE_MNU_Click);
		this.help_MNU.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[]
		{
			this.about_MNU
		});
		this.help_MNU.Name = "help_MNU";
		this.help_MNU.Size = new global::System.Drawing.Size(44, 20);
		this.help_MNU.Text = "Help";
		this.about_MNU.Name = "about_MNU";
		this.about_MNU.Size = new global::System.Drawing.Size(211, 22);
		this.about_MNU.Text = "About Transducer Control";
		this.about_MNU.Click += new global::System.EventHandler(this.about_MNU_Click);
		this.check_conn_tmr.Interval = 10000;
		this.check_conn_tmr.Tick += new global::System.EventHandler(this.check_conn_tmr_Tick);
		base.ClientSize = new global::System.Drawing.Size(635, 484);
		base.Controls.Add(this.MSTRIP);
		base.IsMdiContainer = true;
		base.MainMenuStrip = this.MSTRIP;
		base.Name = "MainWinUSER_FRM";
		this.Text = "Transducer Control 6";
		base.WindowState = global::System.Windows.Forms.FormWindowState.Maximized;
		base.Load += new global::System.EventHandler(this.MainWinUSER_FRM_Load);
		this.MSTRIP.ResumeLayout(false);
		this.MSTRIP.PerformLayout();
		base.ResumeLayout(false);
		base.PerformLayout();
	}
	#endregion

	    private void EXIT_MNU_Click(object sender, EventArgs e)
	{
		// Application.Exit asks the message loop to end and closes the open forms once this
		// handler returns.
		global::System.Windows.Forms.Application.Exit();
		global::System.GC.KeepAlive(this);
	}

	    /// <summary>
	    /// Each menu handler below hands this form to a Form_Loader method, and that method decides
	    /// what opens.
	    /// </summary>
	    private void USERCFG_MNU_Click(object sender, EventArgs e)
	{
		Form_Loader.UserSettings_Load(this);
	}

        private void OUTMON_MNU_Click(object sender, EventArgs e)
        {
       	Form_Loader.OutputMonitor_Load(this);
        }

	  private void MainWinUSER_FRM_Load(object sender, EventArgs e)
        {
		// The result of the device search is the only thing that decides between polling and
		// exiting.
		if(Form_Loader.FindDevices_Load()) 
		{
			this.check_conn_tmr.Enabled=true;
		}
		else
		{
			// Application.Exit disposes this window while Application.Run is still showing it, so
			// the exit waits for the message loop.
			this.BeginInvoke((MethodInvoker)delegate
			{
				global::System.Windows.Forms.Application.Exit();
			});
		}        
		global::System.GC.KeepAlive(this);
        }

        private void STATUSCODE_MNU_Click(object sender, EventArgs e)
        {
       	Form_Loader.StatusCode_Load(this);
        }

	    private void about_MNU_Click(object sender, EventArgs e)
	{
		global::transducer_control.about_tc about_tc = new global::transducer_control.about_tc();
		// ShowDialog blocks until the about box closes. A dialog shown this way is not disposed on
		// close, so it is disposed explicitly.
		about_tc.ShowDialog();
		if (about_tc != null)
		{
			about_tc.Dispose();
		}
		global::System.GC.KeepAlive(this);
	}
        private void zero_offset_mnu_Click(object sender, EventArgs e)
        {
        Form_Loader.ZeroOffset_Load(this);
        }

        private void rsgcfg_mnu_Click(object sender, EventArgs e)
        {
        Form_Loader.rsgcfg_Load(this);
        }

        private void hscap_mnu_Click(object sender, EventArgs e)
        {
	      Form_Loader.hscap_Load(this);
        }

        private void ethernet_mnu_Click(object sender, EventArgs e)
        {
	      Form_Loader.ethernetcfg_Load(this);
        }

        private void check_conn_tmr_Tick(object sender, EventArgs e)
        {
        // A true result leaves everything as it is until the next tick.
        if(!tran_base.ST_TRANSDUCER.Connection_Active())
        {
        	// The timer is stopped before the message box, because a WinForms timer can still tick
        	// inside the box's modal loop and would raise more boxes.
        	check_conn_tmr.Enabled = false;
            foreach (Control ctrl in this.Controls)
            {
                // The MdiClient is the background control that IsMdiContainer adds, so colouring
                // it marks the whole window as disconnected.
                if (ctrl.GetType() == typeof(System.Windows.Forms.MdiClient))
                {
                    ctrl.BackColor = Color.Tomato;
                }
            }                   
            MessageBox.Show("Connection to transducer lost, Transducer Control will exit", "Transducer Connection Lost", MessageBoxButtons.OK, MessageBoxIcon.Error); 
            // This runs only after the user dismisses the message.
            global::System.Windows.Forms.Application.Exit();
        }
        }

        private void canbus_mnu_Click(object sender, EventArgs e)
        {
	      Form_Loader.cancfg_Load(this);
        }

        private void modbus_mnu_Click(object sender, EventArgs e)
        {
	      Form_Loader.modbus_Load(this);
        }
	}
}
