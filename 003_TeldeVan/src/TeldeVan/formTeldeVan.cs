/*
 * Holds the main window's start-up, version lookup and license code. The constructor applies a
 * saved culture before the controls are built, shows a splash screen while initWyBus runs, and
 * then shows the window. A background pass fills one sVersion field per tool. It uses
 * SearchVersion with a version-info setting when the tool's setting contains "http", and otherwise
 * reads the product version of a local executable. The completed handler then appends these
 * strings to button captions on the UI thread. A license pass fills each product's feature, type,
 * status and expiry fields. For DYNAM it runs a fixed chain of checks, and for PLOT a single
 * check. The Installed flags, as they stand when the pass runs, decide whether any check happens.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;

using Calsaria.WyBus;
using System.IO.Compression;

namespace TeldeVan
{
    public partial class formTeldeVan : Form
    {

        #region Variables
        private const bool bIsBetaVersion = false;
        private readonly ImageList imageListTabs = new ImageList();
        /// <summary>
        /// The license checks write these feature values through out parameters. A product that is
        /// not installed gets 0.
        /// </summary>
        private uint nCalsariaDYNAMFeatures;
        private uint nCalsariaINSERTFeatures;
        private uint nCalsariaSPECFeatures;
        private uint nCalsariaPLOTFeatures;
        private bool blnIsDownloadCanceled;
        private readonly ToolTip toolTip = new ToolTip();
        private Calsaria.WyBus.WyBus objWyBus;
        private readonly System.Net.WebClient wc = new System.Net.WebClient();
        /// <summary>
        /// The version text for each tool is written by bgInternetAccess_DoWork and read by
        /// bgInternetAccess_RunWorkerCompleted. An empty string means the version could not be
        /// read. For some tools the field may instead hold whatever SearchVersion returned,
        /// including null.
        /// </summary>
        private String sVersionDynamII;
        private String sVersionWynsert;
        private String sVersionCalsariaSPEC;
        private String sVersionFirmwareLoader;
        private String sVersionCalsariaPLOT;
        private String sVersionLEDCrossConfig;
        private String sVersionZEROMATICConfigurator;
        private String sVersionZEROTRONICCommunicator;
        private String sVersionLabEXCELClino;

        private string sCalsariaSPECPath { get; set; }
        private string sCalsariaSPECName { get; set; }
        /// <summary>
        /// sCalsariaDYNAMPath may hold a folder or a full .exe path. The DYNAM license pass appends
        /// sCalsariaDYNAMName when the path does not end in ".exe", and the joined path stays in
        /// the property.
        /// </summary>
        private string sCalsariaDYNAMPath { get; set; }
        private string sCalsariaDYNAMName { get; set; }
        private string sCalsariaPLOTPath { get; set; }
        private string sCalsariaPLOTName { get; set; }
        private string sCalsariaINSERTPath { get; set; }
        private string sCalsariaINSERTName{ get; set; }
        private string sDownloadName;


        /// <summary>
        /// Each product's license type is NotKnown until a check runs, and it is reset to NotKnown
        /// when that product is not installed.
        /// </summary>
        private LicenseType ltCalsariaDYNAMLicense = LicenseType.NotKnown;
        private LicenseType ltCalsariaINSERTLicense = LicenseType.NotKnown;
        private LicenseType ltCalsariaPLOTLicense = LicenseType.NotKnown;
        private LicenseType ltCalsariaSPECLicense = LicenseType.NotKnown;

        /// <summary>
        /// Status texts start empty. The license pass fills them from Translations strings or from
        /// the check methods' out values.
        /// </summary>
        private string sCalsariaSPECLicenseStatus = "";
        private string sCalsariaDYNAMLicenseStatus = "";
        private string sCalsariaINSERTLicenseStatus = "";
        private string sCalsariaPLOTLicenseStatus = "";

        /// <summary>
        /// The check methods set the expiry texts through out parameters. They are cleared to empty
        /// when the product is not installed.
        /// </summary>
        private string sCalsariaINSERTLicenseExpiryDate = "";
        private string sCalsariaDYNAMLicenseExpiryDate = "";
        private string sCalsariaSPECLicenseExpiryDate = "";
        private string sCalsariaPLOTLicenseExpiryDate = "";

        private bool bCalsariaDYNAMStarted;
        private bool bCalsariaINSERTStarted;
        private bool bCalsariaSPECStarted;

        /// <summary>
        /// Each flag holds the result of the last license check that ran for that product. The
        /// not-installed branches leave these flags unchanged.
        /// </summary>
        private bool bCalsariaDYNAMLicenseValid = false;
        private bool bCalsariaSPECLicenseValid = false;
        private bool bCalsariaINSERTLicenseValid = false;
        private bool bCalsariaPLOTLicenseValid = false;

        /// <summary>
        /// The license pass reads these flags to decide whether it runs any check for a product.
        /// </summary>
        private bool bCalsariaSPECInstalled = false;
        private bool bCalsariaDYNAMInstalled = false;
        private bool bCalsariaINSERTInstalled;
        private bool bCalsariaPLOTInstalled;

        private bool bCalsariaELEMENTS = false;
        private bool bCalsariaPROFESSIONAL = false;

        private bool bCalsariaCHART = false;
        private bool bCalsariaSPEC = false;
        private bool bCalsariaPLOT = false;


        private bool germanCulture { get; set; }
        #endregion Variables

        public formTeldeVan()
        {
            // Starting minimized keeps the form out of view while the splash screen and initWyBus
            // run. The window is restored after Show below.
            WindowState = FormWindowState.Minimized;
            // A non-empty Culture setting, such as "de-DE", is applied to both the culture and the
            // UI culture before InitializeComponent, so the designer code loads resources for it.
            // An empty setting keeps the system culture, and an unknown name makes the CultureInfo
            // constructor throw.
            if (Properties.Settings.Default.Culture.Length > 0)
            {
                CultureInfo cultureInfo = new CultureInfo(Properties.Settings.Default.Culture);
                Thread.CurrentThread.CurrentCulture = cultureInfo;
                Thread.CurrentThread.CurrentUICulture = cultureInfo;
            }

            InitializeComponent();
            lblVersion.Text = Application.ProductVersion;

            // The splash screen stays up only while initWyBus runs. That call runs synchronously
            // here, so the constructor waits for it.
            FSplashScreen.ShowSplashScreen();
            initWyBus();
            FSplashScreen.CloseForm();
            Show();
            WindowState = FormWindowState.Normal;
            // Marks the form itself as not selectable, so focus goes to its child controls.
            this.SetStyle(ControlStyles.Selectable, false);
        }
        /// <summary>
        /// Touches no controls and only fills the sVersion fields. Each tool follows the same
        /// pattern. A setting that contains "http" (a case-sensitive test) sends the lookup through
        /// SearchVersion on a separate version-info setting with two marker strings. Any other
        /// value is read as a local file path.
        /// </summary>
        private void bgInternetAccess_DoWork(object sender, DoWorkEventArgs e)
        {
            string sPath;
            // A null setting fails this test and falls to the local branch. There GetVersionInfo
            // throws on null, and the catch leaves an empty version.
            if (Properties.Settings.Default.calsariaSPEC != null && Properties.Settings.Default.calsariaSPEC.Contains("http"))
            {
                sPath = Properties.Settings.Default.calsariaSPECVersionInfo;
                // The result is stored as returned, with no null check. A null would still show as
                // an empty line on the button, because string concatenation treats null as empty.
                sVersionCalsariaSPEC = SearchVersion(sPath, "SW calsariaSPEC", "LATEST VERSION");
            }
            else
            {
                try
                {
                    // A missing file or a malformed path throws, and the catch turns that into an
                    // empty version.
                    sVersionCalsariaSPEC = FileVersionInfo.GetVersionInfo(Properties.Settings.Default.calsariaSPEC).ProductVersion;
                }
                catch
                {
                    sVersionCalsariaSPEC = "";
                }
            }


            // A download link that still contains the "DYNAM II - *.*.*.exe" wildcard name goes to
            // the local branch below.
            if (Properties.Settings.Default.DynamII != null && Properties.Settings.Default.DynamII.Contains("http") && !Properties.Settings.Default.DynamII.Contains(@"DYNAM II - *.*.*.exe"))
            {
                sPath = Properties.Settings.Default.DynamIIVersionInfo;
                sVersionDynamII = SearchVersion(sPath, "SW calsariaDYNAM", "LATEST VERSION");
            }
            else
            {
                var sDynamPath = Properties.Settings.Default.DynamII;
                // Resolves a wildcard file name in the folder part of the path. For example,
                // "C:\W\DYNAM II - *.*.*.exe" searches "C:\W\" for that pattern. Only a single
                // match replaces the path. With zero or several matches, the wildcard path stays,
                // GetVersionInfo throws, and the version becomes "". Directory.GetFiles is inside
                // the try, so a missing folder also leaves an empty version.
                try
                {
                    if (sDynamPath.Contains("*.*.*.exe"))
                    {
                        var sFileName = Path.GetFileName(sDynamPath);
                        // GetFullPath makes a relative folder absolute against the current
                        // directory, so a setting like "Tools\DYNAM II - *.*.*.exe" depends on
                        // where the process was started.
                        var fileDynam = Directory.GetFiles(Path.GetFullPath(sDynamPath.Remove(sDynamPath.LastIndexOf(sFileName))), sFileName);
                        if (fileDynam.Length == 1)
                        {
                            sDynamPath = fileDynam[0];
                        }
                    }
                    // Also reached for a plain path without the wildcard. A null setting throws at
                    // Contains above and lands in the same catch.
                    sVersionDynamII = FileVersionInfo.GetVersionInfo(sDynamPath).ProductVersion;
                }
                catch
                {
                    sVersionDynamII = "";
                }
            }
            
            if (Properties.Settings.Default.calsariaPLOT != null && Properties.Settings.Default.calsariaPLOT.Contains("http"))
            {
                sPath = Properties.Settings.Default.CalsariaPLOTVersionInfo;
                sVersionCalsariaPLOT = SearchVersion(sPath, "SW calsariaPLOT", "LATEST VERSION");
            }
            else
            {
                try
                {
                    sVersionCalsariaPLOT = FileVersionInfo.GetVersionInfo(Properties.Settings.Default.calsariaPLOT).ProductVersion;
                }
                catch
                {
                    sVersionCalsariaPLOT = "";
                }
            }

            if (Properties.Settings.Default.Wynsert != null && Properties.Settings.Default.Wynsert.Contains("http"))
            {
                sPath = Properties.Settings.Default.WynsertVersionInfo;
                sVersionWynsert = SearchVersion(sPath, "SW calsariaINSERT", "LATEST VERSION");
            }
            else
            {
                try
                {
                    sVersionWynsert = FileVersionInfo.GetVersionInfo(Properties.Settings.Default.Wynsert).ProductVersion;
                }
                catch
                {
                    sVersionWynsert = "";
                }
            }
            

            if (Properties.Settings.Default.ZEROMATICConfigurator != null && Properties.Settings.Default.ZEROMATICConfigurator.Contains("http"))
            {
                sPath = Properties.Settings.Default.ZEROMATICConfiguratorVersionInfo;
                // Unlike the tools above, the first marker here is "Applications:" and the second
                // names the tool instead of "LATEST VERSION". How the markers are matched is
                // decided inside SearchVersion.
                sVersionZEROMATICConfigurator = SearchVersion(sPath, "Applications:", "ZEROMATIC Configurator");
            }
            else
            {
                try
                {
                    sVersionZEROMATICConfigurator = FileVersionInfo.GetVersionInfo(Properties.Settings.Default.ZEROMATICConfigurator).ProductVersion;
                }
                catch
                {
                    sVersionZEROMATICConfigurator = "";
                }
            }

            if (Properties.Settings.Default.ZEROTRONICCommunicator != null && Properties.Settings.Default.ZEROTRONICCommunicator.Contains("http"))
            {
                sPath = Properties.Settings.Default.ZEROTRONICCommunicatorVersionInfo;
                sVersionZEROTRONICCommunicator = SearchVersion(sPath, "Applications:", "Zerotronic Communicator");

                // Null from SearchVersion becomes an empty string here, as it does for
                // LabEXCELClino and LEDCrossConfig below. ZEROMATICConfigurator, FirmwareLoader
                // and the earlier tools keep whatever SearchVersion returns.
                if (sVersionZEROTRONICCommunicator == null)
                {
                    sVersionZEROTRONICCommunicator = "";
                }
            }
            else
            {
                try
                {
                    sVersionZEROTRONICCommunicator = FileVersionInfo.GetVersionInfo(Properties.Settings.Default.ZEROTRONICCommunicator).ProductVersion;
                }
                catch
                {
                    sVersionZEROTRONICCommunicator = "";
                }
            }

            if (Properties.Settings.Default.LabEXCELClino != null && Properties.Settings.Default.LabEXCELClino.Contains("http"))
            {
                sPath = Properties.Settings.Default.LabEXCELClinoInfo;
                sVersionLabEXCELClino = SearchVersion(sPath, "Applications:", "LABEXCEL Clino");
                if (sVersionLabEXCELClino == null)
                {
                    sVersionLabEXCELClino = "";
                }
            }
            else
            {
                try
                {
                    sVersionLabEXCELClino = FileVersionInfo.GetVersionInfo(Properties.Settings.Default.LabEXCELClino).ProductVersion;
                }
                catch
                {
                    sVersionLabEXCELClino = "";
                }
            }

            if (Properties.Settings.Default.LEDCrossConfig != null && Properties.Settings.Default.LEDCrossConfig.Contains("http"))
            {
                sPath = Properties.Settings.Default.LEDCrossConfigInfo;
                sVersionLEDCrossConfig = SearchVersion(sPath, "Configurator LED-CROSS", "LATEST VERSION");

                if (sVersionLEDCrossConfig == null)
                {
                    sVersionLEDCrossConfig = "";
                }
            }
            else
            {
                try
                {
                    sVersionLEDCrossConfig = FileVersionInfo.GetVersionInfo(Properties.Settings.Default.LEDCrossConfig).ProductVersion;
                }
                catch
                {
                    sVersionLEDCrossConfig = "";
                }
            }
            // A link that still holds the wildcard installer name is sent to the local branch, as
            // for DYNAM, and is handled there as a local path.
            if (Properties.Settings.Default.FirmwareLoader != null && Properties.Settings.Default.FirmwareLoader.Contains("http") && !Properties.Settings.Default.FirmwareLoader.Contains("setup_FirmwareLoaderCalsaria.*.*.*.exe"))
            {
                sPath = Properties.Settings.Default.FirmwareLoaderVersionInfo;
                sVersionFirmwareLoader = SearchVersion(sPath, "Applications:", "Firmware Loader Calsaria");
            }
            else
            {
                var sLoaderPath = Properties.Settings.Default.FirmwareLoader;
                // Only the "setup_FirmwareLoaderCalsaria" prefix is tested here, while the
                // condition above tests the full wildcard name. Resolution follows the same
                // single-match rule as for DYNAM.
                try
                {
                    if (sLoaderPath.Contains("setup_FirmwareLoaderCalsaria"))
                    {
                        var sFileName = Path.GetFileName(sLoaderPath);
                        // For example, "C:\T\setup_FirmwareLoaderCalsaria.*.*.*.exe" gives the
                        // folder "C:\T\" and that file name as the search pattern. A prefixed path
                        // without a wildcard matches only itself, so an existing file resolves to
                        // the same path.
                        var fileLoader = Directory.GetFiles(Path.GetFullPath(sLoaderPath.Remove(sLoaderPath.LastIndexOf(sFileName))), sFileName);
                        if (fileLoader.Length == 1)
                        {
                            sLoaderPath = fileLoader[0];
                        }
                    }
                    sVersionFirmwareLoader = FileVersionInfo.GetVersionInfo(sLoaderPath).ProductVersion;
                }
                catch
                {
                    sVersionFirmwareLoader = "";
                }
            }
        }

        /// <summary>
        /// Each button keeps its existing caption and gets a line break plus the version text
        /// appended below it. Every call appends once more.
        /// </summary>
        private void bgInternetAccess_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // When raised off the UI thread, the handler re-invokes itself on the UI thread and
            // returns, so the caption updates run once, on the UI thread.
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)(() => bgInternetAccess_RunWorkerCompleted(sender, e)));
                return;
            }

            btnCalsariaSPECDownload_E.Text += "\r\n" + sVersionCalsariaSPEC;
            btnCalsariaSPECDownload_P.Text += "\r\n" + sVersionCalsariaSPEC;
            btnCalsariaSPECDownload.Text += "\r\n" + sVersionCalsariaSPEC;
            // There is only one version string per tool, so the DYNAM version appears on both the
            // CHART and DYNAM buttons, and the SPEC version on three buttons.
            btnCalsariaCHARTDownload.Text += "\r\n" + sVersionDynamII;
            btnCalsariaDYNAMDownload.Text += "\r\n" + sVersionDynamII;
            btnCalsariaPLOTDownload.Text += "\r\n" + sVersionCalsariaPLOT;
            btnCalsariaINSERTDownload.Text += "\r\n" + sVersionWynsert;
            btnZEROMATICInstallation.Text += "\r\n" + sVersionZEROMATICConfigurator;
            btnZEROTRONICInstallation.Text += "\r\n" + sVersionZEROTRONICCommunicator;
            btnFirmwareInstallation.Text += "\r\n" + sVersionFirmwareLoader;
            btnLEDCrossConfigInstallation.Text += "\r\n" + sVersionLEDCrossConfig;
            btnLabEXCELClinoInstallation.Text += "\r\n" + sVersionLabEXCELClino;
        }

        /// <summary>
        /// Fills the DYNAM and PLOT license fields. Every check writes features, type, status and
        /// expiry through out parameters, so the values that remain are those of the last check
        /// that ran. Later DYNAM checks run only while the earlier ones leave the license invalid.
        /// </summary>
        private void bgLicenseCalsariaDYNAM_DoWork(object sender, DoWorkEventArgs e)
        {
            #region CalsariaDYNAMII

            string sProductName;

            // The product name is read from the DYNAM executable's version resource and passed to
            // the dongle and copy checks. Without a path, the fixed name "DynamII" is used.
            // GetVersionInfo is not guarded here, so a missing file throws out of this method.
            if (sCalsariaDYNAMPath != null)
            {
                // A path without ".exe" is taken as a folder, and the name is appended with no
                // separator. For example, "C:\P\" plus "X.exe" gives "C:\P\X.exe", while "C:\P"
                // would give "C:\PX.exe". Because the property keeps the joined path, a later run
                // skips this step.
                if (!sCalsariaDYNAMPath.EndsWith(".exe"))
                {
                    sCalsariaDYNAMPath += sCalsariaDYNAMName;
                }

                var CurrentFileName = sCalsariaDYNAMPath;
                var fvi = FileVersionInfo.GetVersionInfo(CurrentFileName);
                sProductName = fvi.ProductName;
            }
            else
            {
                sProductName = "DynamII";
            }
            // Stays false unless a dongle check sets it, and below it decides whether the copy
            // checks run.
            var blnLicensedByPath = false;

            nCalsariaDYNAMFeatures = 0;
            sCalsariaDYNAMLicenseStatus = Translations.sNoValidLicense;

            // The dongle checks use the shared data folder and the protected folders under both
            // Program Files locations, and the copy checks use the other two folders. In a 32-bit
            // process, ProgramFiles and ProgramFilesX86 both resolve to the x86 folder, so the two
            // protected paths can be the same.
            string sFolderDataFiles = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\CALSARIA\DYNAM II\CalsariaSft";
            string sFolderProgramFiles86 = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\CALSARIA\calsariaDYNAM\protected";
            string sFolderProgramFilesX86Flexible = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\CALSARIA\calsariaDYNAM\protected";
            string sLicenseDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\CALSARIA\calsariaDYNAM\License";
            string sFolderCalsariaDYNAMIICopyMinder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\CALSARIA\DYNAM II\";

            // For a product that is not installed, no check runs. The fields are reset, but
            // bCalsariaDYNAMLicenseValid keeps its earlier value.
            if (!bCalsariaDYNAMInstalled)
            {
                nCalsariaDYNAMFeatures = 0;
                ltCalsariaDYNAMLicense = LicenseType.NotKnown;
                sCalsariaDYNAMLicenseStatus = Translations.sLicenseNotInstalled;
                sCalsariaDYNAMLicenseExpiryDate = "";
            }
            else
            {
                // This check is tried first. When it reports valid, none of the checks below run.
                bCalsariaDYNAMLicenseValid = CheckCalsariaConnectLicense("calsariaDYNAM",
                         out nCalsariaDYNAMFeatures,
                        out ltCalsariaDYNAMLicense,
                        out sCalsariaDYNAMLicenseStatus,
                        out sCalsariaDYNAMLicenseExpiryDate);


                if (!bCalsariaDYNAMLicenseValid)
                {
                    // dongle licensing scheme
                    bCalsariaDYNAMLicenseValid = CheckDongleLicense(sFolderDataFiles, sProductName,
                        "WYLERSFT", "DynamII",
                         out blnLicensedByPath,
                         out nCalsariaDYNAMFeatures,
                        out ltCalsariaDYNAMLicense,
                        out sCalsariaDYNAMLicenseStatus,
                        out sCalsariaDYNAMLicenseExpiryDate);
                    // Each further dongle check uses the "DYNAM_II" key string and runs only while
                    // the license is still invalid. blnLicensedByPath ends up as set by the last
                    // of these calls that ran.
                    if (!bCalsariaDYNAMLicenseValid)
                    {
                        bCalsariaDYNAMLicenseValid = CheckDongleLicense(sFolderProgramFiles86, sProductName,
                            "DYNAM_II", "DynamII",
                            out blnLicensedByPath,
                            out nCalsariaDYNAMFeatures,
                            out ltCalsariaDYNAMLicense,
                            out sCalsariaDYNAMLicenseStatus,
                            out sCalsariaDYNAMLicenseExpiryDate);
                    }
                    if (!bCalsariaDYNAMLicenseValid)
                    {
                        bCalsariaDYNAMLicenseValid = CheckDongleLicense(sFolderProgramFilesX86Flexible, sProductName,
                            "DYNAM_II", "DynamII",
                            out blnLicensedByPath,
                            out nCalsariaDYNAMFeatures,
                            out ltCalsariaDYNAMLicense,
                            out sCalsariaDYNAMLicenseStatus,
                            out sCalsariaDYNAMLicenseExpiryDate);
                    }

                    // The copy checks run whenever no dongle check set blnLicensedByPath. Their
                    // result replaces the dongle result, even if a dongle check returned valid.
                    if (!blnLicensedByPath)
                    {
                        // The License folder is tried first, with the same key string used for
                        // both copy checks.
                        bCalsariaDYNAMLicenseValid = CheckCopyMinderLicense(sLicenseDataFolder, sProductName,
                            "CALSARIA_CM_DYNAM2",
                            out nCalsariaDYNAMFeatures,
                            out ltCalsariaDYNAMLicense,
                            out sCalsariaDYNAMLicenseStatus,
                            out sCalsariaDYNAMLicenseExpiryDate);
                        // The DYNAM II folder is tried only when the first copy check reported a
                        // type other than NoLicense and still left the license invalid. With
                        // NoLicense, the first copy check's status and expiry remain.
                        if (ltCalsariaDYNAMLicense != LicenseType.NoLicense)
                        {
                            if (!bCalsariaDYNAMLicenseValid)
                            {
                                bCalsariaDYNAMLicenseValid = CheckCopyMinderLicense(sFolderCalsariaDYNAMIICopyMinder, sProductName,
                                    "CALSARIA_CM_DYNAM2",
                                    out nCalsariaDYNAMFeatures,
                                    out ltCalsariaDYNAMLicense,
                                    out sCalsariaDYNAMLicenseStatus,
                                    out sCalsariaDYNAMLicenseExpiryDate);
                            }
                        }
                    }
                }
            }

            #endregion CalsariaDYNAMII

            #region CalsariaPLOT

            // PLOT has a single check and no fallback. As for DYNAM, the not-installed branch
            // leaves bCalsariaPLOTLicenseValid unchanged.
            if (!bCalsariaPLOTInstalled)
            {
                nCalsariaPLOTFeatures = 0;
                ltCalsariaPLOTLicense = LicenseType.NotKnown;
                sCalsariaPLOTLicenseStatus = Translations.sLicenseNotInstalled;
                sCalsariaPLOTLicenseExpiryDate = "";
            }
            else
            {
                bCalsariaPLOTLicenseValid = CheckCalsariaConnectLicense("calsariaPLOT",
                         out nCalsariaPLOTFeatures,
                        out ltCalsariaPLOTLicense,
                        out sCalsariaPLOTLicenseStatus,
                        out sCalsariaPLOTLicenseExpiryDate);
            }

            #endregion CalsariaPLOT
        }
    }
}
