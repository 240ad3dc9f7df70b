// Stand-in for the transducer driver library and the transducers behind it: the simulated
// transducers. Each keeps its own internals image, takes what a SET_ call sends and returns
// it on the next read, and has live values that change with time.
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

public unsafe class SimDevice
{
    /// <summary>Link kinds, as tran_base.ST_CONN_METHOD numbers them.</summary>
    public const uint LINK_USB = 1, LINK_RS232 = 2, LINK_NET = 3;

    public uint Id;
    public string Description;
    public uint Link;
    /// <summary>USB: 0; RS232: the COM port number; NET: unused (found at a host of this machine).</summary>
    public uint Port;
    public ushort Version, Build;
    /// <summary>The firmware this transducer should run; below it the firmware is out of revision.</summary>
    public ushort Release;
    public bool Connected = true;
    public ushort Switches;
    public readonly byte[] Image = new byte[4378];

    readonly Stopwatch clock = Stopwatch.StartNew();
    double lastsec;
    double angle, anglebase;
    int zerocounts;
    int arwindow = -1;
    public DB Peaks;
    bool peaksvalid;

    /// <summary>The three simulated transducers; see the README.</summary>
    public static readonly SimDevice[] All = new SimDevice[]
    {
        new SimDevice(1, "RWT421 S/N 104211 (USB)", LINK_USB, 0, 0x650, 12, true, true, 64 | 128, 20f),
        new SimDevice(2, "RWT320 S/N 103201 (RS232 COM1)", LINK_RS232, 1, 0x620, 7, false, true, 0, 50f) { Release = 0x620 },
        new SimDevice(3, "RWT421 S/N 104212 (Ethernet)", LINK_NET, 0, 0x530, 3, true, false, 64, 5f),
    };

    public static SimDevice Find(uint id)
    {
        foreach (SimDevice d in All)
            if (d.Id == id)
                return d;
        return null;
    }

    SimDevice(uint id, string desc, uint link, uint port, ushort ver, ushort build,
        bool speed, bool can, ushort ethernet, float range)
    {
        Id = id; Description = desc; Link = link; Port = port;
        Version = ver; Build = build; Release = 0x650;
        fixed (byte* p = Image)
        {
            V3Internals_TMP* v3 = (V3Internals_TMP*)p;
            v3->main.torque_unit = 0;
            v3->main.tran_type = 1;
            v3->main.subtype = (ushort)(can ? 0x10 : 0);
            v3->main.daq_cr1 = (ushort)((ethernet & 64) != 0 ? 64 : 0);
            v3->main.swstatus = (ushort)(speed ? 1 : 0);
            v3->main.ethernet = ethernet;
            v3->main.torque_range = range;
            v3->main.speed_range = 10000;
            v3->main.max_rate = 4000;
            v3->cal.swconfig = 16;
            v3->cal.torque_factor = range / 100000f;
            v3->V2User.Flags = (ushort)(can ? 0x80 : 0);
            v3->V2User.CAN_Baudrate = 1;
            v3->V2User.CAN_Ctrl_ID = 0x100;
            v3->V2User.DispCanID1 = 0x101;
            v3->V2User.DispCanID2 = 0x102;
            v3->V2User.DispQx = 16;
            v3->V2User.DispScale1Qx = 65536;
            v3->V2User.DispScale2Qx = 65536;
            v3->V2User.CAN_Rate1 = 100;
            v3->V2User.CAN_Rate2 = 100;
            v3->v2cfg.baud_rate_index = 1;
            v3->rsgcfg.MCURSG.ADCOFFSET = 512;
            v3->rsgcfg.MCURSG.CALERROR = 25;
            v3->overlog.torque_count = 3;
            v3->overlog.torque_max = range * 1.2f;
            v3->overlog.temp_count = 1;
            v3->overlog.temp_max = 8625;
            v3->modbuscfg.rtu_address = 1;
            // Every block gets a valid checksum.
            int[,] blocks = { { 0, 228 }, { 228, 438 }, { 666, 292 }, { 958, 372 }, { 1330, 52 },
                { 1382, 16 }, { 1398, 40 }, { 1438, 56 }, { 1494, 212 }, { 1706, 48 },
                { 1754, 316 }, { 2070, 260 }, { 2330, 2048 } };
            for (int i = 0; i < blocks.GetLength(0); i++)
                Module1.ST_checksum(p + blocks[i, 0], (uint)blocks[i, 1], 1);
        }
    }

    /// <summary>Writes len bytes from src into the image at offset, once the block's checksum holds.</summary>
    public uint Store(int offset, void* src, uint len)
    {
        if (Module1.ST_checksum((byte*)src, len, 0) != 1)
            return 6;
        Marshal.Copy((IntPtr)src, Image, offset, (int)len);
        return 0;
    }

    public float TorqueFactor
    {
        get { fixed (byte* p = Image) return ((V3Internals_TMP*)p)->cal.torque_factor; }
    }

    public bool HasSpeed
    {
        get { fixed (byte* p = Image) return (((V3Internals_TMP*)p)->main.swstatus & 1) != 0; }
    }

    /// <summary>The applied load in raw counts: a slow swing across 60% of the range.</summary>
    int LoadCounts(double sec)
    {
        return (int)(60000 * Math.Sin(sec * 2 * Math.PI / 8.0)) + 1200;
    }

    public double Seconds { get { return clock.Elapsed.TotalSeconds; } }

    /// <summary>Fills the raw set: the load at 0, load less zero at 4, the zero at 8.</summary>
    public void Raw(Data_Set* ds)
    {
        int load = LoadCounts(Seconds);
        ds->load = load;
        ds->raw = load - zerocounts;
        ds->zero = zerocounts;
        ds->reserved = 0;
    }

    /// <summary>Works out the live values now and folds them into the peaks.</summary>
    public void Sample(DB* db)
    {
        double sec = Seconds;
        float torque = (LoadCounts(sec) - zerocounts) * TorqueFactor;
        uint fast = 0, slow = 0;
        if (HasSpeed)
        {
            fast = (uint)(1500 + 500 * Math.Sin(sec * 2 * Math.PI / 12.0));
            slow = (uint)(1500 + 500 * Math.Sin((sec - 1) * 2 * Math.PI / 12.0));
            angle += (sec - lastsec) * fast * 6.0;
        }
        lastsec = sec;
        db->torque = torque;
        db->speed_fast = fast;
        db->speed_slow = slow;
        double rel = angle - anglebase;
        db->rotations = (int)(rel / 360.0);
        db->degrees = (float)(rel % 360.0);
        db->degrees_abs = (float)(angle % 360.0);
        db->temp_shaft = (float)(24.0 + Math.Sin(sec / 30.0));
        db->temp_ambient = (float)(21.5 + 0.5 * Math.Sin(sec / 45.0));
        db->temp_internal = (float)(31.0 + Math.Sin(sec / 20.0));
        db->timestamp = (uint)(sec * 1000);
        float pfast = Module1.powercalc(torque, fast, 0, 0);
        float pslow = Module1.powercalc(torque, slow, 0, 0);
        if (!peaksvalid)
        {
            Restart(0x7FC, torque, fast, slow);
            peaksvalid = true;
        }
        if (Math.Abs(torque) > Peaks.torque_peak) Peaks.torque_peak = Math.Abs(torque);
        if (torque > Peaks.torque_peakcw) Peaks.torque_peakcw = torque;
        if (torque < Peaks.torque_peakccw) Peaks.torque_peakccw = torque;
        if (torque < Peaks.torque_min) Peaks.torque_min = torque;
        if (torque > Peaks.torque_max) Peaks.torque_max = torque;
        if (fast > Peaks.speed_fastpeak) Peaks.speed_fastpeak = fast;
        if (slow > Peaks.speed_slowpeak) Peaks.speed_slowpeak = slow;
        if (Math.Abs(pfast) > Peaks.power_fastpeak) Peaks.power_fastpeak = Math.Abs(pfast);
        if (Math.Abs(pslow) > Peaks.power_slowpeak) Peaks.power_slowpeak = Math.Abs(pslow);
        // The auto-reset peak holds the largest torque of the current two-second window.
        if ((int)(sec / 2) != arwindow)
        {
            arwindow = (int)(sec / 2);
            Peaks.torque_autoreset = Math.Abs(torque);
        }
        else if (Math.Abs(torque) > Peaks.torque_autoreset)
            Peaks.torque_autoreset = Math.Abs(torque);
        db->torque_peak = Peaks.torque_peak;
        db->torque_peakcw = Peaks.torque_peakcw;
        db->torque_peakccw = Peaks.torque_peakccw;
        db->torque_min = Peaks.torque_min;
        db->torque_max = Peaks.torque_max;
        db->torque_autoreset = Peaks.torque_autoreset;
        db->speed_fastpeak = Peaks.speed_fastpeak;
        db->speed_slowpeak = Peaks.speed_slowpeak;
        db->power_fastpeak = Peaks.power_fastpeak;
        db->power_slowpeak = Peaks.power_slowpeak;
    }

    /// <summary>
    /// Bits: 0x04 peak, 0x08 CW peak, 0x10 CCW peak, 0x20 minimum, 0x40 maximum, 0x80 fast
    /// speed peak, 0x100 slow speed peak, 0x200 fast power peak, 0x400 slow power peak,
    /// 0x800 the relative angle. A cleared value starts again from the next sample.
    /// </summary>
    public void ResetPeaks(uint mask)
    {
        DB now;
        Sample(&now);
        Restart(mask, now.torque, now.speed_fast, now.speed_slow);
        if ((mask & 0x800) != 0) anglebase = angle;
    }

    /// <summary>Starts the peaks in mask (bits as for ResetPeaks) again from these values.</summary>
    void Restart(uint mask, float t, uint fast, uint slow)
    {
        if ((mask & 0x04) != 0) Peaks.torque_peak = Math.Abs(t);
        if ((mask & 0x08) != 0) Peaks.torque_peakcw = Math.Max(t, 0);
        if ((mask & 0x10) != 0) Peaks.torque_peakccw = Math.Min(t, 0);
        if ((mask & 0x20) != 0) Peaks.torque_min = t;
        if ((mask & 0x40) != 0) Peaks.torque_max = t;
        if ((mask & 0x80) != 0) Peaks.speed_fastpeak = fast;
        if ((mask & 0x100) != 0) Peaks.speed_slowpeak = slow;
        if ((mask & 0x200) != 0) Peaks.power_fastpeak = Math.Abs(Module1.powercalc(t, fast, 0, 0));
        if ((mask & 0x400) != 0) Peaks.power_slowpeak = Math.Abs(Module1.powercalc(t, slow, 0, 0));
    }

    /// <summary>Takes the present load as the new zero.</summary>
    public void Zero()
    {
        zerocounts = LoadCounts(Seconds);
        peaksvalid = false;
    }
}
