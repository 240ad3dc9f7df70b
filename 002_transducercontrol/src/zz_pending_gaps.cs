// Placeholders for members still to be written; each goes once its real code lands, and this file with the last.
namespace transducer_control {
public unsafe class modbus_ip { public modbus_ip(modbus_ip_item* i){} public modbus_ip(string s, bool p){} public string ip_address {get;set;} public bool priority_pool {get;set;} }
public static class GlobalVars { public const int CANBusCfgOutputFormStdFloat = 0, CANBusCfgOutputFormStdFixPt = 1, CANBusCfgOutputFormStdASCII = 2; }
}
namespace transducer_control {
using System; using System.Windows.Forms;
public unsafe partial class ethernet_frm { public ethernet_frm(Form MyParent){} void save_but_Click(object s, EventArgs e){} void ethernet_frm_Load(object s, EventArgs e){} public static bool convertiptobytes(string ip, int dest, bool flag){return false;} }
public partial class canbuscfgv1_frm { void upldcfg_but_Click(object s, EventArgs e){} void canbuscfgv1_frm_Load(object s, EventArgs e){} }
public unsafe partial class canbuscfgv2_frm { void upldcfg_but_Click(object s, EventArgs e){} void add_channel(candat_ch_tmp_v2* src){} void add_legacychannel(uint id, int scale, uint qx, uint dat){} }
public partial class modbus_frm { void upldcfg_but_Click(object s, EventArgs e){} }
}
