using System;
using System.Reflection;
using System.Windows.Forms;

[assembly: AssemblyTitle("BrineBex")]
[assembly: AssemblyProduct("BrineBex")]
[assembly: AssemblyVersion("1.0.0.0")]

namespace BrineBex
{
    static class Program
    {
        /// <summary>
        /// Starts BrineBex, opening the model file given as the first argument if there is one.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(args.Length > 0 ? new BrineBex(args[0]) : new BrineBex());
        }
    }
}
