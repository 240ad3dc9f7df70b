using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace tran_base
{
	public partial class finddevices_param_frm : Form
	{
		public finddevices_param_frm()
		{
			try
			{
				InitializeComponent();
			}
			catch
			{
				// Disposes the partly built form before rethrowing, so a failed
				// InitializeComponent leaves no undisposed handles.
				base.Dispose(true);
				throw;
			} //End try
		} //End finddevices_param_frm

		/// <summary>
		/// Copies str into a temporary char buffer for ST_IPHost_Validate and frees it before
		/// returning. A result of zero means valid.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe bool validatehostip(string str)
		{
			int strlen = str.Length + 1;
			sbyte* bufstr = (sbyte*)Module1.np((uint)strlen);
			ST_TRANSDUCER.TRAN_STRING_TO_CHARA(bufstr, (byte)strlen, str);
			uint result = Module1.ST_IPHost_Validate(bufstr);
			Module1.delete(bufstr);
			GC.KeepAlive(this);
			return result == 0;
		} //End validatehostip

		/// <summary>
		/// The UDP port and the IP/host list outlive the dialog for the rest of the run; the
		/// search list is built from them.
		/// </summary>
		internal static ushort udpport = 5000;
		internal static List<string> iphosts = new List<string>();

		private void finddevices_param_frm_Load(System.Object sender, System.EventArgs e)
		{
			udp_tb.Text = udpport.ToString();
			foreach (string str in iphosts)
			{
				iplist_lb.Items.Add(str);
			} //End foreach
			GC.KeepAlive(this);
		} //End finddevices_param_frm_Load

		/// <summary>
		/// Keeps the port and the list only when the port is a number from 1 to 65535; otherwise
		/// the dialog stays open.
		/// </summary>
		private void ok_but_Click(System.Object sender, System.EventArgs e)
		{
			ushort port;
			if (ushort.TryParse(udp_tb.Text.Trim(), out port) && port != 0)
			{
				udpport = port;
				iphosts.Clear();
				foreach (object item in iplist_lb.Items)
				{
					iphosts.Add(item.ToString());
				} //End foreach
				DialogResult = DialogResult.OK;
			}
			else
			{
				MessageBox.Show("UDP Port must be a number from 1 to 65535", "UDP Port", MessageBoxButtons.OK, MessageBoxIcon.Error);
			} //End if
			GC.KeepAlive(this);
		} //End ok_but_Click

		private void add_but_Click(System.Object sender, System.EventArgs e)
		{
			// Whitespace-only text passes this check and reaches additem as an empty string.
			if (iphost_tb.Text != "")
			{
				// additem also returns false for a duplicate, which shows the same validation
				// message. The text box is cleared only when the item was added.
				if (additem(iphost_tb.Text.Trim())) //Trim removes leading/trailing whitespace
				{
					iphost_tb.Text = "";
				}
				else
				{
					MessageBox.Show("IP/Host Validation failed", "IP/Host", MessageBoxButtons.OK, MessageBoxIcon.Error);
				} //End if
			} //End if
			GC.KeepAlive(this);
			return;
		} //End add_but_Click

		[return: MarshalAs(UnmanagedType.U1)]
		bool additem(string str)
		{
			// index ends equal to Count only when str is not already listed. Example: items
			// "a","b" and str "c" give index 2, so it is added. An empty list gives index 0 ==
			// Count 0.
			int index = 0;
			if (validatehostip(str))
			{
				if (0 < iplist_lb.Items.Count)
				{
					//Check if found
					while (iplist_lb.Items[index].ToString() != str)
					{
						index++;
						if (index >= iplist_lb.Items.Count)
						{
							break;
						} //End if
					} //End while
				} //End if

				if (index == iplist_lb.Items.Count)
				{
					//if we need new
					iplist_lb.Items.Add(str);
						GC.KeepAlive(this);
						return true;
				} //End if
			} //End if
			GC.KeepAlive(this);
			return false;
		} //End additem

		private void del_but_Click(System.Object sender, System.EventArgs e)
		{
			//Delete highlighted from current list
			var selected = iplist_lb.SelectedIndices;

			int index;
			// The indices are copied first because removing items changes SelectedIndices.
			// Removing from the last copied index down keeps the earlier ones pointing at the same
			// items.
			int[] selectedcopy = new int[selected.Count];
			selected.CopyTo(selectedcopy, 0);
			index = selectedcopy.Length;
			while (index > 0)
			{
				index--;
				iplist_lb.Items.RemoveAt(selectedcopy[index]);
			} //End while
			GC.KeepAlive(this);
		} //End del_but_Click

		private void iplist_lb_DoubleClick(System.Object sender, System.EventArgs e)
		{
			// Only a single selection is moved back into the text box, where it can be edited and
			// re-added.
			if (iplist_lb.SelectedIndices.Count == 1)
			{
				iphost_tb.Text = ((iplist_lb.Items[iplist_lb.SelectedIndices[0]]).ToString());
				iplist_lb.Items.RemoveAt(iplist_lb.SelectedIndices[0]);
			} //End if
			GC.KeepAlive(this);
		} //End iplist_lb_DoubleClick
	} //End class finddevices_param_frm

	public class FindDevices_Item
	{
		public string devicestring;
		public uint filt;
		public uint id;
		public FindDevices_Item(string device_name, uint filtin, uint idin)
		{
			devicestring = device_name;
			filt = filtin;
			id = idin;
		} //End FindDevices_Item
      
		public override string ToString()
		{
			return devicestring;
		} //End ToString
	} //End FindDevices_Item

} //End namespace tran_base
