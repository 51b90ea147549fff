/*
 * Drives a wizard-style WPF window for finding WyBus devices, sampling from them, updating their
 * firmware and changing their bus address. Initialize reads settings and command-line options.
 * SetState then moves through EState values: each builds a page, shows it in pnlView and wires its
 * Next, Back and Cancel callbacks to the next state. Slow work (bus creation, archive loading,
 * sampling start and stop, firmware update, address change) runs on pool threads through delegate
 * BeginInvoke. Those threads call SetState, which hops back to the UI thread. The fields _wyBus,
 * _firmwareList, _knownDevices and _selectedDevices, and the single _pageBusy and _pageDevices
 * pages, are shared by all of these steps.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using calsariaABOUTWpf;
using Calsaria.WyBus;
using Newtonsoft.Json;
using CommandLine;
using System.Windows.Threading;

namespace garbeLio
{
    /// <summary>
    /// Interaktionslogik für MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Signature for initWyBus, which the Init state starts with BeginInvoke so bus setup runs
        /// off the UI thread.
        /// </summary>
        private delegate void asynchInit();

        #region application identification etc.
        private String _applicationName = "garbeLio";
        /// <summary>
        /// Bundled archive found next to the executable. It stays null when no file matches
        /// _firmwareArchivePathPattern, and loadFirmwareFiles then logs that no embedded package
        /// exists.
        /// </summary>
        private String _firmwareArchivePath = null;
        /// <summary>
        /// Archive path chosen on the settings page or read from saved settings. Null means no
        /// local package, which changes what loadFirmwareFiles returns.
        /// </summary>
        private String _localFirmwarePackagePath = null;
        private String _firmwareArchivePathPattern = "calsariaDeviceFirmware_*.wyfz";
        /// <summary>
        /// Starts as a tail beginning with a backslash. Initialize prefixes the common application
        /// data folder, unless the Firmware command-line option replaces the whole path.
        /// </summary>
        private String _firmwareArchivePathUpdated = @"\calsariaDeviceFirmware.updated.wyfz";
        private String _applicationVersion = "";
        /// <summary>
        /// Read from settings in Initialize, it picks the bus log level in initWyBus and is changed
        /// through the About dialog.
        /// </summary>
        private bool _bIsTraceEnabled = false;
        #endregion variables for application

        #region state handling
        public enum EViewMode { ValueView, TreeView };
        /// <summary>
        /// Wizard steps handled by SetState. Each value maps to one page or one background action,
        /// and background threads move between them by calling SetState.
        /// </summary>
        private enum EState
        {
            AskAddKnownDevices,
            Init,
            SelectInterface,
            SelectProtocol,
            SearchDevices,
            DevicesView,
            SelectDevices,
            StartSampling,
            StartSamplingFailed,
            Sampling,
            StopSampling,
            FirmwareUpdateInfo,
            FirmwareUpdate,
            ChangeWyBusAddress,
            Settings,
            LoadFirmwareFiles
        }
        /// <summary>
        /// Current step, written only by SetState after it has reached the UI thread.
        /// </summary>
        private EState _state;
        #endregion state handling

        #region Page classes
        /// <summary>
        /// One busy page reused by Init, firmware loading, sampling start and stop, and firmware
        /// update; each of these sets its own info text before showing it.
        /// </summary>
        private Busy _pageBusy = new Busy("");
        /// <summary>
        /// Created once by createDevicesView and then kept, so the same page object and its
        /// GuiFunctions callbacks stay in use across states.
        /// </summary>
        private DevicesView _pageDevices = null;
        #endregion page classes

        #region wyBus data
        /// <summary>
        /// Created in initWyBus on a pool thread and null before that; every later step and page
        /// works with this one instance.
        /// </summary>
        private WyBus _wyBus;
        /// <summary>
        /// Devices to sample, set by the SelectDevices page or by initWyBus when channel selection
        /// is skipped; both the sampling start and the sampling stop read it.
        /// </summary>
        private List<WyBusDevice> _selectedDevices;
        private List<WyBusInterface> _selectedInterfaces = new List<WyBusInterface>();
        /// <summary>
        /// Union of the protocol choices offered by the selected interfaces, rebuilt in
        /// nextInInterface; a HashSet, so several interfaces adding the same choice leave one
        /// entry.
        /// </summary>
        private HashSet<SelectProtocol.EProtocolSelection> _protocolSelection = new HashSet<SelectProtocol.EProtocolSelection>();
        /// <summary>
        /// Ranges handed to the devices page for searching, either built directly in
        /// nextInInterface or taken from the protocol page.
        /// </summary>
        private List<ScanRange> _scanRanges = new List<ScanRange>();
        /// <summary>
        /// Devices to re-add at start, from saved JSON settings or the Devices command-line option,
        /// then narrowed on the AskAddKnownDevices page.
        /// </summary>
        private List<KnownDevice> _knownDevices = new List<KnownDevice>();
        /// <summary>
        /// Firmware gathered from all archives, with no two entries equal by ==; the same list
        /// object is shared with the devices and settings pages.
        /// </summary>
        private List<CWyBusFirmware> _firmwareList = new List<CWyBusFirmware>();
        #endregion wyBus data

        /// <summary>
        /// Set from the SkipChannelSelection option; it lets initWyBus go straight to sampling and
        /// shifts the progress scale.
        /// </summary>
        private bool _skipChannelSelect = false;
        private TimeSpan _samplingTimeSpan;
        private TimeSpan _memoryTimeSpan;
        private string _strIniFile = "";
        private string _strWyBusLogFile = "";
        /// <summary>
        /// Handed from the devices page's firmware-update callback to the FirmwareUpdateInfo page.
        /// </summary>
        private List<CWyBusFirmware> _availableFirmwareForDevice;
        /// <summary>
        /// Set by the Init page's Next handler; initWyBus checks it between devices and falls back
        /// to interface selection.
        /// </summary>
        private bool _initCanceled = false;
        /// <summary>
        /// With channel selection skipped, init progress stops at this value and __startSampling
        /// carries on from it toward 95, so one bar covers both steps.
        /// </summary>
        private const int initWithSkipMaxProgress = 60;

        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called once after construction. It sets up paths, finds firmware archives, reads known
        /// devices and command-line options, then enters the first wizard state.
        /// </summary>
        public void Initialize(string[] args)
        {
            Width = 850;
            Height = 600;
            _bIsTraceEnabled = Properties.Settings.Default.is_wybus_trace_on;

            FileVersionInfo fv = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            _applicationVersion = fv.FileVersion;
            Title = _applicationName + "  " + _applicationVersion;

            // Config lives under the common application data folder in CompanyName\ProductName,
            // both taken from the executable's version info.
            string sAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
                + @"\" + fv.CompanyName + @"\" + fv.ProductName;
            string sConfigDir = sAppDataPath + @"\config\";

            // The field begins with a backslash, so this gives the application data folder
            // followed by the updated archive file name.
            _firmwareArchivePathUpdated = sAppDataPath + _firmwareArchivePathUpdated;

            // If the folder cannot be created, the ini path stays empty and the error goes only to
            // the console. The bus is still built with that empty path.
            try
            {
                Directory.CreateDirectory(sConfigDir);
                _strIniFile = sConfigDir + @"wyBus.ini";
            }
            catch (Exception e)
            {
                _strIniFile = "";
                Console.WriteLine("ERROR: Create config directory failed. {0}", e.Message);
            }

            // Logs go under the common documents folder rather than application data. A failure
            // leaves the log path empty, as with the ini path.
            string sLogDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments)
                + @"\" + fv.CompanyName + @"\" + fv.ProductName + @"\log\";
            try
            {
                _strWyBusLogFile = sLogDir + @"wyBus_garbeLio.log";
                Directory.CreateDirectory(sLogDir);
            }
            catch (Exception e)
            {
                _strWyBusLogFile = "";
                Console.WriteLine("ERROR: Create log directory failed. {0}", e.Message);
            }

            // FwArchivePath
            string fwArchiveDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\deviceFirmware";
            // A missing deviceFirmware folder throws here. The error is printed and
            // _firmwareArchivePath stays null.
            try
            {
                string[] fwArchivePathes = Directory.GetFiles(fwArchiveDir, _firmwareArchivePathPattern);
                if (fwArchivePathes.Length != 0)
                {
                    // With several matching files, the last entry of the returned array is used.
                    _firmwareArchivePath = fwArchivePathes.Last();
                }
            }
            catch (Exception)
            {
                Console.WriteLine("ERROR: Embedded firmware package NOT found: Path:{0}, Pattern: {1}", fwArchiveDir, _firmwareArchivePathPattern);
            }

            // Local FwArchivePath
            string localFwArchivePath = Properties.Settings.Default.localFirmwareArchivePath;
            // An empty setting counts as no local package and keeps _localFirmwarePackagePath
            // null.
            if (localFwArchivePath != null && localFwArchivePath != "")
            {
                _localFirmwarePackagePath = localFwArchivePath;
            }


            // Already known devices
            string knownDevices = (string)Properties.Settings.Default["knownDevices"];
            // A reader or serialization error leaves the field at its initial empty list. A result
            // of null is turned back into an empty list just below.
            try
            {
                _knownDevices = JsonConvert.DeserializeObject<List<KnownDevice>>(knownDevices);
            }
            catch (JsonReaderException e) { }
            catch (JsonSerializationException e) { }

            if (_knownDevices == null)
            {
                _knownDevices = new List<KnownDevice>();
            }

            // The command line can skip channel selection, can point to a different updated
            // firmware package, can allow alpha firmware and can name the devices to add.
            Parser.Default.ParseArguments<Options>(args)
                .WithParsed<Options>(o =>
                {
                    _skipChannelSelect = o.SkipChannelSelection;
                    if (o.Firmware != null)
                    {
                        _firmwareArchivePathUpdated = o.Firmware;
                    }
                    if (o.AlphaFwAllowed)
                    {
                        // For this run only: not dirty, so a later Save does not store it.
                        Properties.Settings.Default.enableAlphaFirmwareVersions = true;
                        Properties.Settings.Default.PropertyValues["enableAlphaFirmwareVersions"].IsDirty = false;
                    }
                    if (o.Devices != null)
                    {
                        // Replaces any saved list, and each comma-separated entry serves as both
                        // name and URL, so "a,b" gives two devices named a and b.
                        _knownDevices = o.Devices.Split(',').Select(url => new KnownDevice(null) { Name = url, Url = url }).ToList();
                    }
                });

            // Any known device, saved or from the command line, first brings up the page asking
            // which to re-add; otherwise bus setup starts at once.
            if (_knownDevices != null && _knownDevices.Count > 0)
            {
                SetState(EState.AskAddKnownDevices);
            }
            else
            {
                SetState(EState.Init);
            }
        }

        /// <summary>
        /// Adds the firmware unless an entry already compares equal with ==, logging either
        /// outcome. It needs _wyBus to exist because it logs through it.
        /// </summary>
        private void addFirmware(CWyBusFirmware firmware)
        {
            if (_firmwareList.FindAll(f => f == firmware).Count == 0)
            {
                _firmwareList.Add(firmware);
                _wyBus.LogInfo("Device firmware loaded. Device: " + firmware.DeviceTypeName
                                    + ", Hw: " + firmware.hwRevision
                                    + ", Version: " + firmware.Version);
            }
            else
            {
                _wyBus.LogDebug("Device firmware duplicate. Device: " + firmware.DeviceTypeName
                                    + ", Version: " + firmware.Version);
            }
        }
        /// <summary>
        /// Opens a zip archive and loads each entry whose name ends in .wyf, in any case, as
        /// firmware text through the bus. Returns false without touching errorString when the file
        /// does not exist, and false with a message when the archive cannot be read. A single bad
        /// entry only sets errorString and is logged. Later entries still load and the method still
        /// returns true, so errorString can be set on success.
        /// </summary>
        private bool loadFwArchive(string fwArchivePath, ref string errorString)
        {
            if (File.Exists(fwArchivePath) == false)
            {
                return false;
            }
            try
            {
                using (ZipArchive archive = ZipFile.OpenRead(fwArchivePath))
                {
                    foreach (var entry in archive.Entries)
                    {
                        if (entry.FullName.EndsWith(".wyf", StringComparison.OrdinalIgnoreCase))
                        {
                            using (var wyfStream = entry.Open())
                            {
                                // The whole entry is read as text and handed to LoadFirmwareBuffer
                                // as one string.
                                var wyfContent = new StreamReader(wyfStream).ReadToEnd();
                                try
                                {
                                    CWyBusFirmware fw = _wyBus.LoadFirmwareBuffer(wyfContent);
                                    addFirmware(fw);
                                }
                                catch (WyBusException e)
                                {
                                    errorString =
                                    $"Load firmware {entry.FullName} failed with error {e.ErrorCode}";
                                    _wyBus.LogError(errorString);
                                }
                            }
                        }
                    }
                }
                return true;
            }
            catch (FileNotFoundException e)
            {
                errorString = $"No calsaria firmware archive found: Path: {fwArchivePath}";
                _wyBus.LogError(errorString);
            }
            catch (DirectoryNotFoundException e)
            {
                errorString = $"No calsaria firmware archive found: Path: {fwArchivePath}";
                _wyBus.LogError(errorString);
            }
            catch (InvalidDataException e)
            {
                errorString = $"Calsaria firmware archive has invalid data: Path: {fwArchivePath}";
                _wyBus.LogError(errorString);
            }
            return false;
        }

        /// <summary>
        /// Archives load in this order: the local package, then the updated package, then the
        /// bundled package. Only the local package's success and error text are returned to the
        /// caller, or without a local package the updated package's success. Other failures are
        /// only logged.
        /// </summary>
        public bool loadFirmwareFiles(ref string errorString)
        {
            // Catches the error text of the updated and bundled archives, which is then dropped,
            // so only the local archive's error reaches the caller.
            string dummyErrorString = "";
            bool localFwArchiveLoaded = false;

            if (_localFirmwarePackagePath != null)
            {
                if (loadFwArchive(_localFirmwarePackagePath, ref errorString))
                {
                    localFwArchiveLoaded = true;
                    _wyBus.LogInfo("local firmware archive {0} loaded", _localFirmwarePackagePath);
                }
                else
                {
                    _wyBus.LogInfo("local firmware archive {0} load failed", _localFirmwarePackagePath);
                }
            }

            // Runs even after a local package has loaded, so firmware from several archives can
            // end up in _firmwareList.
            if (loadFwArchive(_firmwareArchivePathUpdated, ref dummyErrorString))
            {
                // Counts as success only when there is no local path. No local path plus a working
                // load gives true; a local path that failed stays false even if this load works.
                localFwArchiveLoaded |= _localFirmwarePackagePath == null;
                _wyBus.LogInfo("Firmware archive {0} loaded", _firmwareArchivePathUpdated);
            }
            else
            {
                _wyBus.LogInfo("Firmware archive {0} load failed", _firmwareArchivePathUpdated);
            }

            // The bundled archive loads last; addFirmware skips anything equal to firmware already
            // taken from the earlier archives.
            if (_firmwareArchivePath != null)
            {
                if (loadFwArchive(_firmwareArchivePath, ref dummyErrorString))
                {
                    _wyBus.LogInfo("Firmware archive {0} loaded", _firmwareArchivePath);
                }
                else
                {
                    _wyBus.LogInfo("Firmware archive {0} load failed", _firmwareArchivePath);
                }
            }
            else
            {
                _wyBus.LogError("NO embedded firmware package available");
            }

            return localFwArchiveLoaded;
        }

        #region view update
        private void setStatusInfo(String info)
        {
            lblStatus.Content = info;
        }

        /// <summary>
        /// Wraps a page in a View that carries the wizard button callbacks, then replaces whatever
        /// pnlView shows. Null is passed where a state has no handler for a button.
        /// </summary>
        private void SetWizardView(ViewBase pg, string infoText, ViewBase.onNextClick onNext, ViewBase.onBackClick onBack, ViewBase.onCancelClick onCancel)
        {
            View view = new View(pg, onNext, onBack, onCancel);
            DockPanel.SetDock(view, Dock.Top);
            pnlView.Children.Clear();
            pnlView.Children.Add(view);
            setStatusInfo(infoText);
        }

        /// <summary>
        /// Shows a page without wizard callbacks; used for the devices page, which carries its own
        /// commands through GuiFunctions.
        /// </summary>
        private void SetView(Canvas pg, string infoText)
        {
            DockPanel.SetDock(pg, Dock.Top);
            pnlView.Children.Clear();
            pnlView.Children.Add(pg);
            setStatusInfo(infoText);
        }
        #endregion view update

        #region dummy delegates for async error info
        /// <summary>
        /// These delegate types let methods be started with BeginInvoke so they run on a pool
        /// thread instead of the UI thread.
        /// </summary>
        private delegate void progress(int progress);
        private delegate void asynchStartSampling();
        private delegate void loadFirmwareArchive();
        private delegate void asynchStopSampling();
        private delegate void asynchFirmwareUpdate(CWyBusFirmware selectedFirmware);
        private delegate void asynchChangeWyBusAddress(WyBusDevice selectedDevice, int newAddress);
        private delegate void loadLocalFirmwareArchive(string fwArchivePath);
        #endregion dummy delegates for async error info

        #region state change
        /// <summary>
        /// Builds the protocol choices offered for the chosen interfaces. When none apply, it
        /// builds the scan ranges here and skips the protocol page.
        /// </summary>
        private void nextInInterface(SelectInterfaces pageSelectInterfaces)
        {
            _selectedInterfaces = pageSelectInterfaces.SelectedInterfaces;
            // Cleared first so choices from an earlier pass through the wizard do not linger.
            _protocolSelection.Clear();

            // Example: a USB_A5 and an RS485 interface together give Ext, Std and Raw, with the
            // RS485 Std merging into the USB one.
            foreach (var selectedInterface in _selectedInterfaces)
            {
                switch (selectedInterface.PortType)
                {
                    case WyBusSerialPortType.SERIAL_PORT_USB_VA6:
                    case WyBusSerialPortType.SERIAL_PORT_USB_A5:
                    case WyBusSerialPortType.SERIAL_PORT_USB_A5c:
                    case WyBusSerialPortType.SERIAL_PORT_USB_C3:
                    case WyBusSerialPortType.SERIAL_PORT_USB_V5:
                    case WyBusSerialPortType.SERIAL_PORT_USB_CUST10:
                        {
                            _protocolSelection.Add(SelectProtocol.EProtocolSelection.Ext);
                            _protocolSelection.Add(SelectProtocol.EProtocolSelection.Std);
                            _protocolSelection.Add(SelectProtocol.EProtocolSelection.Raw);
                        }
                        break;
                    case WyBusSerialPortType.SERIAL_PORT_RS485:
                        {
                            _protocolSelection.Add(SelectProtocol.EProtocolSelection.Std);
                        }
                        break;
                    case WyBusSerialPortType.SERIAL_PORT_BLUETOOTH:
                        {
                            _protocolSelection.Add(SelectProtocol.EProtocolSelection.Ext);
                            _protocolSelection.Add(SelectProtocol.EProtocolSelection.Std);
                        }
                        break;
                    case WyBusSerialPortType.SERIAL_PORT_HID:
                        _protocolSelection.Add(SelectProtocol.EProtocolSelection.Ext);
                        _protocolSelection.Add(SelectProtocol.EProtocolSelection.Std);
                        break;
                    case WyBusSerialPortType.SERIAL_PORT_UDP:
                        {
                            _protocolSelection.Add(SelectProtocol.EProtocolSelection.Ext);
                            _protocolSelection.Add(SelectProtocol.EProtocolSelection.Raw);
                        }
                        break;
                    case WyBusSerialPortType.SERIAL_PORT_CUST4:
                        {
                            _protocolSelection.Add(SelectProtocol.EProtocolSelection.Ext);
                            _protocolSelection.Add(SelectProtocol.EProtocolSelection.Std);
                        }
                        break;
                    case WyBusSerialPortType.SERIAL_PORT_EMULATOR:
                        //Used only for emulator firware update, no scanning supported
                        break;
                }
            }

            // Reached when every selected interface is of a type that adds no choice, such as
            // simulator, transparent, SMARTEC_RT or emulator ports.
            if (_protocolSelection.Count == 0)
            {
                // Each such interface gets fixed ranges by port type. SMARTEC_RT gets one extern
                // and one transparent range, TRANSPARENT one transparent, SIMULATOR one standard.
                // An emulator adds none, so an emulator alone leads to a search with no ranges.
                _scanRanges.Clear();
                foreach (var selectedInterface in _selectedInterfaces)
                {
                    if (selectedInterface.PortType == WyBusSerialPortType.SERIAL_PORT_SMARTEC_RT)
                    {
                        _scanRanges.Add(new ScanRange(0, 0, WyBusProtocolType.PROTOCOL_EXTERN, new string[] { selectedInterface.URL }));
                        _scanRanges.Add(new ScanRange(0, 0, WyBusProtocolType.PROTOCOL_TRANSPARENT, new string[] { selectedInterface.URL }));
                    }
                    if (selectedInterface.PortType == WyBusSerialPortType.SERIAL_PORT_TRANSPARENT)
                    {
                        _scanRanges.Add(new ScanRange(0, 0, WyBusProtocolType.PROTOCOL_TRANSPARENT, new string[] { selectedInterface.URL }));
                    }
                    if (selectedInterface.PortType == WyBusSerialPortType.SERIAL_PORT_SIMULATOR)
                    {
                        _scanRanges.Add(new ScanRange(0, 0, WyBusProtocolType.PROTOCOL_STANDARD, new string[] { selectedInterface.URL }));
                    }
                }
                SetState(EState.SearchDevices);
            }
            else
            {
                SetState(EState.SelectProtocol);
            }
        }

        /// <summary>
        /// Takes the ranges the protocol page built and starts the search on the devices page.
        /// </summary>
        private void nextSearchDevices(SelectProtocol pageSelectProtocol)
        {
            _scanRanges = pageSelectProtocol.GetScanRanges();
            SetState(EState.SearchDevices);
        }

        /// <summary>
        /// Builds the devices page once and wires its GuiFunctions callbacks to wizard states. On
        /// later calls it only calls handleFirmwareUpdate on the existing page.
        /// </summary>
        private void createDevicesView()
        {
            if (_pageDevices != null)
            {
                _pageDevices.handleFirmwareUpdate();
            }
            else
            {
                GuiFunctions guiFunctions = new GuiFunctions();
                // These callbacks turn devices-page commands into state changes. The firmware
                // callback stores the offered firmware list first, because the FirmwareUpdateInfo
                // state reads it.
                guiFunctions._samplingView = delegate ()
                {
                    SetState(EState.SelectDevices);
                };
                guiFunctions._firmwareUpdate = delegate (WyBusDevice dev, List<CWyBusFirmware> availableFirmwareForDevice)
                {
                    _availableFirmwareForDevice = availableFirmwareForDevice;
                    SetState(EState.FirmwareUpdateInfo);
                };
                guiFunctions._wyBusAddress = delegate (WyBusDevice dev)
                {
                    SetState(EState.ChangeWyBusAddress);
                };
                guiFunctions._info = delegate ()
                {
                    ShowAbout();
                };
                guiFunctions._exit = delegate ()
                {
                    Application.Current.Shutdown();
                };
                guiFunctions._searchDevices = delegate ()
                {
                    SetState(EState.SelectInterface);
                };
                guiFunctions._searchDevicesFinished = delegate ()
                {
                    SetState(EState.DevicesView);
                };
                guiFunctions._settings = delegate ()
                {
                    SetState(EState.Settings);
                };

                // Gets the shared bus and firmware list, so firmware loaded later through Settings
                // reaches this page through the same list.
                _pageDevices = new DevicesView(_wyBus, _firmwareList);
                _pageDevices.GuiFunctions = guiFunctions;
            }
        }

        /// <summary>
        /// Enters a wizard state: records it, builds and shows its page and may start background
        /// work. Calls from other threads go to the UI thread through Dispatcher.Invoke, which
        /// waits until the state is set, so code after SetState on a background thread sees the new
        /// page.
        /// </summary>
        private void SetState(EState newState)
        {
            if (this.Dispatcher.CheckAccess() == false)
            {
                this.Dispatcher.Invoke(() =>
                {
                    SetState(newState);
                });
                return;
            }

            _state = newState;
            switch (_state)
            {
                case EState.StopSampling:
                    {
                        // The background stop starts before the busy page is shown; __stopSampling
                        // ends with SetState(DevicesView).
                        stopSampling();
                        _pageBusy.setInfo("Stop sampling ...");
                        SetWizardView
                        (
                            _pageBusy
                            , "Disconnecting devices ..."
                            , null
                            , null
                            , null);
                    }
                    break;
                case EState.LoadFirmwareFiles:
                    {
                        // Loading runs in the background and ends in the devices view, where the
                        // outcome appears as a push message.
                        startLoadFwArchive();
                        SetWizardView
                        (
                            _pageBusy
                            , "Load firmware files ..."
                            , null
                            , null
                            , null);
                    }
                    break;
                case EState.Settings:
                    {
                        // The page is given the current archive paths and the loaded firmware
                        // list.
                        var pageSettings = new Settings(_wyBus, _firmwareArchivePathUpdated, _localFirmwarePackagePath, _firmwareList);
                        SetWizardView
                        (
                            pageSettings
                            , "Settings"
                            , delegate ()
                            {
                                // A local path set on the page, or an updated archive, triggers a
                                // reload, and the path is then saved only after a successful load
                                // in __loadFwArchiveAsync. Otherwise the path is null and is saved
                                // at once.
                                _localFirmwarePackagePath = pageSettings.LocalFirmwareArchivePath;
                                if (pageSettings.FirmwareArchiveUpdated || _localFirmwarePackagePath != null)
                                {
                                    SetState(EState.LoadFirmwareFiles);
                                }
                                else
                                {
                                    Properties.Settings.Default.localFirmwareArchivePath = _localFirmwarePackagePath;
                                    Properties.Settings.Default.Save();
                                    SetState(EState.DevicesView);
                                }
                            }
                            , delegate ()
                            {
                                SetState(EState.DevicesView);
                            }
                            , delegate ()
                            {
                                SetState(EState.DevicesView);
                            }
                        );
                    }
                    break;
                case EState.ChangeWyBusAddress:
                    {
                        // Uses the devices page's current selection, which is read again when Next
                        // is pressed.
                        var pageChngWyBusAddress = new ChangeWyBusAddress(_wyBus, _pageDevices.SelectedDevice);
                        SetWizardView(pageChngWyBusAddress
                            , "Change WyBus-Address"
                            , delegate ()
                            {
                                // The devices page is shown first and the change runs in the
                                // background; its outcome appears there as a push message.
                                SetState(EState.DevicesView);
                                startChangeWyBusAddress(_pageDevices.SelectedDevice, pageChngWyBusAddress.NewAddress);
                            }
                            , delegate ()
                            {
                                SetState(EState.DevicesView);
                            }
                            , delegate ()
                            {
                                SetState(EState.DevicesView);
                            }
                        );
                    }
                    break;
                case EState.FirmwareUpdateInfo:
                    {
                        var pageFwView = new firmwareUpdateView(_wyBus, _pageDevices.SelectedDevice, _availableFirmwareForDevice);
                        SetWizardView
                        (
                            pageFwView
                            , "Firmware update"
                            , delegate ()
                            {
                                // The busy page is set up before the update begins, and
                                // OnWyBusFwUpdateProgress then drives its progress.
                                SetState(EState.FirmwareUpdate);
                                startFwUpdate(pageFwView.SelectedFirmware);
                            }
                            , delegate ()
                            {
                                SetState(EState.DevicesView);
                            }
                            , delegate ()
                            {
                                SetState(EState.DevicesView);
                            }
                        );
                    }
                    break;
                case EState.FirmwareUpdate:
                    {
                        _pageBusy.setInfo("Updating Firmware ...");
                        // Clears progress text left from an earlier busy step.
                        _pageBusy.setProgressText("");
                        SetWizardView
                        (
                            _pageBusy
                            , "Updating Firmware ..."
                            , null
                            , null
                            , null
                        );
                    }
                    break;
                case EState.DevicesView:
                    {
                        createDevicesView();
                        SetView(_pageDevices, "Devices");
                    }
                    break;
                case EState.SearchDevices:
                    {
                        // The page must exist before the search starts, since the first search
                        // builds it here.
                        createDevicesView();
                        _pageDevices.SearchDevices(_scanRanges);
                        SetView(_pageDevices, "Searching Devices");
                    }
                    break;
                case EState.SelectDevices:
                    {
                        var pageSelectDevices = new selectDevices(_wyBus);
                        SetWizardView
                        (
                            pageSelectDevices
                            , "Select Devices"
                            , delegate ()
                            {
                                // The chosen channels become the device list used by both sampling
                                // start and stop.
                                _selectedDevices = pageSelectDevices.SelectedChannels;
                                SetState(EState.StartSampling);
                            }
                            , delegate ()
                            {
                                SetState(EState.DevicesView);
                            }
                            , null
                        );
                    }
                    break;
                case EState.StartSampling:
                    {
                        // Connecting runs in the background; __startSampling then moves on to
                        // Sampling or StartSamplingFailed.
                        startSampling();
                        _pageBusy.setInfo("Start sampling");
                        SetWizardView
                        (
                            _pageBusy
                            , "Connecting devices ..."
                            , null
                            , null
                            , null
                        );
                    }
                    break;
                case EState.StartSamplingFailed:
                    {
                        // Sampling started on its own at init has no device view yet.
                        createDevicesView();
                        _pageDevices.SetPushInfo("Start Sampling has failed!");
                        // Returns to device selection so the user can pick devices again.
                        SetState(EState.SelectDevices);
                    }
                    break;
                case EState.Sampling:
                    {
                        // The Back handler is the only one given, and it stops sampling.
                        var samplingView = new samplingView(_wyBus, _selectedDevices);
                        SetWizardView
                        (
                            samplingView
                            , ""
                            , null
                            , delegate ()
                            {
                                SetState(EState.StopSampling);
                            }
                            , null
                        );
                    }
                    break;
                case EState.SelectInterface:
                    {
                        var pageSelectInterfaces = new SelectInterfaces(_wyBus);
                        SetWizardView
                        (
                            pageSelectInterfaces
                            , "Select interface(s) to scan"
                            , delegate ()
                            {
                                nextInInterface(pageSelectInterfaces);
                            }
                            , _pageDevices == null
                                ?
                                (ViewBase.onBackClick)null
                                :
                                delegate ()
                                {
                                    SetState(EState.DevicesView);
                                }
                            , null
                        );
                    }
                    break;
                case EState.SelectProtocol:
                    {
                        var pageSelectProtocol = new SelectProtocol(_selectedInterfaces, _protocolSelection);
                        SetWizardView
                        (
                            pageSelectProtocol
                            , "Select protocol to scan"
                            , delegate ()
                            {
                                nextSearchDevices(pageSelectProtocol);
                            }
                            , delegate ()
                            {
                                // Back returns to interface choice, where nextInInterface rebuilds
                                // the protocol set.
                                SetState(EState.SelectInterface);
                            }
                            , null
                        );
                    }
                    break;
                case EState.Init:
                    {
                        // initWyBus runs on a pool thread; the busy page's Next handler given
                        // below acts as cancel.
                        new asynchInit(initWyBus).BeginInvoke(null, null);
                        _pageBusy.setInfo("Initialize WyBus ...");
                        SetWizardView
                        (
                            _pageBusy
                            , "Inizialize ..."
                            , delegate ()
                            {
                                // The flag stops the known-device loops in initWyBus, and Cancel
                                // is passed on to the bus.
                                _initCanceled = true;
                                _wyBus.Cancel();
                            }
                            , null
                            , null
                        );
                    }
                    break;
                case EState.AskAddKnownDevices:
                    {
                        var pageAskAddKnown = new askAddKnown(_knownDevices);
                        SetWizardView(pageAskAddKnown
                            , "Adding known devices?"
                            , delegate ()
                            {
                                // Only the devices picked on the page are re-added by initWyBus.
                                _knownDevices = pageAskAddKnown.SelectedDevices;
                                SetState(EState.Init);
                            }
                            , null
                            , null
                        );
                    }
                    break;
            }
        }

        #endregion state change

        #region state method calls

        /// <summary>
        /// Runs on a pool thread: creates the bus, loads firmware, re-adds known devices, then
        /// picks the next state. With SkipChannelSelection and every known device back as a
        /// measuring device, it goes straight to sampling. Otherwise it goes to the devices view if
        /// known devices exist, else to interface selection.
        /// </summary>
        private void initWyBus()
        {
            _pageBusy.setProgress(1); // for the animation being displayed properly
            // Buttons stay off while the bus is created and firmware loads. The Init page's
            // handler calls _wyBus.Cancel, and _wyBus is only assigned below.
            _pageBusy.SetButtonsEnable(false, false, false);

            // The same level is passed for both log level arguments.
            WyBusLogLevel logLevel = _bIsTraceEnabled ? WyBusLogLevel.WYBUS_LOG_TRACE : WyBusLogLevel.WYBUS_LOG_DEBUG;
            _wyBus = new WyBus(_strIniFile
                    , _strWyBusLogFile
                    , 1024
                    , 200
                    , "garbeLio"
                    , logLevel
                    , logLevel
                    , PortDetectionType.MANUAL);

            // Runs on the UI thread, so CurrentDispatcher there is the window's dispatcher, which
            // the bus is given for its events.
            Dispatcher.Invoke(() =>
            {
                _wyBus.EventDispatcher = Dispatcher.CurrentDispatcher;
            });

            _pageBusy.setInfo("Loading firmware files...");
            string errorString = "";
            // Failures are only logged inside loadFirmwareFiles, and init continues either way.
            loadFirmwareFiles(ref errorString);
            _pageBusy.SetButtonsEnable(true, false, false);

            _pageBusy.setProgress(20); // Value between 0 and 100 (percentage)

            // Device adding fills the bar from 20 up to lastValue. With 3 known devices and no
            // skipping it shows 46, 73, 100; with skipping it shows 33, 46, 60.
            int lastValue = _skipChannelSelect ? initWithSkipMaxProgress : 100;

            List<WyBusMeasuringDevice> reinitializedDevices = new List<WyBusMeasuringDevice>();

            if (_knownDevices.Count > 0)
            {
                _pageBusy.setInfo("Find known devices...");

                int cnt = 0;
                foreach (KnownDevice kd in _knownDevices)
                {
                    if (_initCanceled)
                    {
                        SetState(EState.SelectInterface);
                        return;
                    }

                    _pageBusy.setProgressText(string.Format("Add device {0}    {1}/{2}", kd.Name, cnt+1, _knownDevices.Count));
                    try
                    {
                        // A device that fails to add is passed over without a message; the second
                        // loop keeps only devices that GetDevice returns as measuring devices.
                        _wyBus.AddDevice(kd.Url);
                    }
                    catch (WyBusException)
                    {
                    }
                    cnt++;
                    _pageBusy.setProgress(20 + (lastValue-20)*cnt/_knownDevices.Count);
                }

                // A second pass asks the bus for each URL and keeps only measuring devices.
                foreach (KnownDevice kd in _knownDevices)
                {
                    if (_initCanceled)
                    {
                        SetState(EState.SelectInterface);
                        return;
                    }
                    WyBusDevice device = _wyBus.GetDevice(kd.Url);
                    if (device is WyBusMeasuringDevice)
                    {
                        reinitializedDevices.Add(device as WyBusMeasuringDevice);
                    }
                }

            }
            if (_initCanceled)
            {
                SetState(EState.SelectInterface);
                return;
            }

            // The counts must match. If even one known device was not added or is not a measuring
            // device, skipping is not used and the devices view is shown instead.
            if (_skipChannelSelect && reinitializedDevices.Count == _knownDevices.Count)
            {
                _selectedDevices = reinitializedDevices.Cast<WyBusDevice>().ToList();
                SetState(EState.StartSampling);
            }
            else
            {
                if (_knownDevices.Count > 0)
                {
                    SetState(EState.DevicesView);
                }
                else
                {
                    SetState(EState.SelectInterface);
                }
            }
        }

        /// <summary>
        /// Runs __startSampling on a pool thread so connecting does not block the UI.
        /// </summary>
        private void startSampling()
        {
            new asynchStartSampling(__startSampling).BeginInvoke(null, null);
        }

        private void __startSampling()
        {
            // Fixed sampling and memory spans, passed to StartSampling below.
            _samplingTimeSpan = TimeSpan.FromMilliseconds(1000);
            _memoryTimeSpan = TimeSpan.FromMilliseconds(4000);

            // Starts at 1, or at 60 after an init with skipping, continuing the init bar.
            int startValue = _skipChannelSelect ? initWithSkipMaxProgress : 1;
            _pageBusy.setProgress(startValue); // Value between 0 and 100 (percentage)

            // Only measuring devices are connected and sampled; other entries in _selectedDevices
            // are left out.
            List<WyBusMeasuringDevice> measuringDevices = _selectedDevices.Where(d => d.IsMeasuringDevice).Cast<WyBusMeasuringDevice>().ToList();
            _pageBusy.setProgressText("Connect devices");

            int cnt = 1;
            foreach (WyBusMeasuringDevice measuringDevice in measuringDevices)
            {
                _pageBusy.setProgressText(string.Format("Connect device {0}    {1}/{2}", measuringDevice.Name, cnt, _selectedDevices.Count));
                try
                {
                    // A failed connect is logged and the loop goes on; sampling is still started
                    // with every measuring device.
                    measuringDevice.Connect();
                }
                catch (WyBusException ex)
                {
                    _wyBus.LogError("Connecting device {0} failed with error {1}", measuringDevice.Name, ex.ErrorCode);
                }

                // Example: starting at 60 with 2 selected devices, the bar shows 77 and then 95
                // before StartSampling.
                _pageBusy.setProgress(startValue + (95 - startValue) * cnt / _selectedDevices.Count);
                cnt++;
            }

            _pageBusy.setProgressText("Start sampling");

            try
            {
                _wyBus.StartSampling(WyBusValueType.VALUE, _samplingTimeSpan, _memoryTimeSpan, measuringDevices.ToArray());
            }
            catch (WyBusException ex)
            {
                _wyBus.LogError("Start sampling failed with error {0}", ex.ErrorCode);
                // On failure the devices page shows a message and device selection opens again.
                SetState(EState.StartSamplingFailed);
                return;
            }

            SetState(EState.Sampling);
        }

        private void stopSampling()
        {
            new asynchStopSampling(__stopSampling).BeginInvoke(null, null);
        }

        /// <summary>
        /// Stops sampling, then disconnects each measuring device. Failures are logged and the
        /// method carries on, ending in the devices view.
        /// </summary>
        private void __stopSampling()
        {
            _pageBusy.setProgressText("Stop sampling");
            _pageBusy.setProgress(5); // Value between 0 and 100 (percentage)
            try
            {
                _wyBus.StopSampling();
            }
            catch (WyBusException ex)
            {
                _wyBus.LogError("Stop sampling has failed with error: {0}", ex.ErrorCode);
            }

            _pageBusy.setProgress(10); // Value between 0 and 100 (percentage)
            _pageBusy.setProgressText("Disconnect devices");
            int cnt = 1;

            foreach (WyBusMeasuringDevice measuringDevice in _selectedDevices.Where(d => d.IsMeasuringDevice).Cast<WyBusMeasuringDevice>())
            {
                _pageBusy.setProgressText(string.Format("Disconnect device {0}", measuringDevice.Name));
                try
                {
                    measuringDevice.Disconnect();
                }
                catch (WyBusException ex)
                {
                    _wyBus.LogError("Disconnect device {0} has failed with error: {1}", measuringDevice.Name, ex.ErrorCode);
                }
                // Disconnecting fills the bar from 10 to 100. With 4 selected devices it shows 32,
                // 55, 77, 100.
                _pageBusy.setProgress(10 + 90 * cnt / _selectedDevices.Count);
                cnt++;
            }
            SetState(EState.DevicesView);
        }

        private void startLoadFwArchive()
        {
            _pageBusy.setInfo("Loading firmware files...");
            _pageBusy.setProgressText("");
            new loadFirmwareArchive(__loadFwArchiveAsync).BeginInvoke(null, null);
        }

        private void __loadFwArchiveAsync()
        {
            string errorString = "";
            // SetState waits for the UI thread, so the devices page exists before the push message
            // is set.
            bool result = loadFirmwareFiles(ref errorString);
            SetState(EState.DevicesView);
            if (result)
            {
                // Names the local package if there is one, else the updated one. The local path
                // setting is saved only on this success branch.
                _pageDevices.SetPushInfo(String.Format("Firmware package {0} successfully loaded", _localFirmwarePackagePath ?? _firmwareArchivePathUpdated));
                Properties.Settings.Default.localFirmwareArchivePath = _localFirmwarePackagePath;
                Properties.Settings.Default.Save();
            }
            else
            {
                _pageDevices.SetPushInfo(String.Format("Loading firmware package has failed: {0}", errorString));
            }
        }
        private void startFwUpdate(CWyBusFirmware selectedFirmware)
        {
            new asynchFirmwareUpdate(__startFwUpdate).BeginInvoke(selectedFirmware, null, null);
        }
        /// <summary>
        /// The progress handler is added for this update and removed in OnFwUpdateComplete, which
        /// the bus calls when the update ends.
        /// </summary>
        private void __startFwUpdate(CWyBusFirmware selectedFirmware)
        {
            _wyBus.OnProgressUpdate += OnWyBusFwUpdateProgress;
            _wyBus.firmwareUpdateAsync(OnFwUpdateComplete, _pageDevices.SelectedDevice, selectedFirmware);
        }
        /// <summary>
        /// Shows percent progress on the busy page. For 2PRESSURE, 3DIFF and 3PRESSURE channel
        /// types it asks for a power cycle at 5 percent or less and warns against interruption
        /// above that. Example: a 3DIFF device at 3 percent shows the power-cycle notice, and at 40
        /// the three warning lines; other types show no text.
        /// </summary>
        private void OnWyBusFwUpdateProgress(int progress)
        {
            if (_pageBusy != null)
            {
                bool isPowerCycleForFwUpdateNeeded = false;
                if (_pageDevices.SelectedDevice != null)
                {
                    isPowerCycleForFwUpdateNeeded =
                        (_pageDevices.SelectedDevice.ChannelType == WyBusChannelType.CHANNEL_TYPE_2PRESSURE)
                        || (_pageDevices.SelectedDevice.ChannelType == WyBusChannelType.CHANNEL_TYPE_3DIFF)
                        || (_pageDevices.SelectedDevice.ChannelType == WyBusChannelType.CHANNEL_TYPE_3PRESSURE);
                }
                if (progress <= 5 && isPowerCycleForFwUpdateNeeded)
                {
                    _pageBusy.ShowDevicePowerCycle = true;
                    _pageBusy.setProgressText("Power off device and reconnect again");
                }
                else
                {
                    if (isPowerCycleForFwUpdateNeeded)
                    {
                        _pageBusy.setProgressText("- Do NOT disconnect the device" + Environment.NewLine
                        + "- Do NOT turn off the device" + Environment.NewLine
                        + "- Do NOT close the application");
                    }
                    else
                    {
                        _pageBusy.setProgressText("");
                    }
                    _pageBusy.ShowDevicePowerCycle = false;
                }
                _pageBusy.setProgress(progress);
            }
        }

        private void OnFwUpdateComplete(int result)
        {
            // Removing the handler keeps handlers from piling up, since each update adds one in
            // __startFwUpdate.
            _wyBus.OnProgressUpdate -= OnWyBusFwUpdateProgress;
            // The device view is shown first, with the devices read again so the new version is
            // listed, and then the result message appears on it.
            SetState(EState.DevicesView);
            _pageDevices.UpdateDevices();
            // A zero result counts as success, anything else as failure.
            if (result != 0)
            {
                _pageDevices.SetPushInfo("ERROR: Firmware update has FAILED");
            }
            else
            {
                _pageDevices.SetPushInfo("Firmware update successfully done");
            }
        }

        private void startChangeWyBusAddress(WyBusDevice selectedDevice, int newWyBusAddress)
        {
            new asynchChangeWyBusAddress(__startChangeWyBusAddress).BeginInvoke(selectedDevice, newWyBusAddress, null, null);
        }

        /// <summary>
        /// Checks that the device can take a new address and that none already answers at it. It
        /// then sets the address, restarts the device, reads the device list again and stores it as
        /// known devices. Any WyBusException in those steps gives one failure message.
        /// </summary>
        private void __startChangeWyBusAddress(WyBusDevice selectedDevice, int newWyBusAddress)
        {
            WyBusMeasuringDevice measuringDevice = selectedDevice as WyBusMeasuringDevice;
            if (measuringDevice == null)
            {
                _pageDevices.SetPushInfo("ERROR: Device not supported!");
                return;
            }

            // check if new address is already in use
            WyBusDevice newAddressUsedDevice = _wyBus.GetDevice(newWyBusAddress);
            // A device found at the new address stops the change and is named in the message.
            if (newAddressUsedDevice != null)
            {
                _pageDevices.SetPushInfo(String.Format("ERROR: There's already a device at address {0} ({1})", newWyBusAddress, newAddressUsedDevice.Name));
                return;
            }

            try
            {
                // The cast keeps the low 8 bits, so for example 300 would be sent as 44.
                measuringDevice.SetRs485Address((byte)newWyBusAddress);
                measuringDevice.Restart(false);
                _pageDevices.UpdateDevices();
                _pageDevices.SaveDevicesAsKnownDevices();
            }
            catch (WyBusException)
            {
                _pageDevices.SetPushInfo("ERROR: Change wyBus Address failed!");
                return;
            }
            _pageDevices.SetPushInfo(String.Format("WyBus Address of device {0} changed to {1}", selectedDevice.Name, newWyBusAddress));
        }

        #endregion

        /// <summary>
        /// Opens the About dialog modally with the current trace flag. The dialog's event updates
        /// _bIsTraceEnabled while it is open, and the flag is saved after it closes.
        /// </summary>
        private void ShowAbout()
        {
            UCalsariaABOUT about = new UCalsariaABOUT();
            about.TraceEnabled = _bIsTraceEnabled;
            about.TraceEnabledChanged += OnAboutTraceEnabledChanged;
            Window wndAbout = new Window()
            {
                Title = "Info",
                Content = about,
                Owner = this,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            wndAbout.ShowDialog();
            // The bus takes the trace level when it starts, so the choice is kept for the next start.
            Properties.Settings.Default.is_wybus_trace_on = _bIsTraceEnabled;
            Properties.Settings.Default.Save();
        }

        private void OnAboutTraceEnabledChanged(object sender, EventArgs e)
        {
            // The sender is the About control itself, so its TraceEnabled value is copied straight
            // into the field.
            _bIsTraceEnabled = (sender as UCalsariaABOUT).TraceEnabled;
        }
    }
}
