// Stand-in for the transducer driver library and the transducers behind it: the native
// structs the driver hands over, laid out as tran_base's offsets and sizes say. Every block
// keeps its checksum in its last two bytes (see Module1.ST_checksum).
using System.Runtime.InteropServices;

/// <summary>
/// The whole 4378-byte internals image; the blocks sit back to back at tran_base's offsets.
/// V1User and V2User share the user block, which is read through the V2 layout either way.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4378)]
public unsafe struct V3Internals_TMP
{
    [FieldOffset(0)] public User_Template_V2 V2User;
    [FieldOffset(0)] public User_Template_V2 V1User;
    [FieldOffset(228)] public Transducer_Info_TMP info;
    [FieldOffset(666)] public Transducer_Main_V2_TMP main;
    /// <summary>Main block +18: bit 0x10 is CAN bus fitted.</summary>
    [FieldOffset(684)] public ushort subtype;
    [FieldOffset(958)] public Calibration_TMP cal;
    [FieldOffset(1330)] public Overlog_TMP overlog;
    [FieldOffset(1382)] public fixed byte calsave[16];
    [FieldOffset(1398)] public fixed byte sweepcfg[40];
    [FieldOffset(1438)] public sweep_config_v2 sweepv2;
    [FieldOffset(1494)] public ort_config ortcfg;
    [FieldOffset(1706)] public rsg_config rsgcfg;
    [FieldOffset(1706)] public rsg_flags Flags;
    [FieldOffset(1708)] public mcu_rsg MCURSG;
    [FieldOffset(1754)] public canbus_cfg_v2_tmp v2cfg;
    [FieldOffset(2070)] public modbus_cfg_tmp modbuscfg;
    [FieldOffset(2330)] public Span_Caldata_v2 spancal;
}

/// <summary>User block, 228 bytes. The CAN v1 settings sit at the front.</summary>
[StructLayout(LayoutKind.Explicit, Size = 228)]
public unsafe struct User_Template_V2
{
    /// <summary>Bit 0x80 is USER_CAN_ON; bit 0x100 sends CAN v1 messages big endian.</summary>
    [FieldOffset(0)] public ushort Flags;
    /// <summary>Baud rate list index: 0 1 Mbps, 1 500k, 2 250k, 3 100k.</summary>
    [FieldOffset(2)] public ushort CAN_Baudrate;
    [FieldOffset(4)] public ushort CAN_Ctrl_ID;
    [FieldOffset(6)] public ushort DispCanID1;
    [FieldOffset(8)] public ushort DispCanID2;
    [FieldOffset(10)] public ushort DispQx;
    [FieldOffset(12)] public int DispScale1Qx;
    [FieldOffset(16)] public int DispScale2Qx;
    /// <summary>Records per second of the torque and speed messages; 0 is the system capture rate.</summary>
    [FieldOffset(20)] public ushort CAN_Rate1;
    [FieldOffset(22)] public ushort CAN_Rate2;
    /// <summary>Output format of the CAN v1 messages: 0 floating point, 1 fixed point, 2 ASCII.</summary>
    [FieldOffset(24)] public ushort CAN_Format;
    /// <summary>The user analog output and the limit output, then the rest of the block unused.</summary>
    [FieldOffset(26)] public UserAnalog_TMP Analog;
    [FieldOffset(46)] public Limits_TMP Limits;
    [FieldOffset(62)] public fixed byte reserved[164];
    [FieldOffset(226)] public ushort checksum;
}

/// <summary>
/// User analog output, 20 bytes: the data id, the range low and high in engineering units,
/// the voltage scale choice, swing and zero offset in tenths of a volt, and flags: 1 unipolar,
/// 2 user defined range.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 20)]
public struct UserAnalog_TMP
{
    [FieldOffset(0)] public uint dataid;
    [FieldOffset(4)] public float low;
    [FieldOffset(8)] public float high;
    [FieldOffset(12)] public ushort scale;
    [FieldOffset(14)] public ushort swing;
    [FieldOffset(16)] public ushort zero;
    [FieldOffset(18)] public ushort flags;
}

[StructLayout(LayoutKind.Explicit, Size = 438)]
public unsafe struct Transducer_Info_TMP
{
    [FieldOffset(436)] public ushort checksum;
}

/// <summary>Main block, 292 bytes; the words at +14 to +22 are read by raw offset.</summary>
[StructLayout(LayoutKind.Explicit, Size = 292)]
public unsafe struct Transducer_Main_V2_TMP
{
    /// <summary>Unit code: 0 Nm, 1 Ncm, 2 kNm, 3 lbf.in, 4 lbf.ft, 5 ozf.in.</summary>
    [FieldOffset(14)] public ushort torque_unit;
    [FieldOffset(16)] public ushort tran_type;
    [FieldOffset(18)] public ushort subtype;
    /// <summary>Bit 64 is Modbus TCP capable.</summary>
    [FieldOffset(20)] public ushort daq_cr1;
    /// <summary>Bit 1 is speed fitted.</summary>
    [FieldOffset(22)] public ushort swstatus;
    /// <summary>Bit 64 is the internal Ethernet, bit 128 the Ethernet box.</summary>
    [FieldOffset(24)] public ushort ethernet;
    [FieldOffset(28)] public float torque_range;
    [FieldOffset(32)] public uint speed_range;
    /// <summary>Highest capture rate in samples per second.</summary>
    [FieldOffset(36)] public uint max_rate;
    [FieldOffset(290)] public ushort checksum;
}

/// <summary>Calibration block, 372 bytes; the software config word sits at +2.</summary>
[StructLayout(LayoutKind.Explicit, Size = 372)]
public unsafe struct Calibration_TMP
{
    [FieldOffset(2)] public ushort swconfig;
    /// <summary>Zero offset in torque units.</summary>
    [FieldOffset(4)] public float zero_offset;
    /// <summary>Torque units per raw count.</summary>
    [FieldOffset(8)] public float torque_factor;
    [FieldOffset(370)] public ushort checksum;
}

/// <summary>Peak overload block, 52 bytes: how often torque and temperature went past their limits, and the highest seen.</summary>
[StructLayout(LayoutKind.Explicit, Size = 52)]
public unsafe struct Overlog_TMP
{
    [FieldOffset(0)] public uint torque_count;
    /// <summary>In torque units.</summary>
    [FieldOffset(4)] public float torque_max;
    [FieldOffset(8)] public uint temp_count;
    /// <summary>Hundredths of a degree.</summary>
    [FieldOffset(12)] public int temp_max;
    [FieldOffset(50)] public ushort checksum;
}

[StructLayout(LayoutKind.Explicit, Size = 56)]
public unsafe struct sweep_config_v2
{
    [FieldOffset(54)] public ushort checksum;
}

[StructLayout(LayoutKind.Explicit, Size = 212)]
public unsafe struct ort_config
{
    [FieldOffset(210)] public ushort checksum;
}

/// <summary>RSG block, 48 bytes: the flag word, then the MCU values.</summary>
[StructLayout(LayoutKind.Explicit, Size = 48)]
public unsafe struct rsg_config
{
    [FieldOffset(0)] public rsg_flags Flags;
    [FieldOffset(2)] public mcu_rsg MCURSG;
    [FieldOffset(46)] public ushort checksum;
}

public struct rsg_flags
{
    public ushort RSGFLAGS;
}

public struct mcu_rsg
{
    public short ADCOFFSET;
    /// <summary>Hundredths of a degree.</summary>
    public short CALERROR;
}

[StructLayout(LayoutKind.Explicit, Size = 2048)]
public unsafe struct Span_Caldata_v2
{
    [FieldOffset(2046)] public ushort checksum;
}

/// <summary>One data item of a CAN v2 channel, 16 bytes.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public struct can_ch_dat_tmp_v2
{
    /// <summary>The analog_output data id; 0 is an empty slot.</summary>
    [FieldOffset(0)] public uint dataid;
    /// <summary>1 float, 2 fixed point, 4 ASCII, 8 integer, 16 little endian, 32 big endian.</summary>
    [FieldOffset(4)] public ushort format;
    [FieldOffset(6)] public ushort Qx;
    [FieldOffset(8)] public int scale;
}

/// <summary>One CAN v2 channel, 40 bytes: the header, then two data slots.</summary>
[StructLayout(LayoutKind.Explicit, Size = 40)]
public struct candat_ch_tmp_v2
{
    [FieldOffset(0)] public uint Canid;
    /// <summary>The canbus_freq code.</summary>
    [FieldOffset(4)] public short freq;
    /// <summary>Bit 1 sends on changed data only.</summary>
    [FieldOffset(6)] public ushort flags;
    [FieldOffset(8)] public can_ch_dat_tmp_v2 dat0;
    [FieldOffset(24)] public can_ch_dat_tmp_v2 dat1;
}

/// <summary>CAN v2 block, 316 bytes.</summary>
[StructLayout(LayoutKind.Explicit, Size = 316)]
public unsafe struct canbus_cfg_v2_tmp
{
    [FieldOffset(0)] public ushort baud_rate_index;
    [FieldOffset(2)] public ushort flags;
    [FieldOffset(4)] public uint xdcr_txid;
    [FieldOffset(8)] public uint xdcr_rxid;
    [FieldOffset(12)] public uint ctrl_id;
    [FieldOffset(16)] public uint status_id;
    [FieldOffset(20)] public fixed byte chbuf[160];
    [FieldOffset(314)] public ushort checksum;

    /// <summary>The four channels; valid while the struct sits in native memory or on the stack.</summary>
    public candat_ch_tmp_v2* ch { get { fixed (byte* p = chbuf) return (candat_ch_tmp_v2*)p; } }
}

/// <summary>Modbus block, 260 bytes; modbus_frm reads it by raw offset.</summary>
[StructLayout(LayoutKind.Explicit, Size = 260)]
public unsafe struct modbus_cfg_tmp
{
    [FieldOffset(2)] public ushort control;
    [FieldOffset(4)] public ushort rtu_address;
    [FieldOffset(6)] public ushort tcp_port2;
    [FieldOffset(8)] public fixed ushort formats[6];
    [FieldOffset(20)] public ushort ipcount;
    [FieldOffset(24)] public fixed byte ipbuf[200];
    [FieldOffset(258)] public ushort checksum;
}

/// <summary>One Modbus IP access entry, 20 bytes.</summary>
[StructLayout(LayoutKind.Explicit, Size = 20)]
public struct modbus_ip_item
{
    [FieldOffset(0)] public rwt_eth_ipv4 ip;
    /// <summary>1 when the address is in the priority pool.</summary>
    [FieldOffset(4)] public ushort priority;
}

/// <summary>Limit output settings: flags at 0, delay at 2, high at 4, low at 8, timeout at 12.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public struct Limits_TMP
{
    [FieldOffset(0)] public ushort flags;
    [FieldOffset(2)] public ushort delay;
    [FieldOffset(4)] public float high;
    [FieldOffset(8)] public float low;
    [FieldOffset(12)] public ushort timeout;
}

/// <summary>Network order: the first octet is byte 0.</summary>
public struct rwt_eth_ipv4
{
    public uint addr;
}

public unsafe struct rwt_eth_mac
{
    public fixed byte macaddress[6];
}

/// <summary>Ethernet module information, as GETINFO returns it.</summary>
public unsafe struct rwt_eth_info
{
    public fixed sbyte model[16];
    public uint serial;
    public rwt_eth_mac mac;
    public ushort firmid;
    /// <summary>Firmware version, one field per nibble as FirmwareToString shows it.</summary>
    public ushort firmver;
    public ushort dbschema;
}

/// <summary>Ethernet IP settings, as GETIP returns them and SETIP takes them.</summary>
public struct rwt_eth_ipcfg
{
    /// <summary>1 when the address comes from DHCP.</summary>
    public ushort dhcp;
    public rwt_eth_ipv4 ip;
    public rwt_eth_ipv4 mask;
    public rwt_eth_ipv4 gateway;
    public rwt_eth_ipv4 dns;
    public ushort port;
}

public struct encdate
{
    public byte day;
    public byte month;
    public ushort year;
}

public struct st_version_str
{
    public ushort ver;
    public ushort build;
}

/// <summary>Firmware update progress; 8 bytes. complete: 1 running, 2 done, 4 failed.</summary>
public struct flash_isp_progress
{
    public ushort complete;
    public ushort stage;
    public ushort stages;
    public ushort stagedisplay;
}

public struct CALCAPSTRUCT
{
    public uint respcomp;
}

/// <summary>Live data in engineering units.</summary>
public struct DB
{
    public float torque;
    public float torque_peak;
    public float torque_peakcw;
    public float torque_peakccw;
    public float torque_min;
    public float torque_max;
    public float torque_autoreset;
    public uint speed_fast;
    public uint speed_slow;
    public uint speed_fastpeak;
    public uint speed_slowpeak;
    /// <summary>Power peaks in watts.</summary>
    public float power_fastpeak;
    public float power_slowpeak;
    public int rotations;
    /// <summary>Degrees since the last angle reset, and the shaft's absolute angle.</summary>
    public float degrees;
    public float degrees_abs;
    public float temp_shaft;
    public float temp_ambient;
    public float temp_internal;
    /// <summary>Milliseconds since the device was opened.</summary>
    public uint timestamp;
}

/// <summary>Raw counts: the applied load at 0, the current zero at 8.</summary>
public struct Data_Set
{
    public int load;
    public int raw;
    public int zero;
    public int reserved;
}

public unsafe struct DiagV2_TMP
{
    public fixed byte data[64];
    /// <summary>The MCU temperature sensor's raw ADC reading.</summary>
    public ushort mcutemp_adc;
}

/// <summary>Status words as the transducer reports them.</summary>
public struct ST_TranStatus
{
    public uint status;
    public uint errors;
    /// <summary>The LED switches as last set: 0x04 and 0x08 as ST_SET_Switches takes them.</summary>
    public ushort switches;
}

public unsafe struct Sawstats_TMP
{
    public fixed byte data[32];
}

public unsafe struct peakstats_TMP
{
    public fixed byte data[32];
}

public unsafe struct diag_dac_t
{
    public fixed ushort dac[4];
}
