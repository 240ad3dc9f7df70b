/*
 * Maps analog-output data-id flags to a sample rate by testing the flag groups in a fixed order,
 * so the first group with any bit set decides the rate; 0 means no group is set.
 */
using System;

namespace tran_base
{
    public class transducer_sample_rates
    {

        /// <summary>
        /// returns the sample rate of the specified transducer
        /// </summary>
        public static uint get_rate(UInt32 dat)
        {
            ST_TRANSDUCER tran = new ST_TRANSDUCER();

            // 100Mhz Models
            if ((dat & 0x1FE00FFF) != 0)
            {
                // Torque and power flags share this branch. ORT gives 5000; any other family gives
                // 4000.
                if (tran.Tran_Family() == ST_FAMILY.SGR
                    || tran.Tran_Family() == ST_FAMILY.SBT
                    || tran.Tran_Family() == ST_FAMILY.SIT
                    || tran.Tran_Family() == ST_FAMILY.SGT)
                    return 4000;

                else if (tran.Tran_Family() == ST_FAMILY.ORT)
                    return 5000;

                else
                    return 4000;

            }

            // 50Mhz Models
            else if ((dat & 0xF000) != 0)
            {
                // Reached only when no torque or power bit is set, so 0x1002 (torque actual plus
                // speed fast) gets the branch above.
                if (ST_TRANSDUCER.FimwareCompatible(0x0600) == 0)
                    return 2000;
                else
                    return 1000;
            }

            // 40Mhz models
            else if ((dat & 0x00070000) != 0)
            {
                return 4000;
            }

            // 10Mhz Models
            else if ((dat & 0x60000000) != 0)
            {
                return 10;
            }

            else
                return 0;

        }

    }
}
