/*
 * Holds two helpers for analog outputs: analogdatatable, a list that derives tick counts and tick
 * sizes for each output id from its scale, and ANSCombo_CTRL, a drop-down list of output names.
 * ANSCombo_CTRL keeps an unmanaged uint array alongside its Items, with slot i holding the id
 * shown in row i; add_item fills it and ANALOGOPTION reads or searches it. set_analogmode rebuilds
 * rows and slots together, choosing rows from the mode, the channel and the option bits, so
 * ANALOGCH must be set before a Build call for the right channel branch to run. Dispose frees the
 * array.
 */
#pragma warning disable CA2213 // 'Disposable fields should be disposed'
using System;
using System.Windows.Forms;

namespace tran_ctrls
{
    /// <summary>
    /// One output's settings: its id, its full-scale value, and the size and count of ticks that
    /// DataItemEntry derives from them.
    /// </summary>
    public class analog_data_table_entry
    {
        public uint id;
        public double scale;
        public double tickamount;
        public uint tickmax;

        public analog_data_table_entry() {
            id = 0;
            scale = 0.0;
            tickamount = 0.0;
            tickmax = 0;
        }
    };

    /// <summary>
    /// Each mask from TORQUE_IDS to TEMP_IDS picks out the id bits of one quantity; DataItemEntry
    /// tests them in that order.
    /// </summary>
    public class analogdatatable
    {
        const uint TORQUE_IDS = 0x00000FFF;
        const uint SPEED_IDS = 0x0000F000;
        const uint ANGLE_IDS = 0x00070000;
        const uint POWER_IDS = 0x1FE00000;
        const uint TEMP_IDS = 0x60000000;

        /// <summary>
        /// Entries in insertion order; a list position is the index that the getters below take.
        /// </summary>
        public System.Collections.Generic.List<analog_data_table_entry> anen;
        public analogdatatable() {
            anen = new System.Collections.Generic.List<analog_data_table_entry>();
        }

        /// <summary>
        /// The first mask that shares a bit with id wins; an id matching none is still added, with
        /// tickmax and tickamount left at 0. speedres is used only by the angle branch.
        /// </summary>
        public void DataItemEntry(uint id, double scale, double speedres)
        {
            analog_data_table_entry entry = new analog_data_table_entry();
            entry.id = id;
            entry.scale = scale;

            // torque
            if ((id & TORQUE_IDS) != 0)
            {
                entry.tickmax = 1000;
                // Example: a scale of 2000 gives 1000 ticks of 2; power uses the same rule, and
                // temperature splits the scale into 100 ticks.
                entry.tickamount = scale / 1000;
            }
            // speed
            else if ((id & SPEED_IDS) != 0)
            {
                // The cast truncates, so a scale of 3000.7 gives 3000 ticks of 1.
                entry.tickmax = (uint)scale;
                entry.tickamount = 1;
            }
            // rotations/angle
            else if ((id & ANGLE_IDS) != 0)
            {
                // Example: a scale of 360 with speedres 0.5 gives 720 ticks of 0.5.
                entry.tickmax = (uint)(scale / speedres);
                entry.tickamount = speedres;
            }
            // power
            else if ((id & POWER_IDS) != 0)
            {
                entry.tickmax = 1000;
                entry.tickamount = scale / 1000;
            }
            // temperature
            else if ((id & TEMP_IDS) != 0)
            {
                entry.tickmax = 100;
                entry.tickamount = scale / 100;
            }

            anen.Add(entry);
        }

        /// <summary>
        /// Throws a plain Exception for an index at or past Count; a negative index passes on to
        /// the List indexer.
        /// </summary>
        public void checkindex(int index) {
            if (index >= anen.Count) throw new Exception();
        }

        public uint getdataidforindex(int index) {
            checkindex(index);
            return anen[index].id;
        }

        public double getdatatickamount(int index) {
            checkindex(index);
            return anen[index].tickamount;
        }

        public uint getdatatickmax(int index) {
            checkindex(index);
            return anen[index].tickmax;
        }

        public double getdatascaleforindex(int index) {
            checkindex(index);
            return anen[index].scale;
        }

        /// <summary>
        /// Needs at least one entry, because entry 0 is read first. When entry 0 matches, i stays
        /// 0; otherwise a linear scan stops at the first match, so duplicate ids resolve to the
        /// lowest index. *index is written only when true is returned.
        /// </summary>
        public unsafe bool getindexfordataid(UInt32 id, int* index)
        {
            int i = 0;
            if (anen[0].id != id)
                for (i = 0; i < anen.Count; i++)
                    if (anen[i].id == id) break;

            // After a full scan with no match, i equals Count, and the short-circuit keeps anen[i]
            // from being read.
            if (i < anen.Count && anen[i].id == id)
            {
                *index = i;
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// None and User both take the full-rebuild path in set_analogmode; Build rebuilds a short,
    /// channel-specific list only when the options change.
    /// </summary>
    public enum ANSComboMode
    {
        None, Build, User
    }

    public class ANSCombo_CTRL : ComboBox
    {
        /// <summary>
        /// add_item accepts an id only if it shares at least one bit with this mask.
        /// </summary>
        const uint VALID_IDS = 0x7FE7FFFF;
        /// <summary>
        /// Option bits that set_analogmode tests against options.
        /// </summary>
        const uint OPT_ENCFUNCDEFAULT = 0x01;
        const uint OPT_ENCFUNCDEFAULTMPH = 0x02;
        const uint OPT_ENCFUNCDEFAULTKPH = 0x04;
        const uint OPT_SPEED = 0x08;
        const uint OPT_POWER = 0x10;
        const uint OPT_SPEED_POWER = 0x20;

        public ANSComboMode modein = new ANSComboMode();
        public uint options;
        /// <summary>
        /// The array is unmanaged memory, so the garbage collector neither moves nor frees it;
        /// Dispose releases it.
        /// </summary>
        public unsafe uint* anmodeset;
        /// <summary>
        /// Count of filled slots in anmodeset; each rebuild resets it to 0.
        /// </summary>
        public uint @ref = 0;
        public uint channel;
        
        public unsafe ANSCombo_CTRL() {
            // 84 bytes hold 21 uint slots, one for each output that get_text names; addtolookup
            // grows it for any other id.
            anmodeset = (UInt32*)System.Runtime.InteropServices.Marshal.AllocHGlobal(84);
            Items.Clear();
            DropDownStyle = ComboBoxStyle.DropDownList;
            modein = ANSComboMode.None;
            options = 0;
            channel = 0;
        }

       
        unsafe void addtolookup(UInt32 dat_id) {
            if (@ref >= 21)
                anmodeset = (UInt32*)System.Runtime.InteropServices.Marshal.ReAllocHGlobal((IntPtr)anmodeset, (IntPtr)((@ref + 1) * 4));
            anmodeset[@ref] = dat_id;
            @ref++;
        }
        /// <summary>
        /// Ids outside these cases return "ERROR", and add_item still shows that text for any such
        /// id that passes the VALID_IDS mask.
        /// </summary>
        public static string get_text(uint dat_id) {
            switch (dat_id) {
                case (int)tran_base.analog_output.AM_SPEED_FAST: return "Speed (Fast)";
                case (int)tran_base.analog_output.AM_SPEED_FASTPEAK: return "Speed (Fast) - Peak";
                case (int)tran_base.analog_output.AM_SPEED_SLOW: return "Speed (Slow)";
                case (int)tran_base.analog_output.AM_SPEED_SLOWPEAK: return "Speed (Slow) - Peak";
                case (int)tran_base.analog_output.AM_SPEED_ROTATIONS: return "Speed - Rotations";
                case (int)tran_base.analog_output.AM_SPEED_ANGLE: return "Speed - Angle";
                case (int)tran_base.analog_output.AM_SPEED_ANGLEABS: return "Speed - Angle Absolute";
                case (int)tran_base.analog_output.AM_POWER_FAST: return "Power (Fast)";
                case (int)tran_base.analog_output.AM_POWER_SLOW: return "Power (Slow)";
                case (int)tran_base.analog_output.AM_POWER_FASTPEAK: return "Power (Fast) - Peak";
                case (int)tran_base.analog_output.AM_POWER_SLOWPEAK: return "Power (Slow) - Peak";
                case (int)tran_base.analog_output.AM_TORQUE_AUTOASSIGN: return "Torque - Auto Assign";
                case (int)tran_base.analog_output.AM_TORQUE_ACTUAL: return "Torque - Actual";
                case (int)tran_base.analog_output.AM_TORQUE_PEAK: return "Torque - Peak";
                case (int)tran_base.analog_output.AM_TORQUE_PEAKCW: return "Torque - Peak CW";
                case (int)tran_base.analog_output.AM_TORQUE_PEAKCCW: return "Torque - Peak CCW";
                case (int)tran_base.analog_output.AM_TORQUE_MIN: return "Torque - Min";
                case (int)tran_base.analog_output.AM_TORQUE_MAX: return "Torque - Max";
                case (int)tran_base.analog_output.AM_TORQUE_AUTORESET: return "Torque - Auto Reset";
                case (int)tran_base.analog_output.AM_TEMP_SHAFT: return "Temperature - Shaft";
                case (int)tran_base.analog_output.AM_TEMP_INTERNAL: return "Temperature - Internal";
                default: return "ERROR";
            }
        }

        /// <summary>
        /// Adds the row and its slot together; a rejected id adds neither and returns false.
        /// </summary>
        public bool add_item(uint dat_id) {
            if ((dat_id & VALID_IDS) != 0) {
                Items.Add(get_text(dat_id));
                addtolookup(dat_id);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rows come in this order: auto assign, actual, peak, auto reset; the SelectedIndex
        /// defaults below count on it.
        /// </summary>
        void ADDTORQUEITEMS()
        {
            add_item((int)tran_base.analog_output.AM_TORQUE_AUTOASSIGN);
            add_item((int)tran_base.analog_output.AM_TORQUE_ACTUAL);
            add_item((int)tran_base.analog_output.AM_TORQUE_PEAK);
            add_item((int)tran_base.analog_output.AM_TORQUE_AUTORESET);
        }

        void ADDSPEEDITEMS()
        {
            add_item((int)tran_base.analog_output.AM_SPEED_FAST);
            add_item((int)tran_base.analog_output.AM_SPEED_SLOW);
        }

        void ADDPOWERITEMS()
        {
            add_item((int)tran_base.analog_output.AM_POWER_FAST);
            add_item((int)tran_base.analog_output.AM_POWER_SLOW);
        }

        /// <summary>
        /// modein is stored before branching, so the User test in the default branch sees the new
        /// mode.
        /// </summary>
        public void set_analogmode(int setoptions, ANSComboMode modeset) {
            modein = modeset;

            
            switch (modeset)
            {
                case ANSComboMode.Build:

                    // only rebuild if needed    
                    if ((int)options != setoptions)
                    {
                        options = (uint)setoptions;
                        @ref = 0;

                        // channel is the value set through ANALOGCH: 0, 1, or any other value.
                        switch (channel)
                        {
                            case 0:
                                if (setoptions != 0)
                                {
                                    Items.Clear();
                                    // Either speed-unit bit selects auto assign (row 0); otherwise
                                    // actual (row 1) is selected.
                                    ADDTORQUEITEMS();

                                    // set default                        
                                    if ((options & (OPT_ENCFUNCDEFAULTMPH | OPT_ENCFUNCDEFAULTKPH)) != 0)
                                        SelectedIndex = 0; // default to torque - auto assign
                                    else
                                        SelectedIndex = 1; // default to torque - actual
                                }
                                else
                                    @ref = (uint)Items.Count;   // the list is kept, and with it its lookup slots
                                break;

                            case 1:
                                Items.Clear();
                                // With a speed-unit bit set, the rows are speed and/or power. When
                                // FimwareCompatible(1536) returns 0, OPT_SPEED, OPT_POWER or
                                // OPT_SPEED_POWER (both) pick them; otherwise only the speed rows
                                // are added.
                                if ((options & (OPT_ENCFUNCDEFAULTMPH | OPT_ENCFUNCDEFAULTKPH)) != 0)
                                {
                                    if (tran_base.ST_TRANSDUCER.FimwareCompatible(1536) == 0)
                                    {
                                        if ((options & OPT_SPEED) != 0 || (options & OPT_SPEED_POWER) != 0)
                                            ADDSPEEDITEMS();

                                        if ((options & OPT_POWER) != 0 || (options & OPT_SPEED_POWER) != 0)
                                            ADDPOWERITEMS();
                                    }
                                    else
                                        ADDSPEEDITEMS();

                                    // If none of OPT_SPEED, OPT_POWER or OPT_SPEED_POWER is set,
                                    // the list stays empty, and setting SelectedIndex 0 on an
                                    // empty ComboBox throws.
                                    if (Items.Count != 0)
                                        SelectedIndex = 0; // default to speed (fast)
                                }
                                else
                                {
                                    ADDTORQUEITEMS();
                                    // In ADDTORQUEITEMS order, row 2 is torque peak.
                                    SelectedIndex = 2; // default to torque - peak
                                }
                                break;

                            default:
                                Items.Clear();
                                if ((options & (OPT_ENCFUNCDEFAULTMPH | OPT_ENCFUNCDEFAULTKPH)) != 0)
                                {
                                    // Adds power fast then power slow, so row 0 is power fast.
                                    ADDPOWERITEMS();
                                    SelectedIndex = 0; // default to power (fast)
                                }
                                else
                                {
                                    ADDTORQUEITEMS();
                                    // In ADDTORQUEITEMS order, row 3 is torque auto reset.
                                    SelectedIndex = 3; // default to torque - auto reset
                                }
                                break;
                        }
                    }
                    break;
                
                // For None and User, options are always applied and the list is fully rebuilt,
                // with no change check.
                default:
                    options = (uint)setoptions;

                    Items.Clear();                                              // remove all existing items
                    @ref = 0;

                    // In User mode, every later row moves down by one.
                    if (modein == ANSComboMode.User)
                        add_item((int)tran_base.analog_output.AM_TORQUE_AUTOASSIGN);                    // add auto assign if the user output combo
                    
                    add_item((int)tran_base.analog_output.AM_TORQUE_ACTUAL);
                    add_item((int)tran_base.analog_output.AM_TORQUE_PEAK);
                    add_item((int)tran_base.analog_output.AM_TORQUE_AUTORESET);
                    add_item((int)tran_base.analog_output.AM_TORQUE_PEAKCW);
                    add_item((int)tran_base.analog_output.AM_TORQUE_PEAKCCW);
                    add_item((int)tran_base.analog_output.AM_TORQUE_MIN);
                    add_item((int)tran_base.analog_output.AM_TORQUE_MAX);
                    

                    // OPT_ENCFUNCDEFAULT puts eleven speed and power rows between the torque rows
                    // and the temperature rows.
                    if ((options & OPT_ENCFUNCDEFAULT) != 0)
                    {
                        add_item((int)tran_base.analog_output.AM_SPEED_FAST);
                        add_item((int)tran_base.analog_output.AM_SPEED_SLOW);
                        add_item((int)tran_base.analog_output.AM_SPEED_FASTPEAK);
                        add_item((int)tran_base.analog_output.AM_SPEED_SLOWPEAK);
                        add_item((int)tran_base.analog_output.AM_SPEED_ROTATIONS);
                        add_item((int)tran_base.analog_output.AM_SPEED_ANGLE);
                        add_item((int)tran_base.analog_output.AM_SPEED_ANGLEABS);

                        add_item((int)tran_base.analog_output.AM_POWER_FAST);
                        add_item((int)tran_base.analog_output.AM_POWER_SLOW);
                        add_item((int)tran_base.analog_output.AM_POWER_FASTPEAK);
                        add_item((int)tran_base.analog_output.AM_POWER_SLOWPEAK);
                    }

                    add_item((int)tran_base.analog_output.AM_TEMP_SHAFT);
                    add_item((int)tran_base.analog_output.AM_TEMP_INTERNAL);
                    break;
            }
        }
        
        /// <summary>
        /// Reads or sets the selection by output id rather than by row.
        /// </summary>
        public unsafe UInt32 ANALOGOPTION
        {
            get
            {
                uint index;

                if (SelectedIndex >= 0)
                {
                    // A byte offset of SelectedIndex * 4 lands on uint slot SelectedIndex, so row
                    // 3 reads bytes 12 to 15; with no selection the getter returns 0.
                    index = (uint)SelectedIndex * 4;                    // calculate offset in byte array
                    return *(UInt32*)((byte*)anmodeset + index);        // hack to get at the value from the array
                }

                return 0;
            }

            // A value of 0 changes nothing and leaves the selection as it is.
            set
            {
                UInt32 i = 0;
                uint * val;

                // find the index of the item
                if (value > 0)
                {
                    val = (UInt32*)anmodeset;

                    // When slot 0 matches, i stays 0; otherwise the first @ref slots are scanned
                    // up to the first match, leaving i equal to @ref when none matches.
                    if (value != val[0])
                        for (i = 0; i < @ref; i++, val++)
                            if (value == val[0]) break;

                    if (i < @ref) SelectedIndex = (int)i;   // if we found it, select it
                    else
                    {
                        // add the new item if we didn't find it
                        var isquick = add_item(value);
                        
                        // An unknown id is appended if it passes VALID_IDS and selected as the new
                        // last row, @ref - 1; if rejected, row 0 is selected when any row exists.
                        if (Items.Count != 0)
                        {                                                                  // if new item was added, then select it
                            if (isquick)
                                SelectedIndex = (int)@ref - 1;
                            else
                                SelectedIndex = 0;
                        }
                    }
                }        
            }
        }

        /// <summary>
        /// set_analogmode reads this only in Build mode, and changing it alone does not rebuild the
        /// rows.
        /// </summary>
        public uint ANALOGCH { get { return channel; } set { channel = value; } }

        /// <summary>
        /// Releases the combo through the base Dispose first, then frees anmodeset and clears the
        /// pointer.
        /// </summary>
        protected override unsafe void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            System.Runtime.InteropServices.Marshal.FreeHGlobal((IntPtr)anmodeset);
            anmodeset = null;
        }
    }
}
