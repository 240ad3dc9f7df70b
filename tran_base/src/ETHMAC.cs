/*
 * Reports whether a six-byte Ethernet MAC is usable: the result is 1 as soon as any byte is
 * nonzero, and 0 when all six bytes are zero.
 */
#pragma warning disable IDE1006 // Naming Styles
#pragma warning disable CA1416 // https://stackoverflow.com/a/57250240
#pragma warning disable CA1806 // https://stackoverflow.com/a/57250240

namespace tran_base
{
    public unsafe class ETHMAC
    {
        public static int Ethernet_MAC_Validate(rwt_eth_mac* mac)
        {
            int i;
            byte status;

            status = 0;
            for (i = 0; i < 6; i++)
            {
                // Example: 00:00:00:00:00:01 reaches index 5, sets status 1 and breaks with i
                // still 5, so the check below keeps the 1.
                if (mac->macaddress[i] != 0)
                {
                    status = 1;
                    break;
                }
            }

            if (i >= 6)  //  was zero all the way through
            {
                status = 0;
            }

            return status;
        }
    }

}
