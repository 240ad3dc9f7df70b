/*
 * Wraps one native data-block read: Get_Data fills the DB that Data_Block points to for the given
 * device id and stores the driver's return code in RETCODE, so Data_Block must be set beforehand.
 */
using System;
using System.Windows.Forms;

#pragma warning disable IDE1006 // Naming Styles
#pragma warning disable CA1416 // https://stackoverflow.com/a/57250240
#pragma warning disable CA1806 // https://stackoverflow.com/a/57250240

namespace tran_base
{
    public unsafe class ST_DATAB
    {
        public UInt32 RETCODE;
        public DB* Data_Block;
        public int alreadydo;
        public void Get_Data(UInt32 id)
        {
            RETCODE = Module1.ST_GET_Data_Block(id, Data_Block);
            GC.KeepAlive(this);
        }
    }
}
