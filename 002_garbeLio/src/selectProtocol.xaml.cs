/*
 * Wizard page for choosing which bus protocols to scan and the address ranges for the standard and
 * extended ones. Addresses and ticked protocols are loaded from settings, the caller's
 * protocolSelection enables only the matching frames, and Next validates and saves them.
 * Afterwards GetScanRanges turns the choices into one scan range per protocol per selected
 * interface, plus fixed ranges for ILON and ILEC COM ports. The wizard buttons follow the check
 * boxes through CheckBoxChanged and Init.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Calsaria.WyBus;

namespace garbeLio
{
    /// <summary>
    /// Interaktionslogik für SelectProtocol.xaml
    /// </summary>
    public partial class SelectProtocol : ViewBase
    {
        /// <summary>
        /// Names which frames to enable; these values are not the bits used in the
        /// selectedProtocols setting.
        /// </summary>
        public enum EProtocolSelection : int {
            Raw = 0,
            Ext = 1,
            Std = 2
        };

        private int _minAddressStd;
        private int _maxAddressStd;
        private int _minAddressExt;
        private int _maxAddressExt;
        private List<WyBusInterface> _selectedInterfaces;

        public SelectProtocol(List<WyBusInterface> selectedInterfaces, HashSet<EProtocolSelection> protocolSelection) : base()
        {
            InitializeComponent();

            _selectedInterfaces = selectedInterfaces;

            // Stored addresses outside 1 to 254 fall back to the defaults: 1 to 60 for standard
            // and 100 to 125 for extended.
            setWyBusAddress(ref _minAddressStd, (int)Properties.Settings.Default["stdAddressStart"], 1);
            setWyBusAddress(ref _maxAddressStd, (int)Properties.Settings.Default["stdAddressEnd"], 60);
            setWyBusAddress(ref _minAddressExt, (int)Properties.Settings.Default["extAddressStart"], 100);
            setWyBusAddress(ref _maxAddressExt, (int)Properties.Settings.Default["extAddressEnd"], 125);

            txtStdStart.Text = _minAddressStd.ToString();
            txtStdEnd.Text = _maxAddressStd.ToString();
            txtExtStart.Text = _minAddressExt.ToString();
            txtExtEnd.Text = _maxAddressExt.ToString();

            // Bit mask with 1 for standard, 2 for extended and 4 for raw. Example: 5 ticks the
            // standard and raw boxes and leaves extended unticked, for the protocols the caller
            // offers.
            int selectedProtocols = (int)Properties.Settings.Default["selectedProtocols"];
            frmExtProtocol.IsEnabled = false;
            frmStdProtocol.IsEnabled = false;
            frmRawProtocol.IsEnabled = false;
            // Boxes of protocols not in protocolSelection keep their XAML state inside a disabled
            // frame, yet Next and GetScanRanges still read them.
            foreach (EProtocolSelection protocol in protocolSelection)
            {
                if (protocol == EProtocolSelection.Std)
                {
                    chkUseStdAddress.IsChecked = (selectedProtocols & 1) == 1;
                    frmStdProtocol.IsEnabled = true;
                }
                if (protocol == EProtocolSelection.Ext)
                {
                    chkUseExtAddress.IsChecked = (selectedProtocols & 2) == 2;
                    frmExtProtocol.IsEnabled = true;
                }
                if (protocol == EProtocolSelection.Raw)
                {
                    chkUseRaw.IsChecked = (selectedProtocols & 4) == 4;
                    frmRawProtocol.IsEnabled = true;
                }
            }
        }

        public override void Init()
        {
            updateWizardButtons();
        }

        /// <summary>
        /// Accepts 1 to 254; 0, 255 and anything outside leave value at defaultValue. Example: a
        /// stored 0 gives the default.
        /// </summary>
        public void setWyBusAddress(ref int value, int address, int defaultValue)
        {
            if ((0 < address) && (address < 255)) { value = address; } else { value = defaultValue; }
        }

        /// <summary>
        /// Byte.Parse throws FormatException on non-numeric text and OverflowException on values
        /// outside 0 to 255, and Next catches both; 0 and 255 parse but then fall back to the
        /// default.
        /// </summary>
        public void setWyBusAddress(ref int value, String addressString, int defaultValue)
        {
            int address = defaultValue;

            address = Byte.Parse(addressString);

            setWyBusAddress(ref value, address, defaultValue);
        }

        public override void Next()
        {
            // Invalid text, and an address over 255, keep the user on this page.
            try {
                // Each setting is assigned right after its field parses, so a failure on a later
                // field leaves earlier ones changed in memory, because the Save below is not
                // reached.
                setWyBusAddress(ref _minAddressStd, txtStdStart.Text, 1);
                Properties.Settings.Default["stdAddressStart"] = _minAddressStd;
                setWyBusAddress(ref _maxAddressStd, txtStdEnd.Text, 60);
                Properties.Settings.Default["stdAddressEnd"] = _maxAddressStd;
                setWyBusAddress(ref _minAddressExt, txtExtStart.Text, 100);
                Properties.Settings.Default["extAddressStart"] = _minAddressExt;
                setWyBusAddress(ref _maxAddressExt, txtExtEnd.Text, 125);
                Properties.Settings.Default["extAddressEnd"] = _maxAddressExt;
            }
            catch (FormatException)
            {
                return;
            }
            catch (OverflowException)
            {
                return;
            }

            // Uses the same bit mask the constructor reads.
            int selectedProtocols = 0;
            if (chkUseStdAddress.IsChecked == true) selectedProtocols |= 1;
            if (chkUseExtAddress.IsChecked == true) selectedProtocols |= 2;
            if (chkUseRaw.IsChecked == true) selectedProtocols |= 4;
            Properties.Settings.Default["selectedProtocols"] = selectedProtocols;
            Properties.Settings.Default.Save();

            base.Next();
        }

        /// <summary>
        /// Example: two interfaces with standard and extended ticked give four ranges, standard
        /// then extended for each interface; an ILON port adds archive and live ranges with address
        /// 0 to 0.
        /// </summary>
        public List<ScanRange> GetScanRanges()
        {
            List<ScanRange> ranges = new List<ScanRange>();

            foreach (WyBusInterface itf in _selectedInterfaces)
            {
                if (chkUseRaw.IsChecked == true)
                {
                    // Raw scans always cover addresses 1 to 20; no text field sets this.
                    ranges.Add(new ScanRange(1,
                                             20,
                                             WyBusProtocolType.RawProtocol,
                                             new string[] {itf.URL}));
                }
                if (chkUseStdAddress.IsChecked == true)
                {
                    // The casts to Byte cannot overflow because these fields are only ever set
                    // through setWyBusAddress, which keeps them within 1 to 254.
                    ranges.Add(new ScanRange((Byte)_minAddressStd,
                                             (Byte)_maxAddressStd,
                                             WyBusProtocolType.StdProtocol,
                                             new string[] { itf.URL }));
                }
                if (chkUseExtAddress.IsChecked == true)
                {
                    ranges.Add(new ScanRange((Byte)_minAddressExt,
                                             (Byte)_maxAddressExt,
                                             WyBusProtocolType.ExtProtocol,
                                             new string[] { itf.URL }));
                }
                if (itf.PortType == WyBusSerialPortType.ILON)
                {
                    ranges.Add(new ScanRange(0, 0, WyBusProtocolType.IlonArchiveProtocol, new string[] { itf.URL }));
                    ranges.Add(new ScanRange(0, 0, WyBusProtocolType.IlonLiveProtocol, new string[] { itf.URL }));
                }
                if (itf.PortType == WyBusSerialPortType.ILEC_COM)
                {
                    ranges.Add(new ScanRange(0, 0, WyBusProtocolType.IlecProtocol, new string[] { itf.URL }));
                }
            }            

            return ranges;
        }

        private void updateWizardButtons()
        {
            // Returns early while any of the check boxes is still null, which can happen if
            // CheckBoxChanged fires while the XAML is being loaded.
            if (chkUseRaw == null || chkUseStdAddress == null || chkUseExtAddress == null)
                return;
            // The first flag is cleared only when all three boxes are unticked; an indeterminate
            // box counts as ticked here.
            if (chkUseRaw.IsChecked == false && chkUseStdAddress.IsChecked == false && chkUseExtAddress.IsChecked == false)
                SetButtonsEnable(false, true, false);
            else
                SetButtonsEnable(true, true, false);
        }

        private void CheckBoxChanged(object sender, RoutedEventArgs e)
        {
            updateWizardButtons();
        }
    }
}
