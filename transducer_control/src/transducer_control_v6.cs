/*
 * Two WinForms windows for a transducer's Ethernet settings. ethernet_frm works out from the
 * transducer's ethernet bits whether to talk to interface 64 or 128, asking the user when both are
 * present. Its Load handler reads module info and IPv4 settings through ST_TRANSDUCER.ETH_FUNC,
 * and Save checks the text fields and writes them back between LOCK and UNLOCK. A shutoff flag set
 * during construction or loading makes the Shown handler close the window. modbus_addip_dlg is a
 * small modal editor for a modbus_ip entry that checks its address with
 * ethernet_frm.convertiptobytes before get_ip_data will return it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using tran_base;

namespace transducer_control
{
	public partial class ethernet_frm : Form
	{
		/// <summary>
		/// True selects interface code 128 for every ETH_FUNC call, false selects 64.
		/// </summary>
		private bool enetbox;

		/// <summary>
		/// Set by the constructor or by a failed read in Load, and acted on only in the Shown
		/// handler.
		/// </summary>
		private bool shutoff;

		private bool infoupdatetoo;

		private IContainer components;

		private Label ipadd_lab;

		private Label netmask_lab;

		private GroupBox ipv4_gb;

		private Label gateway_lab;

		private RadioButton staticip_rb;

		private RadioButton dhcp_rb;

		private Label dns_lab;

		private Button save_but;

		private Label port_lab;

		private TextBox port_tb;

		private TextBox dns_tb;

		private TextBox gateway_tb;

		private TextBox netmask_tb;

		private TextBox ipadd_tb;

		private GroupBox ethmod_gb;

		private TextBox firm_tb;

		private Label firm_lab;

		private TextBox firmid_tb;

		private Label firmid_lab;

		private TextBox serial_tb;

		private Label serial_lab;

		private TextBox model_tb;

		private Label model_lab;

		private TextBox dbschema_tb;

		private Label dbschema_lab;

		private TextBox macadd_tb;

		private Label macadd_lab;

		/// <summary>
		/// When the transducer has both the internal Ethernet and the Ethernet box, the user picks
		/// one; cancelling that choice closes the form as soon as it appears.
		/// </summary>
		public unsafe ethernet_frm(Form MyParent)
		{
			InitializeComponent();
			shutoff = false;
			ST_TRANSDUCER xdcr = new ST_TRANSDUCER();
			// Bit 64 is the internal Ethernet and bit 128 the Ethernet box, the values the
			// selection dialog returns.
			ushort ethernet = xdcr.V3INTERNALS->main.ethernet;
			if ((ethernet & 192) == 192)
			{
				ethernet_intext_DLG dlg = new ethernet_intext_DLG();
				dlg.ShowDialog();
				uint selection = dlg.get_selection();
				dlg.Dispose();
				shutoff = selection == 0;
				// Any selection other than 0 or 128 falls through to the internal interface.
				enetbox = selection == 128;
			}
			else
			{
				// With no Ethernet at all the form closes as soon as it appears.
				shutoff = (ethernet & 192) == 0;
				enetbox = (ethernet & 128) != 0;
			}
			// Both flags are set before Show, because Show raises Load, which reads them to pick
			// the interface.
			MdiParent = MyParent;
			Show();
		}

		private void cleanup_components()
		{
			// Form_Loader is told of the closure before the designer components are released.
			Form_Loader.frmclosed(4194304u);
			if (components != null)
			{
				components.Dispose();
			}
			GC.KeepAlive(this);
		}

		private void InitializeComponent()
		{
			ipadd_lab = new Label();
			netmask_lab = new Label();
			ipv4_gb = new GroupBox();
			port_tb = new TextBox();
			dns_tb = new TextBox();
			gateway_tb = new TextBox();
			netmask_tb = new TextBox();
			ipadd_tb = new TextBox();
			port_lab = new Label();
			staticip_rb = new RadioButton();
			dhcp_rb = new RadioButton();
			dns_lab = new Label();
			gateway_lab = new Label();
			save_but = new Button();
			ethmod_gb = new GroupBox();
			dbschema_tb = new TextBox();
			dbschema_lab = new Label();
			firm_tb = new TextBox();
			firm_lab = new Label();
			firmid_tb = new TextBox();
			firmid_lab = new Label();
			serial_tb = new TextBox();
			serial_lab = new Label();
			model_tb = new TextBox();
			model_lab = new Label();
			macadd_tb = new TextBox();
			macadd_lab = new Label();
			ipv4_gb.SuspendLayout();
			ethmod_gb.SuspendLayout();
			SuspendLayout();
			ipadd_lab.AutoSize = true;
			ipadd_lab.Location = new Point(11, 79);
			ipadd_lab.Name = "ipadd_lab";
			ipadd_lab.Size = new Size(58, 13);
			ipadd_lab.TabIndex = 1;
			ipadd_lab.Text = "IP Address";
			netmask_lab.AutoSize = true;
			netmask_lab.Location = new Point(11, 105);
			netmask_lab.Name = "netmask_lab";
			netmask_lab.Size = new Size(70, 13);
			netmask_lab.TabIndex = 3;
			netmask_lab.Text = "Subnet Mask";
			ipv4_gb.Controls.Add(port_tb);
			ipv4_gb.Controls.Add(dns_tb);
			ipv4_gb.Controls.Add(gateway_tb);
			ipv4_gb.Controls.Add(netmask_tb);
			ipv4_gb.Controls.Add(ipadd_tb);
			ipv4_gb.Controls.Add(port_lab);
			ipv4_gb.Controls.Add(staticip_rb);
			ipv4_gb.Controls.Add(dhcp_rb);
			ipv4_gb.Controls.Add(dns_lab);
			ipv4_gb.Controls.Add(gateway_lab);
			ipv4_gb.Controls.Add(ipadd_lab);
			ipv4_gb.Controls.Add(netmask_lab);
			ipv4_gb.Location = new Point(36, 212);
			ipv4_gb.Name = "ipv4_gb";
			ipv4_gb.Size = new Size(249, 231);
			ipv4_gb.TabIndex = 4;
			ipv4_gb.TabStop = false;
			ipv4_gb.Text = "IPv4";
			port_tb.Location = new Point(110, 193);
			port_tb.Name = "port_tb";
			port_tb.Size = new Size(126, 20);
			port_tb.TabIndex = 16;
			dns_tb.Location = new Point(110, 154);
			dns_tb.Name = "dns_tb";
			dns_tb.Size = new Size(126, 20);
			dns_tb.TabIndex = 15;
			gateway_tb.Location = new Point(110, 128);
			gateway_tb.Name = "gateway_tb";
			gateway_tb.Size = new Size(126, 20);
			gateway_tb.TabIndex = 14;
			netmask_tb.Location = new Point(110, 102);
			netmask_tb.Name = "netmask_tb";
			netmask_tb.Size = new Size(126, 20);
			netmask_tb.TabIndex = 13;
			ipadd_tb.Location = new Point(110, 76);
			ipadd_tb.Name = "ipadd_tb";
			ipadd_tb.Size = new Size(126, 20);
			ipadd_tb.TabIndex = 12;
			port_lab.AutoSize = true;
			port_lab.Location = new Point(11, 196);
			port_lab.Name = "port_lab";
			port_lab.Size = new Size(26, 13);
			port_lab.TabIndex = 11;
			port_lab.Text = "Port";
			staticip_rb.AutoSize = true;
			staticip_rb.Checked = true;
			staticip_rb.Location = new Point(14, 42);
			staticip_rb.Name = "staticip_rb";
			staticip_rb.Size = new Size(65, 17);
			staticip_rb.TabIndex = 9;
			staticip_rb.TabStop = true;
			staticip_rb.Text = "Static IP";
			staticip_rb.UseVisualStyleBackColor = true;
			dhcp_rb.AutoSize = true;
			dhcp_rb.Location = new Point(14, 19);
			dhcp_rb.Name = "dhcp_rb";
			dhcp_rb.Size = new Size(55, 17);
			dhcp_rb.TabIndex = 8;
			dhcp_rb.Text = "DHCP";
			dhcp_rb.UseVisualStyleBackColor = true;
			dhcp_rb.CheckedChanged += dhcp_rb_CheckedChanged;
			dns_lab.AutoSize = true;
			dns_lab.Location = new Point(11, 157);
			dns_lab.Name = "dns_lab";
			dns_lab.Size = new Size(30, 13);
			dns_lab.TabIndex = 7;
			dns_lab.Text = "DNS";
			gateway_lab.AutoSize = true;
			gateway_lab.Location = new Point(11, 131);
			gateway_lab.Name = "gateway_lab";
			gateway_lab.Size = new Size(49, 13);
			gateway_lab.TabIndex = 5;
			gateway_lab.Text = "Gateway";
			save_but.Location = new Point(35, 449);
			save_but.Name = "save_but";
			save_but.Size = new Size(249, 23);
			save_but.TabIndex = 7;
			save_but.Text = "Save";
			save_but.UseVisualStyleBackColor = true;
			save_but.Click += save_but_Click;
			ethmod_gb.Controls.Add(macadd_tb);
			ethmod_gb.Controls.Add(macadd_lab);
			ethmod_gb.Controls.Add(dbschema_tb);
			ethmod_gb.Controls.Add(dbschema_lab);
			ethmod_gb.Controls.Add(firm_tb);
			ethmod_gb.Controls.Add(firm_lab);
			ethmod_gb.Controls.Add(firmid_tb);
			ethmod_gb.Controls.Add(firmid_lab);
			ethmod_gb.Controls.Add(serial_tb);
			ethmod_gb.Controls.Add(serial_lab);
			ethmod_gb.Controls.Add(model_tb);
			ethmod_gb.Controls.Add(model_lab);
			ethmod_gb.Location = new Point(35, 12);
			ethmod_gb.Name = "ethmod_gb";
			ethmod_gb.Size = new Size(250, 194);
			ethmod_gb.TabIndex = 8;
			ethmod_gb.TabStop = false;
			ethmod_gb.Text = "Ethernet Module";
			dbschema_tb.BackColor = SystemColors.Window;
			dbschema_tb.Location = new Point(110, 164);
			dbschema_tb.Name = "dbschema_tb";
			dbschema_tb.ReadOnly = true;
			dbschema_tb.Size = new Size(127, 20);
			dbschema_tb.TabIndex = 26;
			dbschema_tb.TextAlign = HorizontalAlignment.Center;
			dbschema_lab.AutoSize = true;
			dbschema_lab.Location = new Point(12, 167);
			dbschema_lab.Name = "dbschema_lab";
			dbschema_lab.Size = new Size(95, 13);
			dbschema_lab.TabIndex = 25;
			dbschema_lab.Text = "Database Schema";
			firm_tb.BackColor = SystemColors.Window;
			firm_tb.Location = new Point(111, 138);
			firm_tb.Name = "firm_tb";
			firm_tb.ReadOnly = true;
			firm_tb.Size = new Size(126, 20);
			firm_tb.TabIndex = 24;
			firm_tb.TextAlign = HorizontalAlignment.Center;
			firm_lab.AutoSize = true;
			firm_lab.Location = new Point(12, 141);
			firm_lab.Name = "firm_lab";
			firm_lab.Size = new Size(87, 13);
			firm_lab.TabIndex = 23;
			firm_lab.Text = "Firmware Version";
			firmid_tb.BackColor = SystemColors.Window;
			firmid_tb.Location = new Point(111, 112);
			firmid_tb.Name = "firmid_tb";
			firmid_tb.ReadOnly = true;
			firmid_tb.Size = new Size(126, 20);
			firmid_tb.TabIndex = 22;
			firmid_tb.TextAlign = HorizontalAlignment.Center;
			firmid_lab.AutoSize = true;
			firmid_lab.Location = new Point(12, 115);
			firmid_lab.Name = "firmid_lab";
			firmid_lab.Size = new Size(63, 13);
			firmid_lab.TabIndex = 21;
			firmid_lab.Text = "Firmware ID";
			serial_tb.BackColor = SystemColors.Window;
			serial_tb.Location = new Point(111, 49);
			serial_tb.Name = "serial_tb";
			serial_tb.ReadOnly = true;
			serial_tb.Size = new Size(126, 20);
			serial_tb.TabIndex = 20;
			serial_tb.TextAlign = HorizontalAlignment.Center;
			serial_lab.AutoSize = true;
			serial_lab.Location = new Point(12, 52);
			serial_lab.Name = "serial_lab";
			serial_lab.Size = new Size(33, 13);
			serial_lab.TabIndex = 19;
			serial_lab.Text = "Serial";
			model_tb.BackColor = SystemColors.Window;
			model_tb.Location = new Point(111, 23);
			model_tb.Name = "model_tb";
			model_tb.ReadOnly = true;
			model_tb.Size = new Size(126, 20);
			model_tb.TabIndex = 18;
			model_tb.Text = "STL_ENET01";
			model_tb.TextAlign = HorizontalAlignment.Center;
			model_lab.AutoSize = true;
			model_lab.Location = new Point(12, 26);
			model_lab.Name = "model_lab";
			model_lab.Size = new Size(36, 13);
			model_lab.TabIndex = 17;
			model_lab.Text = "Model";
			macadd_tb.BackColor = SystemColors.Window;
			macadd_tb.Location = new Point(111, 75);
			macadd_tb.Name = "macadd_tb";
			macadd_tb.ReadOnly = true;
			macadd_tb.Size = new Size(126, 20);
			macadd_tb.TabIndex = 28;
			macadd_tb.TextAlign = HorizontalAlignment.Center;
			macadd_lab.AutoSize = true;
			macadd_lab.Location = new Point(12, 78);
			macadd_lab.Name = "macadd_lab";
			macadd_lab.Size = new Size(71, 13);
			macadd_lab.TabIndex = 27;
			macadd_lab.Text = "MAC Address";
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(321, 485);
			Controls.Add(ethmod_gb);
			Controls.Add(save_but);
			Controls.Add(ipv4_gb);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "ethernet_frm";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Ethernet Configuration";
			Load += ethernet_frm_Load;
			Shown += ethernet_frm_Shown;
			ipv4_gb.ResumeLayout(false);
			ipv4_gb.PerformLayout();
			ethmod_gb.ResumeLayout(false);
			ethmod_gb.PerformLayout();
			ResumeLayout(false);
		}

		public static string ip_address_fmterror()
		{
			return "IP Address Invalid, use 0.0.0.0 format";
		}

		/// <summary>
		/// Joins messages one per line: "" plus "A" gives "A", then "A" plus "B" gives "A", a
		/// newline and "B".
		/// </summary>
		private string errformat(string exstr, string addstr)
		{
			if (exstr != "")
			{
				exstr += Environment.NewLine;
			}
			exstr += addstr;
			GC.KeepAlive(this);
			return exstr;
		}

		public unsafe static string convertiptostring(rwt_eth_ipv4* ip)
		{
			// The four stored bytes are read as one uint, and IPAddress(long) takes the lowest
			// byte as the first octet, so bytes 192,168,1,10 print as 192.168.1.10.
			uint address = *(uint*)ip;
			if (address != 0)
			{
				return new IPAddress(address).ToString();
			}
			return "";
		}

		/// <summary>
		/// True for four dot-separated decimal numbers 0-255. Unless dest is 0 they are written
		/// there with the first one in the lowest byte, as convertiptostring reads them. When
		/// required is false, empty text stands for 0.0.0.0.
		/// </summary>
		public unsafe static bool convertiptobytes(string ip, nint dest, bool required)
		{
			byte[] octets = new byte[4];
			string[] parts;
			int i;

			ip = ip.Trim();
			if (!required && ip == "")
			{
				ip = "0.0.0.0";
			}
			// "1.2.3" gives three parts and fails, as does "1.2.3.4.5" with five.
			parts = ip.Split('.');
			if (parts.Length != 4)
			{
				return false;
			}
			for (i = 0; i < 4; i++)
			{
				// NumberStyles.None rejects signs and inner spaces, so "+1" or " 1" in a part
				// fails, and "256" fails as out of byte range.
				if (!byte.TryParse(parts[i], NumberStyles.None, CultureInfo.InvariantCulture, out octets[i]))
				{
					return false;
				}
			}
			// Bytes are written only after all four parts parse, so a failed check leaves dest as
			// it was.
			if (dest != 0)
			{
				for (i = 0; i < 4; i++)
				{
					((byte*)dest)[i] = octets[i];
				}
			}
			return true;
		}

		/// <summary>
		/// Reads the module information and the IP settings of the chosen interface. When either
		/// read fails the user is told and the form closes as soon as it appears.
		/// </summary>
		private unsafe void ethernet_frm_Load(object sender, EventArgs e)
		{
			rwt_eth_info info;
			rwt_eth_ipcfg ipcfg;
			// Load and Save use the same rule, so reads and writes go to the same interface.
			uint iface = enetbox ? 128u : 64u;
			uint ret;

			if (!shutoff)
			{
				ret = ST_TRANSDUCER.ETH_FUNC(ETH_FUNC_CMDS.GETINFO, iface, &info, null);
				ret |= ST_TRANSDUCER.ETH_FUNC(ETH_FUNC_CMDS.GETIP, iface, null, &ipcfg);
				// The two results are OR'd, so the read counts as good only when they add up to
				// exactly INFO_OK and IP_OK; a missing flag or any other bit fails it.
				if (ret != (uint)(ETH_FUNC_RET.INFO_OK | ETH_FUNC_RET.IP_OK))
				{
					ST_TRANSDUCER.st_status_message(1u, 0, Text, "Ethernet Module", "Read");
					shutoff = true;
				}
				else
				{
					model_tb.Text = ST_TRANSDUCER.TRAN_CHARA_TO_STRING(info.model);
					serial_tb.Text = info.serial.ToString();
					macadd_tb.Text = ST_TRANSDUCER.ethernet_MAC_to_String(&info.mac);
					firmid_tb.Text = info.firmid.ToString();
					firm_tb.Text = ST_TRANSDUCER.FirmwareToString(info.firmver);
					dbschema_tb.Text = info.dbschema.ToString();
					if (ipcfg.dhcp != 0)
					{
						dhcp_rb.Checked = true;
					}
					else
					{
						staticip_rb.Checked = true;
					}
					ipadd_tb.Text = convertiptostring(&ipcfg.ip);
					netmask_tb.Text = convertiptostring(&ipcfg.mask);
					gateway_tb.Text = convertiptostring(&ipcfg.gateway);
					dns_tb.Text = convertiptostring(&ipcfg.dns);
					port_tb.Text = ipcfg.port.ToString();
					// No event fires when the radio state is unchanged.
					staticdhcp_enabledisable();
				}
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// A static address needs the IP address and subnet mask; an empty gateway or DNS is sent
		/// as 0.0.0.0. Every error found is shown at once and nothing is sent.
		/// </summary>
		private unsafe void save_but_Click(object sender, EventArgs e)
		{
			rwt_eth_ipcfg ipcfg;
			string errstr = "";
			uint iface = enetbox ? 128u : 64u;
			// Starting at FAIL means a refused LOCK is reported as a failed upload.
			uint ret = (uint)ETH_FUNC_RET.FAIL;

			// Starts from the stored settings, so DHCP keeps the static addresses for later.
			ST_TRANSDUCER.ETH_FUNC(ETH_FUNC_CMDS.GETIP, iface, null, &ipcfg);

			// With DHCP the address fields are not parsed, so bad text in those disabled boxes
			// does not block saving.
			if (dhcp_rb.Checked)
			{
				ipcfg.dhcp = 1;
			}
			else
			{
				ipcfg.dhcp = 0;
				if (!convertiptobytes(ipadd_tb.Text, (nint)(&ipcfg.ip), true))
				{
					errstr = errformat(errstr, ip_address_fmterror());
				}
				if (!convertiptobytes(netmask_tb.Text, (nint)(&ipcfg.mask), true))
				{
					errstr = errformat(errstr, netmask_lab.Text + ": " + ip_address_fmterror());
				}
				if (!convertiptobytes(gateway_tb.Text, (nint)(&ipcfg.gateway), false))
				{
					errstr = errformat(errstr, gateway_lab.Text + ": " + ip_address_fmterror());
				}
				if (!convertiptobytes(dns_tb.Text, (nint)(&ipcfg.dns), false))
				{
					errstr = errformat(errstr, dns_lab.Text + ": " + ip_address_fmterror());
				}
			}
			// The port is parsed in both modes, and its box stays enabled under DHCP; the ushort
			// type sets the 0 to 65535 range.
			if (!ushort.TryParse(port_tb.Text, out ipcfg.port))
			{
				errstr = errformat(errstr, "Port Invalid, use 0 - 65535");
			}

			if (errstr != "")
			{
				MessageBox.Show(errstr, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			else
			{
				// SETIP is sent only while the lock is held, and UNLOCK follows whatever SETIP
				// returned.
				if (ST_TRANSDUCER.ETH_FUNC(ETH_FUNC_CMDS.LOCK, iface, null, null) == (uint)ETH_FUNC_RET.OK)
				{
					ret = ST_TRANSDUCER.ETH_FUNC(ETH_FUNC_CMDS.SETIP, iface, null, &ipcfg);
					ST_TRANSDUCER.ETH_FUNC(ETH_FUNC_CMDS.UNLOCK, iface, null, null);
				}
				// The upload message takes a driver code, 0 for success.
				ST_TRANSDUCER.st_status_cfgupload_message(ret == (uint)ETH_FUNC_RET.IP_OK ? 0u : 1u, 1, Text, "Ethernet Configuration");
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The port box is left out here and stays editable in both modes.
		/// </summary>
		private void staticdhcp_enabledisable()
		{
			if (dhcp_rb.Checked)
			{
				ipadd_tb.Enabled = false;
				netmask_tb.Enabled = false;
				gateway_tb.Enabled = false;
				dns_tb.Enabled = false;
			}
			else
			{
				ipadd_tb.Enabled = true;
				netmask_tb.Enabled = true;
				gateway_tb.Enabled = true;
				dns_tb.Enabled = true;
			}
			GC.KeepAlive(this);
		}

		private void dhcp_rb_CheckedChanged(object sender, EventArgs e)
		{
			staticdhcp_enabledisable();
		}

		private void ethernet_frm_Shown(object sender, EventArgs e)
		{
			if (shutoff)
			{
				Close();
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			// base.Dispose runs in the finally block even if cleanup_components throws.
			try
			{
				if (disposing)
				{
					cleanup_components();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
	}

	public class modbus_addip_dlg : Form
	{
		/// <summary>
		/// Set only by OK after the address check passes; Cancel leaves it false.
		/// </summary>
		private bool datavalid;

		private IContainer components;

		private Label ipadd_lab;

		private TextBox ipadd_tb;

		private CheckBox pripool_cb;

		private Button ok_but;

		private Button cancel_but;

		/// <summary>
		/// Shows the entry's values; as with a new entry, get_ip_data throws until OK passes the
		/// address check.
		/// </summary>
		public modbus_addip_dlg(modbus_ip mbip)
		{
			bool constructed = false;
			// If building the controls or copying the entry throws, the finally block disposes the
			// half-built form before the exception leaves.
			try
			{
				InitializeComponent();
				datavalid = false;
				ipadd_tb.Text = mbip.ip_address;
				pripool_cb.Checked = mbip.priority_pool;
				GC.KeepAlive(this);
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

		/// <summary>
		/// Starts a new entry with an empty address and the checkbox clear.
		/// </summary>
		public modbus_addip_dlg()
		{
			bool constructed = false;
			try
			{
				InitializeComponent();
				datavalid = false;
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

		private void cleanup_components()
		{
			if (components != null)
			{
				components.Dispose();
			}
			GC.KeepAlive(this);
		}

		private void InitializeComponent()
		{
			ipadd_lab = new Label();
			ipadd_tb = new TextBox();
			pripool_cb = new CheckBox();
			ok_but = new Button();
			cancel_but = new Button();
			SuspendLayout();
			ipadd_lab.AutoSize = true;
			ipadd_lab.Location = new Point(17, 18);
			ipadd_lab.Name = "ipadd_lab";
			ipadd_lab.Size = new Size(58, 13);
			ipadd_lab.TabIndex = 0;
			ipadd_lab.Text = "IP Address";
			ipadd_tb.Location = new Point(83, 15);
			ipadd_tb.Name = "ipadd_tb";
			ipadd_tb.Size = new Size(121, 20);
			ipadd_tb.TabIndex = 1;
			pripool_cb.AutoSize = true;
			pripool_cb.CheckAlign = ContentAlignment.MiddleRight;
			pripool_cb.Location = new Point(16, 52);
			pripool_cb.Name = "pripool_cb";
			pripool_cb.Size = new Size(81, 17);
			pripool_cb.TabIndex = 2;
			pripool_cb.Text = "Priority Pool";
			pripool_cb.UseVisualStyleBackColor = true;
			ok_but.Location = new Point(32, 84);
			ok_but.Name = "ok_but";
			ok_but.Size = new Size(77, 33);
			ok_but.TabIndex = 3;
			ok_but.Text = "OK";
			ok_but.UseVisualStyleBackColor = true;
			ok_but.Click += ok_but_Click;
			cancel_but.Location = new Point(115, 84);
			cancel_but.Name = "cancel_but";
			cancel_but.Size = new Size(77, 33);
			cancel_but.TabIndex = 4;
			cancel_but.Text = "Cancel";
			cancel_but.UseVisualStyleBackColor = true;
			cancel_but.Click += cancel_but_Click;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(225, 126);
			Controls.Add(cancel_but);
			Controls.Add(ok_but);
			Controls.Add(pripool_cb);
			Controls.Add(ipadd_tb);
			Controls.Add(ipadd_lab);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "modbus_addip_dlg";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Modbus - Add IP";
			ResumeLayout(false);
			PerformLayout();
		}

		private void cancel_but_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private unsafe void ok_but_Click(object sender, EventArgs e)
		{
			// Passing 0 as dest checks the text without storing any bytes.
			if (ethernet_frm.convertiptobytes(ipadd_tb.Text, 0, true))
			{
				datavalid = true;
				// Setting DialogResult ends ShowDialog; on a bad address the dialog stays open for
				// another try.
				DialogResult = DialogResult.OK;
			}
			else
			{
				MessageBox.Show(ethernet_frm.ip_address_fmterror(), "IP Address", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			GC.KeepAlive(this);
		}

		public unsafe modbus_ip get_ip_data()
		{
			if (datavalid)
			{
				// The text box value is returned as typed, surrounding spaces included, because
				// the trim in convertiptobytes works on its own copy.
				modbus_ip result = new modbus_ip(ipadd_tb.Text, pripool_cb.Checked);
				GC.KeepAlive(this);
				return result;
			}
			throw new InvalidOperationException("No valid IP data");
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			// The same two-step teardown as ethernet_frm: release components only when disposing,
			// then always the base form.
			try
			{
				if (disposing)
				{
					cleanup_components();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
	}
}
