using System;
using System.Windows.Forms;

namespace wifiExchange
{
    static class Program
    {
        //Start the program with its main window
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Form1());
        }
    }
}
