using System;
using System.Windows.Forms;

namespace Xompare
{
    public static class Program
    {
        /// <summary>
        /// Keeps the command line for the main window, which runs it once it has loaded.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Controller.CliArguments = args;
            MdiContainer mainForm = new MdiContainer();
            Controller.AppMainForm = mainForm;
            Application.Run(mainForm);
        }
    }
}
