/*
 * Drives the CAN Bus, Ethernet and Modbus windows against simulated transducers. It checks that
 * settings uploaded through a window are read back when the window is opened again, and that bad
 * input is refused with the expected message. Each test opens a device and a window through open,
 * works the window's controls, then compares the message texts raised by a click with the expected
 * list. The constructor snapshots every simulated device image and Dispose copies the snapshots
 * back, so settings one test uploads do not carry into the next. Being in the device collection,
 * these tests do not run in parallel with the other tests of that xUnit collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using tran_base;
using tran_ctrls;
using Xunit;
using static transducer_control.tests.dialogs;

namespace transducer_control.tests
{
    /// <summary>
    /// CAN Bus v1 and v2, Ethernet and Modbus configuration, each opened as Form_Loader opens it
    /// with the matching simulated transducer, and a window refused while a conflicting one is
    /// open. Every device image is put back afterwards.
    /// </summary>
    [Collection("device")]
    public unsafe class can_ethernet_modbus_tests : window_tests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this snapshot is taken just before that
        /// test runs; Clone gives arrays that later uploads cannot touch.
        /// </summary>
        readonly byte[][] images = SimDevice.All.Select(d => (byte[])d.Image.Clone()).ToArray();

        /// <summary>
        /// Copies each snapshot back into the existing image array rather than replacing it, so
        /// anything holding SimDevice.All[i].Image sees the restored bytes. The pairing by index
        /// relies on SimDevice.All keeping the same order as when the snapshot was taken.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            for (int i = 0; i < images.Length; i++)
                Array.Copy(images[i], SimDevice.All[i].Image, images[i].Length);
        }

        /// <summary>
        /// Opens a simulated device, where 0 is the success return, then lets opener create the
        /// window under parent and returns it. Windows already disposed are skipped, so a closed
        /// earlier copy does not count. Single fails the test if no live window of type T appeared,
        /// or if more than one did.
        /// </summary>
        T open<T>(uint device, Action<Form> opener) where T : Form
        {
            Assert.Equal(0u, ST_TRANSDUCER.Open_Device(device));
            opener(parent);
            return parent.MdiChildren.OfType<T>().Single(f => !f.IsDisposed);
        }

        /// <summary>A channel record with one float, little endian torque item.</summary>
        static candat_ch_tmp_v2 channel(uint id, short rate)
        {
            candat_ch_tmp_v2 ch = new candat_ch_tmp_v2();
            ch.Canid = id;
            ch.freq = rate;
            ch.dat0.dataid = (uint)analog_output.AM_TORQUE_ACTUAL;
            ch.dat0.format = 1 | 16;
            return ch;
        }

        /// <summary>
        /// Delegate shapes for the form's pointer-taking methods, so they can be bound by name
        /// through method and called with the address of a local struct.
        /// </summary>
        delegate void channel_adder(candat_ch_tmp_v2* src);
        delegate bool id_check(canbus_cfg_v2_tmp* cfg);

        static void add_channel(canbuscfgv2_frm frm, candat_ch_tmp_v2 ch)
        {
            // ch is a by-value copy on this method's stack, so its address can be taken without
            // pinning; the address is valid only until this method returns.
            method<channel_adder>(frm, "add_channel")(&ch);
        }

        [Fact]
        public void can_v2_channel_added_and_uploaded_comes_back_and_a_duplicate_id_is_refused()
        {
            // Uploads one channel, then closes and reopens the window, so the values checked below
            // come from the device image and not from the first form.
            canbuscfgv2_frm frm = open<canbuscfgv2_frm>(1, Form_Loader.cancfg_Load);
            add_channel(frm, channel(0x321, 100));
            Assert.Equal(new[] { "CAN Bus Configuration Upload Success" }, click(frm, "upldcfg_but"));
            frm.Close();

            frm = open<canbuscfgv2_frm>(1, Form_Loader.cancfg_Load);
            List<canbus_chan_v2_ctrl> chans = field<List<canbus_chan_v2_ctrl>>(frm, "ch_list");
            candat_ch_tmp_v2 back;
            // Assert.Single both checks that exactly one channel came back and returns it, for
            // get_cfg to fill back.
            Assert.Single(chans).get_cfg(&back);
            // freq is cast so that all four values compare in one uint array: 0x321 as the ID, 100
            // as the rate, and the data item and format as set by channel.
            Assert.Equal(new uint[] { 0x321, 100, (uint)analog_output.AM_TORQUE_ACTUAL, 1 | 16 },
                new uint[] { back.Canid, (uint)back.freq, back.dat0.dataid, back.dat0.format });

            // A status ID sent on remote frame request is on the bus as well.
            control<RadioButton>(frm, "status_rtr_rb").Checked = true;
            // 801 is 0x321 in decimal (3*256 + 2*16 + 1), so this status ID, typed as decimal
            // text, collides with the reloaded channel's ID.
            control<TextBox>(frm, "statusid_tb").Text = "801";
            Assert.Equal(new[] { "IDs must not be used twice" }, click(frm, "upldcfg_but"));
            // Disabling the status message removes that clash, so the next refusal comes only from
            // the channel IDs.
            control<RadioButton>(frm, "status_disabled_rb").Checked = true;

            // This channel has the same ID as the reloaded one but a different rate; the duplicate
            // check does not depend on the rate.
            add_channel(frm, channel(0x321, 10));
            Assert.Equal(new[] { "IDs must not be used twice" }, click(frm, "upldcfg_but"));
            // The device table has four slots.
            add_channel(frm, channel(0x322, 10));
            add_channel(frm, channel(0x323, 10));
            // The reloaded 0x321, the second 0x321, 0x322 and 0x323 fill four slots, so adding
            // 0x324 raises the limit message. chans is the form's own list, so its count of 4
            // shows the fifth was not added.
            Assert.Equal(new[] { "Only 4 channels can be specified" },
                answering_boxes(() => add_channel(frm, channel(0x324, 10))));
            Assert.Equal(4, chans.Count);
        }

        [Fact]
        public void extended_ids_clash_only_when_all_29_bits_match()
        {
            canbuscfgv2_frm frm = open<canbuscfgv2_frm>(1, Form_Loader.cancfg_Load);
            canbus_cfg_v2_tmp cfg = new canbus_cfg_v2_tmp();
            cfg.flags = 0x0020;
            // 0x10001 and 0x00001 share their low 16 bits and differ only at bit 16. That bit lies
            // outside an 11-bit standard ID but inside a 29-bit one, so only a full extended
            // compare separates them.
            cfg.ch[0].Canid = 0x10001;
            cfg.ch[1].Canid = 0x00001;
            id_check check = method<id_check>(frm, "checkfordupicateid_proc");
            // check returns true when it finds a duplicate, so false here means the two IDs were
            // told apart.
            Assert.False(check(&cfg));
            cfg.ch[1].Canid = 0x10001;
            Assert.True(check(&cfg));
        }

        [Fact]
        public void bandwidth_estimate_follows_channels_status_messages_and_frame()
        {
            // 500 kbps; a 4-byte standard frame is 32 + 47 bits, 100 of them a second.
            canbuscfgv2_frm frm = open<canbuscfgv2_frm>(1, Form_Loader.cancfg_Load);
            add_channel(frm, channel(0x321, 100));
            // One channel at 100 Hz: 100 frames * 79 bits = 7900 bits out of 500000, which is 1.58
            // percent, compared to three decimals.
            Assert.Equal(100.0 * 79 / 500000 * 100, (float)call(frm, "get_bw_usage"), 3);
            // The text box rounds 1.58 to one decimal, giving 1.6%.
            Assert.Equal("1.6%", control<TextBox>(frm, "bw_tb").Text);
            // a status message adds one frame
            control<RadioButton>(frm, "status_enabled_rb").Checked = true;
            // 101 frames * 79 bits = 7979 bits, about 1.596 percent.
            Assert.Equal(101.0 * 79 / 500000 * 100, (float)call(frm, "get_bw_usage"), 3);
            // extended frames are 20 bits longer
            control<CheckBox>(frm, "extframe_cb").Checked = true;
            // 101 frames * 99 bits = 9999 bits, about 2.000 percent.
            Assert.Equal(101.0 * 99 / 500000 * 100, (float)call(frm, "get_bw_usage"), 3);
        }

        [Fact]
        public void can_v1_messages_saved_come_back_and_an_empty_message_id_is_refused()
        {
            // Device 2 carries the v1 layout, so the same loader opens the v1 form for it.
            canbuscfgv1_frm frm = open<canbuscfgv1_frm>(2, Form_Loader.cancfg_Load);
            canbus_ctrl trq = control<canbus_ctrl>(frm, "cantrq_canctrl");
            // These are the starting values from device 2's image, read before anything is
            // changed.
            Assert.Equal(new[] { 0x101, 100 }, new[] { trq.message_id, trq.freq });
            control<RadioButton>(frm, "canform_fixed_rb").Checked = true;
            control<RadioButton>(frm, "bigend_rb").Checked = true;
            trq.message_id = 300;
            trq.freq = 50;
            control<canbus_ctrl>(frm, "canspd_canctrl").message_id = 301;
            // A rate of 0 is accepted on upload and is expected back as 0 after reopening.
            control<canbus_ctrl>(frm, "canspd_canctrl").freq = 0;
            control<canbus_ctrl>(frm, "canzero_canctrl").message_id = 302;
            Assert.Equal(new[] { "CAN Bus Configuration Upload Success" }, click(frm, "upldcfg_but"));
            frm.Close();

            frm = open<canbuscfgv1_frm>(2, Form_Loader.cancfg_Load);
            Assert.True(control<RadioButton>(frm, "canform_fixed_rb").Checked);
            Assert.True(control<RadioButton>(frm, "bigend_rb").Checked);
            canbus_ctrl[] msgs = new[] { "cantrq_canctrl", "canspd_canctrl", "canzero_canctrl" }.Select(n => control<canbus_ctrl>(frm, n)).ToArray();
            Assert.Equal(new[] { 300, 50, 301, 0, 302 }, new[] { msgs[0].message_id, msgs[0].freq, msgs[1].message_id, msgs[1].freq, msgs[2].message_id });

            // Emptying the ID box inside the zero message's own control makes that ID invalid; the
            // refusal must leave the device value at 302.
            control<TextBox>(msgs[2], "id_tb").Text = "";
            Assert.Equal(new[] { "Zero - Message ID invalid" }, click(frm, "upldcfg_but"));
            // A fresh ST_TRANSDUCER reads the device internals, showing that 302 is still stored
            // after the refused upload.
            Assert.Equal(302, new ST_TRANSDUCER().V3INTERNALS->V1User.CAN_Ctrl_ID);
        }

        [Fact]
        public void openers_refuse_what_the_transducer_lacks()
        {
            // Device 2's firmware lacks Modbus and device 3 has CAN disabled, so each loader only
            // shows a message.
            Assert.Equal(0u, ST_TRANSDUCER.Open_Device(2));
            Assert.Equal(new[] { "Modbus is not available with this firmware" },
                answering_boxes(() => Form_Loader.modbus_Load(parent)));
            Assert.Equal(0u, ST_TRANSDUCER.Open_Device(3));
            Assert.Equal(new[] { "CAN Bus not enabled" }, answering_boxes(() => Form_Loader.cancfg_Load(parent)));
            Assert.True(Form_Loader.frmenquiry(33554432u));
            // Neither refusal left a live window under parent.
            Assert.DoesNotContain(parent.MdiChildren, f => !f.IsDisposed);
        }

        [Fact]
        public void a_window_conflicting_with_an_open_one_is_refused_until_that_one_closes()
        {
            statuscode_FRM status = open<statuscode_FRM>(1, Form_Loader.StatusCode_Load);
            Assert.Equal(new[] { "A window conflict has been detected" },
                answering_boxes(() => Form_Loader.UserSettings_Load(parent)));
            // No USERCONFIG_FRM child exists at all, disposed or not, so the refused window was
            // never added under parent.
            Assert.DoesNotContain(parent.MdiChildren, f => f is USERCONFIG_FRM);

            status.Close();
            USERCONFIG_FRM user = null;
            // With Status closed, the same loader raises no message and open finds the window.
            // user is assigned inside the lambda so that it can be closed afterwards.
            Assert.Empty(answering_boxes(() => user = open<USERCONFIG_FRM>(1, Form_Loader.UserSettings_Load)));
            user.Close();

            // Zero Offset lists Transducer Status as a conflict, and Status refuses it too.
            zerooffset_frm zero = open<zerooffset_frm>(1, Form_Loader.ZeroOffset_Load);
            Assert.Equal(new[] { "A window conflict has been detected" },
                answering_boxes(() => Form_Loader.StatusCode_Load(parent)));
            // Closing Zero Offset leaves no window open for the next test.
            zero.Close();
        }

        [Fact]
        public void ethernet_static_settings_saved_come_back_and_a_wrong_address_is_refused()
        {
            ethernet_frm frm = null;
            // The loader first shows a chooser. Answering it with the enet_but button selects the
            // external box rather than the internal interface.
            Action<Form> pick_box = f => control<Button>(f, "enet_but").PerformClick();
            rwt_eth_ipcfg before, box;
            Assert.Equal(0u, ST_TRANSDUCER.Open_Device(1));
            // Both interfaces are read before any change. before (64) is compared later to prove
            // it was untouched, and box (128) is written back at the end.
            ST_TRANSDUCER.ETH_FUNC(ETH_FUNC_CMDS.GETIP, 64, null, &before);
            ST_TRANSDUCER.ETH_FUNC(ETH_FUNC_CMDS.GETIP, 128, null, &box);
            answering_boxes(() => frm = open<ethernet_frm>(1, Form_Loader.ethernetcfg_Load), dialog: pick_box);
            Assert.Equal("ENET-BOX", control<TextBox>(frm, "model_tb").Text);

            control<RadioButton>(frm, "staticip_rb").Checked = true;
            control<TextBox>(frm, "ipadd_tb").Text = "10.1.2.3";
            control<TextBox>(frm, "netmask_tb").Text = "255.255.0.0";
            // An empty gateway is allowed and comes back empty after reopening.
            control<TextBox>(frm, "gateway_tb").Text = "";
            control<TextBox>(frm, "dns_tb").Text = "10.1.0.53";
            control<TextBox>(frm, "port_tb").Text = "5020";
            Assert.Equal(new[] { "Ethernet Configuration Upload Success" }, click(frm, "save_but"));
            frm.Close();

            answering_boxes(() => frm = open<ethernet_frm>(1, Form_Loader.ethernetcfg_Load), dialog: pick_box);
            Assert.Equal(new[] { "10.1.2.3", "255.255.0.0", "", "10.1.0.53", "5020" },
                new[] { "ipadd_tb", "netmask_tb", "gateway_tb", "dns_tb", "port_tb" }.Select(n => control<TextBox>(frm, n).Text));
            // The internal interface was not the one chosen, so it keeps its address.
            rwt_eth_ipcfg after;
            ST_TRANSDUCER.ETH_FUNC(ETH_FUNC_CMDS.GETIP, 64, null, &after);
            Assert.Equal(before.ip.addr, after.ip.addr);

            // 300 does not fit in a byte and 70000 exceeds 65535. Both errors are gathered into
            // one message, address error first, joined by a newline.
            control<TextBox>(frm, "ipadd_tb").Text = "300.1.1.1";
            control<TextBox>(frm, "port_tb").Text = "70000";
            Assert.Equal(new[] { ethernet_frm.ip_address_fmterror() + Environment.NewLine + "Port Invalid, use 0 - 65535" },
                click(frm, "save_but"));
            frm.Close();

            // Puts interface 128 back to the settings read at the start, with SETIP issued between
            // LOCK and UNLOCK.
            ST_TRANSDUCER.ETH_FUNC(ETH_FUNC_CMDS.LOCK, 128, null, null);
            ST_TRANSDUCER.ETH_FUNC(ETH_FUNC_CMDS.SETIP, 128, null, &box);
            ST_TRANSDUCER.ETH_FUNC(ETH_FUNC_CMDS.UNLOCK, 128, null, null);
        }

        [Fact]
        public void ethernet_closes_when_the_choice_is_cancelled_or_there_is_no_ethernet()
        {
            Assert.Equal(0u, ST_TRANSDUCER.Open_Device(1));
            // Closing the chooser instead of picking cancels the load. DoEvents lets the resulting
            // close run before the window list is checked.
            answering_boxes(() => Form_Loader.ethernetcfg_Load(parent), dialog: f => f.Close());
            Application.DoEvents();
            Assert.DoesNotContain(parent.MdiChildren, f => !f.IsDisposed);
            Assert.True(Form_Loader.frmenquiry(4194304u));

            Assert.Equal(0u, ST_TRANSDUCER.Open_Device(2));
            // Device 2 has no Ethernet: the loader shows no message and leaves no window.
            Assert.Empty(answering_boxes(() => { Form_Loader.ethernetcfg_Load(parent); Application.DoEvents(); }));
            Assert.DoesNotContain(parent.MdiChildren, f => !f.IsDisposed);
        }

        [Fact]
        public void ip_addresses_convert_to_bytes_in_network_order_and_back()
        {
            rwt_eth_ipv4 ip;
            // Leading zeros are read as decimal, so 001 and 020 become 1 and 20. The bytes land in
            // written order, most significant first.
            Assert.True(ethernet_frm.convertiptobytes("192.168.001.020", (nint)(&ip), true));
            Assert.Equal(new byte[] { 192, 168, 1, 20 }, new[] { ((byte*)&ip)[0], ((byte*)&ip)[1], ((byte*)&ip)[2], ((byte*)&ip)[3] });
            // Converting back drops the leading zeros.
            Assert.Equal("192.168.1.20", ethernet_frm.convertiptostring(&ip));
            // The bad inputs are: out of range, too few parts, too many parts, an empty part,
            // letters, a sign, and an empty required address. The destination is 0 because none of
            // these is meant to be stored.
            foreach (string bad in new[] { "300.1.1.1", "1.2.3", "1.2.3.4.5", "1.2..4", "a.b.c.d", "-1.2.3.4", "" })
                Assert.False(ethernet_frm.convertiptobytes(bad, 0, true), bad);
            // An optional address may be left empty: it is 0.0.0.0, shown empty.
            ip.addr = 1;
            Assert.True(ethernet_frm.convertiptobytes("", (nint)(&ip), false));
            Assert.Equal("", ethernet_frm.convertiptostring(&ip));
        }

        [Fact]
        public void modbus_addresses_and_formats_uploaded_come_back_and_an_eleventh_address_is_refused()
        {
            modbus_frm frm = open<modbus_frm>(1, Form_Loader.modbus_Load);
            control<CheckBox>(frm, "modbustcp_chb").Checked = true;
            control<CheckBox>(frm, "ipaccess_cb").Checked = true;
            control<CheckBox>(frm, "ipprior_cb").Checked = true;
            control<CheckBox>(frm, "port_cb").Checked = true;
            control<TextBox>(frm, "port_tb").Text = "5020";
            control<RadioButton>(frm, "modbus_paylitendswap_rb").Checked = true;
            string[] combos = { "modbus_trq_mbcb", "modbus_spd_mbcb", "modbus_pow_mbcb", "modbus_rot_mbcb", "modbus_deg_mbcb", "modbus_tmp_mbcb" };
            modbustypes[] formats = { modbustypes.Modbus_FixedPoint, modbustypes.Modbus_Int, modbustypes.Modbus_Float,
                modbustypes.Modbus_Int, modbustypes.Modbus_Float, modbustypes.Modbus_FixedPoint };
            // Gives the six outputs a mix of the three formats, so the reload check can tell them
            // apart by position.
            for (int i = 0; i < 6; i++)
                control<modbustype_combo_ctrl>(frm, combos[i]).modbustype = formats[i];

            // Ten addresses through the Add dialog, given out of order; the eleventh is refused.
            Queue<string> typed = new Queue<string>(new[] { 10, 9, 8, 7, 6, 5, 4, 3, 2, 1, 11 }.Select(n => "10.0.0." + n));
            // Each Add opens a dialog that the callback fills with the next queued address,
            // ticking the priority pool only for 10.0.0.1. Across the eleven clicks only one
            // message appears, the limit one.
            List<string> boxes = answering_boxes(() => { for (int i = 0; i < 11; i++) control<Button>(frm, "add_but").PerformClick(); }, dialog: f =>
            {
                string ip = typed.Dequeue();
                control<TextBox>(f, "ipadd_tb").Text = ip;
                control<CheckBox>(f, "pripool_cb").Checked = ip == "10.0.0.1";
                control<Button>(f, "ok_but").PerformClick();
            });
            Assert.Equal(new[] { "Only 10 IP addresses can be specified" }, boxes);
            Assert.Equal(new[] { "Modbus Configuration Upload Success" }, click(frm, "upldcfg_but"));
            frm.Close();

            frm = open<modbus_frm>(1, Form_Loader.modbus_Load);
            List<modbus_ip> iplist = field<List<modbus_ip>>(frm, "iplist");
            Assert.Equal(Enumerable.Range(1, 10).Select(n => "10.0.0." + n), iplist.Select(m => m.ip_address));
            Assert.Equal(new[] { "10.0.0.1" }, iplist.Where(m => m.priority_pool).Select(m => m.ip_address));
            Assert.True(control<CheckBox>(frm, "ipprior_cb").Checked);
            Assert.Equal("5020", control<TextBox>(frm, "port_tb").Text);
            Assert.True(control<RadioButton>(frm, "modbus_paylitendswap_rb").Checked);
            // The enums are compared as ints so that both arrays have the same element type.
            Assert.Equal(formats.Select(x => (int)x).ToArray(), combos.Select(n => (int)control<modbustype_combo_ctrl>(frm, n).modbustype).ToArray());

            // Editing a row to an address another row holds leaves that address listed once.
            answering_boxes(() => call(frm, "mbiplist_dv_CellContentDoubleClick", null, new DataGridViewCellEventArgs(0, 1)), dialog: f =>
            {
                control<TextBox>(f, "ipadd_tb").Text = "10.0.0.003";
                control<Button>(f, "ok_but").PerformClick();
            });
            Assert.Equal(new[] { 1, 3, 4, 5, 6, 7, 8, 9, 10 }.Select(n => "10.0.0." + n), iplist.Select(m => m.ip_address));
        }

        [Fact]
        public void modbus_upload_refuses_a_missing_format_and_a_wrong_port()
        {
            modbus_frm frm = open<modbus_frm>(1, Form_Loader.modbus_Load);
            control<CheckBox>(frm, "modbustcp_chb").Checked = true;
            control<CheckBox>(frm, "port_cb").Checked = true;
            // A port of 0 is refused for the secondary TCP port.
            control<TextBox>(frm, "port_tb").Text = "0";
            // Temperature is left out of the five combos set, so its missing format is reported
            // together with the port error.
            string[] combos = { "modbus_trq_mbcb", "modbus_spd_mbcb", "modbus_pow_mbcb", "modbus_rot_mbcb", "modbus_deg_mbcb" };
            foreach (string n in combos)
                control<modbustype_combo_ctrl>(frm, n).modbustype = modbustypes.Modbus_Float;
            Assert.Equal(new[] { "Secondary TCP Port invalid" + Environment.NewLine + "Temperature Format not selected" },
                click(frm, "upldcfg_but"));
        }
    }
}
