/*
 * Holds main-form helpers for version lookup, license display, tab state and finishing a download.
 * SearchVersion fetches a page and pulls out the first dotted version number after two markers.
 * The Show… methods record the chosen group in the LastGroup setting and strip images from module
 * buttons, while the …Enable methods switch product buttons and their tooltips together. The
 * ZEROMATIC and ZEROTRONIC click handlers set sDownloadName before calling DownloadSoftware, and
 * Wc_DownloadFileCompleted later reads that field to open and extract the zip and, if the user
 * agrees, start an installer and close the form. StopBackgroundWorkers blocks the UI thread until
 * four background workers are idle.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;

namespace TeldeVan {
    public partial class formTeldeVan : Form {
        // --- private functions ---

        private string SearchVersion(string _sUrl, string _sSearchWord1, string _sSearchWord2) {
            // Returns the version text found on the page at _sUrl, or null when the download
            // fails, a marker is missing or no version follows the second marker.
            string sVersion = null;
            string sHTML = null;

            WebResponse Response = null;
            StreamReader ReadStream = null;
            try {
                using (var wc = new WebClient()) {
                    // Expect100Continue is a process-wide ServicePointManager setting, so it
                    // affects every later request, not just this client.
                    ServicePointManager.Expect100Continue = true;
                    // The cache is bypassed both by policy and by a no-cache header, so each call
                    // asks the server afresh instead of reading a locally cached copy.
                    wc.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.BypassCache);
                    wc.Headers.Add("Cache-Control", "no-cache");
                    wc.Encoding = Encoding.UTF8;

                    // DownloadData returns raw bytes; they are turned into text as ASCII, where
                    // the digits and dots of a version come through unchanged.
                    byte[] fileData = wc.DownloadData(_sUrl);
                    sHTML = System.Text.Encoding.ASCII.GetString(fileData);
                }
            } catch (Exception ex) {
            } finally {
                if (ReadStream != null)
                    ReadStream.Close();

                if (Response != null)
                    Response.Close();
            }
            // Any exception during the download is swallowed and leaves sHTML null, so this block
            // is skipped and null is returned.
            if (sHTML != null) {
                int nPos = sHTML.IndexOf(_sSearchWord1);
                if (nPos > 0) {
                    // The second marker is searched only from the first marker onward, so an
                    // occurrence before the first marker is ignored.
                    nPos = sHTML.IndexOf(_sSearchWord2, nPos);
                    if (nPos > 0) {
                        // The excerpt starts at the second marker and holds at most 500
                        // characters; on a 1200-character page with the marker at 1000 it is the
                        // last 200.
                        string sExcerpt = sHTML.Substring(nPos, Math.Min(500, sHTML.Length - nPos));
                        // int.MaxValue stands for no match, so the comparison below treats a
                        // missing pattern as lying after any real one.
                        int nPosFourParts = int.MaxValue, nPosThreeParts = int.MaxValue;
                        Match matchFourParts = Regex.Match(sExcerpt, @"([0-9]+)\.([0-9]+)\.([0-9]+)\.([0-9]+)");
                        Match matchThreeParts = Regex.Match(sExcerpt, @"([0-9]+)\.([0-9]+)\.([0-9]+)");
                        if (matchFourParts.Captures.Count > 0)
                            nPosFourParts = sExcerpt.IndexOf(matchFourParts.Value);
                        if (matchThreeParts.Captures.Count > 0)
                            nPosThreeParts = sExcerpt.IndexOf(matchThreeParts.Value);
                        if (nPosFourParts < int.MaxValue && nPosFourParts <= nPosThreeParts) {
                            sVersion = matchFourParts.Value;
                        } else if (nPosThreeParts < int.MaxValue) {
                            sVersion = matchThreeParts.Value;
                        }
                    }
                }
            }
            return sVersion;
        }

        /// <summary>
        /// Chooses the start size and saves it in the Size setting: 640 x 480 when the primary
        /// screen is narrower or lower than the current form size, otherwise the form's
        /// MaximumSize.
        /// </summary>
        private void SetFormSize() {
            // determines screen width    
            int screenWidth = Screen.PrimaryScreen.Bounds.Width;
            int screenHeight = Screen.PrimaryScreen.Bounds.Height;
            Console.WriteLine(" Screen Size {0} {1} ", screenWidth, screenHeight);

            // sets the startup screen width according to the screen width
            if (screenWidth < Size.Width || screenHeight < Size.Height) {
                // screen to small, set size
                Size = new Size(640, 480);
            } else {
                // maximize to screen size
                Size = MaximumSize;
            }
            Properties.Settings.Default.Size = Size;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Sets both label and picture of a license button from one LicenseType; the three valid
        /// states share sLicenseValid and differ only in image, and the three …NotValid states plus
        /// NoLicense share sLicenseNotValid.
        /// </summary>
        private void SetLicenseButtonImage(Button _btn, LicenseType _licenseType) {
            switch (_licenseType) {
                case LicenseType.CalsariaConnectValid:
                    _btn.Text = Translations.sLicenseValid;
                    _btn.BackgroundImage = Properties.Resources.calsariaCONNECT;
                    break;
                case LicenseType.CalsariaConnectNotValid:
                    _btn.Text = Translations.sLicenseNotValid;
                    _btn.BackgroundImage = Properties.Resources.LicenseNotKnown;
                    break;
                case LicenseType.DongleValid:
                    _btn.Text = Translations.sLicenseValid;
                    _btn.BackgroundImage = Properties.Resources.Dongle32;
                    break;
                case LicenseType.DongleNotValid:
                    _btn.Text = Translations.sLicenseNotValid;
                    _btn.BackgroundImage = Properties.Resources.DongleNotValid32;
                    break;
                case LicenseType.InternetValid:
                    _btn.Text = Translations.sLicenseValid;
                    _btn.BackgroundImage = Properties.Resources.Internet32;
                    break;
                case LicenseType.InternetNotValid:
                    _btn.Text = Translations.sLicenseNotValid;
                    _btn.BackgroundImage = Properties.Resources.InternetNotValid32;
                    break;
                case LicenseType.NoLicense:
                    _btn.Text = Translations.sLicenseNotValid;
                    _btn.BackgroundImage = Properties.Resources.img_cancel_32;
                    break;
                // NotKnown uses the same image as CalsariaConnectNotValid; only the text tells
                // them apart.
                case LicenseType.NotKnown:
                    _btn.Text = Translations.sLicenseUnknown;
                    _btn.BackgroundImage = Properties.Resources.LicenseNotKnown;
                    break;
                // Any value not listed above shows the checking text and the query image.
                default:
                    _btn.Text = Translations.sLicenseChecking;
                    _btn.BackgroundImage = Properties.Resources.LicenseQuery;
                    break;
            }
        }

        /// <summary>
        /// Sets tooltip timing and assigns the first texts to buttons and tab pages; delays are in
        /// milliseconds, so a tip appears after 0.2 s and stays up for 10 s.
        /// </summary>
        private void SetupToolTip(ToolTip _tooltip) {
            // setup tooltip
            _tooltip.AutoPopDelay = 10000;
            _tooltip.InitialDelay = 200;
            _tooltip.ReshowDelay = 500;
            _tooltip.ShowAlways = false;
            _tooltip.IsBalloon = true;

            _tooltip.SetToolTip(btnCalsaria, Translations.sToolTipTabCALSARIA);
            // Tab pages are addressed by index 0 to 8, so reordering the tabs shifts which text
            // each page shows, and an index past the last page throws.
            tabControl.TabPages[0].ToolTipText = Translations.sToolTipTabCALSARIA;

            _tooltip.SetToolTip(btnGeometry, Translations.sToolTipBtnGeometry);
            tabControl.TabPages[1].ToolTipText = Translations.sToolTipBtnCalsariaELEMENTS;
            tabControl.TabPages[2].ToolTipText = Translations.sToolTipBtnCalsariaPROFESSIONAL;
            tabControl.TabPages[3].ToolTipText = Translations.sToolTipBtnCalsariaSPEC;
            _tooltip.SetToolTip(btnMonitoring, Translations.sToolTipBtnMonitoring);
            tabControl.TabPages[4].ToolTipText = Translations.sToolTipBtnCalsariaPLOT;
            tabControl.TabPages[5].ToolTipText = Translations.sToolTipBtnCalsariaCHART;
            tabControl.TabPages[6].ToolTipText = Translations.sToolTipBtnCalsariaDYNAM;
            _tooltip.SetToolTip(btnInterface, Translations.sToolTipBtnInterface);
            tabControl.TabPages[7].ToolTipText = Translations.sToolTipBtnCalsariaINSERT;
            _tooltip.SetToolTip(btnSWTools, Translations.sToolTipBtnSWTools);
            tabControl.TabPages[8].ToolTipText = Translations.sToolTipBtnSDKandTools;

            // browser buttons
            _tooltip.SetToolTip(btnAbout, Translations.sToolTipBtnAbout);
            _tooltip.SetToolTip(btnVideos, Translations.sToolTipBtnVideos);
            _tooltip.SetToolTip(btnManuals, Translations.sToolTipBtnManuals);
            _tooltip.SetToolTip(btnProducts, Translations.sToolTipBtnProducts);
            _tooltip.SetToolTip(btnTrainings, Translations.sToolTipBtnTrainings);
            _tooltip.SetToolTip(btnFaq, Translations.sToolTipBtnFaq);
            _tooltip.SetToolTip(btnBradaLor, Translations.sToolTipBtnLicenseManagement);

            // explorer buttons
            _tooltip.SetToolTip(cmdGarbeLio, Translations.sToolTipCmdGarbeLio);

            // calsariaSPEC buttons
            _tooltip.SetToolTip(btnCalsariaSPECStart_E, Translations.sToolTipBtnCalsariaSPECStart);
            // Installed buttons reuse the Start tip, and license buttons begin with the not-tested
            // text; when a product is disabled, the …Enable methods below replace the Start and
            // Installed tips with a not-installed text.
            _tooltip.SetToolTip(btnCalsariaSPECInstalled_E, Translations.sToolTipBtnCalsariaSPECStart);
            _tooltip.SetToolTip(btnCalsariaSPECLicense_E, Translations.sLicenseNotTestedYet);
            _tooltip.SetToolTip(btnCalsariaSPECDownload_E, Translations.sToolTipBtnCalsariaSPECDownload);
            _tooltip.SetToolTip(btnCalsariaSPECReleaseNotes_E, Translations.sToolTipBtnCalsariaSPECReleaseNotes);
            _tooltip.SetToolTip(btnCalsariaSPECManual_E, Translations.sToolTipBtnCalsariaSPECManual);
            _tooltip.SetToolTip(btnCalsariaSPECMovie_E, Translations.sToolTipBtnCalsariaSPECMovie);
            // The same set is repeated for the _P buttons and then the unsuffixed ones, matching
            // the three button groups used by ShowCalsariaELEMENTS, ShowCalsariaPROFESSIONAL and
            // ShowCalsariaSPEC.
            _tooltip.SetToolTip(btnCalsariaSPECStart_P, Translations.sToolTipBtnCalsariaSPECStart);
            _tooltip.SetToolTip(btnCalsariaSPECInstalled_P, Translations.sToolTipBtnCalsariaSPECStart);
            _tooltip.SetToolTip(btnCalsariaSPECLicense_P, Translations.sLicenseNotTestedYet);
            _tooltip.SetToolTip(btnCalsariaSPECDownload_P, Translations.sToolTipBtnCalsariaSPECDownload);
            _tooltip.SetToolTip(btnCalsariaSPECReleaseNotes_P, Translations.sToolTipBtnCalsariaSPECReleaseNotes);
            _tooltip.SetToolTip(btnCalsariaSPECManual_P, Translations.sToolTipBtnCalsariaSPECManual);
            _tooltip.SetToolTip(btnCalsariaSPECMovie_P, Translations.sToolTipBtnCalsariaSPECMovie);
            _tooltip.SetToolTip(btnCalsariaSPECStart, Translations.sToolTipBtnCalsariaSPECStart);
            _tooltip.SetToolTip(btnCalsariaSPECInstalled, Translations.sToolTipBtnCalsariaSPECStart);
            _tooltip.SetToolTip(btnCalsariaSPECLicense, Translations.sLicenseNotTestedYet);
            _tooltip.SetToolTip(btnCalsariaSPECDownload, Translations.sToolTipBtnCalsariaSPECDownload);
            _tooltip.SetToolTip(btnCalsariaSPECReleaseNotes, Translations.sToolTipBtnCalsariaSPECReleaseNotes);
            _tooltip.SetToolTip(btnCalsariaSPECManual, Translations.sToolTipBtnCalsariaSPECManual);
            _tooltip.SetToolTip(btnCalsariaSPECMovie, Translations.sToolTipBtnCalsariaSPECMovie);

            // calsariaDYNAM buttons
            _tooltip.SetToolTip(btnCalsariaDYNAMStart, Translations.sToolTipBtnCalsariaDYNAMStart);
            _tooltip.SetToolTip(btnCalsariaDYNAMInstalled, Translations.sToolTipBtnCalsariaDYNAMStart);
            _tooltip.SetToolTip(btnCalsariaDYNAMLicense, Translations.sLicenseNotTestedYet);
            _tooltip.SetToolTip(btnCalsariaCHARTStart, Translations.sToolTipBtnCalsariaCHARTStart);
            _tooltip.SetToolTip(btnCalsariaCHARTInstalled, Translations.sToolTipBtnCalsariaCHARTStart);
            _tooltip.SetToolTip(btnCalsariaDYNAMDownload, Translations.sToolTipBtnCalsariaDYNAMDownload);
            _tooltip.SetToolTip(btnCalsariaDYNAMReleaseNotes, Translations.sToolTipBtnCalsariaDYNAMReleaseNotes);
            _tooltip.SetToolTip(btnCalsariaDYNAMManual, Translations.sToolTipBtnCalsariaDYNAMManual);
            _tooltip.SetToolTip(btnCalsariaCHARTManual, Translations.sToolTipBtnCalsariaCHARTManual);
            _tooltip.SetToolTip(btnCalsariaCHARTMovie, Translations.sToolTipBtnCalsariaCHARTMovie);
            _tooltip.SetToolTip(btnCalsariaCHARTDownload, Translations.sToolTipBtnCalsariaCHARTDownload);
            _tooltip.SetToolTip(btnCalsariaCHARTReleaseNotes, Translations.sToolTipBtnCalsariaCHARTReleaseNotes);

            // wylePLOT buttons
            _tooltip.SetToolTip(btnCalsariaPLOTStart, Translations.sToolTipBtnCalsariaPLOTStart);
            _tooltip.SetToolTip(btnCalsariaPLOTInstalled, Translations.sToolTipBtnCalsariaPLOTStart);
            _tooltip.SetToolTip(btnCalsariaPLOTDownload, Translations.sToolTipBtnCalsariaPLOTDownload);
            _tooltip.SetToolTip(btnCalsariaPLOTReleaseNotes, Translations.sToolTipBtnCalsariaPLOTReleaseNotes);

            // calsariaINSERT buttons
            _tooltip.SetToolTip(btnCalsariaINSERTStart, Translations.sToolTipBtnCalsariaINSERTStart);
            _tooltip.SetToolTip(btnCalsariaINSERTInstalled, Translations.sToolTipBtnCalsariaINSERTStart);
            _tooltip.SetToolTip(btnCalsariaINSERTLicense, Translations.sLicenseNotTestedYet);
            _tooltip.SetToolTip(btnCalsariaINSERTDownload, Translations.sToolTipBtnCalsariaINSERTDownload);
            _tooltip.SetToolTip(btnCalsariaINSERTReleaseNotes, Translations.sToolTipBtnCalsariaINSERTReleaseNotes);
            _tooltip.SetToolTip(btnCalsariaINSERTManual, Translations.sToolTipBtnCalsariaINSERTManual);

            // garbeLio buttons
            _tooltip.SetToolTip(btnGarbeLioManual, Translations.sToolTipBtnGarbeLioManual);
            _tooltip.SetToolTip(btnGarbeLioReleaseNotes, Translations.sToolTipBtnGarbeLioReleaseNotes);

            // bradaLor buttons
            _tooltip.SetToolTip(btnFirmwareReleaseNotes, Translations.sToolTipBtnFirmwareReleaseNotes);
            _tooltip.SetToolTip(btnBradaLorManual, Translations.sToolTipBtnBradaLorManual);
            _tooltip.SetToolTip(btnBradaLorReleaseNotes, Translations.sToolTipBtnBradaLorReleaseNotes);

            // SW Tools buttons
            _tooltip.SetToolTip(btnZEROMATICInstallation, Translations.sToolTipBtnZEROMATICInstallation);
            _tooltip.SetToolTip(btnLEDCrossConfigInstallation, Translations.sToolTipBtnLEDCrossConfiguratorInstallation);
            _tooltip.SetToolTip(btnZEROTRONICInstallation, Translations.sToolTipBtnZEROTRONICInstallation);
            _tooltip.SetToolTip(btnFirmwareInstallation, Translations.sToolTipBtnFirmwareInstallation);
            _tooltip.SetToolTip(btnLabEXCELClinoInstallation, Translations.sToolTipBtnLabEXCLEClinoInstallation);
            _tooltip.SetToolTip(btnSDK, Translations.sToolTipBtnSDK);
        }

        /// <summary>
        /// Marks a module button as startable or not; the gray backdrop appears only when it is
        /// enabled and still carries an image, so a button whose image SetVisibleCalsariaSPECModule
        /// removed stays transparent even when enabled.
        /// </summary>
        private void SetValidCalsariaSPECModule(Button btnCalsariaSPEC, bool bShow) {
            // light gray if image is displayed
            btnCalsariaSPEC.BackColor = bShow == true && btnCalsariaSPEC.Image != null ? Color.LightGray : Color.Transparent;
            btnCalsariaSPEC.Enabled = bShow;   // if true module could be startet
        }

        /// <summary>
        /// Leaves the button visible and transparent in every case; passing false only strips its
        /// image, and passing true keeps whatever image it has without restoring one removed
        /// before.
        /// </summary>
        private void SetVisibleCalsariaSPECModule(Button btnCalsariaSPEC, bool bShow) {
            btnCalsariaSPEC.BackColor = Color.Transparent;
            btnCalsariaSPEC.Visible = true;
            if (!bShow)
                btnCalsariaSPEC.Image = null; // remove license image
        }

        /// <summary>
        /// Records the ELEMENTS group as LastGroup, keeps images only on the Lines and Flatness _E
        /// buttons, then calls GeometrySelected and focuses the _E start button.
        /// </summary>
        private void ShowCalsariaELEMENTS() {
            Properties.Settings.Default.LastGroup = (int)ProgramTabs.calsariaELEMENTS;
            Properties.Settings.Default.Save();

            // Each group has its own button set (_E, _P, unsuffixed), so clearing images here
            // leaves the other groups' buttons untouched.
            SetVisibleCalsariaSPECModule(btnLines_E, true);
            SetVisibleCalsariaSPECModule(btnLinesWithTwist_E, false);
            SetVisibleCalsariaSPECModule(btnSquareness_E, false);
            SetVisibleCalsariaSPECModule(btnFlatness_E, true);
            SetVisibleCalsariaSPECModule(btnCircles_E, false);
            SetVisibleCalsariaSPECModule(btnGuideWays_E, false);
            SetVisibleCalsariaSPECModule(btnSpindle_E, false);
            SetVisibleCalsariaSPECModule(btnPitchAndRoll_E, false);
            SetVisibleCalsariaSPECModule(btnSurfacesParallelism_E, false);
            SetVisibleCalsariaSPECModule(btnComplex_E, false);
            SetVisibleCalsariaSPECModule(btn11_E, false);
            SetVisibleCalsariaSPECModule(btn12_E, false);

            GeometrySelected();
            ActiveControl = btnCalsariaSPECStart_E;
        }

        /// <summary>
        /// PROFESSIONAL keeps images on Lines, LinesWithTwist, Squareness, Flatness and
        /// PitchAndRoll; the other seven _P buttons lose theirs.
        /// </summary>
        private void ShowCalsariaPROFESSIONAL() {
            Properties.Settings.Default.LastGroup = (int)ProgramTabs.calsariaPROFESSIONAL;
            Properties.Settings.Default.Save();

            SetVisibleCalsariaSPECModule(btnLines_P, true);
            SetVisibleCalsariaSPECModule(btnLinesWithTwist_P, true);
            SetVisibleCalsariaSPECModule(btnSquareness_P, true);
            SetVisibleCalsariaSPECModule(btnFlatness_P, true);
            SetVisibleCalsariaSPECModule(btnCircles_P, false);
            SetVisibleCalsariaSPECModule(btnGuideWays_P, false);
            SetVisibleCalsariaSPECModule(btnSpindle_P, false);
            SetVisibleCalsariaSPECModule(btnPitchAndRoll_P, true);
            SetVisibleCalsariaSPECModule(btnSurfacesParallelism_P, false);
            SetVisibleCalsariaSPECModule(btnComplex_P, false);
            SetVisibleCalsariaSPECModule(btn11_P, false);
            SetVisibleCalsariaSPECModule(btn12_P, false);

            GeometrySelected();
            ActiveControl = btnCalsariaSPECStart_P;
        }

        /// <summary>
        /// The full SPEC group passes true for all twelve buttons, so none of them loses its image.
        /// </summary>
        private void ShowCalsariaSPEC() {
            Properties.Settings.Default.LastGroup = (int)ProgramTabs.calsariaSPEC;
            Properties.Settings.Default.Save();

            SetVisibleCalsariaSPECModule(btnLines, true);
            SetVisibleCalsariaSPECModule(btnLinesWithTwist, true);
            SetVisibleCalsariaSPECModule(btnSquareness, true);
            SetVisibleCalsariaSPECModule(btnFlatness, true);
            SetVisibleCalsariaSPECModule(btnCircles, true);
            SetVisibleCalsariaSPECModule(btnGuideWays, true);
            SetVisibleCalsariaSPECModule(btnSpindle, true);
            SetVisibleCalsariaSPECModule(btnPitchAndRoll, true);
            SetVisibleCalsariaSPECModule(btnSurfacesParallelism, true);
            SetVisibleCalsariaSPECModule(btnComplex, true);
            SetVisibleCalsariaSPECModule(btn11, true);
            SetVisibleCalsariaSPECModule(btn12, true);

            GeometrySelected();
            ActiveControl = btnCalsariaSPECStart;
        }

        /// <summary>
        /// Blocks on the UI thread until the four background workers are idle, showing the wait
        /// cursor meanwhile and restoring the previous cursor at the end.
        /// </summary>
        private void StopBackgroundWorkers() {
            // Use the Cursor class to change the cursor to the
            // WaitCursor.
            Cursor current = Cursor.Current;          // save state
            Cursor.Current = Cursors.WaitCursor;

            // wait till all background workers are canceled
            do {
                // CancelAsync needs WorkerSupportsCancellation set, otherwise it throws; it only
                // raises CancellationPending, so a worker stops only when its own work checks that
                // flag, and this loop waits until it does.
                if (bgInternetAccess.IsBusy)
                    bgInternetAccess.CancelAsync();
                if (bgLicenseCalsariaSPEC.IsBusy)
                    bgLicenseCalsariaSPEC.CancelAsync();
                if (bgLicenseCalsariaDYNAM.IsBusy)
                    bgLicenseCalsariaDYNAM.CancelAsync();
                if (bgLicenseCalsariaINSERT.IsBusy)
                    bgLicenseCalsariaINSERT.CancelAsync();
                // IsBusy turns false only after the completion is dispatched back to this thread,
                // so DoEvents must pump messages here or the loop would never end; the 10 ms sleep
                // keeps it from spinning at full speed.
                Application.DoEvents();
                Thread.Sleep(10);
            } while (bgInternetAccess.IsBusy || bgLicenseCalsariaSPEC.IsBusy || bgLicenseCalsariaDYNAM.IsBusy || bgLicenseCalsariaINSERT.IsBusy);
            Cursor.Current = current;   // restore state
        }

        /// <summary>
        /// Records the SDK group as LastGroup; unlike the Show… methods it changes no buttons.
        /// </summary>
        private void SWToolsSelected() {
            Properties.Settings.Default.LastGroup = (int)ProgramTabs.calsariaSDK;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Only a switch to the first tab is handled: it reselects tabCalsaria by name and records
        /// calsariaINFO as LastGroup; other indices are not recorded here.
        /// </summary>
        private void tabControl_SelectionIndexChanged(object sender, EventArgs e) {
            if (tabControl.SelectedIndex == 0) {
                tabControl.SelectTab("tabCalsaria");
                ProgramTabs pt = ProgramTabs.calsariaINFO;
                Properties.Settings.Default.LastGroup = (int)pt;
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Closes the form; Wc_DownloadFileCompleted calls it after trying to start an installer.
        /// </summary>
        private void TerminateProgramm() {
            Close();
        }

        /// <summary>
        /// Runs when an asynchronous file download ends, whether by success, error or cancellation,
        /// and turns the result into extraction and an optional installation.
        /// </summary>
        private void Wc_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e) {
            try {
                btnCancelDownload.Visible = false;
                // A cancel recorded in blnIsDownloadCanceled returns before the error check and
                // extraction, only unlocking the tabs.
                if (blnIsDownloadCanceled)// end of function
                {
                    tabControl.Enabled = true;
                    return;
                }
                // Rethrowing the download error sends it to the outer catch, which hides the
                // progress bars, unlocks the tabs and shows the message.
                if (e.Error != null)
                    throw e.Error;
                // The zip is expected in %USERPROFILE%\Downloads\<company>\<product>\ under the
                // name a click handler put in sDownloadName, for example
                // …\13-ZeromaticConfigurator.zip.
                string folderName = Environment.GetEnvironmentVariable("USERPROFILE") + "\\Downloads\\" + Application.CompanyName + "\\" + Application.ProductName + "\\";
                using (ZipArchive archive = ZipFile.OpenRead(folderName + sDownloadName)) {
                    foreach (ZipArchiveEntry entry in archive.Entries) {
                        try {
                            // Directory entries have an empty Name and are skipped.
                            if (entry.Name == "")
                                continue;
                            // Entries are extracted by file name only, so subfolders in the
                            // archive are flattened into folderName; ExtractToFile does not
                            // overwrite, so for an existing file it throws and the empty catch
                            // keeps the old file, and of two entries with the same name the first
                            // one wins.
                            entry.ExtractToFile(Path.Combine(folderName, entry.Name));
                        } catch {
                        }
                    }
                }

                // The chained assignment sets every listed progress bar invisible; the catch below
                // repeats it so a failure leaves the same state.
                progressDownload.Visible = progressBarDownloadCalsariaSPEC.Visible =
                progressBarDownloadCalsariaSPEC_E.Visible = progressBarDownloadCalsariaSPEC_P.Visible =
                progressBarDownloadCalsariaDYNAM.Visible = progressBarDownloadCalsariaPLOT.Visible =
                progressBarDownloadCalsariaCHART.Visible = progressBarDownloadCalsariaINSERT.Visible =
                progressBarDownloadConfigurator.Visible = progressBarDownloadLEDCorssConfig.Visible =
                progressBarDownloadLEDCorssConfig.Visible = progressBarDownloadZEROTRONIC.Visible =
                progressBarDownloadFirmwareLoader.Visible = progressBarDownloadLabEXCELClino.Visible = false;

                // Tabs are unlocked before the install question; answering No sets
                // blnIsDownloadCanceled instead of installing.
                tabControl.Enabled = true;

                // start installation
                if (MessageBox.Show(this, Translations.sInstallationQuestion, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                    try {
                        // Starts the first .exe in folderName after sorting the paths; every
                        // top-level .exe counts, including files already in the folder, and with
                        // no .exe the [0] index throws.
                        Process.Start(Directory.GetFiles(folderName, "*.exe", SearchOption.TopDirectoryOnly).OrderBy(p => p).ToArray()[0]);
                    } finally {
                        // The finally closes the form even if starting fails; the exception still
                        // travels on to the outer catch afterwards.
                        TerminateProgramm();
                    }
                } else
                    blnIsDownloadCanceled = true;
            } catch (Exception ex) {
                progressDownload.Visible = progressBarDownloadCalsariaSPEC.Visible =
                progressBarDownloadCalsariaSPEC_E.Visible = progressBarDownloadCalsariaSPEC_P.Visible =
                progressBarDownloadCalsariaDYNAM.Visible = progressBarDownloadCalsariaPLOT.Visible =
                progressBarDownloadCalsariaCHART.Visible = progressBarDownloadCalsariaINSERT.Visible =
                progressBarDownloadConfigurator.Visible = progressBarDownloadLEDCorssConfig.Visible =
                progressBarDownloadLEDCorssConfig.Visible = progressBarDownloadZEROTRONIC.Visible =
                progressBarDownloadFirmwareLoader.Visible = progressBarDownloadLabEXCELClino.Visible = false;
                tabControl.Enabled = true;
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Turns the DYNAM start, installed and manual buttons and the CHART start and manual
        /// buttons on or off together; on disable the tips name the missing product, and enabling
        /// does not bring back the tips from SetupToolTip.
        /// </summary>
        public void CalsariaDYNAMEnable(bool _bEnable) {
            btnCalsariaDYNAMInstalled.Enabled = _bEnable;
            btnCalsariaDYNAMStart.Enabled = _bEnable;
            btnCalsariaDYNAMManual.Enabled = _bEnable;
            btnCalsariaCHARTStart.Enabled = _bEnable;
            btnCalsariaCHARTManual.Enabled = _bEnable;
            if (!_bEnable) {
                toolTip.SetToolTip(btnCalsariaDYNAMStart, "calsariaDYNAM " + Translations.sNotInstalled);
                toolTip.SetToolTip(btnCalsariaDYNAMInstalled, Translations.sNotInstalled);
                toolTip.SetToolTip(btnCalsariaCHARTStart, "calsariaCHART " + Translations.sNotInstalled);
                toolTip.SetToolTip(btnCalsariaCHARTInstalled, Translations.sNotInstalled);
            }
        }

        /// <summary>
        /// Same pattern for INSERT: three buttons toggled, and on disable both the start and
        /// installed tips read calsariaINSERT plus the not-installed text.
        /// </summary>
        public void CalsariaINSERTEnable(bool _bEnable) {
            btnCalsariaINSERTInstalled.Enabled = _bEnable;
            btnCalsariaINSERTStart.Enabled = _bEnable;
            btnCalsariaINSERTManual.Enabled = _bEnable;
            if (!_bEnable) {
                toolTip.SetToolTip(btnCalsariaINSERTStart, "calsariaINSERT " + Translations.sNotInstalled);
                toolTip.SetToolTip(btnCalsariaINSERTInstalled, "calsariaINSERT " + Translations.sNotInstalled);
            }
        }

        /// <summary>
        /// PLOT has no manual button here, so only the start and installed buttons are toggled.
        /// </summary>
        public void CalsariaPLOTEnable(bool _bEnable) {
            btnCalsariaPLOTInstalled.Enabled = _bEnable;
            btnCalsariaPLOTStart.Enabled = _bEnable;
            if (!_bEnable) {
                toolTip.SetToolTip(btnCalsariaPLOTStart, "calsariaPLOT " + Translations.sNotInstalled);
                toolTip.SetToolTip(btnCalsariaPLOTInstalled, Translations.sNotInstalled);
            }
        }

        /// <summary>
        /// One flag drives all three SPEC button sets (_E, _P and unsuffixed), and each set gets
        /// its own product name in the not-installed tip.
        /// </summary>
        public void CalsariaSPECEnable(bool _bEnable) {
            btnCalsariaSPECInstalled_E.Enabled = _bEnable;
            btnCalsariaSPECStart_E.Enabled = _bEnable;
            btnCalsariaSPECManual_E.Enabled = _bEnable;
            if (!_bEnable) {
                toolTip.SetToolTip(btnCalsariaSPECStart_E, "calsariaELEMENTS " + Translations.sNotInstalled);
                toolTip.SetToolTip(btnCalsariaSPECInstalled_E, "calsariaELEMENTS " + Translations.sNotInstalled);
            }
            btnCalsariaSPECInstalled_P.Enabled = _bEnable;
            btnCalsariaSPECStart_P.Enabled = _bEnable;
            btnCalsariaSPECManual_P.Enabled = _bEnable;
            if (!_bEnable) {
                toolTip.SetToolTip(btnCalsariaSPECStart_P, "calsariaPROFESSIONAL " + Translations.sNotInstalled);
                toolTip.SetToolTip(btnCalsariaSPECInstalled_P, "calsariaPROFESSIONAL " + Translations.sNotInstalled);
            }
            btnCalsariaSPECInstalled.Enabled = _bEnable;
            btnCalsariaSPECStart.Enabled = _bEnable;
            btnCalsariaSPECManual.Enabled = _bEnable;
            if (!_bEnable) {
                toolTip.SetToolTip(btnCalsariaSPECStart, "calsariaSPEC " + Translations.sNotInstalled);
                toolTip.SetToolTip(btnCalsariaSPECInstalled, "calsariaSPEC " + Translations.sNotInstalled);
            }
        }

        /// <summary>
        /// sDownloadName has to be set before DownloadSoftware because Wc_DownloadFileCompleted
        /// opens the zip by that field; the URL comes from the ZEROMATICConfigurator setting, and
        /// errors thrown while starting are shown as a warning.
        /// </summary>
        private void ZEROMATICInstallation_Click(object sender, EventArgs e) {
            try {
                sDownloadName = "13-ZeromaticConfigurator.zip";
                DownloadSoftware(Properties.Settings.Default.ZEROMATICConfigurator);
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Same as the ZEROMATIC handler, with the ZEROTRONICCommunicator URL and its own zip name.
        /// </summary>
        private void ZEROTRONICInstallation_Click(object sender, EventArgs e) {
            try {
                sDownloadName = "14-ZerotronicCommunicator.zip";
                DownloadSoftware(Properties.Settings.Default.ZEROTRONICCommunicator);
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
