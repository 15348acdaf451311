/*
 * Entry point: enables visual styles and GDI-based text rendering for controls, then runs the
 * message loop with a new Form1 as main window.
 */
using System;
using System.Windows.Forms;

namespace NorveVio
{
    static class Program
    {
        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
