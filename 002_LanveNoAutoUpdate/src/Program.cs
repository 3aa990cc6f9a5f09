/*
 * Opens the update window only when exactly four arguments are given: title, config file, app file
 * and service name. Otherwise the process exits without showing anything.
 */
namespace LanveNo.AutoUpdate
{
    using System;
    using System.Windows.Forms;

    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            string[] Params= System.Environment.GetCommandLineArgs();
            // GetCommandLineArgs puts the executable path at index 0, so a length of 5 means four
            // user arguments.
            if (Params.Length == 5)
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                LanveNo.AutoUpdate.UpdateForm Form = new UpdateForm();
                Form.AppTitle= Params[1];
                Form.ConfigFile = Params[2];
                Form.AppFile = Params[3];
                Form.ServiceName = Params[4];

                Application.Run(Form);
            }
        }
    }
}
