// Placeholders for members still to be written; each goes once its real code lands, and this file with the last.
namespace transducer_control {
public enum HS_TH_Status { IDLE, runerr, IO_err, baderr }
public class USERCONFIG_FRM : System.Windows.Forms.Form { public USERCONFIG_FRM(System.Windows.Forms.Form p){} }
}
namespace tran_ctrls { public class transtatus_ctrl : System.Windows.Forms.UserControl {} }
namespace transducer_control {
using System; using System.Windows.Forms;
public partial class OutputMonitor_FRM { public OutputMonitor_FRM(Form MyParent){} void Get_DAT_Tick(object s, EventArgs e){} }
public partial class statuscode_FRM { public statuscode_FRM(Form MyParent){} void statusreload_Tick(object s, EventArgs e){} }
public partial class zerooffset_frm { public zerooffset_frm(Form MyParent){} void save_but_Click(object s, EventArgs e){} }
public partial class hs_capture_frm { void hs_capture_frm_Load(object s, EventArgs e){} void datacap_th(object o){} }
public partial class rsgcfg_frm { void adcload_but_Click(object s, System.EventArgs e){} void save_but_Click(object s, System.EventArgs e){} }
}
