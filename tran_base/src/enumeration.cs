namespace tran_base
{
    public enum ST_FAMILY
    {
        None, RWT, ORT, SGT, SGR, SIT, SBT
    }

    public enum ST_CONN_METHOD
    {
        NONE, USB, RS232, NET
    }

    public enum ETH_FUNC_CMDS
    {
        UNLOCK, LOCK, SETINFO, GETINFO, SETIP, GETIP
    }

    public enum ETH_FUNC_RET
    {
        /// <summary>
        /// FAIL is 0 and OK is 1; IP_OK and INFO_OK are fixed at 2 and 4.
        /// </summary>
        FAIL, OK, IP_OK = 2, INFO_OK = 4
    }

    /// <summary>
    /// Data ids are bit flags: torque in 0x00000FFF, speed in 0x0000F000, angle in 0x00070000,
    /// power in 0x1FE00000 and temperature in 0x60000000.
    /// </summary>
    public enum analog_output
    {
        AM_TORQUE_AUTOASSIGN = 0x1, AM_TORQUE_ACTUAL = 0x2, AM_TORQUE_PEAK = 0x4, AM_TORQUE_AUTORESET = 0x8,
        AM_TORQUE_PEAKCW = 0x10, AM_TORQUE_PEAKCCW = 0x20, AM_TORQUE_MIN = 0x40, AM_TORQUE_MAX = 0x80,
        AM_SPEED_FAST = 0x1000, AM_SPEED_SLOW = 0x2000, AM_SPEED_FASTPEAK = 0x4000, AM_SPEED_SLOWPEAK = 0x8000,
        AM_SPEED_ROTATIONS = 0x10000, AM_SPEED_ANGLE = 0x20000, AM_SPEED_ANGLEABS = 0x40000,
        AM_POWER_FAST = 0x200000, AM_POWER_SLOW = 0x400000, AM_POWER_FASTPEAK = 0x800000, AM_POWER_SLOWPEAK = 0x1000000,
        AM_TEMP_SHAFT = 0x20000000, AM_TEMP_INTERNAL = 0x40000000
    }
}
