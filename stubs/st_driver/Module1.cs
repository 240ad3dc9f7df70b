// Stand-in for the transducer driver library and the transducers behind it: the driver's
// functions, answered by the simulated transducers in sim_device.cs. Return codes: 0 OK,
// 1 unknown device, 2 connection lost, 3 search finished, 6 block invalid.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

public static unsafe partial class Module1
{
    public static void* @new(uint size)
    {
        byte* p = (byte*)Marshal.AllocHGlobal((int)size);
        for (uint i = 0; i < size; i++)
            p[i] = 0;
        return p;
    }

    public static void* np(uint size)
    {
        return @new(size);
    }

    public static void delete(void* p)
    {
        Marshal.FreeHGlobal((IntPtr)p);
    }

    public static void Sleep(int ms)
    {
        Thread.Sleep(ms);
    }

    /// <summary>
    /// The checksum is the last two bytes of the block: a seeded sum of the bytes before it.
    /// Mode 1 writes it; mode 0 returns 1 when it holds.
    /// </summary>
    public static int ST_checksum(byte* block, uint len, int mode)
    {
        ushort sum = 0x5AA5;
        for (uint i = 0; i < len - 2; i++)
            sum = (ushort)((sum << 1 | sum >> 15) + block[i]);
        ushort* stored = (ushort*)(block + len - 2);
        if (mode == 1)
        {
            *stored = sum;
            return 1;
        }
        return *stored == sum ? 1 : 0;
    }

    /// <summary>The device, or null when the id is unknown or its connection is lost.</summary>
    static SimDevice dev(uint id)
    {
        SimDevice d = SimDevice.Find(id);
        return (d != null && d.Connected) ? d : null;
    }

    static uint status(uint id)
    {
        SimDevice d = SimDevice.Find(id);
        return d == null ? 1u : (d.Connected ? 0u : 2u);
    }

    public static uint ST_Open_Device(uint id)
    {
        return status(id);
    }

    public static uint ST_Device_Connection_Active(uint id)
    {
        return status(id);
    }

    /// <summary>This program is the only user of a simulated transducer, so the lock is always had.</summary>
    public static uint ST_Single_User_Lock(uint id)
    {
        return status(id);
    }

    public static uint ST_Single_User_Release(uint id)
    {
        return status(id);
    }

    public static uint ST_GETINFO_V3Internals(uint id, V3Internals_TMP* v3)
    {
        SimDevice d = dev(id);
        if (d == null)
            return status(id);
        Marshal.Copy(d.Image, 0, (IntPtr)v3, d.Image.Length);
        return 0;
    }

    static uint store(uint id, int offset, void* src, uint len)
    {
        SimDevice d = dev(id);
        return d == null ? status(id) : d.Store(offset, src, len);
    }

    public static uint ST_SETINFO_User(uint id, User_Template_V2* dat) { return store(id, 0, dat, 228); }
    public static uint ST_SETINFO_TranINFO(uint id, Transducer_Info_TMP* dat) { return store(id, 228, dat, 438); }
    public static uint ST_SETINFO_TranMain(uint id, Transducer_Main_V2_TMP* dat) { return store(id, 666, dat, 292); }
    public static uint ST_SETINFO_Calibration(uint id, Calibration_TMP* dat) { return store(id, 958, dat, 372); }
    public static uint ST_SETINFO_SWPCFGV2(uint id, sweep_config_v2* dat) { return store(id, 1438, dat, 56); }
    public static uint ST_SETINFO_ORTCFG(uint id, ort_config* dat) { return store(id, 1494, dat, 212); }
    public static uint ST_SETINFO_RSGCFG(uint id, rsg_config* dat) { return store(id, 1706, dat, 48); }
    public static uint ST_SETINFO_cancfgv2(uint id, canbus_cfg_v2_tmp* dat) { return store(id, 1754, dat, 316); }
    public static uint ST_SETINFO_modbuscfg(uint id, modbus_cfg_tmp* dat) { return store(id, 2070, dat, 260); }
    public static uint ST_SETINFO_Calibration_Span(uint id, Span_Caldata_v2* dat) { return store(id, 2330, dat, 2048); }

    public static uint ST_GET_Data_Block(uint id, DB* db)
    {
        SimDevice d = dev(id);
        if (d == null)
            return status(id);
        d.Sample(db);
        return 0;
    }

    public static uint ST_GET_Data_Block_RAW(uint id, Data_Set* ds)
    {
        SimDevice d = dev(id);
        if (d == null)
            return status(id);
        d.Raw(ds);
        return 0;
    }

    /// <summary>The MCU sensor reads 16 counts a degree.</summary>
    public static uint ST_GET_Diagnotic_Data(uint id, DiagV2_TMP* dat)
    {
        SimDevice d = dev(id);
        if (d == null)
            return status(id);
        DB db;
        d.Sample(&db);
        dat->mcutemp_adc = (ushort)(db.temp_internal * 16);
        return 0;
    }

    public static uint ST_GET_SAWSTAT(uint id, Sawstats_TMP* dat) { return status(id); }
    public static uint ST_RESET_CAPSTAT(uint id) { return status(id); }
    public static uint ST_GET_RSGORTSTAT(uint id, peakstats_TMP* dat) { return status(id); }
    public static uint ST_SET_RSGORTDAC(uint id, uint ch, uint dacval) { return status(id); }
    public static uint ST_SET_DACs(uint id, diag_dac_t* dac) { return status(id); }
    public static uint ST_SET_DAC_VerifyMode(uint id, uint ctrlwrd) { return status(id); }

    public static uint ST_SET_Switches(uint id, ushort switches)
    {
        SimDevice d = dev(id);
        if (d == null)
            return status(id);
        d.Switches = switches;
        return 0;
    }

    public static uint ST_RESET_Peaks(uint id, uint resets)
    {
        SimDevice d = dev(id);
        if (d == null)
            return status(id);
        d.ResetPeaks(resets);
        return 0;
    }

    public static uint ST_Zero_Transducer(uint id)
    {
        SimDevice d = dev(id);
        if (d == null)
            return status(id);
        d.Zero();
        return 0;
    }

    public static uint ST_ZeroAverage_Transducer(uint id)
    {
        return ST_Zero_Transducer(id);
    }

    /// <summary>Status 1: speed fitted; 2: CAN fitted; errors stay 0 while connected; the LED switches as set.</summary>
    public static uint ST_GET_Status_Info(uint id, ST_TranStatus* ss)
    {
        SimDevice d = dev(id);
        if (d == null)
            return status(id);
        fixed (byte* p = d.Image)
        {
            V3Internals_TMP* v3 = (V3Internals_TMP*)p;
            ss->status = (uint)((d.HasSpeed ? 1 : 0) | ((v3->subtype & 0x10) != 0 ? 2 : 0));
        }
        ss->errors = 0;
        ss->switches = d.Switches;
        return 0;
    }

    public static uint ST_GETINFO_TorqueFactor(uint id, float* fact)
    {
        SimDevice d = dev(id);
        if (d == null)
            return status(id);
        *fact = d.TorqueFactor;
        return 0;
    }

    public static uint ST_GET_Temperature_Internal(uint id, float* tmp)
    {
        SimDevice d = dev(id);
        if (d == null)
            return status(id);
        DB db;
        d.Sample(&db);
        *tmp = db.temp_internal;
        return 0;
    }

    /// <summary>Newton metres per unit, by unit code: Nm, Ncm, kNm, lbf.in, lbf.ft, ozf.in.</summary>
    static readonly float[] unitnm = { 1f, 0.01f, 1000f, 0.1129848f, 1.3558180f, 0.0070616f };

    /// <summary>Power from torque and rpm: mode 0 gives watts, mode 1 horsepower.</summary>
    public static float powercalc(float torque, float speed, byte tunit, byte mode)
    {
        float nm = torque * (tunit < unitnm.Length ? unitnm[tunit] : 1f);
        float watts = (float)(nm * speed * 2 * Math.PI / 60.0);
        return mode == 1 ? watts / 745.6999f : watts;
    }

    public static uint ST_GET_Firmware_Version(uint id, st_version_str* ver)
    {
        SimDevice d = dev(id);
        if (d == null)
            return status(id);
        ver->ver = d.Version;
        ver->build = d.Build;
        return 0;
    }

    /// <summary>0 when the firmware is in revision, 1 when an update is due.</summary>
    public static uint ST_Firmware_OutOfRevision(uint id)
    {
        SimDevice d = dev(id);
        return (d != null && d.Version < d.Release) ? 1u : 0u;
    }

    /// <summary>
    /// Runs the update through its ten stages, writing progress as it goes; ends with complete
    /// 2 and the release firmware, or 4 when the transducer is lost.
    /// </summary>
    public static uint ST_Firmware_Update(uint id, flash_isp_progress* prog)
    {
        prog->stages = 10;
        prog->stage = 0;
        prog->stagedisplay = 0;
        prog->complete = 1;
        SimDevice d = dev(id);
        for (ushort s = 1; s <= 10; s++)
        {
            if (d == null || !d.Connected)
            {
                prog->complete = 4;
                return 2;
            }
            Thread.Sleep(150);
            prog->stagedisplay = s;
            prog->stage = s;
        }
        d.Version = d.Release;
        d.Build = 12;
        prog->complete = 2;
        return 0;
    }

    static readonly List<string> searchhosts = new List<string>();

    /// <summary>The comma-separated IP/host list that NET link ids 1, 2, ... name.</summary>
    public static uint ST_Set_Search_Hosts(ushort udpport, sbyte* hosts)
    {
        searchhosts.Clear();
        if (hosts != null)
            foreach (string h in new string(hosts).Split(','))
                if (h.Trim() != "")
                    searchhosts.Add(h.Trim());
        return 0;
    }

    /// <summary>
    /// Probes the index-th link of the filter: method is an ST_CONN_METHOD value and filtstring
    /// "=id,=id" the link ids (USB 0; RS232 the COM number; NET 0 for the broadcast, n for the
    /// n-th host). Returns 0 with the device's id and text when one answers, 1 when none does,
    /// 3 past the last link. Only a host of this machine answers on NET.
    /// </summary>
    public static uint ST_Find_Devices(uint method, sbyte* filtstring, uint index, uint* devid, sbyte* desc, uint desclen)
    {
        string[] ids = filtstring == null ? new string[0] : new string(filtstring).Split(',');
        if (index >= ids.Length)
            return 3;
        Thread.Sleep(100);
        uint link = uint.Parse(ids[index].TrimStart('='));
        if (method == SimDevice.LINK_NET)
        {
            if (link == 0 || link > searchhosts.Count)
                return 1;
            string host = searchhosts[(int)link - 1].ToLowerInvariant();
            if (host != "localhost" && !host.StartsWith("127."))
                return 1;
        }
        foreach (SimDevice d in SimDevice.All)
        {
            if (d.Connected && d.Link == method && (method == SimDevice.LINK_NET || d.Port == link))
            {
                *devid = d.Id;
                int n = Math.Min(d.Description.Length, (int)desclen - 1);
                for (int i = 0; i < n; i++)
                    desc[i] = (sbyte)d.Description[i];
                desc[n] = 0;
                return 0;
            }
        }
        return 1;
    }

    /// <summary>0 for a dotted IPv4 address or a host name.</summary>
    public static uint ST_IPHost_Validate(sbyte* zstr)
    {
        string s = new string(zstr);
        if (s.Length == 0 || s.Length > 253)
            return 1;
        string[] parts = s.Split('.');
        bool numeric = true;
        foreach (string p in parts)
            foreach (char c in p)
                if (!char.IsDigit(c))
                    numeric = false;
        if (numeric)
        {
            if (parts.Length != 4)
                return 1;
            foreach (string p in parts)
                if (p.Length == 0 || p.Length > 3 || int.Parse(p) > 255)
                    return 1;
            return 0;
        }
        foreach (string p in parts)
        {
            if (p.Length == 0 || p.Length > 63 || p[0] == '-' || p[p.Length - 1] == '-')
                return 1;
            foreach (char c in p)
                if (!(char.IsLetterOrDigit(c) && c < 128) && c != '-')
                    return 1;
        }
        return 0;
    }

    /// <summary>
    /// Simulates a transducer that stops answering; only tests and deliberate runs call it.
    /// </summary>
    public static void ST_Sim_Disconnect(uint id)
    {
        SimDevice d = SimDevice.Find(id);
        if (d != null)
            d.Connected = false;
    }
}
