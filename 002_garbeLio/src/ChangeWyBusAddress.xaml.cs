using System;
using System.Windows.Media;

using Calsaria.Support;
using Calsaria.WyBus;

namespace garbeLio
{
    /// <summary>
    /// Interaction logic for ChangeWyBusAddress.xaml
    /// </summary>
    public partial class ChangeWyBusAddress :ViewBase
    {
        WyBus _wyBus;
        WyBusDevice _dev;
        /// <summary>
        /// Set whenever the text parses as a byte, even when the address is then judged invalid.
        /// </summary>
        public int NewAddress { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="wyBus"></param>
        /// <param name="dev"></param>
        public ChangeWyBusAddress(WyBus wyBus, WyBusDevice dev)
        {
            // The text box starts at the current address, so the Next button begins enabled.
            InitializeComponent();

            _wyBus = wyBus;
            _dev = dev;

            lblDeviceName.Content = dev.Name;
            lblCurrentAddress.Content = dev.Address.ToString();
            txtNewAddress.Text = dev.Address.ToString();
        }

        /// <summary>
        /// Function to check if it is a valid WyBus address
        /// </summary>
        /// <returns></returns>
        bool checkAddress()
        {
            bool newAddressValid = false;

            // check if it can be converted
            try
            {
                // Parsed as a byte, so values above 255 or below 0 throw OverflowException instead
                // of being accepted.
                int tmpAddress = byte.Parse(txtNewAddress.Text);
                NewAddress = tmpAddress;
                // Only 1 to 254 count as valid; 0 and 255 are rejected, e.g. "255" parses but
                // stays invalid.
                newAddressValid = (0 < tmpAddress && tmpAddress < 255);
            }
            catch (FormatException)
            {
                //newAddressValid = false; is already default
            }
            catch (OverflowException)
            {
                // out of the byte range, stays invalid
            }

            // Do some color magic
            if (newAddressValid)
            {
                // Null falls back to the default text box background.
                txtNewAddress.Background = null; //"White"
            }
            else
            {
                BrushConverter converter = new BrushConverter();
                txtNewAddress.Background = (System.Windows.Media.Brush)converter.ConvertFrom("#FFE2A9A9");
            }

            return newAddressValid;
        }

        private void TxtNewAddress_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Only the first flag depends on the address; the other two are always passed as true.
            SetButtonsEnable(checkAddress(), true, true);
        }

        /// <summary>
        /// Event handler of the next button.
        /// </summary>
        public override void Next()
        {

            // Checked again here so a Next arriving without a text change still cannot pass an
            // invalid address.
            if (this.checkAddress())
            {
                base.Next();
            }

        }
    }
}
