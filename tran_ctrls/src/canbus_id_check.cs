/*
 * Checks CAN identifiers against the 11-bit standard range or the 29-bit extended range, and gives
 * the matching range as text.
 */
using System.Runtime.InteropServices;

namespace tran_ctrls
{
	public class canbus_id_check
	{
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool validate_id(uint id, [MarshalAs(UnmanagedType.U1)] bool extended)
		{
			if (extended)
			{
				// 536870911 is 2^29 - 1 and 2047 is 2^11 - 1.
				return id <= 536870911u;
			}
			return id <= 2047u;
		}

		public static string txtrange([MarshalAs(UnmanagedType.U1)] bool extended)
		{
			string result;
			if (extended)
			{
				int lowest = 0;
				int highest = 536870911;
				result = lowest.ToString() + " - " + highest.ToString();
			}
			else
			{
				int lowest = 0;
				int highest = 2047;
				result = lowest.ToString() + " - " + highest.ToString();
			}
			return result;
		}
	}
}
