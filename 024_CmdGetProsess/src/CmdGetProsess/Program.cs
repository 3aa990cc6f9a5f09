/*
 * Runs Form_main as the application's main window on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace CmdGetProsess
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Form_main());
        }
    }
}
