/*
 * A drop-down-list combo box filled with one item per Modbus register format, exposing the chosen
 * format through a typed property. The setter scans the items for a matching format and selects
 * it. The getter maps the selected item back to its format, or to the no-selection value when
 * nothing is picked.
 */
using System.Windows.Forms;
using System;

namespace tran_ctrls
{
    public class modbustype_combo_ctrl : ComboBox
    {
        public modbustype_combo_ctrl() : base()
        {
            bool success = false;
            try
            {
                // The selection can only be one of the items added below, which the property casts
                // to modbustypeitem.
                DropDownStyle = ComboBoxStyle.DropDownList;
                Items.Clear();
                Items.Add(new modbustypeitem(modbustypes.Modbus_Float));
                Items.Add(new modbustypeitem(modbustypes.Modbus_FixedPoint));
                Items.Add(new modbustypeitem(modbustypes.Modbus_Int));
                success = true;
            }
            finally
            {
                // If filling the list throws, the control is disposed before the exception leaves
                // the constructor.
                if (!success)
                {
                    base.Dispose(true);
                }
            }
        }

        public modbustypes modbustype
        {
            set
            {
                for (int i = 0; i < this.Items.Count; ++i)
                {
                    if (((modbustypeitem)this.Items[i]).modbustype == value)
                    {
                        this.SelectedIndex = i;
                        return;
                    }
                }
                // A value with no matching item, such as Modbus_NoSelection, clears the selection.
                this.SelectedIndex = -1;
            }
            get
            {
                modbustypes retval = modbustypes.Modbus_NoSelection;
                if (this.SelectedIndex >= 0)
                {
                    retval = ((modbustypeitem)this.Items[this.SelectedIndex]).modbustype;
                }
                GC.KeepAlive(this);
                return retval;
            }
        }


    }
}
