// Stand-in for the transducer driver library and the transducers behind it: the Ethernet
// module of each simulated transducer, one per interface it has (64 internal, 128 Ethernet
// box), kept in memory. No network traffic.
using System.Collections.Generic;

public static unsafe partial class Module1
{
    class eth_module
    {
        public rwt_eth_info info;
        public rwt_eth_ipcfg ipcfg;
        public bool locked;
    }

    static readonly Dictionary<uint, eth_module> ethmodules = new Dictionary<uint, eth_module>();

    /// <summary>
    /// One command to the Ethernet module behind iface (64 internal, 128 Ethernet box). cmd is
    /// tran_base's ETH_FUNC_CMDS: 0 UNLOCK, 1 LOCK, 3 GETINFO, 4 SETIP, 5 GETIP (nothing sends
    /// SETINFO). The answer is ETH_FUNC_RET's bits: 1 OK for LOCK and UNLOCK, 4 INFO_OK, 2 IP_OK,
    /// 0 FAIL (no such interface, or SETIP without the lock).
    /// </summary>
    public static uint ST_Ethernet_Func(uint id, uint iface, uint cmd, rwt_eth_info* info, rwt_eth_ipcfg* ipcfg)
    {
        SimDevice d = dev(id);
        if (d == null || (iface != 64 && iface != 128))
            return 0;
        eth_module m;
        fixed (byte* p = d.Image)
            if ((((V3Internals_TMP*)p)->main.ethernet & iface) == 0)
                return 0;
        if (!ethmodules.TryGetValue(id << 8 | iface, out m))
        {
            rwt_eth_info newinfo = new rwt_eth_info();
            string model = iface == 64 ? "ENET-INT" : "ENET-BOX";
            for (int i = 0; i < model.Length; i++)
                newinfo.model[i] = (sbyte)model[i];
            newinfo.serial = 5000 + id * 10 + (iface >> 6);
            newinfo.mac.macaddress[0] = 0x02;
            newinfo.mac.macaddress[4] = (byte)id;
            newinfo.mac.macaddress[5] = (byte)iface;
            newinfo.firmid = 0x0101;
            newinfo.firmver = 0x0120;
            newinfo.dbschema = 3;
            m = new eth_module();
            m.info = newinfo;
            // 192.168.0.(100 + id), first octet in the lowest byte
            m.ipcfg.ip.addr = 0x0000A8C0u | (100 + id) << 24;
            m.ipcfg.mask.addr = 0x00FFFFFFu;
            m.ipcfg.gateway.addr = 0x0100A8C0u;
            m.ipcfg.port = 502;
            ethmodules[id << 8 | iface] = m;
        }
        switch (cmd)
        {
            case 0:
                m.locked = false;
                return 1;
            case 1:
                m.locked = true;
                return 1;
            case 3:
                *info = m.info;
                return 4;
            case 4:
                if (!m.locked)
                    return 0;
                m.ipcfg = *ipcfg;
                return 2;
            case 5:
                *ipcfg = m.ipcfg;
                return 2;
        }
        return 0;
    }
}
