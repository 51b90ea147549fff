/*
 * Only the first running instance opens the main form, decided by whether it created a named
 * mutex. A later instance opens no form; it brings forward the main window of another process with
 * the same name and returns.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace TeldeVan
{
    static class Program
    {
        private static Mutex m_Mutex;
        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            bool createdNew;
            // Because initial ownership is requested, createdNew is true only in the process that
            // actually created the mutex with this name.
            m_Mutex = new Mutex(true, "TeldeVanMutex", out createdNew);

            if (createdNew)
            {
                Application.Run(new formTeldeVan());
                GC.KeepAlive(m_Mutex);
            }
            else
            {
                Process current = Process.GetCurrentProcess();
                foreach (Process process in Process.GetProcessesByName(current.ProcessName))
                {
                    // This skips the running process itself; the loop stops at the first other
                    // match, whichever instance that is.
                    if (process.Id != current.Id)
                    {
                        SetForegroundWindow(process.MainWindowHandle);
                        break;
                    }
                }
            }
        }
    }

}
