/*
 * Shows the bus's devices in a tree, runs device searches and decides whether the selected device
 * may get a firmware update. updateDevices rebuilds the tree from the bus's device list and runs
 * on construction, on every device-found event and on UpdateDevices calls. SearchDevices locks the
 * UI and starts an async scan. The scan's progress event drives the progress bar, and its
 * completion callback unlocks the UI, saves the found devices to settings and notifies
 * GuiFunctions. Selecting a tree node sets SelectedDevice and runs handleFirmwareUpdate, which
 * fills the firmware list that the update button later hands to GuiFunctions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using Calsaria.WyBus;

namespace garbeLio
{
    /// <summary>
    /// Interaktionslogik für DevicesView.xaml
    /// </summary>
    public partial class DevicesView : System.Windows.Controls.Canvas
    {
        public ObservableCollection<DeviceNode> SelectedItems { get; set; }

        private WyBus _wyBus;
        private List<DeviceNode> _deviceNodes = new List<DeviceNode>();

        /// <summary>
        /// Full firmware catalogue given to the constructor; handleFirmwareUpdate filters it for
        /// each selected device.
        /// </summary>
        private List<CWyBusFirmware> _firmwareList;

        /// <summary>
        /// Firmware matching the selected device's channel type and hardware revision, sorted
        /// newest first. It is null when nothing is selected, and the update button passes it to
        /// GuiFunctions.FirmwareUpdate.
        /// </summary>
        private List<CWyBusFirmware> _availableFirmwareForDevice;

        public GuiFunctions GuiFunctions { get; set; } = null;


        /// <summary>
        /// Holds the cancel button's caption from the XAML, so SearchDevices can restore it after
        /// BtnCancel_Click has replaced it with the canceling text.
        /// </summary>
        private string _cancelButtonText = "";

        public WyBusDevice SelectedDevice
        {
            get;
            set;
        } = null;
        

        public DevicesView(WyBus wyBus, List<CWyBusFirmware> firmwareList)
        {
            InitializeComponent();


            _wyBus = wyBus;
            _wyBus.OnProgressUpdate += OnWyBusSearchProgressUpdate;
            // Each found device triggers a full tree rebuild through onNewDevicesFoundAlways.
            _wyBus.OnDeviceFoundAlways += onNewDevicesFoundAlways;

            _firmwareList = firmwareList;
            _cancelButtonText = btnCancel.Content as string;

            // Starts idle: no search overlay, tree usable, and both device buttons disabled until
            // a suitable node is selected.
            pnlSearchingPending.Visibility = Visibility.Hidden;
            trvDevices.IsEnabled = true;
            btnFirmwareUpdate.IsEnabled = false;
            btnSetNewAddress.IsEnabled = false;

            pnlPushInfo.Visibility = Visibility.Collapsed;

            updateDevices();


        }
        public void SetPushInfo(string text)
        {

            // Marshals onto the UI thread and re-enters, so any thread may call it; Invoke blocks
            // the caller until the panel is updated.
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(() =>
                {
                    SetPushInfo(text);
                });
                return;
            }

            pnlPushInfo.Visibility = Visibility.Visible;
            lblPushInfo.Content = text;
        }

        public void HidePushInfo()
        {
            pnlPushInfo.Visibility = Visibility.Collapsed;
            lblPushInfo.Content = "";
        }

        public void UpdateDevices()
        {
            // Uses the same marshalling as SetPushInfo, but calls the private worker directly.
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(() =>
                {
                    updateDevices();
                });
                return;
            }

            updateDevices();
        }

        private void updateDevices()
        {
            // Rebuilds from scratch each time: one DeviceNode per serial number, with gateway
            // channels skipped and further channels of the same serial added to the existing node
            // via AddDevice. For example, two channels with serial 17 and one with serial 5 give
            // two nodes.
            _deviceNodes.Clear();


            foreach (WyBusDevice dev in _wyBus.AvailableDevices)
            {
                if (dev.ChannelType == WyBusChannelType.GATEWAY)
                {
                    continue;
                }
                DeviceNode foundDeviceNode = _deviceNodes.Find(d => d.SerialNumber == dev.SerialNumber);
                if(foundDeviceNode != null)
                {
                    foundDeviceNode.AddDevice(dev);
                } else
                {
                    _deviceNodes.Add(new DeviceNode(dev));
                }           
            }

            // OrderBy creates a new list, so the field now points to the sorted copy.
            _deviceNodes = _deviceNodes.OrderBy(o => o.Name).ToList();

            // The source is a plain List without change notification, so it is unset and then
            // reassigned to make the tree rebuild its items.
            trvDevices.ItemsSource = null;
            trvDevices.ItemsSource = _deviceNodes;
        }

        public void SearchDevices(List<ScanRange> scanRanges)
        {
            // Locks the buttons and the tree until ScanComplete, the completion callback,
            // re-enables them.
            btnPanel.IsEnabled = false;
            pnlSearchingPending.Visibility = Visibility.Visible;
            trvDevices.IsEnabled = false;
            prgProgress.Value = 0;
            btnCancel.Content = _cancelButtonText;
            _wyBus.ListDevicesAsync(ScanComplete, scanRanges.ToArray());
        }

        private void OnWyBusSearchProgressUpdate(int intPercentage)
        {
            // Non-negative values are a scan percentage on a green bar. Negative values switch to
            // an orange indeterminate bar with a Bluetooth update message whose percent is the
            // value plus 200, capped at 100: -150 shows 50 %, and -90 shows 100 %.
            if (intPercentage >= 0)
            {
                prgProgress.IsIndeterminate = false;
                prgProgress.Value = intPercentage;
                prgProgress.Foreground = System.Windows.Media.Brushes.Green;
                if (prgProgressDetail.Text != "")
                {
                    prgProgressDetail.Text = "";
                }
            }
            else
            {
                int progress = intPercentage +200;
                if (progress > 100)
                {
                    progress = 100;
                }
                prgProgress.IsIndeterminate = true;
                prgProgress.Foreground = System.Windows.Media.Brushes.Orange;
                prgProgressDetail.Text = "Do not interrupt! Updating Bluetooth module ... " + progress.ToString() + " %";
            }
        }

        private void ScanComplete(List<WyBusDevice> availableDevices)
        {         
            // Reverses the lock set by SearchDevices, then stores the found devices and tells
            // GuiFunctions that the search ended.
            pnlSearchingPending.Visibility = Visibility.Hidden;
            trvDevices.IsEnabled = true;
            btnPanel.IsEnabled = true;

            SaveDevicesAsKnownDevices();

            GuiFunctions?.SearchDevicesFinished();
        }
        public void SaveDevicesAsKnownDevices()
        {
            // Only measuring devices that are not WL_NANO channels are stored. The list is written
            // as one JSON string under the knownDevices setting, replacing the earlier value, and
            // saved at once.
            var knownDeviceList = new List<KnownDevice>();
            foreach (var dev in _wyBus.AvailableMeasuringDevices.Where(d => d.ChannelType != WyBusChannelType.WL_NANO))
            {
                var knownDevice = new KnownDevice(dev);
                knownDeviceList.Add(knownDevice);
            }      

            String json = Newtonsoft.Json.JsonConvert.SerializeObject(knownDeviceList);
            
            garbeLio.Properties.Settings.Default["knownDevices"] = json;
            garbeLio.Properties.Settings.Default.Save();
        }
        private void onNewDevicesFoundAlways(WyBus wyBus, WyBusDevice device, bool newDevice)
        {
            updateDevices();
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            _wyBus.Cancel();
            // The caption change only shows that cancelling was requested; SearchDevices puts the
            // original text back on the next scan.
            Dispatcher.Invoke(() =>
            {
                btnCancel.Content = "canceling ...";
            }); 
        }

        private void BtnExit_Click(object sender, RoutedEventArgs e)
        {
            GuiFunctions?.Exit();
        }

        private void BtnSampling_Click(object sender, RoutedEventArgs e)
        {
            GuiFunctions?.SamplingView();
        }

        private void BtnFirmwareUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedDevice != null)
            {
                GuiFunctions?.FirmwareUpdate(SelectedDevice, _availableFirmwareForDevice);
            }
        }
        private void BtnSetNewAddress_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedDevice != null)
            {
                GuiFunctions?.WyBusAddress(SelectedDevice);
            }
        }

        public void handleFirmwareUpdate()
        {
            // Clears any earlier banner first. When nothing is selected, the firmware list is
            // dropped so the update button has nothing to pass.
            HidePushInfo();

            if (SelectedDevice == null)
            {
                _availableFirmwareForDevice = null;
                btnFirmwareUpdate.IsEnabled = false;
                return;
            }

            // Updates are allowed over USB, RADIO, WYBUS_MODULE and LORA ports, or for WL_NANO
            // channels on any port. A device whose parent is a display device is refused. When
            // refused, the button stays as the caller left it, and the selection handler disables
            // it beforehand.
            bool updateAllowed = false;

            if ( SelectedDevice.Interface.PortType == WyBusSerialPortType.USB ||
                 SelectedDevice.Interface.PortType == WyBusSerialPortType.RADIO ||
                 SelectedDevice.Interface.PortType == WyBusSerialPortType.WYBUS_MODULE ||
                 SelectedDevice.Interface.PortType == WyBusSerialPortType.LORA ||
                 SelectedDevice.ChannelType == WyBusChannelType.WL_NANO)
            {
                updateAllowed = true;
            }

            if (SelectedDevice.ParentDevice != null && SelectedDevice.ParentDevice.IsDisplayDevice)
            {
                updateAllowed = false;
            }

            if (updateAllowed)
            {
                bool showAlphaVersions = garbeLio.Properties.Settings.Default.enableAlphaFirmwareVersions;

                // Filters by channel type and hardware revision. Alpha releases are removed unless
                // the enableAlphaFirmwareVersions setting is on.
                List<CWyBusFirmware> firmwareList = _firmwareList.FindAll(f => f.DeviceType == SelectedDevice.ChannelType);

                _availableFirmwareForDevice = firmwareList.FindAll(f => f.hwRevision == SelectedDevice.HardwareRevision);

                if (!showAlphaVersions)
                {
                    _availableFirmwareForDevice = _availableFirmwareForDevice.FindAll(f => f.Version.IsAlphaRelease == false);
                }

                // Sorts newest first, so index 0 holds the highest version, ranked with the same
                // alpha flag.
                _availableFirmwareForDevice.Sort(new CFwCompare(showAlphaVersions));



                // Any matching firmware enables the button, even when the device already runs that
                // version. The banner appears only when the top version is newer than the device's
                // firmware.
                if (_availableFirmwareForDevice.Count > 0)
                {
                    CWyBusFirmware highestVersion = _availableFirmwareForDevice[0];
                    btnFirmwareUpdate.IsEnabled = true;

                    if (highestVersion.Version.IsNewerThan(SelectedDevice.Firmware, showAlphaVersions))
                    {
                        SetPushInfo(String.Format("New version Available! Version " + highestVersion.Version + " (HardwareRevision " + highestVersion.hwRevision + ")"));

                    }
                }
            }
        }


        /// <summary>
        /// handleFirmwareUpdate sorts with this comparer; it relies only on IsNewerThan, called in
        /// both directions.
        /// </summary>
        private class CFwCompare : IComparer<CWyBusFirmware>
        {
            bool _alphaVersionsAllowed;

            public CFwCompare(bool alphaVersionsAllowed)
            {
                _alphaVersionsAllowed = alphaVersionsAllowed;
            }
            /// <summary>
            /// Equal versions compare as 0. It sorts newest first, so index 0 holds the highest
            /// version.
            /// </summary>
            public int Compare(CWyBusFirmware fw1, CWyBusFirmware fw2)
            {
                if (fw1.Version.IsNewerThan(fw2.Version, _alphaVersionsAllowed))
                {
                    return -1;
                }
                if (fw2.Version.IsNewerThan(fw1.Version, _alphaVersionsAllowed))
                {
                    return 1;
                }
                return 0;
            }
        }

        private void TrvDevices_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Resets the selection and both buttons first, so choosing anything that is not a
            // DeviceNode leaves them disabled.
            SelectedDevice = null;
            btnFirmwareUpdate.IsEnabled = false;
            btnSetNewAddress.IsEnabled = false;

            if (e.NewValue is DeviceNode node)
            {
                WyBusDevice selectedDevice = node.Device;

                SelectedDevice = selectedDevice;
                // The address button depends only on the PROGRAM_ADDRESS feature;
                // handleFirmwareUpdate decides the firmware button.
                if (selectedDevice.Supports(WyBusDeviceFeature.PROGRAM_ADDRESS))
                {
                    btnSetNewAddress.IsEnabled = true;
                }


                handleFirmwareUpdate();

            }
            else
            {
                HidePushInfo();
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            HidePushInfo();
        }

        private void BtnInfo_Click(object sender, RoutedEventArgs e)
        {
            GuiFunctions?.Info();
        }

        private void BtnListDevices_Click(object sender, RoutedEventArgs e)
        {
            GuiFunctions?.SearchDevices();
        }

        private void BtnSettings_Click(object sender, RoutedEventArgs e)
        {
            GuiFunctions?.Settings();
        }

        private void BtnHelp_Click(object sender, RoutedEventArgs e)
        {
            // Any exception from starting the external viewer is swallowed, so the help button
            // never brings down the view.
            try
            {
                System.Diagnostics.Process.Start("https://www.vendor.example/manuals/Manual%20Explorer.PDF");
                                                  
            }
            catch (Exception)
            {
                // pdf-reader issue?
            }
        }
    }
}
