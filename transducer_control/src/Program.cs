/*
 * Starts the program by running the main window's message loop until that window closes.
 */
using System;
using System.Windows.Forms;

namespace transducer_control
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainWinUSER_FRM());
        }
    }
}
