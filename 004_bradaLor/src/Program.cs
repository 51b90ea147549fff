/*
 * Starts the main form with the command-line arguments, allowing one running instance per mutex
 * name; a second instance shows a message and exits.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace bradaLor
{
    static class Program
    {
        private static readonly Mutex mutex = new Mutex(false, "bradaLormutex");
        
        [STAThread]
        static void Main(string[] args)
        {
            bool blnMutexAcquired = false;

            try
            {
                // A zero timeout tests for ownership and takes it without blocking.
                if (mutex.WaitOne(TimeSpan.Zero, true))
                {
                    blnMutexAcquired = true;
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new bradaLor(args));
                }
                else
                {
                    MessageBox.Show("Only one instance of bradaLor can run at a time!");
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
            finally
            {
                // Released only when owned, because releasing an unowned mutex throws.
                if (blnMutexAcquired)
                    mutex.ReleaseMutex();
            }
        }
    }
}
