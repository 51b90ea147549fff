/*
 * Shows the chosen device next to a firmware candidate and lets the user pick which version to
 * install. The constructor takes the first list entry as both the newest and the selected firmware
 * and fills the labels. Init then warns and restricts the buttons when the device already runs
 * something newer, until the downgrade is accepted. With the showAllFirmwareVersions setting on, a
 * combo box lists every candidate, and each pick updates SelectedFirmware and redraws the info.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;
using Calsaria.WyBus;

namespace garbeLio
{
    /// <summary>
    /// Interaktionslogik für firmwareUpdateView.xaml
    /// </summary>
    public partial class firmwareUpdateView : ViewBase
    {
        private WyBus _wyBus;
        private WyBusDevice _dev;

        private CWyBusFirmware _newestFirmware;
        public CWyBusFirmware SelectedFirmware
        {
            get { return _selectedFirmware; }
        }

        private CWyBusFirmware _selectedFirmware;

        List<CWyBusFirmware> _availableFirmware;

        bool _showAllFirmwareVersions;

        public firmwareUpdateView(WyBus wyBus, WyBusDevice dev, List<CWyBusFirmware> availableFirmware)
        {
            InitializeComponent();

            _wyBus = wyBus;
            _dev = dev;
            _availableFirmware = availableFirmware;
            
               // Index 0 is read as the newest version, so the list must be non-empty and sorted
               // newest first, the order CFwCompare produces.
               _newestFirmware = availableFirmware[0];
            _selectedFirmware= availableFirmware[0];  

            _showAllFirmwareVersions = Properties.Settings.Default.showAllFirmwareVersions;

            showFirmwareInfo();
        }

        public override void Init()
        {
            base.Init();

            pnlPushInfo.Visibility = Visibility.Hidden;
            bool isNewerVersionThanCurrentDevice = false;
            try
            {
                // The device-is-newer check uses the newest firmware, not the current selection. A
                // WyBusException leaves the result false, so no warning appears.
                isNewerVersionThanCurrentDevice = _dev.Firmware.IsNewerThan(_newestFirmware.Version, _showAllFirmwareVersions);
            }
            catch (WyBusException)
            {

            }

            if (isNewerVersionThanCurrentDevice)
            {
                lblPushInfo.Content = "ATTENTION!! The firmware version on the DEVICE is NEWER!";

                pnlPushInfo.Visibility = Visibility.Visible;

               // The first flag stays false until btnAcceptDowngrade_Click passes true.
               SetButtonsEnable(false, true, true);
            }
        }

        public void showFirmwareInfo()
        {
            lblCurrentDeviceType.Content = _dev.DeviceTypeName;
            lblCurrentVersion.Content = _dev.Version;
            lblCurrentHwRevision.Content = _dev.HardwareRevision;

            lblDeviceType.Content = _selectedFirmware.DeviceTypeName;



            if (_showAllFirmwareVersions)
            {

                lblVersion.Visibility = Visibility.Collapsed;


                cmbVersion.ItemsSource = _availableFirmware;

                // Matches by version string; if nothing matches, FindIndex returns -1 and the
                // combo shows no selection.
                int selectedIndex = _availableFirmware.FindIndex(p => p.VersionString == _selectedFirmware.VersionString);
                cmbVersion.SelectedIndex= selectedIndex;
            }
            else
            {
                cmbVersion.Visibility = Visibility.Collapsed;

                lblVersion.Content = _selectedFirmware.Version.ToString();
            }

            DateTime created = (DateTime)_selectedFirmware.Created;


            lblCreated.Content = created.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture);

            // Re-encodes the device icon as PNG for WPF. OnLoad makes the bitmap read the whole
            // stream in EndInit, before the using block disposes it.
            using (MemoryStream memory = new MemoryStream())
            {
                _dev.Icon.Save(memory, System.Drawing.Imaging.ImageFormat.Png);
                memory.Position = 0;
                BitmapImage bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = memory;
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();

                imgDevice.Source = bitmapImage;
            }

        }

        private void btnAcceptDowngrade_Click(object sender, RoutedEventArgs e)
        {
            // Hides the accept button so the downgrade is confirmed only once, then enables the
            // button that Init held back.
            btnAcceptDowngrade.Visibility = Visibility.Hidden;

            lblPushInfo.Content = "ATTENTION!! The device will be downgraded";

            SetButtonsEnable(true, true, true);
        }

        private void CmbVersion_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // A null selection is ignored, and the previous firmware stays selected.
            CWyBusFirmware selectedFw = (CWyBusFirmware)cmbVersion.SelectedItem;

            if(selectedFw!=null)
            {
                _selectedFirmware = selectedFw;

                showFirmwareInfo();
            }
        }
    }
}
