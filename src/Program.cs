using System;
using System.Configuration;
using System.Windows.Forms;
using Regent;
using Regent.FgsForms;

namespace Torvoza.Eip
{
    static class Program
    {
        /// <summary>
        /// Signs in the configured user and runs the main window, which opens 业务提醒.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            GlobalRegent.SignIn(ConfigurationManager.AppSettings["UserID"]);
            Application.Run(new MainConsole());
        }
    }
}
