/*
 * Base control: derived panels raise a ushort code through led_change_req and show a code passed
 * to setcolour.
 */
using System.Windows.Forms;

namespace tran_ctrls
{
	public delegate void led_io_ctrl_handler(ushort code);

	public class led_io_ctrl : System.Windows.Forms.UserControl
	{
		public event led_io_ctrl_handler led_change_req;

		protected void raise_led_change_req(ushort value0)
		{
			if (led_change_req != null)
			{
				led_change_req(value0);
			}
		}

		public virtual void setcolour(ushort ledin){}
	}
}
