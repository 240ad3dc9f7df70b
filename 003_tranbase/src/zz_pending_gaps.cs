// Placeholders for members still to be written; each goes once its real code lands, and this file with the last.
namespace tran_base {
public partial class FindDevices_FRM { void Search_B_Click(object s, System.EventArgs e){} void TranFnd_LB_SelectedIndexChanged(object s, System.EventArgs e){} void FD_Thread_DoWork(object s, System.ComponentModel.DoWorkEventArgs e){} void searchlist_update(){} }
public partial class finddevices_param_frm { void ok_but_Click(object s, System.EventArgs e){} void finddevices_param_frm_Load(object s, System.EventArgs e){} }
public partial class flash_prog_dlg { void datacap_th(){} }
}
