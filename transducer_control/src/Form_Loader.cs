/*
 * Tracks which tool windows are open as bits in one shared 32-bit mask and opens each window only
 * when its bit and its conflict bits are all clear. Each loader passes frmopen its own id bit and
 * a mask of windows it cannot coexist with; frmopen rejects the open if any of those bits is
 * already set, takes a per-device single-user lock for ids listed in frm_is_single_user, and then
 * sets the id bit. frmclosed undoes this, and frmenquiry reports whether a bit is free. The mask
 * only stays accurate if every successful frmopen is later matched by a frmclosed with the same
 * id.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using tran_base;
using static Module1;

namespace transducer_control
{
    public class Form_Loader : IDisposable
    {
        public Form_Loader()
        {
        }

        /// <summary>
        /// Empty and unused by the rest of this class.
        /// </summary>
        private void oh()
        {
        }
        /// <summary>
        /// One bit per window id, shared by all callers; a set bit means that window is currently
        /// counted as open.
        /// </summary>
        public static uint frms_open;

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool frm_is_single_user(uint id)
        {
            // Ids that also need the device's single-user lock while open; every other id only
            // uses the mask.
            switch (id)
            {
                case 8u:
                case 64u:
                case 128u:
                case 256u:
                case 512u:
                case 2048u:
                case 8192u:
                case 16384u:
                case 65536u:
                case 262144u:
                case 2097152u:
                    return true;

                default:
                    return false;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool frmopen(uint id, uint otherlock)
        {
            // The id is included in the test, so a second copy of an already open window is
            // refused as well as a listed conflict. The check is one-way: it catches an open
            // window named in otherlock, not a window that lists this id in its own mask.
            if ((frms_open & (id | otherlock)) != 0u)
            {
                MessageBox.Show("A window conflict has been detected", "Window Conflict", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            if (frm_is_single_user(id))
            {
                uint lockResult = ST_Single_User_Lock((uint)ST_TRANSDUCER.devid);
                // Both 0 and 11 count as success; any other code aborts before the bit is set, so
                // nothing has to be undone.
                if (lockResult != 0u && lockResult != 11u)
                {
                    MessageBox.Show("Multiple Users detected, can't achieve single user lock", "Multiple Users", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
            }
            frms_open |= id;
            return true;
        }
        public static void frmclosed(uint id)
        {
            if (frm_is_single_user(id))
            {
                uint releaseResult = ST_Single_User_Release((uint)ST_TRANSDUCER.devid);
                // If the release fails the method returns early and the id bit stays set, so
                // frmenquiry and frmopen still treat the window as open.
                if (releaseResult != 0u && releaseResult != 11u)
                {
                    MessageBox.Show("Failed to release user lock", "Multiple Users", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

            }
            frms_open &= ~id;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool frmenquiry(uint id)
        {
            return (frms_open & id) == 0u;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public static bool FindDevices_Load()
        {
            // A modal dialog that never touches frms_open; the using block disposes it once
            // ShowDialog returns.
            using (FindDevices_FRM findDevices_FRM = new FindDevices_FRM(true))
                return findDevices_FRM.ShowDialog() == DialogResult.OK;
        }


        public static void OutputMonitor_Load(Form MyParent)
        {
            if (frmopen(1u, 0u))
            {
                new OutputMonitor_FRM(MyParent);
            }
        }

        public static void UserSettings_Load(Form MyParent)
        {
            // User settings and status codes each list the other as a conflict, so only one of
            // them can be open; status codes and zero offset likewise.
            if (frmopen(2u, 4096u))
            {
                new USERCONFIG_FRM(MyParent);
            }
        }
        public static void StatusCode_Load(Form MyParent)
        {
            if (frmopen(4096u, 32770u))
            {
                new statuscode_FRM(MyParent);
            }
        }

        public static void ZeroOffset_Load(Form MyParent)
        {
            if (frmopen(32768u, 4096u))
            {
                new zerooffset_frm(MyParent);
            }
        }

        public static void hscap_Load(Form MyParent)
        {
            // The conflict mask is the complement of the id (0xFFFFFFFF - 1048576), so this window
            // opens only when no other tracked window is open. The Ethernet, CAN and Modbus
            // loaders below use the same pattern.
            if (frmopen(1048576u, 4293918719u))
            {
                new hs_capture_frm(MyParent);
            }
        }

        public static void ethernetcfg_Load(Form MyParent)
        {
            if (frmopen(4194304u, 4290772991u))
            {
                new ethernet_frm(MyParent);
            }
        }

        public static unsafe void cancfg_Load(Form MyParent)
        {
            if (frmopen(33554432u, 4261412863u))
            {
                ST_TRANSDUCER transducer = new ST_TRANSDUCER();
                // The bit is already set at this point, so each refusal path has to call frmclosed
                // to clear it again.
                if (transducer.Transducer_Main_Valid() == 0u && (transducer.V3INTERNALS->subtype & 0x10) != 0)
                {
                        // Firmware compatible with 1600 gets the v2 CAN form; older firmware gets
                        // v1.
                        if (ST_TRANSDUCER.FimwareCompatible(1600) != 0)
                        {
                         new canbuscfgv2_frm(MyParent);
                        }
                    else
                    {
                        new canbuscfgv1_frm(MyParent);
                    }
                }
                else
                {
                    MessageBox.Show("CAN Bus not enabled", "CAN Bus", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    // Clears the bit that frmopen just set, because no form was created to own it.
                    frmclosed(33554432u);
                }
            }
        }

        public static void modbus_Load(Form MyParent)
        {
            // The firmware is checked before frmopen, so a refusal leaves frms_open unchanged and
            // needs no frmclosed.
            if (ST_TRANSDUCER.FimwareCompatible(1616) != 0)
            {
                if (frmopen(67108864u, 4227858431u))
                {
                    new modbus_frm(MyParent);
                }
                return;
            }

            MessageBox.Show("Modbus is not available with this firmware", "Modbus", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        public static void rsgcfg_Load(Form MyParent)
        {
            if (frmopen(16777216u, 0u))
            {
                new rsgcfg_frm(MyParent);
            }
        }
        /// <summary>
        /// No resources are held, so both Dispose overloads do nothing beyond suppressing
        /// finalization.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
