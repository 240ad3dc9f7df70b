/*
 * Wraps a native transducer driver for one open device at a time. The static devid selects that
 * device and the static firmver holds its firmware version, while each ST_TRANSDUCER instance owns
 * unmanaged blocks that Module1 calls fill or send. The V3 internals image is read whole from the
 * device, then read and written in place through fixed byte offsets, one section per configuration
 * area. Most _Valid methods run the checksum call with flag 0 over a section and return 0 or 6,
 * and the section SET_ methods run it with flag 1 before sending. The rest are string and date
 * conversions and two small WinForms windows, one for progress and one for messages.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#pragma warning disable IDE1006 // Naming Styles
#pragma warning disable CA1416 // https://stackoverflow.com/a/57250240
#pragma warning disable CA1806 // https://stackoverflow.com/a/57250240

namespace tran_base
{
    public unsafe partial class ST_TRANSDUCER
    {
        /// <summary>
        /// Id of the open device, shared by every instance and static helper; Open_Device sets it
        /// and puts -1 there when the firmware read after opening fails.
        /// </summary>
        public static int devid;
        /// <summary>
        /// Firmware block of the open device, allocated once by Refresh_Device; the firmware
        /// helpers below dereference it, so Refresh_Device must have run first.
        /// </summary>
        public static st_version_str* firmver;

        /// <summary>
        /// Whole V3 internals image as read from the device; the section offsets below index into
        /// it by byte.
        /// </summary>
        public V3Internals_TMP* V3INTERNALS;
        public DiagV2_TMP* DIAGDAT;
        public DB* DAT_B;
        public Data_Set* DAT_BRAW;
        public CALCAPSTRUCT* CC;

        // Layout of the V3 internals block
        private const int USERDATA_OFFSET = 0;
        /// <summary>
        /// Sections lie back to back, each offset being the previous offset plus its size:
        /// TRAN_INFO 0+228=228, TRAN_MAIN 228+438=666, CALIBRATION 666+292=958, and so on up to
        /// SPANCAL, which runs from 2330 to 4378.
        /// </summary>
        private const uint USERDATA_SIZE = 228;
        private const int TRAN_INFO_OFFSET = 228;
        private const uint TRAN_INFO_SIZE = 438;
        private const int TRAN_MAIN_OFFSET = 666;
        private const uint TRAN_MAIN_SIZE = 292;
        /// <summary>
        /// Single fields inside the TRAN_MAIN section (666 to 958): the torque unit code at byte
        /// offset 680, the transducer type word at 682 and the status word at 688.
        /// </summary>
        private const int TORQUE_UNIT_OFFSET = 680;
        private const int TRAN_TYPE_OFFSET = 682;
        private const int SWSTATUS_OFFSET = 688;
        private const int CALIBRATION_OFFSET = 958;
        private const uint CALIBRATION_SIZE = 372;
        /// <summary>
        /// Config word inside the CALIBRATION section (958 to 1330), two bytes past its start; the
        /// SWCFG_ masks are tested against it.
        /// </summary>
        private const int SWCONFIG_OFFSET = 960;
        private const int PEAK_OVER_OFFSET = 1330;
        private const uint PEAK_OVER_SIZE = 52;
        private const int CALSAVE_OFFSET = 1382;
        private const uint CALSAVE_SIZE = 16;
        private const int SWEEPCONFIG_OFFSET = 1398;
        private const uint SWEEPCONFIG_SIZE = 40;
        private const int SWEEPCONFIGV2_OFFSET = 1438;
        private const uint SWEEPCONFIGV2_SIZE = 56;
        private const int ORTCFG_OFFSET = 1494;
        private const uint ORTCFG_SIZE = 212;
        private const int RSGCFG_OFFSET = 1706;
        private const uint RSGCFG_SIZE = 48;
        private const int CANCONFIG_OFFSET = 1754;
        private const uint CANCONFIG_SIZE = 316;
        private const int MODBUSCONFIG_OFFSET = 2070;
        private const uint MODBUSCONFIG_SIZE = 260;
        private const int SPANCAL_OFFSET = 2330;
        private const uint SPANCAL_SIZE = 2048;

        /// <summary>
        /// Masks: SWCFG_TORQUE is 0x0010 and SWCFG_SPANCAL is 0x1000 in the config word, and
        /// SWSTATUS_SPEED is bit 0 of the status word.
        /// </summary>
        private const ushort SWCFG_TORQUE = 16;
        private const ushort SWCFG_SPANCAL = 4096;
        private const ushort SWSTATUS_SPEED = 1;


        /// <summary>
        /// Allocates each unmanaged block through Module1.@new and fills V3INTERNALS from the
        /// device that devid names at this moment; a device opened later is not read until
        /// GET_V3Internals runs again.
        /// </summary>
        public ST_TRANSDUCER()
        {
            DIAGDAT = (DiagV2_TMP*)Module1.@new((uint)sizeof(DiagV2_TMP));
            DAT_B = (DB*)Module1.@new((uint)sizeof(DB));
            DAT_BRAW = (Data_Set*)Module1.@new((uint)sizeof(Data_Set));

            V3INTERNALS = (V3Internals_TMP*)Module1.@new((uint)sizeof(V3Internals_TMP));

            CC = (CALCAPSTRUCT*)Module1.@new((uint)sizeof(CALCAPSTRUCT));
            CC->respcomp = 0;

            GET_V3Internals();

            return;
        }

        /// <summary>
        /// Re-reads the whole image over V3INTERNALS; SET_cancfgv2 and SET_modbuscfg call it after
        /// sending so the image shows what the device now holds.
        /// </summary>
        public void GET_V3Internals()
        {
            Module1.ST_GETINFO_V3Internals((UInt32)ST_TRANSDUCER.devid, V3INTERNALS);
            // Keeps this instance reachable until the native call returns, because only a raw
            // pointer taken from it is passed; the instance methods below do the same.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Sends the calibration section and then, only if that succeeds and the config word has
        /// both the torque and span bits, the 2048-byte span block; the result is the last call
        /// made, so a span failure is returned even though calibration was accepted.
        /// </summary>
        public UInt32 SET_Calibration()
        {
            UInt32 retcode;
            Calibration_TMP* caldat;
            byte* bdat;
            ushort swconfig;
            
            bdat = (byte*)this.V3INTERNALS;

            caldat = (Calibration_TMP*)(bdat + CALIBRATION_OFFSET);
            Module1.ST_checksum((byte*)caldat, CALIBRATION_SIZE, 1);
            retcode = Module1.ST_SETINFO_Calibration((UInt32)ST_TRANSDUCER.devid, caldat);

            //span cal (v3)
            if (retcode == 0)
            {
                bdat = (byte*)this.V3INTERNALS;
                swconfig = *(ushort*)(bdat + SWCONFIG_OFFSET);
                // Example: a word of 0x1010 sends the span block as well, while 0x0010 sends
                // calibration alone.
                if ((swconfig & SWCFG_TORQUE) != 0 && (swconfig & SWCFG_SPANCAL) != 0)
                {
                    Module1.ST_checksum(bdat + SPANCAL_OFFSET, SPANCAL_SIZE, 1);
                    retcode = Module1.ST_SETINFO_Calibration_Span((UInt32)ST_TRANSDUCER.devid, (Span_Caldata_v2*)(bdat + SPANCAL_OFFSET));
                }
            }
            GC.KeepAlive(this);
            return retcode;
        }

        public UInt32 SET_SweepConfigV2()
        {
            UInt32 retcode;
            sweep_config_v2* sweepcfg;
            byte* bdat;

            bdat = (byte*)this.V3INTERNALS;

            sweepcfg = (sweep_config_v2*)(bdat + SWEEPCONFIGV2_OFFSET);
            Module1.ST_checksum((byte*)sweepcfg, SWEEPCONFIGV2_SIZE, 1);
            retcode = Module1.ST_SETINFO_SWPCFGV2((UInt32)ST_TRANSDUCER.devid, sweepcfg);
            GC.KeepAlive(this);
            return retcode;
        }

        /// <summary>
        /// Runs the checksum call over both the main and the info sections before sending either,
        /// then sends main first; info is sent only when main returns 0.
        /// </summary>
        public UInt32 SET_Transducer_Main()
        {
            UInt32 retcode;
            Transducer_Main_V2_TMP* maindat;
            Transducer_Info_TMP* infodat;
            V3Internals_TMP* Inint = this.V3INTERNALS;

            maindat = (Transducer_Main_V2_TMP*)((byte*)Inint + TRAN_MAIN_OFFSET);
            Module1.ST_checksum((byte*)maindat, TRAN_MAIN_SIZE, 1);
            infodat = (Transducer_Info_TMP*)((byte*)Inint + TRAN_INFO_OFFSET);
            Module1.ST_checksum((byte*)infodat, TRAN_INFO_SIZE, 1);

            retcode = Module1.ST_SETINFO_TranMain((UInt32)ST_TRANSDUCER.devid, maindat);
            if (retcode == 0)
                retcode = Module1.ST_SETINFO_TranINFO((UInt32)ST_TRANSDUCER.devid, infodat);

            GC.KeepAlive(this);
            return retcode;
        }

        /// <summary>
        /// Returns 0 only when both the main and the info checksums pass (a result of 1 with flag
        /// 0), else 6; Tran_Family, is_speed, GET_Torque_Unit and the CAN and Modbus senders use it
        /// as their guard.
        /// </summary>
        public UInt32 Transducer_Main_Valid()
        {
            if (Module1.ST_checksum((byte*)this.V3INTERNALS + TRAN_MAIN_OFFSET, TRAN_MAIN_SIZE, 0) == 1)
                if (Module1.ST_checksum((byte*)this.V3INTERNALS + TRAN_INFO_OFFSET, TRAN_INFO_SIZE, 0) == 1)
                {
                    GC.KeepAlive(this);
                    return 0;
                }

            return 6;
        }

        public UInt32 User_Valid()
        {
            if (Module1.ST_checksum((byte*)this.V3INTERNALS + USERDATA_OFFSET, USERDATA_SIZE, 0) == 1)
            {
                GC.KeepAlive(this);
                return 0;
            }

            return 6;
        }

        public UInt32 SET_User()
        {
            UInt32 retcode;
            byte* dat;
            User_Template_V2* userdat;
            dat = (byte*)this.V3INTERNALS;

            userdat = (User_Template_V2*)(dat + USERDATA_OFFSET);
            Module1.ST_checksum((byte*)userdat, USERDATA_SIZE, 1);
            retcode = Module1.ST_SETINFO_User((UInt32)ST_TRANSDUCER.devid, userdat);
            GC.KeepAlive(this);
            return retcode;
        }

        /// <summary>
        /// Checks the 16-byte section at 1382 that lies between the peak-over and sweep sections.
        /// </summary>
        public UInt32 UserSave_Valid()
        {
            if (Module1.ST_checksum((byte*)this.V3INTERNALS + CALSAVE_OFFSET, CALSAVE_SIZE, 0) == 1)
            {
                GC.KeepAlive(this);
                return 0;
            }

            return 6;
        }

        public UInt32 Calibration_Valid()
        {
            if (Module1.ST_checksum((byte*)this.V3INTERNALS + CALIBRATION_OFFSET, CALIBRATION_SIZE, 0) == 1)
            {
                GC.KeepAlive(this);
                return 0;
            }

            return 6;
        }

        /// <summary>
        /// Works in three stages: the calibration checksum must pass, the config word must carry
        /// the torque bit, and only when the span bit is also set must the 2048-byte span checksum
        /// pass, so a torque unit without span cal is valid on the calibration check alone.
        /// </summary>
        public UInt32 Calibration_TRQ_Valid()
        {
            V3Internals_TMP* v3int;
            ushort swconfig;

            if(Calibration_Valid() != 0)  //  Error
            {
                return 6;
            }

            v3int = this.V3INTERNALS;
            swconfig = *(ushort*)((byte*)v3int + SWCONFIG_OFFSET);

            if ((swconfig & SWCFG_TORQUE) == 0)    //  Not a torque
                return 6;

            if((swconfig & SWCFG_SPANCAL) != 0)
            {
                if (Module1.ST_checksum((byte*)v3int + SPANCAL_OFFSET, SPANCAL_SIZE, 0) == 1)
                {
                    GC.KeepAlive(this);
                    return 0;
                }
                return 6;
            }
            else
                return 0;
        }

        public UInt32 SweepConfigV2_Valid()
        {
            if (Module1.ST_checksum((byte*)this.V3INTERNALS + SWEEPCONFIGV2_OFFSET, SWEEPCONFIGV2_SIZE, 0) == 1)
            {
                GC.KeepAlive(this);
                return 0;
            }

            return 6;
        }


        public UInt32 Sweep_Valid()
        {
            if (Module1.ST_checksum((byte*)this.V3INTERNALS + SWEEPCONFIG_OFFSET, SWEEPCONFIG_SIZE, 0) == 1)
            {
                GC.KeepAlive(this);
                return 0;
            }

            return 6;
        }

        public UInt32 ortcfg_Valid()
        {
            if (
                Module1.ST_checksum((byte*)this.V3INTERNALS + ORTCFG_OFFSET, ORTCFG_SIZE, 0) == 1
                )
            {
                GC.KeepAlive(this);
                return 0;
            }

            return 6;
        }

        public UInt32 SET_ortcfg()
        {
            UInt32 retcode;
            byte* dat;
            ort_config* ortcfg;
            dat = (byte*)this.V3INTERNALS;

            ortcfg = (ort_config*)(dat + ORTCFG_OFFSET);
            Module1.ST_checksum((byte*)ortcfg, ORTCFG_SIZE, 1);
            retcode = Module1.ST_SETINFO_ORTCFG((UInt32)ST_TRANSDUCER.devid, ortcfg);
            GC.KeepAlive(this);
            return retcode;
        }

        public UInt32 rsgcfg_Valid()
        {
            if (Module1.ST_checksum((byte*)this.V3INTERNALS + RSGCFG_OFFSET, RSGCFG_SIZE, 0) == 1)
            {
                GC.KeepAlive(this);
                return 0;
            }

            return 6;
        }

        public UInt32 SET_rsgcfg()
        {
            UInt32 retcode;
            byte* dat;
            rsg_config* rsgcfg;
            dat = (byte*)this.V3INTERNALS;

            rsgcfg = (rsg_config*)(dat + RSGCFG_OFFSET);
            Module1.ST_checksum((byte*)rsgcfg, RSGCFG_SIZE, 1);
            retcode = Module1.ST_SETINFO_RSGCFG((UInt32)ST_TRANSDUCER.devid, rsgcfg);
            GC.KeepAlive(this);
            return retcode;
        }

        public UInt32 cancfgv2_Valid()
        {
            if (Module1.ST_checksum((byte*)this.V3INTERNALS + CANCONFIG_OFFSET, CANCONFIG_SIZE, 0) == 1)
            {
                GC.KeepAlive(this);
                return 0;
            }

            return 6;
        }

        /// <summary>
        /// Sends a caller-owned CAN config buffer rather than the section inside V3INTERNALS, and
        /// only when the main and info sections are valid; otherwise it returns 6 without calling
        /// the device.
        /// </summary>
        public UInt32 SET_cancfgv2(canbus_cfg_v2_tmp* candat)
        {
            UInt32 retcode;

            if (Transducer_Main_Valid() == 0)
            {
                // The dialog runs on the calling thread: fixed 100 ms sleeps step it to 10 and
                // then 50 percent before the send, and each Percent set forces its own repaint.
                ProgressDLG dlg = new ProgressDLG();
                dlg.Show();
                Module1.Sleep(100);
                dlg.Percent = 10;
                Module1.Sleep(100);
                dlg.Percent = 50;
                Module1.Sleep(100);
                Module1.ST_checksum((byte*)candat, CANCONFIG_SIZE, 1);
                retcode = Module1.ST_SETINFO_cancfgv2((UInt32)ST_TRANSDUCER.devid, candat);
                // Re-read after the send whether or not it succeeded.
                GET_V3Internals();
                Module1.Sleep(100);
                dlg.Percent = 100;
                // The result text stays up for 500 ms on success and 1000 ms on failure before the
                // dialog is disposed.
                if (retcode == 0)
                {
                dlg.PBARTEXT = "Transmission Successful";
                    Module1.Sleep(500);
                }
                else
                {
                    dlg.PBARTEXT = "Transmission Failed";
                    Module1.Sleep(1000);
                }
                // Dispose rather than Close ends the dialog, since FormClosingBlock cancels
                // closing while blockclose is set.
                dlg.Dispose();
            }
            else
                retcode = 6;

            GC.KeepAlive(this);
            return retcode;
        }

        public UInt32 modbuscfg_Valid()
        {
            if (Module1.ST_checksum((byte*)this.V3INTERNALS + MODBUSCONFIG_OFFSET, MODBUSCONFIG_SIZE, 0) == 1)
            {
                GC.KeepAlive(this);
                return 0;
            }

            return 6;
        }

        /// <summary>
        /// Same guarded sequence as SET_cancfgv2, here for a caller-owned 260-byte Modbus buffer.
        /// </summary>
        public UInt32 SET_modbuscfg(modbus_cfg_tmp* modbuscfg)
        {
            UInt32 retcode;
            if (Transducer_Main_Valid() == 0)
            {
                ProgressDLG dlg = new ProgressDLG();
                dlg.Show();
                Module1.Sleep(100);
                dlg.Percent = 10;
                Module1.Sleep(100);
                dlg.Percent = 50;
                Module1.Sleep(100);
                Module1.ST_checksum((byte*)modbuscfg, MODBUSCONFIG_SIZE, 1);
                retcode = Module1.ST_SETINFO_modbuscfg((UInt32)ST_TRANSDUCER.devid, modbuscfg);
                GET_V3Internals();
                Module1.Sleep(100);
                dlg.Percent = 100;
                if (retcode == 0)
                {
                    dlg.PBARTEXT = "Transmission Successful";
                    Module1.Sleep(500);
                }
                else
                {
                    dlg.PBARTEXT = "Transmission Failed";
                    Module1.Sleep(1000);
                }
                dlg.Dispose();
            }
            else
                retcode = 6;

            GC.KeepAlive(this);
            return retcode;
        }

        /// <summary>
        /// Fills the DIAGDAT block allocated in the constructor and passes the driver's code
        /// straight back; the two data-block reads below fill DAT_B and DAT_BRAW the same way.
        /// </summary>
        public UInt32 GET_DIAG()
        {
            UInt32 rt;

            rt = Module1.ST_GET_Diagnotic_Data((UInt32)devid, DIAGDAT);
            GC.KeepAlive(this);
            return rt;
        }

        public UInt32 GET_ST_DATA_BLOCK()
        {
            UInt32 rt;

            rt = Module1.ST_GET_Data_Block((UInt32)devid, DAT_B);
            GC.KeepAlive(this);
            return rt;
        }

        public UInt32 GET_ST_DATA_BLOCK_RAW()
        {
            UInt32 rt;

            rt = Module1.ST_GET_Data_Block_RAW((UInt32)devid, DAT_BRAW);
            GC.KeepAlive(this);
            return rt;
        }

        public UInt32 SET_Switches(UInt16 Switches)
        {
            UInt32 retcode;
            retcode = Module1.ST_SET_Switches((UInt32)ST_TRANSDUCER.devid, Switches);
            GC.KeepAlive(this);
            return retcode;
        }

        /// <summary>
        /// Checks the 52-byte peak-over section at 1330.
        /// </summary>
        public UInt32 Overlog_Valid()
        {
            if (
                Module1.ST_checksum((byte*)this.V3INTERNALS + PEAK_OVER_OFFSET, PEAK_OVER_SIZE, 0) == 1
                )
            {
                GC.KeepAlive(this);
                return 0;
            }

            return 6;
        }

        /// <summary>
        /// The caller supplies the destination block, so unlike the GET_ methods above nothing
        /// owned by this instance is filled.
        /// </summary>
        public UInt32 GET_SAWSTAT(Sawstats_TMP* sawstat)
        {
            UInt32 retcode;

            retcode = Module1.ST_GET_SAWSTAT((UInt32)ST_TRANSDUCER.devid, sawstat);
            GC.KeepAlive(this);
            return retcode;
        }

        public UInt32 RESET_CAPSTAT()
        {
            UInt32 retcode;
            retcode = Module1.ST_RESET_CAPSTAT((UInt32)ST_TRANSDUCER.devid);
            GC.KeepAlive(this);
            return retcode;
        }

        public UInt32 GET_RSGORTSTAT(peakstats_TMP* stat)
        {
            UInt32 retcode;

            retcode = Module1.ST_GET_RSGORTSTAT((UInt32)ST_TRANSDUCER.devid, stat);
            GC.KeepAlive(this);
            return retcode;
        }

        public UInt32 SET_RSGORTDAC(UInt32 ch, UInt32 dacval)
        {
            UInt32 retcode;
            retcode = Module1.ST_SET_RSGORTDAC((UInt32)ST_TRANSDUCER.devid, ch, dacval);
            GC.KeepAlive(this);
            return retcode;
        }

        /// <summary>
        /// Maps the type word at 682 to a family; every case is a single-bit value, so a word with
        /// two bits set, such as 3, matches nothing and gives None, as does an invalid main
        /// section. Example: 16 gives ORT and 512 gives SGR.
        /// </summary>
        public ST_FAMILY Tran_Family()
        {
            int ttype;

            if (Transducer_Main_Valid() == 0)
            {
                ttype = *(ushort*)((byte*)V3INTERNALS + TRAN_TYPE_OFFSET);
                
                switch (ttype)
                {
                    case 1:
                    case 8:
                        return ST_FAMILY.RWT;
                    case 2: 
                    case 16:
                        return ST_FAMILY.ORT;
                    case 4:
                        return ST_FAMILY.SGT;
                    case 32:
                    case 64:
                    case 512:
                        return ST_FAMILY.SGR;
                    case 128:
                        return ST_FAMILY.SIT;
                    case 256:
                        return ST_FAMILY.SBT;

                    default: return ST_FAMILY.None;
                }
            }

            return ST_FAMILY.None;
        }

        /// <summary>
        /// True only when main and info are valid and bit 0 of the status word at 688 is set; for
        /// example 0x0003 counts as speed and 0x0002 does not.
        /// </summary>
        public bool is_speed()
        {
            if (Transducer_Main_Valid() == 0)
                if ((*(ushort*)((byte*)V3INTERNALS + SWSTATUS_OFFSET) & SWSTATUS_SPEED) != 0)
                    return true;

            return false;
        }


        /// <summary>
        /// Works from devid alone and needs no instance; the driver's 0 is read as active.
        /// </summary>
        public static bool Connection_Active()
        {
            return (Module1.ST_Device_Connection_Active((UInt32)ST_TRANSDUCER.devid) == 0);
        }

        /// <summary>
        /// Decodes the unit code at 680 with the static overload; an invalid main section or an
        /// unlisted code gives "UKN".
        /// </summary>
        public string GET_Torque_Unit()
        {
            string tunit;

            if (Transducer_Main_Valid() == 0)
            {
                tunit = GET_Torque_Unit(*(ushort*)((byte*)this.V3INTERNALS + TORQUE_UNIT_OFFSET));
                GC.KeepAlive(this);
                return tunit;
            }

            GC.KeepAlive(this);
            return "UKN";
        }

        /// <summary>
        /// Unit text for the codes the driver's powercalc also takes.
        /// </summary>
        public static string GET_Torque_Unit(ushort unit)
        {
            // Example: code 4 gives "lbf.ft", and any code above 5 gives "UKN".
            switch (unit)
            {
                case 0: return "Nm";
                case 1: return "Ncm";
                case 2: return "kNm";
                case 3: return "lbf.in";
                case 4: return "lbf.ft";
                case 5: return "ozf.in";
                default: return "UKN";
            }
        }

        /// <summary>
        /// From here on the static wrappers pass devid and return the driver code unchanged; with
        /// no instance pointer involved they skip GC.KeepAlive.
        /// </summary>
        public static UInt32 SET_DAC(diag_dac_t* ddac)
        {
            UInt32 retcode;
            retcode = Module1.ST_SET_DACs((UInt32)devid, ddac);
            return retcode;
        }

        public static UInt32 SET_DAC_VerifyMode(UInt32 CTRLWRD)
        {
            UInt32 retcode;
            retcode = Module1.ST_SET_DAC_VerifyMode((UInt32)devid, CTRLWRD);
            return retcode;
        }

        public static UInt32 RESET_Peaks(uint resets)
        {
            UInt32 retcode;
            retcode = Module1.ST_RESET_Peaks((UInt32)devid, resets);
            return retcode;
        }

        public static UInt32 Zero_Transducer()
        {
            UInt32 retcode;
            retcode = Module1.ST_Zero_Transducer((UInt32)devid);
            return retcode;
        }

        public static UInt32 ZeroAverage_Transducer()
        {
            UInt32 retcode;
            retcode = Module1.ST_ZeroAverage_Transducer((UInt32)devid);
            return retcode;
        }

        public static UInt32 STATUSINFO(ST_TranStatus* SS)
        {
            UInt32 retcode;

            retcode = Module1.ST_GET_Status_Info((UInt32)ST_TRANSDUCER.devid, SS);
            return retcode;
        }

        public static UInt32 GET_TorqueFactor(float* fact)
        {
            UInt32 retcode;
            retcode = Module1.ST_GETINFO_TorqueFactor((UInt32)ST_TRANSDUCER.devid, fact);
            return retcode;
        }

        public static UInt32 GET_TEMPINTERNAL(float* tmp)
        {
            UInt32 retcode;
            retcode = Module1.ST_GET_Temperature_Internal((UInt32)ST_TRANSDUCER.devid, tmp);
            return retcode;
        }

        /// <summary>
        /// One command to the Ethernet module behind iface (64 internal, 128 Ethernet box).
        /// Returns the ETH_FUNC_RET bits of what succeeded; SETINFO and SETIP need the LOCK.
        /// </summary>
        public static UInt32 ETH_FUNC(ETH_FUNC_CMDS cmd, UInt32 iface, rwt_eth_info* info, rwt_eth_ipcfg* ipcfg)
        {
            UInt32 retcode;
            retcode = Module1.ST_Ethernet_Func((UInt32)ST_TRANSDUCER.devid, iface, (UInt32)cmd, info, ipcfg);
            return retcode;
        }

        /// <summary>
        /// new string(sbyte*) reads up to the first zero byte, and surrounding whitespace is then
        /// trimmed.
        /// </summary>
        public static string TRAN_CHARA_TO_STRING(sbyte* carray)
        {
            string str = new string(carray);
            str = str.Trim();
            return str;
        }

        /// <summary>
        /// Writes at most len - 1 characters of the trimmed string plus a terminating zero, so
        /// carray needs len bytes. Example: len 5 with "ABCDEFG" copies "ABCD" and puts 0 at index
        /// 4; an empty string writes only the 0 at index 0; len 0 writes nothing. The sbyte cast
        /// keeps only the low byte of each char.
        /// </summary>
        public static void TRAN_STRING_TO_CHARA(sbyte* carray, byte len, string str)
        {
            int i, j;
            char[] cstring;

            str = str.Trim();
            

            cstring = str.ToCharArray();

            if(len >= 1)
            {
                i = 0;
                if(0 < str.Length)
                {
                    j = len - 1;
                    while (i < j)
                    {
                        carray[i] = (sbyte)(cstring[i]);
                        i++;
                        if (i >= str.Length)
                            break;
                    }
                }
                carray[i] = 0;
            }   
        }

        /// <summary>
        /// Parses day/month/year separated by '/'. A day outside 1..31 or a month outside 1..12
        /// becomes 1, while the year is kept as given, and anything other than three pieces gives
        /// 01/01/2008. Example: "31/13/2020" stores day 31, month 1, year 2020. A non-numeric or
        /// over-range piece makes Convert throw, and nothing here catches it.
        /// </summary>
        public static void ENCODEDATE(encdate* val, string datein)
        {
            string[] pieces;

            char[] CharSeparators = new char[1];
            CharSeparators[0] = '/';

            pieces = datein.Split(CharSeparators);
            if (pieces.Length == 3)
            {
                val->day = Convert.ToByte(pieces[0]);
                val->month = Convert.ToByte(pieces[1]);
                val->year = Convert.ToUInt16(pieces[2]);
                // Ensure values are ok for date time.
                if (val->day <= 0 || val->day > 31)
                    val->day = 0x01;

                if (val->month <= 0 || val->month > 12)
                    val->month = 0x01;
            }
            else
            {
                val->day = 0x01;
                val->month = 0x01;
                val->year = 2008;
            }
        }


        /// <summary>
        /// Formats in the same day/month/year order that ENCODEDATE reads, zero-padded: day 1,
        /// month 2, year 2008 gives "01/02/2008".
        /// </summary>
        public static string DECODEDATE(encdate* val)
        {
            string tstr;
            UInt16 year;
            byte month;
            byte day;

            year = val->year;
            month = val->month;
            day = val->day;

            tstr = day.ToString("00") + "/" + month.ToString("00") + "/" + year.ToString("0000");
            return tstr;
        }

        /// <summary>
        /// The driver call takes the unit before the mode; SVAL is converted to float, and Mode and
        /// TUNIT are cut to their low byte.
        /// </summary>
        public static float CALCULATEPOWER(float TVAL, UInt32 SVAL, UInt32 Mode, UInt32 TUNIT)
        {
            float retv;

            retv = Module1.powercalc(TVAL, (float)SVAL, (byte)TUNIT, (byte)Mode);
            return retv;
        }

        /// <summary>
        /// devid changes only after the open succeeds, so a failed open leaves the previous id in
        /// place.
        /// </summary>
        public static UInt32 Open_Device(UInt32 id)
        {
            uint ret;

            ret = Module1.ST_Open_Device(id);
            if(ret == 0)
            {
                devid = (int)id;  // set the device id to the function local one
                ret = Refresh_Device(false);
                if(ret != 0)
                    devid = -1; // set the device id to negative 1 due to returned error
            }

            return ret;
        }

        /// <summary>
        /// Reads the firmware version of the open device into firmver; the block is kept for
        /// the rest of the run.
        /// </summary>
        public static UInt32 Refresh_Device(bool reread)
        {
            // Allocated on the first call only; later calls overwrite the same block.
            if (firmver == null)
                firmver = (st_version_str*)Module1.@new((uint)sizeof(st_version_str));
            return Module1.ST_GET_Firmware_Version((UInt32)devid, firmver);
        }

        /// <summary>
        /// Uses a half-open range, returning 1 when min &lt;= ver &lt; max. Example: ver 0x0123
        /// with min 0x0120 and max 0x0130 gives 1, and ver equal to max gives 0.
        /// </summary>
        public static int FimwareCompatible(UInt16 firm_min, UInt16 firm_max)
        {
            int result;

            if ((firmver->ver >= firm_min) && (firmver->ver < firm_max))
                result = 1;
            else
                result = 0;
            return result;

        }

        /// <summary>
        /// Returns 1 when ver is at least firmreq, else 0.
        /// </summary>
        public static int FimwareCompatible(UInt16 firmreq)
        {
            int result;

            if (firmver->ver < firmreq)
                result = 0;
            else
                result = 1;
            return result;

        }

        public static ushort firmware_rev()
        {
            return firmver->ver;
        }

        public static ushort firmware_build()
        {
            return firmver->build;
        }

        public static string firmware_rev_string()
        {
            return FirmwareToString(firmver->ver);
        }

        /// <summary>
        /// The low nibble is patch, the next nibble minor and the upper byte major: 0x0123 gives
        /// "1.2.3" and 0x1A5F gives "26.5.15".
        /// </summary>
        public static string FirmwareToString(UInt16 firm)
        {
            string txtver;
            int major, minor, patch;

            patch = firm & 0x000F;

            minor = (firm >> 4) & 0x000F;

            major = (firm >> 8);
            txtver = major + "." + minor + "." + patch;

            return txtver;
        }

        /// <summary>
        /// Exactly 0 and exactly 100 become "ZERO" and "FSD"; other values get at least two digits
        /// before the point and two after, so 5.5 gives "05.50%" and 123.456 gives "123.46%".
        /// </summary>
        public static string PercentToString(float percent)
        {
            string pcttext;
            if (percent == 0)
                pcttext = "ZERO";
            else if (percent == 100)
                pcttext = "FSD";
            else
                pcttext = percent.ToString("00.00") + "%";
            return pcttext;
        }

        /// <summary>
        /// The second value is appended in brackets only when it differs: 50 and 75 give
        /// "50.00%(75.00%)", while 100 and 100 give "FSD".
        /// </summary>
        public static string PercentDToString(float percent, float percentsb)
        {
            string pcttext;
            pcttext = PercentToString(percent);
            if (percent != percentsb)
            {
                pcttext += "(";
                pcttext += PercentToString(percentsb);
                pcttext += ")";
            }
            return pcttext;
        }

        /// <summary>
        /// Counts leading zero bytes, reading no further than index 5; if all six are zero the
        /// result is "INVALID", otherwise every byte prints as uppercase two-digit hex joined by
        /// colons, e.g. "00:1A:2B:3C:4D:5E".
        /// </summary>
        public static string ethernet_MAC_to_String(rwt_eth_mac* mac)
        {
            string macto;
            byte i;
            byte invalidcheck;

            invalidcheck = 0;
            macto = "";
            while (mac->macaddress[invalidcheck] == 0)
            {
                invalidcheck++;
                if (invalidcheck >= 6)
                {
                    break;
                }
            }
            if (invalidcheck != 6 )
            {
                for (i = 0; i < 6; i++)
                {
                    if (i != 0)
                    {
                        macto += ":";
                    }
                    macto += mac->macaddress[i].ToString("X2");
                }
            }
            else
            {
                macto = "INVALID";
            }
            return macto;
        }

        /// <summary>
        /// Code 0 shows an information box only when showsuccess is nonzero; code 28 reports a
        /// blocked single-user lock with the keyword in lower case; any other code reports failure.
        /// Example: code 5 with prefix "CAN" and keyword "Upload" shows "CAN Upload Failed".
        /// </summary>
        public static void st_status_message(uint retcode, int showsuccess, string caption, string textprefix, string keyword)
        {
            string success, fail, blocked;

            switch (retcode)
            {
                case 0:
                    if (showsuccess != 0)
                    {
                        success = " Success";
                         MessageBox.Show(textprefix + " " + keyword + success, 
                            caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    break;

                case 28:
                    blocked = " blocked";
                    MessageBox.Show("Unable to gain single user lock, " + keyword.ToLower() + blocked,
                                 caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;

                default:
                    fail = " Failed";
                    MessageBox.Show(textprefix + " " + keyword + fail, 
                        caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
        }

        /// <summary>
        /// Fixed-keyword shortcuts for the reset and upload messages.
        /// </summary>
        public static void st_status_cfgreset_message(uint retcode, int showsuccess, string caption, string textprefix)
        {
            st_status_message(retcode, showsuccess, caption, textprefix, "Reset");
        }

        public static void st_status_cfgupload_message(uint retcode, int showsuccess, string caption, string textprefix)
        {
            st_status_message(retcode, showsuccess, caption, textprefix, "Upload");
        }

    }


    /// <summary>
    /// A progress window the user cannot close: the constructor sets blockclose, and
    /// FormClosingBlock cancels every close request while it holds.
    /// </summary>
    public class ProgressDLG : Form
    {
        private bool blockclose;
        private System.Windows.Forms.ProgressBar PBAR;
        private System.Windows.Forms.Label MESSLOG_LAB;
        private System.ComponentModel.Container components;

        /// <summary>
        /// If InitializeComponent or Update throws, the finally block disposes the half-built form
        /// before the exception leaves the constructor.
        /// </summary>
        public ProgressDLG()
        {
            bool initialized = false;
            try
            {
                blockclose = true;
                
                InitializeComponent();
                this.Update();
                initialized = true;
            }
            finally
            {
                if (!initialized)
                    base.Dispose(true);
            }
        }

        /// <summary>
        /// Disposes the designer container when there is one, then the base form, which runs even
        /// if the container's Dispose throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (components != null)
                        components.Dispose();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
                base.Dispose(false);
        }

        /// <summary>
        /// Maximum starts at 101 so that Percent can step one past 100; see the Percent setter.
        /// </summary>
        private void InitializeComponent()
        {
            this.PBAR = new System.Windows.Forms.ProgressBar();
            this.MESSLOG_LAB = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // PBAR
            // 
            this.PBAR.Location = new System.Drawing.Point(20, 33);
            this.PBAR.MarqueeAnimationSpeed = 10;
            this.PBAR.Maximum = 101;
            this.PBAR.Name = "PBAR";
            this.PBAR.Size = new System.Drawing.Size(312, 24);
            this.PBAR.TabIndex = 0;
            // 
            // MESSLOG_LAB
            // 
            this.MESSLOG_LAB.AutoSize = true;
            this.MESSLOG_LAB.Location = new System.Drawing.Point(17, 9);
            this.MESSLOG_LAB.Name = "MESSLOG_LAB";
            this.MESSLOG_LAB.Size = new System.Drawing.Size(128, 13);
            this.MESSLOG_LAB.TabIndex = 1;
            this.MESSLOG_LAB.Text = "Data Transfer In Progress";
            // 
            // ProgressDLG
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(351, 70);
            this.Controls.Add(this.MESSLOG_LAB);
            this.Controls.Add(this.PBAR);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressDLG";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Transducer Communications";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormClosingBlock);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void FormClosingBlock(object sender, FormClosingEventArgs EVNTARGS)
        {
            if (blockclose)
                EVNTARGS.Cancel = true;
            GC.KeepAlive(this);
        }

        public uint Percent
        {
            get
            {
                int retval;
                retval = PBAR.Value;
                GC.KeepAlive(this);
                return (uint)retval;
            }
            // Setting value + 1 and then value makes the bar draw the new value at once. Maximum
            // 101 lets 100 be set as 101 and then 100, after which Maximum drops to 100 so the bar
            // reads full; a value above 100 would put value + 1 past Maximum, which ProgressBar
            // rejects with an exception.
            set
            {
                PBAR.Value = (int)value + 1;
                PBAR.Value = (int)value;
                if (value == 100)
                    PBAR.Maximum = 100;
                // Update repaints at once, because the callers sleep on this thread instead of
                // letting messages run.
                this.Update();
            }
        }

        public string PBARTEXT
        {
           get
            {
                String retval;
                retval = MESSLOG_LAB.Text;
                GC.KeepAlive(this);
                return retval;
            }

            set
            {
                MESSLOG_LAB.Text = value;
            this.Update();
            }
        }
    }

    /// <summary>
    /// A fixed text window with no control box, titled and filled from the constructor arguments;
    /// it has no close blocking of its own.
    /// </summary>
    public class DLGMESSAGE : Form
    {
        private System.Windows.Forms.Label dlgtext;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Same dispose-on-failure construction as ProgressDLG.
        /// </summary>
        public DLGMESSAGE(string title, string txt)
        {
            bool initialized = false;

            try
            {
                InitializeComponent();

                dlgtext.Text = txt;
                this.Text = title;
                this.Update();
                initialized = true;
            }
            finally
            {
                if (!initialized)
                    base.Dispose(true);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (components != null)
                        components.Dispose();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
                base.Dispose(false);
        }

        private void InitializeComponent()
        {
            this.dlgtext = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // dlgtext
            // 
            this.dlgtext.AutoSize = true;
            this.dlgtext.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dlgtext.Location = new System.Drawing.Point(12, 20);
            this.dlgtext.Name = "dlgtext";
            this.dlgtext.Size = new System.Drawing.Size(50, 18);
            this.dlgtext.TabIndex = 0;
            this.dlgtext.Text = "label1";
            // 
            // DLGMESSAGE
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(336, 59);
            this.ControlBox = false;
            this.Controls.Add(this.dlgtext);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DLGMESSAGE";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DLGMESSAGE";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

}
