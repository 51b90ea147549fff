using System;
using System.Threading;
using System.Windows;

namespace garbeLio
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App :Application
    {
        /// <summary>
        /// Created already owned by this thread under the name "garbeLio", so a second process finds
        /// it held and gets the refusal message.
        /// </summary>
        static readonly Mutex mutex = new Mutex(true, "garbeLio");

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            bool blnMutexAcquired = false;

            try
            {
                // A zero timeout returns at once instead of waiting for the running copy to exit.
                if (mutex.WaitOne(TimeSpan.Zero, true))
                {
                    blnMutexAcquired = true;
                    MainWindow mainWindow = new MainWindow();
                    mainWindow.Initialize(e.Args);
                    mainWindow.Show();
                }
                else
                {
                    MessageBox.Show("Only one instance of garbeLio can run at a time!");
                    // No window was opened, so the application would not end on its own.
                    Shutdown();
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Shutdown();
            }
            finally
            {
                // Released only when acquired, since ReleaseMutex throws for a thread that does
                // not own the mutex.
                if (blnMutexAcquired)
                    mutex.ReleaseMutex();
            }

        }

    }
}
