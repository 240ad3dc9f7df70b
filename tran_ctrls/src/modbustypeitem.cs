/*
 * Defines the Modbus format values and a read-only wrapper whose ToString supplies the text a list
 * control shows for each format.
 */
namespace tran_ctrls
{
    /// <summary>
    /// Modbus register formats, as the transducer stores them; -1 is no selection.
    /// </summary>
    public enum modbustypes
    {
        /// <summary>
        /// Float, FixedPoint and Int take 0, 1 and 2, following the explicit -1.
        /// </summary>
        Modbus_NoSelection = -1, Modbus_Float, Modbus_FixedPoint, Modbus_Int
    }

    public class modbustypeitem
    {
        private modbustypes mbtype;

        public modbustypeitem(modbustypes modbustype)
        {
            mbtype = modbustype;
        }

        public modbustypes modbustype
        {
            get
            {
                return mbtype;
            }
        }

        public override string ToString()
        {
            switch (mbtype)
            {
                case modbustypes.Modbus_Float:
                    return "Float";
                case modbustypes.Modbus_FixedPoint:
                    return "Fixed Point";
                case modbustypes.Modbus_Int:
                    return "Integer";
                // Modbus_NoSelection, or any cast value outside the three formats, displays as
                // "ERROR".
                default:
                    return "ERROR";
            }
        }
    }
}
