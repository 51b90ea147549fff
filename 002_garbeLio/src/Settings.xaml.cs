using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using Calsaria.WyBus;

namespace garbeLio
{
    /// <summary>
    /// Interaction logic for Settings.xaml: shows the firmware loaded and lets the user pick or
    /// clear the local firmware package.
    /// </summary>
    public partial class Settings : ViewBase
    {
        private WyBus _wyBus;
        private string _firmwareArchivePathUpdated;
        private DateTime _firmwareArchiveUpdatedTime;

        /// <summary>
        /// The local firmware package chosen, null when cleared.
        /// </summary>
        public string LocalFirmwareArchivePath { get; private set; }

        /// <summary>
        /// Whether the updated firmware archive has been written, replaced or removed since the
        /// page was opened.
        /// </summary>
        public bool FirmwareArchiveUpdated
        {
            get { return getWriteTime(_firmwareArchivePathUpdated) != _firmwareArchiveUpdatedTime; }
        }

        public Settings(WyBus wyBus, string firmwareArchivePathUpdated, string localFirmwarePackagePath, List<CWyBusFirmware> firmwareList)
        {
            InitializeComponent();

            _wyBus = wyBus;
            _firmwareArchivePathUpdated = firmwareArchivePathUpdated;
            _firmwareArchiveUpdatedTime = getWriteTime(firmwareArchivePathUpdated);

            LocalFirmwareArchivePath = localFirmwarePackagePath;
            lblLocalFirmwarePath.Text = localFirmwarePackagePath ?? "";

            lstFirmware.ItemsSource = firmwareList;
        }

        /// <summary>
        /// A missing file gives DateTime.MinValue.
        /// </summary>
        private static DateTime getWriteTime(string path)
        {
            return File.Exists(path) ? File.GetLastWriteTimeUtc(path) : DateTime.MinValue;
        }

        private void BtnSelectLocalFirmware_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Firmware package (*.wyfz)|*.wyfz";
            if (dialog.ShowDialog() == true)
            {
                LocalFirmwareArchivePath = dialog.FileName;
                lblLocalFirmwarePath.Text = dialog.FileName;
                _wyBus.LogInfo("Local firmware archive selected: {0}", dialog.FileName);
            }
        }

        private void BtnClearLocalFirmware_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            LocalFirmwareArchivePath = null;
            lblLocalFirmwarePath.Text = "";
            _wyBus.LogInfo("Local firmware archive cleared");
        }
    }
}
