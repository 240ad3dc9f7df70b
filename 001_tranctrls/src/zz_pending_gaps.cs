// Placeholders for members still to be written; each goes once its real code lands, and this file with the last.
namespace tran_ctrls {
public unsafe partial class canbus_chan_v2_ctrl { public canbus_chan_v2_ctrl(candat_ch_tmp_v2* src){} public void get_cfg(candat_ch_tmp_v2* dst){} void add_but_Click(object s, System.EventArgs e){} void rem_but_Click(object s, System.EventArgs e){} }
public unsafe partial class canbus_data_v2_dlg { public canbus_data_v2_dlg(bool hideascii){} public bool get_txdatacfg(can_ch_dat_tmp_v2* d){return false;} }
public partial class canbus_ctrl { void updatespeeds(){} ushort[] outputrates; void searchoutrps(ushort r){} }
}
