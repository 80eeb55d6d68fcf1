/*
 * Runs MainForm on the STA thread until it closes, after enabling visual styles and GDI-based
 * default text rendering.
 */
using System;
using System.Windows.Forms;

namespace ViewWave
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
