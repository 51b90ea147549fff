/*
 * Handles the launcher form's detection of installed programs, its tab switching and its software
 * downloads. On load, MainForm_Load checks for a newer launcher version. It then looks for
 * calsariaSPEC, DYNAM, PLOT and INSERT in fixed Program Files folders, App Paths registry entries
 * or configured alternative folders, enables their buttons, appends each found file version to its
 * installed button and, for most of them, saves or clears the found path in the user settings. The
 * registry helpers return a folder with a trailing separator, while the direct folder checks
 * return a full exe path, so the later version reads add the exe name only when it is missing.
 * FocusGroup reopens the last saved tab, and DownloadSoftware, which needs sDownloadName set
 * first, empties the download folder, locks the tabs and starts an asynchronous WebClient download
 * that reports through events.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Calsaria.WyBus;

namespace TeldeVan
{
    public partial class formTeldeVan : Form
    {
        /// <summary>
        /// Downloads the file at _sUrl into a per-user download folder under the name held in
        /// sDownloadName, so callers must set that name first. Only the launcher's own URL is still
        /// allowed after the built-in cutoff; for any other URL the user is pointed to the new
        /// launcher link instead. The method returns as soon as the transfer has started, and
        /// Wc_DownloadFileCompleted handles the end of the download.
        /// </summary>
        private void DownloadSoftware(string _sUrl)
        {
            if (_sUrl != TeldeVan.Properties.Settings.Default.TeldeVan)
            {
                // DateTime.Now is local time, so the cutoff takes effect at local midnight of the
                // fixed day.
                DateTime dateTime = DateTime.Now;
                DateTime d = new DateTime(2026, 11, 1);
                if (dateTime > d)
                {
                    MessageBox.Show(Translations.txtVersionTooOld + " " + this.teldeVan3Link.Text, "Attention");
                    return;
                }
            }
            try
            {
                this.btnCancelDownload.Visible = true;
                this.blnIsDownloadCanceled = false;
                // The path is the user profile plus Downloads, the company name and the product
                // name, and it ends in a separator so the file name can be appended directly.
                string folderPath = Environment.GetEnvironmentVariable("USERPROFILE") + "\\Downloads\\" + Application.CompanyName + "\\" + Application.ProductName + "\\";
                // Any earlier download is wiped: each file goes through DeleteFile before the
                // whole tree is removed, so leftovers of a previous download do not sit next to
                // the new file.
                if (Directory.Exists(folderPath))
                {
                    string[] files = Directory.GetFiles(folderPath, "*.*", SearchOption.AllDirectories);
                    for (int i = 0; i < files.Length; i++)
                    {
                        string file = files[i];
                        this.DeleteFile(file);
                    }
                    Directory.Delete(folderPath, true);
                    Thread.Sleep(100);
                }
                Directory.CreateDirectory(folderPath);
                string filePath = folderPath + this.sDownloadName;
                // An empty target file is created and its handle is released at once, so the file
                // exists before the transfer and this code holds no open handle on it while
                // WebClient writes.
                File.Create(filePath).Dispose();
                // This flag is process-wide on ServicePointManager, so it also applies to every
                // later HTTP request the application makes.
                ServicePointManager.Expect100Continue = true;
                // The cache policy and the no-cache header both ask for a fresh copy from the
                // server instead of a cached one, so a newly published package is fetched.
                this.wc.CachePolicy = new RequestCachePolicy(RequestCacheLevel.BypassCache);
                this.wc.Headers.Add("Cache-Control", "no-cache");
                this.wc.Encoding = Encoding.UTF8;
                // The new-version notice and its download link are hidden while a download runs.
                this.lblNewVersion.Visible = false;
                this.lblDownloadTeldeVan.Visible = false;
                // All bars are set to zero before one of them is shown, so a bar never starts at
                // the value left by the previous download.
                this.progressDownload.Value = this.progressBarDownloadCalsariaSPEC.Value = this.progressBarDownloadCalsariaSPEC_E.Value = this.progressBarDownloadCalsariaSPEC_P.Value = this.progressBarDownloadCalsariaCHART.Value = this.progressBarDownloadCalsariaDYNAM.Value = this.progressBarDownloadCalsariaPLOT.Value = this.progressBarDownloadCalsariaINSERT.Value = this.progressBarDownloadConfigurator.Value = this.progressBarDownloadLEDCorssConfig.Value = this.progressBarDownloadLEDCorssConfig.Value = this.progressBarDownloadZEROTRONIC.Value = this.progressBarDownloadFirmwareLoader.Value = this.progressBarDownloadLabEXCELClino.Value = 0;
                // The URL is compared with each product setting to choose which bars to show. The
                // DynamII URL shows both the CHART and DYNAM bars and the calsariaSPEC URL shows
                // all three SPEC bars. A URL that matches no setting shows no bar, while the
                // download still runs.
                if (_sUrl == TeldeVan.Properties.Settings.Default.TeldeVan)
                {
                    this.progressDownload.Visible = true;
                }
                else if (_sUrl == TeldeVan.Properties.Settings.Default.DynamII)
                {
                    this.progressBarDownloadCalsariaCHART.Visible = this.progressBarDownloadCalsariaDYNAM.Visible = true;
                }
                else if (_sUrl == TeldeVan.Properties.Settings.Default.calsariaPLOT)
                {
                    this.progressBarDownloadCalsariaPLOT.Visible = true;
                }
                else if (_sUrl == TeldeVan.Properties.Settings.Default.calsariaSPEC)
                {
                    this.progressBarDownloadCalsariaSPEC_E.Visible = this.progressBarDownloadCalsariaSPEC_P.Visible = this.progressBarDownloadCalsariaSPEC.Visible = true;
                }
                else if (_sUrl == TeldeVan.Properties.Settings.Default.Wynsert)
                {
                    this.progressBarDownloadCalsariaINSERT.Visible = true;
                }
                else if (_sUrl == TeldeVan.Properties.Settings.Default.ZEROMATICConfigurator)
                {
                    this.progressBarDownloadConfigurator.Visible = true;
                }
                else if (_sUrl == TeldeVan.Properties.Settings.Default.LEDCrossConfig)
                {
                    this.progressBarDownloadLEDCorssConfig.Visible = true;
                }
                else if (_sUrl == TeldeVan.Properties.Settings.Default.ZEROTRONICCommunicator)
                {
                    this.progressBarDownloadZEROTRONIC.Visible = true;
                }
                else if (_sUrl == TeldeVan.Properties.Settings.Default.FirmwareLoader)
                {
                    this.progressBarDownloadFirmwareLoader.Visible = true;
                }
                else if (_sUrl == TeldeVan.Properties.Settings.Default.LabEXCELClino)
                {
                    this.progressBarDownloadLabEXCELClino.Visible = true;
                }
                // The tabs stay disabled during the download so that nothing else can be started
                // from them; within this method, only the catch below enables them again.
                this.tabControl.Enabled = false;
                this.wc.DownloadProgressChanged += delegate (object s, DownloadProgressChangedEventArgs e)
                {
                    // One percentage is written into every bar; the hidden bars are
                    // updated too, which is harmless.
                    int percent = this.progressBarDownloadFirmwareLoader.Value = this.progressBarDownloadLabEXCELClino.Value = e.ProgressPercentage;
                    this.progressBarDownloadZEROTRONIC.Value = percent;
                    this.progressBarDownloadLEDCorssConfig.Value = percent;
                    this.progressBarDownloadLEDCorssConfig.Value = percent;
                    this.progressBarDownloadConfigurator.Value = percent;
                    this.progressBarDownloadCalsariaINSERT.Value = percent;
                    this.progressBarDownloadCalsariaPLOT.Value = percent;
                    this.progressBarDownloadCalsariaDYNAM.Value = percent;
                    this.progressBarDownloadCalsariaCHART.Value = percent;
                    this.progressBarDownloadCalsariaSPEC_P.Value = percent;
                    this.progressBarDownloadCalsariaSPEC_E.Value = percent;
                    this.progressBarDownloadCalsariaSPEC.Value = percent;
                    this.progressDownload.Value = percent;
                };
                // Removing the handler before adding it keeps exactly one completion handler on
                // the shared WebClient, even when this method runs several times.
                this.wc.DownloadFileCompleted -= new AsyncCompletedEventHandler(this.Wc_DownloadFileCompleted);
                this.wc.DownloadFileCompleted += new AsyncCompletedEventHandler(this.Wc_DownloadFileCompleted);
                // DownloadFileAsync returns at once. Transfer errors arrive in the completion
                // event, while a malformed URL already throws in the Uri constructor and lands in
                // the catch below.
                this.wc.DownloadFileAsync(new Uri(_sUrl), filePath);
            }
            catch (Exception ex)
            {
                // If any setup step throws, every bar and the cancel button are hidden again, the
                // tabs are unlocked and the error is shown, so the form does not stay stuck in
                // its downloading state.
                this.btnCancelDownload.Visible = false;
                this.progressDownload.Visible = this.progressBarDownloadCalsariaSPEC.Visible = this.progressBarDownloadCalsariaSPEC_E.Visible = this.progressBarDownloadCalsariaSPEC_P.Visible = this.progressBarDownloadCalsariaDYNAM.Visible = this.progressBarDownloadCalsariaPLOT.Visible = this.progressBarDownloadCalsariaCHART.Visible = this.progressBarDownloadCalsariaINSERT.Visible = this.progressBarDownloadConfigurator.Visible = this.progressBarDownloadLEDCorssConfig.Visible = this.progressBarDownloadLEDCorssConfig.Visible = false;
                this.progressBarDownloadZEROTRONIC.Visible = this.progressBarDownloadFirmwareLoader.Visible = this.progressBarDownloadLabEXCELClino.Visible = false;
                this.tabControl.Enabled = true;
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// The zip name is set before DownloadSoftware, which builds the target file path from it.
        /// </summary>
        private void firmwareInstallation_Click(object sender, EventArgs e)
        {
            this.sDownloadName = "FirmwareLoader.zip";
            this.DownloadSoftware(TeldeVan.Properties.Settings.Default.FirmwareLoader);
        }

        /// <summary>
        /// Selects the tab of the given group by its control name and runs that group's setup. For
        /// the INSERT group and the three monitoring groups, the called methods also save the group
        /// back as LastGroup. calsariaINFO and any value without a case, such as an out-of-range
        /// number from the settings, open the calsaria tab.
        /// </summary>
        private void FocusGroup(formTeldeVan.ProgramTabs enumTab)
        {
            switch (enumTab)
            {
                case formTeldeVan.ProgramTabs.calsariaINFO:
                    this.tabControl.SelectTab("tabCalsaria");
                    break;
                case formTeldeVan.ProgramTabs.calsariaELEMENTS:
                    this.tabControl.SelectTab("tabCalsariaELEMENTS");
                    this.ShowCalsariaELEMENTS();
                    break;
                case formTeldeVan.ProgramTabs.calsariaPROFESSIONAL:
                    this.tabControl.SelectTab("tabCalsariaPROFESSIONAL");
                    this.ShowCalsariaPROFESSIONAL();
                    break;
                case formTeldeVan.ProgramTabs.calsariaSPEC:
                    this.tabControl.SelectTab("tabCalsariaSPEC");
                    this.ShowCalsariaSPEC();
                    break;
                // CHART, PLOT and DYNAM share MonitoringSelected, and the two flags choose among
                // them; both false means DYNAM.
                case formTeldeVan.ProgramTabs.calsariaCHART:
                    this.tabControl.SelectTab("tabCalsariaCHART");
                    this.bCalsariaCHART = true;
                    this.bCalsariaPLOT = false;
                    this.MonitoringSelected(this.bCalsariaCHART, this.bCalsariaPLOT);
                    break;
                case formTeldeVan.ProgramTabs.calsariaPLOT:
                    this.tabControl.SelectTab("tabCalsariaPLOT");
                    this.bCalsariaCHART = false;
                    this.bCalsariaPLOT = true;
                    this.MonitoringSelected(this.bCalsariaCHART, this.bCalsariaPLOT);
                    break;
                case formTeldeVan.ProgramTabs.calsariaDYNAM:
                    this.tabControl.SelectTab("tabCalsariaDYNAM");
                    this.bCalsariaCHART = false;
                    this.bCalsariaPLOT = false;
                    this.MonitoringSelected(this.bCalsariaCHART, this.bCalsariaPLOT);
                    break;
                case formTeldeVan.ProgramTabs.calsariaINSERT:
                    this.tabControl.SelectTab("tabCalsariaINSERT");
                    this.InterfaceSelected();
                    break;
                case formTeldeVan.ProgramTabs.calsariaSDK:
                    this.tabControl.SelectTab("tabToolsSDK");
                    this.SWToolsSelected();
                    break;
                default:
                    this.tabControl.SelectTab("tabCalsaria");
                    break;
            }
            // Lets pending window messages run so the newly selected tab is drawn before the
            // caller goes on.
            Application.DoEvents();
        }

        /// <summary>
        /// Only runs the calsariaSPEC license check.
        /// </summary>
        private void GeometrySelected()
        {
            this.CheckLicenseCalsariaSPEC();
        }

        /// <summary>
        /// Returns the App Paths folder of Dynam II.exe, or an empty string when it is not
        /// registered or the exe is not in that folder.
        /// </summary>
        private string GetDynamIIPath()
        {
            return this.GetPathFromRegistry("Dynam II.exe");
        }

        /// <summary>
        /// Returns the names of the subkeys under HKCU\Software\Calsaria. If that key does not
        /// exist, the result is an empty collection and never null.
        /// </summary>
        private StringCollection GetInfoFromRegistry()
        {
            StringCollection stringCollection = new StringCollection();
            string name = "Software\\Calsaria";
            // OpenSubKey with only a name opens the key read-only, and the key is closed once its
            // subkey names are copied.
            RegistryKey cu = Registry.CurrentUser;
            RegistryKey registryKey = cu.OpenSubKey(name);
            if (registryKey != null)
            {
                foreach (string value in registryKey.GetSubKeyNames())
                {
                    stringCollection.Add(value);
                }
                registryKey.Close();
            }
            else
            {
                stringCollection.Clear();
            }

            return stringCollection;
        }

        /// <summary>
        /// Looks up the App Paths entry for app under HKLM. It returns the program's folder with a
        /// trailing separator only if the expected exe exists there; in every other case it returns
        /// an empty string, never null.
        /// </summary>
        private string GetPathFromRegistry(string app)
        {
            string name = "Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\" + app;
            RegistryKey lm = Registry.LocalMachine;
            RegistryKey registryKey = lm.OpenSubKey(name);
            if (registryKey != null)
            {
                // The default value holds the full path to the exe; when it is empty, the Path
                // value, which holds only a folder, is used instead, with a trailing separator.
                string sFolder = Convert.ToString(registryKey.GetValue(""));
                // Convert.ToString turns a missing value into an empty string, so the checks below
                // compare with empty rather than null.
                if (sFolder.Equals(String.Empty))
                {
                    sFolder = Convert.ToString(registryKey.GetValue("Path"));
                    if (sFolder != String.Empty && !sFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        sFolder += Path.DirectorySeparatorChar;
                    }
                }
                else
                {
                    // Cuts the path after its last backslash and keeps that separator; for
                    // example, C:\Tools\X\Wynsert.exe becomes C:\Tools\X\.
                    sFolder = sFolder.Remove(sFolder.LastIndexOf('\\') + 1);
                }
                registryKey.Close();
                // The file that is checked on disk can differ from the registry key name: "_Beta"
                // is removed and "calsariaSPEC" is mapped to "Calsaria.Mts.App". A key that
                // includes a "calsariaSPEC\" prefix is also turned into a subfolder by this
                // mapping.
                if (File.Exists(sFolder + app.Replace("_Beta", "").Replace("calsariaSPEC", "Calsaria.Mts.App")))
                {
                    return sFolder;
                }
                return String.Empty;
            }
            return String.Empty;
        }

        /// <summary>
        /// Checks the 64-bit and then the 32-bit Program Files folder. Unlike the registry helpers,
        /// it returns the full path including the exe name, or an empty string.
        /// </summary>
        private string GetCalsariaDYNAMPath()
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Calsaria", "calsariaDYNAM", "calsariaDYNAM.exe");
            if (File.Exists(path))
            {
                return path;
            }
            string pathX86 = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "Calsaria", "calsariaDYNAM", "calsariaDYNAM.exe");
            if (File.Exists(pathX86))
            {
                return pathX86;
            }
            return String.Empty;
        }

        /// <summary>
        /// Returns a folder with a trailing separator or an empty string, like the other App Paths
        /// helpers.
        /// </summary>
        private string GetCalsariaINSERTPath()
        {
            return this.GetPathFromRegistry("calsariaINSERT.exe");
        }

        /// <summary>
        /// The PLOT program is registered under calsariaWEBVIEW.exe, so that name is used both for
        /// the registry lookup and for the file check.
        /// </summary>
        private string GetCalsariaPLOTPath()
        {
            return GetPathFromRegistry("calsariaWEBVIEW.exe");
        }

        /// <summary>
        /// Tries the plain App Paths key first and then one nested under "calsariaSPEC\".
        /// </summary>
        private string GetCalsariaSPECPath(string sProgramName)
        {
            string sPath = GetPathFromRegistry(sProgramName);
            if (sPath == string.Empty)
            {
                sPath = GetPathFromRegistry("calsariaSPEC\\" + sProgramName);
            }
            return sPath;
        }

        private string GetWynsertPath()
        {
            return this.GetPathFromRegistry("Wynsert.exe");
        }

        /// <summary>
        /// Creates the WyBus object with an ini file under the common application data folder and a
        /// log file under the common documents folder; only the log folder is created here. An
        /// exception is shown as message and source, and objWyBus is then not assigned, which
        /// MainForm_FormClosing allows for with its null check.
        /// </summary>
        public void initWyBus()
        {
            try
            {
                string sIniFile = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + Application.CompanyName + "\\" + Application.ProductName + "\\config\\wyBus.ini";
                string sLogDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + "\\" + Application.CompanyName + "\\" + Application.ProductName + "\\log";
                string sLogFile = sLogDir + "\\wyBus.log";
                if (!Directory.Exists(sLogDir))
                {
                    Directory.CreateDirectory(sLogDir);
                }
                this.objWyBus = new WyBus(sIniFile, sLogFile, 512, 4, Application.ProductName, WyBusLogLevel.Error, WyBusLogLevel.Error, PortDetectionType.AllPorts);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + ex.Source);
            }
        }
        
        private void InterfaceSelected()
        {
            // FocusGroup maps this value back to the INSERT tab on the next start.
            TeldeVan.Properties.Settings.Default.LastGroup = (int)formTeldeVan.ProgramTabs.calsariaINSERT;
            TeldeVan.Properties.Settings.Default.Save();
            this.CheckLicenseCalsariaINSERT();
            base.ActiveControl = this.btnCalsariaINSERTStart;
        }
        
        /// <summary>
        /// Sets the zip name of the launcher's own setup before starting the download.
        /// DownloadSoftware never refuses this URL at the cutoff check.
        /// </summary>
        private void lblDownloadTeldeVan_Click(object sender, EventArgs e)
        {
            try
            {
                this.sDownloadName = "Setup_TeldeVan.zip";
                this.DownloadSoftware(TeldeVan.Properties.Settings.Default.TeldeVan);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Opens the download of the new TeldeVan version, which the refused-download message
        /// points users to, with the shell.
        /// </summary>
        private void teldeVan3Link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start(TeldeVan.Properties.Settings.Default.TeldeVan);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Releases the WyBus object when the form closes; the field is null when initWyBus never
        /// assigned it.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.objWyBus != null)
            {
                this.objWyBus.deInitialize();
            }
        }

        /// <summary>
        /// Program detection must run before FocusGroup at the end, because MonitoringSelected,
        /// which FocusGroup calls, enables buttons from the installed flags set here.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            this.imageListTabs.TransparentColor = Color.Transparent;
            this.imageListTabs.ImageSize = new Size(80, 60);
            this.imageListTabs.Images.Add(TeldeVan.Properties.Resources.CALSARIA_Spezial);
            this.imageListTabs.Images.Add(TeldeVan.Properties.Resources.WYLERelements);
            this.imageListTabs.Images.Add(TeldeVan.Properties.Resources.WYLERprofessional);
            this.imageListTabs.Images.Add(TeldeVan.Properties.Resources.calsariaSPEC);
            this.imageListTabs.Images.Add(TeldeVan.Properties.Resources.WYLERchart);
            this.imageListTabs.Images.Add(TeldeVan.Properties.Resources.WYLERplot);
            this.imageListTabs.Images.Add(TeldeVan.Properties.Resources.WYLERdayam);
            this.imageListTabs.Images.Add(TeldeVan.Properties.Resources.WYLERinsert);
            this.imageListTabs.Images.Add(TeldeVan.Properties.Resources.SDK_Tools);
            this.tabControl.ImageList = this.imageListTabs;
            // German is recognised by comparing the loaded error caption with the German word for
            // error, and pictureBoxCalsaria_Click uses the result to pick the language of the
            // customer story.
            if (Translations.sError.Equals("Fehler"))
            {
                this.germanCulture = true;
            }
            else
            {
                this.germanCulture = false;
            }
            this.lblInstalledSoftware.Text = Translations.sInstalledSoftware;
            this.lblSoftwareAvailableForDownload.Text = Translations.sSoftwareAvailableForDownload;
            this.lblLegacySoftware.Text = Translations.sLegacySoftware;
            this.btnCancelDownload.Text = Translations.sCancelDownload;

            string sFoundPath;
            string[] ownVersionParts = Application.ProductVersion.Split(new char[]
            {
                '.'
            });
            // The running version is compared part by part with the version that SearchVersion
            // finds in this setting, and the first part that differs decides. For example, own
            // 3.2.5 against 3.3.0 is equal in the first part and lower in the second, so the
            // notice is shown; own 3.4.0 against 3.3.9 stops at the second part with no notice,
            // and equal common parts show nothing.
            string info = TeldeVan.Properties.Settings.Default.TeldeVanVersionInfo;
            string latestVersion = this.SearchVersion(info, "Software teldeVan", "Version");
            // A null result from SearchVersion skips the comparison, so no notice appears.
            if (latestVersion != null)
            {
                string[] latestVersionParts = latestVersion.Split(new char[]
                {
                    '.'
                });
                for (int i = 0; i < Math.Min(ownVersionParts.Length, latestVersionParts.Length); i++)
                {
                    if (Convert.ToInt32(ownVersionParts[i]) < Convert.ToInt32(latestVersionParts[i]))
                    {
                        this.lblNewVersion.Visible = true;
                        this.lblDownloadTeldeVan.Visible = true;
                        // When the language button reads En the notice is written in German,
                        // otherwise in English; both branches end the loop at the first lower
                        // part.
                        if (this.btnLanguage.Text == "En")
                        {
                            this.lblNewVersion.Text = "Neue Version: " + latestVersion + " verfügbar!";
                            this.lblDownloadTeldeVan.Text = "Hier klicken zum herunterladen";
                            break;
                        }
                        this.lblNewVersion.Text = "New version: " + latestVersion + " available!";
                        this.lblDownloadTeldeVan.Text = "Click here to download";
                        break;
                    }
                    else if (Convert.ToInt32(ownVersionParts[i]) > Convert.ToInt32(latestVersionParts[i]))
                    {
                        break;
                    }
                }
            }
            this.SetupToolTip(this.toolTip);
            // calsariaSPEC is searched in this order: the alternative path under 64-bit Program
            // Files, the App Paths registry with the plain and then the nested key, the
            // alternative path under 32-bit Program Files, and last a calsariaSPEC.appref-ms
            // shortcut on the desktop.
            this.sCalsariaSPECName = "Calsaria.Mts.App.exe";
            string sSPECPathProgramFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + TeldeVan.Properties.Settings.Default.calsariaSPECAlternativePath + this.sCalsariaSPECName;
            if (File.Exists(sSPECPathProgramFiles))
            {
                this.bCalsariaSPECInstalled = true;
                this.CalsariaSPECEnable(true);
                this.sCalsariaSPECPath = sSPECPathProgramFiles;
            }
            else
            {
                sFoundPath = this.GetCalsariaSPECPath(this.sCalsariaSPECName);
                if (sFoundPath != String.Empty)
                {
                    this.bCalsariaSPECInstalled = true;
                    this.CalsariaSPECEnable(true);
                    this.sCalsariaSPECPath = sFoundPath;
                    // The stored setting is overwritten only when it is not null.
                    if (TeldeVan.Properties.Settings.Default.calsariaSPECPath != null)
                    {
                        TeldeVan.Properties.Settings.Default.calsariaSPECPath = sFoundPath;
                        TeldeVan.Properties.Settings.Default.Save();
                    }
                }
                else if (TeldeVan.Properties.Settings.Default.calsariaSPECAlternativePath != null && TeldeVan.Properties.Settings.Default.calsariaSPECAlternativePath != String.Empty)
                {
                    string sSPECPathProgramFilesX86 = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + TeldeVan.Properties.Settings.Default.calsariaSPECAlternativePath + this.sCalsariaSPECName;
                    if (File.Exists(sSPECPathProgramFilesX86))
                    {
                        this.bCalsariaSPECInstalled = true;
                        this.CalsariaSPECEnable(true);
                        this.sCalsariaSPECPath = sSPECPathProgramFilesX86;
                    }
                    else
                    {
                        try
                        {
                            // For the desktop shortcut, the name changes to the appref-ms file and
                            // the path becomes the desktop folder. CalsariaSPECEnable is called,
                            // but bCalsariaSPECInstalled is not set in this branch.
                            if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\calsariaSPEC.appref-ms"))
                            {
                                this.CalsariaSPECEnable(true);
                                this.sCalsariaSPECName = "calsariaSPEC.appref-ms";
                                this.sCalsariaSPECPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                            }
                            else
                            {
                                this.CalsariaSPECEnable(false);
                            }
                        }
                        catch (Exception)
                        {
                            this.CalsariaSPECEnable(false);
                        }
                    }
                }
                else
                {
                    this.CalsariaSPECEnable(false);
                    if (TeldeVan.Properties.Settings.Default.calsariaSPECPath != null)
                    {
                        TeldeVan.Properties.Settings.Default.calsariaSPECPath = String.Empty;
                        TeldeVan.Properties.Settings.Default.Save();
                    }
                }
            }
            // The version is added only when the SPEC start button is enabled and a path is known.
            // That path is either a full exe path from the Program Files checks or a folder from
            // the registry, so the name is appended only when the path, compared without case,
            // does not already end with it.
            if (this.btnCalsariaSPECStart.Enabled && this.sCalsariaSPECPath != null && !this.sCalsariaSPECPath.Equals(String.Empty))
            {
                string fileName = "";
                if (sCalsariaSPECPath.ToLower().EndsWith(sCalsariaSPECName.ToLower()))
                {
                    fileName = this.sCalsariaSPECPath;
                }
                else
                {
                    fileName = this.sCalsariaSPECPath + this.sCalsariaSPECName;
                }

                string fileVersion = null;
                try
                {
                    // Reading the version can throw for a missing or unreadable file. The empty
                    // catch then leaves fileVersion null, and the button texts stay as they are.
                    fileVersion = FileVersionInfo.GetVersionInfo(fileName).FileVersion;
                }
                catch { }
                if (fileVersion != null)
                {
                    fileVersion = fileVersion.Replace(", ", ".");
                    this.btnCalsariaSPECInstalled_E.Text = this.btnCalsariaSPECInstalled_E.Text + "\r\n" + fileVersion;
                    this.btnCalsariaSPECInstalled_P.Text = this.btnCalsariaSPECInstalled_P.Text + "\r\n" + fileVersion;
                    this.btnCalsariaSPECInstalled.Text = this.btnCalsariaSPECInstalled.Text + "\r\n" + fileVersion;
                }
            }
            // DYNAM first looks for calsariaDYNAM.exe in Program Files, which gives a full exe
            // path and switches the name. Otherwise it uses the Dynam II.exe App Paths entry,
            // which gives a folder.
            this.bCalsariaDYNAMInstalled = false;
            this.sCalsariaDYNAMName = "Dynam II.exe";
            sFoundPath = this.GetCalsariaDYNAMPath();
            if (sFoundPath != String.Empty)
            {
                this.sCalsariaDYNAMName = "calsariaDYNAM.exe";
            }
            else
            {
                sFoundPath = this.GetDynamIIPath();
            }
            if (sFoundPath != String.Empty)
            {
                this.bCalsariaDYNAMInstalled = true;
                this.sCalsariaDYNAMPath = sFoundPath;
                if (TeldeVan.Properties.Settings.Default.DynamIIPath != null)
                {
                    TeldeVan.Properties.Settings.Default.DynamIIPath = sFoundPath;
                    TeldeVan.Properties.Settings.Default.Save();
                }
            }
            else if (TeldeVan.Properties.Settings.Default.DynamIIAlternativePath != null && TeldeVan.Properties.Settings.Default.DynamIIAlternativePath != String.Empty)
            {
                // On this branch the name is still Dynam II.exe, and a separator is placed between
                // the Program Files folder and the setting value.
                string sDYNAMPathProgramFilesX86 = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + "\\" + TeldeVan.Properties.Settings.Default.DynamIIAlternativePath + this.sCalsariaDYNAMName;
                if (File.Exists(sDYNAMPathProgramFilesX86))
                {
                    this.bCalsariaDYNAMInstalled = true;
                    this.sCalsariaDYNAMPath = sDYNAMPathProgramFilesX86;
                }
            }
            else if (TeldeVan.Properties.Settings.Default.DynamIIPath != null)
            {
                // When nothing was found and no alternative path is set, the stored path is
                // cleared.
                TeldeVan.Properties.Settings.Default.DynamIIPath = String.Empty;
                TeldeVan.Properties.Settings.Default.Save();
            }
            // The enable call runs once with the final flag, after every DYNAM lookup.
            this.CalsariaDYNAMEnable(this.bCalsariaDYNAMInstalled);
            if (this.sCalsariaDYNAMPath != null && !this.sCalsariaDYNAMPath.Equals(String.Empty))
            {
                // Only registry results are folders, so a path ending in .exe is kept and any
                // other path gets the chosen name appended; from here on, sCalsariaDYNAMPath holds
                // a full exe path.
                if (!this.sCalsariaDYNAMPath.EndsWith(".exe"))
                {
                    this.sCalsariaDYNAMPath = this.sCalsariaDYNAMPath + this.sCalsariaDYNAMName;
                }
                string fileName = this.sCalsariaDYNAMPath ?? "";

                string fileVersion = null;
                try
                {
                    fileVersion = FileVersionInfo.GetVersionInfo(fileName).FileVersion;
                }
                catch { }
                if (fileVersion != null)
                {
                    fileVersion = fileVersion.Replace(", ", ".");
                    this.btnCalsariaDYNAMInstalled.Text = this.btnCalsariaDYNAMInstalled.Text + "\r\n" + fileVersion;

                    // CHART has no installation of its own here: it shows the DYNAM version, and
                    // MonitoringSelected enables its buttons from the DYNAM installed flag.
                    this.btnCalsariaCHARTInstalled.Text = this.btnCalsariaCHARTInstalled.Text + "\r\n" + fileVersion;
                }
            }
            // PLOT is found only through the App Paths entry of calsariaWEBVIEW.exe, and no
            // setting is saved or cleared for it.
            this.bCalsariaPLOTInstalled = false;
            this.sCalsariaPLOTName = "calsariaWEBVIEW.exe";
            sFoundPath = this.GetCalsariaPLOTPath();
            if (sFoundPath != String.Empty)
            {
                this.bCalsariaPLOTInstalled = true;
                this.sCalsariaPLOTPath = sFoundPath;
            }
            this.CalsariaPLOTEnable(this.bCalsariaPLOTInstalled);
            if (this.sCalsariaPLOTPath != null && !this.sCalsariaPLOTPath.Equals(String.Empty))
            {
                // The version shown for PLOT is read from calsariaPLOT.dll in the application
                // subfolder of the found folder, not from the exe.
                string path = Path.Combine(sCalsariaPLOTPath, "application", "calsariaPLOT.dll");

                string fileVersion = null;
                try
                {
                    fileVersion = FileVersionInfo.GetVersionInfo(path).FileVersion;
                }
                catch { }
                if (fileVersion != null)
                {
                    fileVersion = fileVersion.Replace(", ", ".");
                    this.btnCalsariaPLOTInstalled.Text = this.btnCalsariaPLOTInstalled.Text + "\r\n" + fileVersion;
                }
            }
            // INSERT starts with the name Wynsert.exe and switches to calsariaINSERT.exe only when
            // that App Paths entry is found.
            this.sCalsariaINSERTName = "Wynsert.exe";
            // A direct hit in Program Files is followed by the registry fallbacks; in both cases
            // sFoundPath carries the result into the common handling below.
            string sINSERTPathProgramFiles = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Calsaria", "calsariaINSERT", this.sCalsariaINSERTName);
            if (File.Exists(sINSERTPathProgramFiles))
            {
                this.bCalsariaINSERTInstalled = true;
                this.CalsariaINSERTEnable(true);
                this.sCalsariaINSERTPath = sINSERTPathProgramFiles;
                sFoundPath = sINSERTPathProgramFiles;
            }
            else
            {
                sFoundPath = this.GetCalsariaINSERTPath();
                if (sFoundPath != String.Empty)
                {
                    this.sCalsariaINSERTName = "calsariaINSERT.exe";
                }
                else
                {
                    sFoundPath = this.GetWynsertPath();
                }
            }
            // Every found path, including the direct Program Files hit, reaches this branch and is
            // stored in WynsertPath when that setting is not null.
            if (sFoundPath != String.Empty)
            {
                this.bCalsariaINSERTInstalled = true;
                this.CalsariaINSERTEnable(true);
                this.sCalsariaINSERTPath = sFoundPath;
                if (TeldeVan.Properties.Settings.Default.WynsertPath != null)
                {
                    TeldeVan.Properties.Settings.Default.WynsertPath = sFoundPath;
                    TeldeVan.Properties.Settings.Default.Save();
                }
            }
            else if (TeldeVan.Properties.Settings.Default.WynsertAlternativePath != null && TeldeVan.Properties.Settings.Default.WynsertAlternativePath != String.Empty)
            {
                string sINSERTPathProgramFilesX86 = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + TeldeVan.Properties.Settings.Default.WynsertAlternativePath + this.sCalsariaINSERTName;
                if (File.Exists(sINSERTPathProgramFilesX86))
                {
                    this.bCalsariaINSERTInstalled = true;
                    this.CalsariaINSERTEnable(true);
                    this.sCalsariaINSERTPath = sINSERTPathProgramFilesX86;
                }
                else
                {
                    this.CalsariaINSERTEnable(false);
                }
            }
            else
            {
                this.CalsariaINSERTEnable(false);
                if (TeldeVan.Properties.Settings.Default.WynsertPath != null)
                {
                    TeldeVan.Properties.Settings.Default.WynsertPath = String.Empty;
                    TeldeVan.Properties.Settings.Default.Save();
                }
            }
            // As for DYNAM, a full exe path is used as it is, while a registry folder gets the exe
            // name appended before the version is read.
            if (this.sCalsariaINSERTPath != null && !this.sCalsariaINSERTPath.Equals(String.Empty))
            {
                string fileName = "";
                if (this.sCalsariaINSERTPath.EndsWith(".exe"))
                {
                    fileName = this.sCalsariaINSERTPath;
                }
                else
                {
                    fileName = this.sCalsariaINSERTPath + this.sCalsariaINSERTName;
                }
                string fileVersion = null;
                try
                {
                    fileVersion = FileVersionInfo.GetVersionInfo(fileName).FileVersion;
                }
                catch { }
                if (fileVersion != null)
                {
                    fileVersion = fileVersion.Replace(", ", ".");
                    this.btnCalsariaINSERTInstalled.Text = this.btnCalsariaINSERTInstalled.Text + "\r\n" + fileVersion;
                }
            }
            // The internet check runs on the BackgroundWorker, so loading finishes without waiting
            // for it.
            this.bgInternetAccess.RunWorkerAsync();
            // The saved LastGroup integer is cast back to the enum; a number without a matching
            // case opens the default tab.
            this.FocusGroup((formTeldeVan.ProgramTabs)TeldeVan.Properties.Settings.Default.LastGroup);
        }

        /// <summary>
        /// Handles the three monitoring tabs. It saves the chosen group, checks the DYNAM license,
        /// then enables only that group's buttons and focuses its Start button. CHART and DYNAM
        /// follow the DYNAM installed flag, and PLOT follows its own flag.
        /// </summary>
        private void MonitoringSelected(bool _bCalsariaChart = false, bool _bCalsariaPlot = false)
        {
            // Saves the group: PLOT wins when both flags are set, and with neither it is DYNAM.
            TeldeVan.Properties.Settings.Default.LastGroup = (int)(_bCalsariaPlot ? formTeldeVan.ProgramTabs.calsariaPLOT : (_bCalsariaChart ? formTeldeVan.ProgramTabs.calsariaCHART : formTeldeVan.ProgramTabs.calsariaDYNAM));
            TeldeVan.Properties.Settings.Default.Save();
            this.CheckLicenseCalsariaDYNAM();
            if (_bCalsariaChart)
            {
                this.btnCalsariaCHARTStart.Enabled = this.bCalsariaDYNAMInstalled;
                this.btnCalsariaCHARTInstalled.Enabled = this.bCalsariaDYNAMInstalled;
                this.btnCalsariaCHARTManual.Enabled = this.bCalsariaDYNAMInstalled;
                base.ActiveControl = this.btnCalsariaCHARTStart;
                return ;
            }
            if (_bCalsariaPlot)
            {
                this.btnCalsariaPLOTStart.Enabled = this.bCalsariaPLOTInstalled;
                this.btnCalsariaPLOTInstalled.Enabled = this.bCalsariaPLOTInstalled;
                base.ActiveControl = this.btnCalsariaPLOTStart;
                return ;
            }
            this.btnCalsariaDYNAMStart.Enabled = this.bCalsariaDYNAMInstalled;
            this.btnCalsariaDYNAMInstalled.Enabled = this.bCalsariaDYNAMInstalled;
            this.btnCalsariaDYNAMManual.Enabled = this.bCalsariaDYNAMInstalled;
            base.ActiveControl = this.btnCalsariaDYNAMStart;
        }
        
        /// <summary>
        /// Opens the German or English customer story setting through the shell, using the
        /// germanCulture flag set in MainForm_Load; if the start fails, the error is shown in a
        /// message box.
        /// </summary>
        private void pictureBoxCalsaria_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.germanCulture == true)
                {
                    Process.Start(TeldeVan.Properties.Settings.Default.CostumerStoryGerman);
                }
                else
                {
                    Process.Start(TeldeVan.Properties.Settings.Default.CostumerStoryEnglish);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }
    }
}
