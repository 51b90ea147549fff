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
            try
            {
                // A zero timeout returns at once instead of waiting for the running copy to exit.
                if (mutex.WaitOne(TimeSpan.Zero, true))
                {
                    MainWindow mainWindow = new MainWindow();
                    mainWindow.Initialize(e.Args);
                    mainWindow.Show();
                }
                else
                {
                    MessageBox.Show("Only one instance of garbeLio can run at a time!");
                }

            }
            catch (Exception Message)
            {
                MessageBox.Show(Message.Message);
            }
            finally
            {
                // Runs on every path, including the refusal and the error path.
                mutex.ReleaseMutex();
            }

        }

    }
}
