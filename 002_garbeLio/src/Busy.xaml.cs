/*
 * Busy view that shows an info line, a second text line and a progress bar, and can swap its busy
 * indicator for a device-reconnect indicator. The three setters can be called from any thread:
 * each one re-invokes itself on the UI dispatcher and returns, so the controls are only touched on
 * the thread that owns them.
 */
namespace garbeLio
{
    /// <summary>
    /// Interaction logic for Busy.xaml
    /// </summary>
    public partial class Busy :ViewBase
    {
        /// <summary>
        /// Write-only switch: true hides the busy indicator and shows the reconnect indicator, and
        /// false does the reverse, so exactly one of the two is visible after each set.
        /// </summary>
        public bool ShowDevicePowerCycle
        {
            set
            {
                if (value)
                {
                    imgBusyIndicator.Visibility = System.Windows.Visibility.Hidden;
                    imgDevReconnectIndicator.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    imgBusyIndicator.Visibility = System.Windows.Visibility.Visible;
                    imgDevReconnectIndicator.Visibility = System.Windows.Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="infoText"></param>
        public Busy(string infoText)
        {
            InitializeComponent();
            lblBusyInfo.Content = infoText;
            lblBusyInfoExtra.Text = "";
            // The progress bar starts hidden and first appears when setProgress is called.
            prgProgress.Visibility = System.Windows.Visibility.Hidden;
            imgBusyIndicator.Visibility = System.Windows.Visibility.Visible;
            imgDevReconnectIndicator.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Function to set the text to a new string...
        /// </summary>
        /// <param name="text"></param>
        public void setInfo(string text)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                // Invoke is synchronous, so the caller waits until the label is updated; on the UI
                // thread CheckAccess is true and the recursion ends.
                this.Dispatcher.Invoke(() => setInfo(text));
                return;
            }

            lblBusyInfo.Content = text;
        }

        /// <summary>
        /// Function to set a new progress...
        /// </summary>
        /// <param name="progress"></param>
        public void setProgress(int progress)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.Invoke(() => setProgress(progress));
                return;
            }

            // The bar becomes visible even for a negative progress. Such a value leaves the
            // previous bar value in place, so setProgress(-1) after setProgress(40) still shows
            // 40.
            prgProgress.Visibility = System.Windows.Visibility.Visible;

            if (0 <= progress)
            {
                prgProgress.Value = progress;
            }
        }

        /// <summary>
        /// Function to set a second string...
        /// </summary>
        /// <param name="text"></param>
        public void setProgressText(string text)
        {
            if(!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.Invoke(() => setProgressText(text));
                return;
            }

            lblBusyInfoExtra.Text = text;
        }

    }
}
