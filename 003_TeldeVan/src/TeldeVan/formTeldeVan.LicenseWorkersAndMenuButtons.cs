/*
 * Shows licence-check results on the form's licence buttons and handles the clicks of the menu,
 * program-group and download buttons. Each licence worker's DoWork fills shared form fields (valid
 * flag, feature mask, licence type, status text, expiry text). The matching RunWorkerCompleted
 * handler then reads those fields on the UI thread, so it depends on DoWork having finished first.
 * The checks run in a fixed order: online check, then dongle, then copy protection, each later one
 * overwriting the earlier results. The menu buttons open a target stored in the settings, save the
 * selected program group and focus it, or set a download name and start a download.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Globalization;
using System.IO.Compression;

namespace TeldeVan
{
    public partial class formTeldeVan : Form
    {
        #region License

        /// <summary>
        /// Shows the result of the calsariaDYNAM licence check. calsariaCHART has no licence of its
        /// own: both buttons take their image, status and expiry from the calsariaDYNAM licence.
        /// The calsariaPLOT result is shown at the end.
        /// </summary>
        private void bgLicenseCalsariaDYNAM_RunWorkerCompleted(
            object sender,
            RunWorkerCompletedEventArgs e)
        {
            // If the completed event arrives on a thread other than the UI thread, the method
            // calls itself again through Invoke. The return then stops the worker-thread call from
            // touching any control.
            if (InvokeRequired)
            {
                // invoke on UI thread
                Invoke((MethodInvoker)(() =>
                    bgLicenseCalsariaDYNAM_RunWorkerCompleted(sender, e)));
                return;
            }

            // Both buttons get the calsariaDYNAM licence type. Only the invalid-feature branch
            // below replaces the calsariaDYNAM image afterwards.
            SetLicenseButtonImage(btnCalsariaDYNAMLicense, ltCalsariaDYNAMLicense);
            SetLicenseButtonImage(btnCalsariaCHARTLicense, ltCalsariaDYNAMLicense);
            // One status string is built for the DYNAM part and set as the tooltip of both the
            // DYNAM and the CHART button. It is then reused for PLOT further down.
            string licenseStatus = "";

            // When the licence is not valid, the status text is shown as it is, with no program
            // name in front of it.
            if (bCalsariaDYNAMLicenseValid)
            {
                // Feature bit 0x1 marks a licence that covers calsariaCHART. If calsariaDYNAM
                // itself is the selected program, it is reported as not valid.
                if ((nCalsariaDYNAMFeatures & 1) != 0)
                {
                    // With bit 0x1 set and CHART selected, for example with features 0x3, the
                    // tooltip reads "calsariaCHART " followed by the status text.
                    if (bCalsariaCHART)
                    {
                        licenseStatus = "calsariaCHART " + sCalsariaDYNAMLicenseStatus;
                        this.btnCalsariaDYNAMLicense.Text = this.btnCalsariaDYNAMLicense.Text + "";
                    }
                    else
                    {
                        // The licence is valid for calsariaCHART, so CHART is named with the real
                        // status, and DYNAM gets a second line saying it is not valid.
                        licenseStatus = "calsariaCHART " + sCalsariaDYNAMLicenseStatus;
                        licenseStatus += "\ncalsariaDYNAM " + Translations.sLicenseNotValid;
                        // Both button texts are replaced here, so any expiry text added below
                        // comes after the not-valid text.
                        this.btnCalsariaDYNAMLicense.Text = Translations.sLicenseNotValid;
                        this.btnCalsariaCHARTLicense.Text = Translations.sLicenseNotValid;
                        // This overrides the image set at the top, but only for the calsariaDYNAM
                        // button. The CHART button keeps the real licence type.
                        SetLicenseButtonImage(btnCalsariaDYNAMLicense, LicenseType.DongleNotValid);
                    }
                }
                else
                {
                    // Without bit 0x1, the program name in front of the status follows the program
                    // selected in the monitoring group.
                    if (bCalsariaCHART)
                    {
                        licenseStatus = "calsariaCHART " + sCalsariaDYNAMLicenseStatus;
                        this.btnCalsariaDYNAMLicense.Text = this.btnCalsariaDYNAMLicense.Text + "";
                    }
                    else
                    {
                        licenseStatus = "calsariaDYNAM " + sCalsariaDYNAMLicenseStatus;
                        this.btnCalsariaDYNAMLicense.Text = this.btnCalsariaDYNAMLicense.Text + "";
                    }
                }
            }
            else
            {
                licenseStatus = sCalsariaDYNAMLicenseStatus;
            }
            // An empty expiry string means no expiry is shown. With an expiry string E, the
            // tooltip gets a new line of sExpiryDate, a space and E. Each button gets a new line
            // of sTo directly followed by E, with no space added.
            if (sCalsariaDYNAMLicenseExpiryDate.Length > 0)
            {
                licenseStatus += '\n' + Translations.sExpiryDate + " " + sCalsariaDYNAMLicenseExpiryDate;
                this.btnCalsariaDYNAMLicense.Text = this.btnCalsariaDYNAMLicense.Text + '\n' + Translations.sTo + sCalsariaDYNAMLicenseExpiryDate;
                this.btnCalsariaCHARTLicense.Text = this.btnCalsariaCHARTLicense.Text + '\n' + Translations.sTo + sCalsariaDYNAMLicenseExpiryDate;
            }
            // The CHART button shares the DYNAM licence, so it gets the same tooltip text.
            toolTip.SetToolTip(this.btnCalsariaDYNAMLicense, licenseStatus);
            toolTip.SetToolTip(this.btnCalsariaCHARTLicense, licenseStatus);

            // The calsariaPLOT result is shown separately. licenseStatus is reused and is
            // overwritten here, not appended to.
            SetLicenseButtonImage(btnCalsariaPLOTLicense, ltCalsariaPLOTLicense);

            // A valid PLOT licence shows the status with "calsariaPLOT " in front. An invalid one
            // shows the bare status, and the button text is replaced by the not-valid text.
            if (bCalsariaPLOTLicenseValid)
            {
                licenseStatus = "calsariaPLOT " + sCalsariaPLOTLicenseStatus;
                this.btnCalsariaPLOTLicense.Text = this.btnCalsariaPLOTLicense.Text + "";
            }
            else
            {
                licenseStatus = sCalsariaPLOTLicenseStatus;
                this.btnCalsariaPLOTLicense.Text = Translations.sLicenseNotValid;
            }
            // The expiry is added to the PLOT tooltip and button text in the same way as for
            // DYNAM, after any replacement of the text.
            if (sCalsariaPLOTLicenseExpiryDate.Length > 0)
            {
                licenseStatus += '\n' + Translations.sExpiryDate + " " + sCalsariaPLOTLicenseExpiryDate;
                this.btnCalsariaPLOTLicense.Text = this.btnCalsariaPLOTLicense.Text + '\n' + Translations.sTo + sCalsariaPLOTLicenseExpiryDate;
            }
            // This is the PLOT text built just above. None of the DYNAM text is carried over.
            toolTip.SetToolTip(this.btnCalsariaPLOTLicense, licenseStatus);
        }

        /// <summary>
        /// Runs on a worker thread. It only fills the calsariaINSERT licence fields; the UI is
        /// updated in RunWorkerCompleted.
        /// </summary>
        private void bgLicenseCalsariaINSERT_DoWork(object sender, DoWorkEventArgs e)
        {
            // The product name is passed on to the dongle check and the copy-protection check
            // below.
            string sProductName;
            if (sCalsariaINSERTPath != null)
            {
                string sFullName = "";
                // The path may hold either the full program file or only its folder. A folder path
                // gets the program name appended, so a folder path must end with a separator for
                // the result to name the file.
                if (sCalsariaINSERTPath.EndsWith(".exe")) sFullName = sCalsariaINSERTPath; else sFullName = sCalsariaINSERTPath + sCalsariaINSERTName;
                // Unlike the calsariaSPEC worker, no try block surrounds this call. An exception
                // here ends DoWork, and BackgroundWorker hands it to RunWorkerCompleted through
                // e.Error.
                FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(sFullName);
                sProductName = fvi.ProductName;
            }
            else
            {
                // This fixed name is used only when no program path is known.
                sProductName = "WYNSERT";
            }

            bool ignoreDongle = false;
            // Features and status are reset before any check, so the values from an earlier run
            // are not shown if the checks below do not set them.
            nCalsariaINSERTFeatures = 0;
            sCalsariaINSERTLicenseStatus = Translations.sNoValidLicense;
            // The licence folder under the common application data folder is preferred. If it does
            // not exist, the License subfolder of the program path is used instead.
            string sLicensePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\CALSARIA\calsariaINSERT\License\";
            if (!System.IO.Directory.Exists(sLicensePath))
            {
                sLicensePath = sCalsariaINSERTPath + @"License\";
            }

            // When the program is not installed, no check is run and the fields are set so that
            // the button shows the not-installed status with no expiry.
            if (!bCalsariaINSERTInstalled)
            {
                nCalsariaINSERTFeatures = 0;
                ltCalsariaINSERTLicense = LicenseType.NotKnown;
                sCalsariaINSERTLicenseStatus = Translations.sLicenseNotInstalled;
                sCalsariaINSERTLicenseExpiryDate = "";
            }
            else
            {
                // The online check comes first. Only if it fails is the dongle checked, and each
                // check writes all of the out fields, replacing the earlier results.
                bCalsariaINSERTLicenseValid = CheckCalsariaConnectLicense("calsariaINSERT", out nCalsariaINSERTFeatures, out ltCalsariaINSERTLicense, out sCalsariaINSERTLicenseStatus, out sCalsariaINSERTLicenseExpiryDate);
                if (!bCalsariaINSERTLicenseValid)
                {
                    bCalsariaINSERTLicenseValid = CheckDongleLicense(sLicensePath, sProductName, "WYLERSFT", "WYNSERT", out ignoreDongle, out nCalsariaINSERTFeatures, out ltCalsariaINSERTLicense, out sCalsariaINSERTLicenseStatus, out sCalsariaINSERTLicenseExpiryDate);
                    // The copy-protection check runs only when the dongle check returned a known
                    // licence type and did not set ignoreDongle. Its result then replaces the
                    // dongle result completely.
                    if (ltCalsariaINSERTLicense != LicenseType.NotKnown && !ignoreDongle)
                    {
                        bCalsariaINSERTLicenseValid = CheckCopyMinderLicense(sLicensePath, sProductName, "CALSARIA_CM_WYNSERT", out nCalsariaINSERTFeatures, out ltCalsariaINSERTLicense, out sCalsariaINSERTLicenseStatus, out sCalsariaINSERTLicenseExpiryDate);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the calsariaINSERT result on its one button: the image from the licence type and
        /// the status as tooltip. When an expiry is known, the tooltip and the button text are
        /// extended.
        /// </summary>
        private void bgLicenseCalsariaINSERT_RunWorkerCompleted(
            object sender,
            RunWorkerCompletedEventArgs e)
        {
            // Same marshalling to the UI thread as in the calsariaDYNAM handler.
            if (InvokeRequired)
            {
                // invoke on UI thread
                Invoke((MethodInvoker)(() =>
                    bgLicenseCalsariaINSERT_RunWorkerCompleted(sender, e)));
                return;
            }

            SetLicenseButtonImage(btnCalsariaINSERTLicense, ltCalsariaINSERTLicense);
            toolTip.SetToolTip(this.btnCalsariaINSERTLicense, sCalsariaINSERTLicenseStatus);
            // As for the other programs, an empty expiry string leaves the tooltip as the bare
            // status and the button text unchanged.
            if (sCalsariaINSERTLicenseExpiryDate.Length > 0)
            {
                toolTip.SetToolTip(this.btnCalsariaINSERTLicense, sCalsariaINSERTLicenseStatus + '\n' + Translations.sExpiryDate + " " + sCalsariaINSERTLicenseExpiryDate);
                this.btnCalsariaINSERTLicense.Text = this.btnCalsariaINSERTLicense.Text + '\n' + Translations.sTo + sCalsariaINSERTLicenseExpiryDate;
            }
        }

        /// <summary>
        /// Same order of checks as for calsariaINSERT: online, then dongle, then copy protection.
        /// Here a failure to read the product name is ignored, and the default name is kept.
        /// </summary>
        private void bgLicenseCalsariaSPEC_DoWork(object sender, DoWorkEventArgs e)
        {
            // This default is kept when the path is null or when reading the version info throws.
            string sProductName = "calsariaSPEC";
            try
            {
                if (sCalsariaSPECPath != null)
                {
                    // The program name is always appended to the path here, while the
                    // calsariaINSERT worker uses a path ending in ".exe" as it is.
                    FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(sCalsariaSPECPath + sCalsariaSPECName);
                    sProductName = fvi.ProductName;
                }
            }
            catch { }

            // Reset before the checks, as in the calsariaINSERT worker.
            nCalsariaSPECFeatures = 0;
            sCalsariaSPECLicenseStatus = Translations.sNoValidLicense;
            bool ignoreDongle = false;
            // The licence folder is chosen in the same way as for calsariaINSERT: first the common
            // application data folder, then the License subfolder of the program path.
            string sLicensePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\CALSARIA\calsariaSPEC\License\";
            if (!System.IO.Directory.Exists(sLicensePath))
            {
                sLicensePath = sCalsariaSPECPath + @"License\";
            }

            // When the program is not installed, the checks are skipped and the not-installed
            // status is set with an empty expiry.
            if (!bCalsariaSPECInstalled)
            {
                nCalsariaSPECFeatures = 0;
                ltCalsariaSPECLicense = LicenseType.NotKnown;
                sCalsariaSPECLicenseStatus = Translations.sLicenseNotInstalled;
                sCalsariaSPECLicenseExpiryDate = "";
            }
            else
            {
                // The order is the same: online check, then dongle, then copy protection, each
                // call overwriting all of the out fields.
                bCalsariaSPECLicenseValid = CheckCalsariaConnectLicense("calsariaSPEC", out nCalsariaSPECFeatures, out ltCalsariaSPECLicense, out sCalsariaSPECLicenseStatus, out sCalsariaSPECLicenseExpiryDate);
                if (!bCalsariaSPECLicenseValid)
                {
                    bCalsariaSPECLicenseValid = CheckDongleLicense(sLicensePath, sProductName, "WYLERSFT", "WYLERSPEC", out ignoreDongle, out nCalsariaSPECFeatures, out ltCalsariaSPECLicense, out sCalsariaSPECLicenseStatus, out sCalsariaSPECLicenseExpiryDate);
                    // The copy-protection check only runs when the dongle check returned a known
                    // type and did not ask for the dongle to be ignored.
                    if (ltCalsariaSPECLicense != LicenseType.NotKnown && !ignoreDongle)
                    {
                        bCalsariaSPECLicenseValid = CheckCopyMinderLicense(sLicensePath, sProductName, "CALSARIA_CM_SPEC", out nCalsariaSPECFeatures, out ltCalsariaSPECLicense, out sCalsariaSPECLicenseStatus, out sCalsariaSPECLicenseExpiryDate);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the calsariaSPEC licence on three sets of buttons (_E, _P and the plain set). All
        /// three always show the same licence.
        /// </summary>
        private void bgLicenseCalsariaSPEC_RunWorkerCompleted(
            object sender,
            RunWorkerCompletedEventArgs e)
        {
            // Re-enters on the UI thread if needed, and the return stops the worker-thread call.
            if (InvokeRequired)
            {
                // invoke on UI thread
                Invoke((MethodInvoker)(() =>
                    bgLicenseCalsariaSPEC_RunWorkerCompleted(sender, e)));
                return;
            }

            SetLicenseButtonImage(btnCalsariaSPECLicense_E, ltCalsariaSPECLicense);
            SetLicenseButtonImage(btnCalsariaSPECLicense_P, ltCalsariaSPECLicense);
            SetLicenseButtonImage(btnCalsariaSPECLicense, ltCalsariaSPECLicense);
            toolTip.SetToolTip(this.btnCalsariaSPECLicense_E, sCalsariaSPECLicenseStatus);
            toolTip.SetToolTip(this.btnCalsariaSPECLicense_P, sCalsariaSPECLicenseStatus);
            toolTip.SetToolTip(this.btnCalsariaSPECLicense, sCalsariaSPECLicenseStatus);
            // With an expiry, all three tooltips and all three button texts get the same expiry
            // line.
            if (sCalsariaSPECLicenseExpiryDate.Length > 0)
            {
                toolTip.SetToolTip(this.btnCalsariaSPECLicense_E, sCalsariaSPECLicenseStatus + '\n' + Translations.sExpiryDate + " " + sCalsariaSPECLicenseExpiryDate);
                toolTip.SetToolTip(this.btnCalsariaSPECLicense_P, sCalsariaSPECLicenseStatus + '\n' + Translations.sExpiryDate + " " + sCalsariaSPECLicenseExpiryDate);
                toolTip.SetToolTip(this.btnCalsariaSPECLicense, sCalsariaSPECLicenseStatus + '\n' + Translations.sExpiryDate + " " + sCalsariaSPECLicenseExpiryDate);
                this.btnCalsariaSPECLicense_E.Text = this.btnCalsariaSPECLicense_E.Text + '\n' + Translations.sTo + sCalsariaSPECLicenseExpiryDate;
                this.btnCalsariaSPECLicense_P.Text = this.btnCalsariaSPECLicense_P.Text + '\n' + Translations.sTo + sCalsariaSPECLicenseExpiryDate;
                this.btnCalsariaSPECLicense.Text = this.btnCalsariaSPECLicense.Text + '\n' + Translations.sTo + sCalsariaSPECLicenseExpiryDate;
            }

            // Each bit of the feature mask enables one module button. Bits 0x1 to 0x800 map to
            // twelve buttons in a fixed order. For example, features 0x5 (0x1 | 0x4) enable only
            // Lines and Squareness. Every other module in the set is passed false.
            SetValidCalsariaSPECModule(btnLines_E, (nCalsariaSPECFeatures & 1) != 0);
            SetValidCalsariaSPECModule(btnLinesWithTwist_E, (nCalsariaSPECFeatures & 2) != 0);
            SetValidCalsariaSPECModule(btnSquareness_E, (nCalsariaSPECFeatures & 4) != 0);
            SetValidCalsariaSPECModule(btnFlatness_E, (nCalsariaSPECFeatures & 8) != 0);
            SetValidCalsariaSPECModule(btnCircles_E, (nCalsariaSPECFeatures & 0x10) != 0);
            SetValidCalsariaSPECModule(btnGuideWays_E, (nCalsariaSPECFeatures & 0x20) != 0);
            SetValidCalsariaSPECModule(btnSpindle_E, (nCalsariaSPECFeatures & 0x40) != 0);
            SetValidCalsariaSPECModule(btnPitchAndRoll_E, (nCalsariaSPECFeatures & 0x80) != 0);
            SetValidCalsariaSPECModule(btnSurfacesParallelism_E, (nCalsariaSPECFeatures & 0x100) != 0);
            SetValidCalsariaSPECModule(btnComplex_E, (nCalsariaSPECFeatures & 0x200) != 0);
            SetValidCalsariaSPECModule(btn11_E, (nCalsariaSPECFeatures & 0x400) != 0);
            SetValidCalsariaSPECModule(btn12_E, (nCalsariaSPECFeatures & 0x800) != 0);

            // The _P set uses the same bit-to-module mapping as the _E set above.
            SetValidCalsariaSPECModule(btnLines_P, (nCalsariaSPECFeatures & 1) != 0);
            SetValidCalsariaSPECModule(btnLinesWithTwist_P, (nCalsariaSPECFeatures & 2) != 0);
            SetValidCalsariaSPECModule(btnSquareness_P, (nCalsariaSPECFeatures & 4) != 0);
            SetValidCalsariaSPECModule(btnFlatness_P, (nCalsariaSPECFeatures & 8) != 0);
            SetValidCalsariaSPECModule(btnCircles_P, (nCalsariaSPECFeatures & 0x10) != 0);
            SetValidCalsariaSPECModule(btnGuideWays_P, (nCalsariaSPECFeatures & 0x20) != 0);
            SetValidCalsariaSPECModule(btnSpindle_P, (nCalsariaSPECFeatures & 0x40) != 0);
            SetValidCalsariaSPECModule(btnPitchAndRoll_P, (nCalsariaSPECFeatures & 0x80) != 0);
            SetValidCalsariaSPECModule(btnSurfacesParallelism_P, (nCalsariaSPECFeatures & 0x100) != 0);
            SetValidCalsariaSPECModule(btnComplex_P, (nCalsariaSPECFeatures & 0x200) != 0);
            SetValidCalsariaSPECModule(btn11_P, (nCalsariaSPECFeatures & 0x400) != 0);
            SetValidCalsariaSPECModule(btn12_P, (nCalsariaSPECFeatures & 0x800) != 0);

            // The plain set uses the same mapping as well, so all three sets always show the same
            // module state.
            SetValidCalsariaSPECModule(btnLines, (nCalsariaSPECFeatures & 1) != 0);
            SetValidCalsariaSPECModule(btnLinesWithTwist, (nCalsariaSPECFeatures & 2) != 0);
            SetValidCalsariaSPECModule(btnSquareness, (nCalsariaSPECFeatures & 4) != 0);
            SetValidCalsariaSPECModule(btnFlatness, (nCalsariaSPECFeatures & 8) != 0);
            SetValidCalsariaSPECModule(btnCircles, (nCalsariaSPECFeatures & 0x10) != 0);
            SetValidCalsariaSPECModule(btnGuideWays, (nCalsariaSPECFeatures & 0x20) != 0);
            SetValidCalsariaSPECModule(btnSpindle, (nCalsariaSPECFeatures & 0x40) != 0);
            SetValidCalsariaSPECModule(btnPitchAndRoll, (nCalsariaSPECFeatures & 0x80) != 0);
            SetValidCalsariaSPECModule(btnSurfacesParallelism, (nCalsariaSPECFeatures & 0x100) != 0);
            SetValidCalsariaSPECModule(btnComplex, (nCalsariaSPECFeatures & 0x200) != 0);
            SetValidCalsariaSPECModule(btn11, (nCalsariaSPECFeatures & 0x400) != 0);
            SetValidCalsariaSPECModule(btn12, (nCalsariaSPECFeatures & 0x800) != 0);
        }
        #endregion

        /// <summary>
        /// Opens the About target from the settings. Any exception from starting it is shown as a
        /// warning with its own message instead of being passed on.
        /// </summary>
        private void btnAbout_Click(object sender, EventArgs e)
        {
            // TeldeVan - About menu button clicked
            try
            {
                Process.Start(Properties.Settings.Default.About);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Asks the web client to cancel and sets the cancel flag. All of the listed download
        /// progress bars are hidden, not only the bar of the running download.
        /// </summary>
        private void btnCancelDownload_Click(object sender, EventArgs e)
        {
            wc.CancelAsync();
            blnIsDownloadCanceled = true;
            progressDownload.Visible = false;
            progressBarDownloadCalsariaCHART.Visible = progressBarDownloadCalsariaDYNAM.Visible = false;
            progressBarDownloadCalsariaSPEC_E.Visible = progressBarDownloadCalsariaSPEC_P.Visible = progressBarDownloadCalsariaSPEC.Visible = false;
            progressBarDownloadCalsariaPLOT.Visible = false;
            progressBarDownloadCalsariaINSERT.Visible = false;
            progressBarDownloadConfigurator.Visible = false;
            progressBarDownloadLEDCorssConfig.Visible = false;
            progressBarDownloadZEROTRONIC.Visible = false;
            progressBarDownloadFirmwareLoader.Visible = false;
            progressBarDownloadLabEXCELClino.Visible = false;
        }

        private void btnDYNAMReleaseNotes_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(Properties.Settings.Default.calsariaDYNAMReleaseNotes);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Chooses the German or the English support target from germanCulture. The same pattern is
        /// used by the other language-dependent menu buttons below.
        /// </summary>
        private void btnFaq_Click(object sender, EventArgs e)
        {
            try
            {
                if (germanCulture)
                    Process.Start(Properties.Settings.Default.SupportGerman);
                else
                    Process.Start(Properties.Settings.Default.SupportEnglish);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnFirmwareReleaseNotes_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(Properties.Settings.Default.FirmwareReleaseNotes);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnFTDI_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(Properties.Settings.Default.FTDIDriver);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// The group is saved to LastGroup before it is focused. That saved value is what
        /// btnCalsariaDYNAMLicense_Click uses later to restore the focus.
        /// </summary>
        private void btnGeometry_Click(object sender, EventArgs e)
        {
            // calsariaSPEC button was pressed
            ProgramTabs ProgramTab = ProgramTabs.calsariaSPEC;
            Properties.Settings.Default.LastGroup = (int)ProgramTab;
            Properties.Settings.Default.Save();
            FocusGroup(ProgramTab);
        }

        /// <summary>
        /// First looks for the language's manual as a file under the startup folder. If it is not
        /// there, the alternative setting is opened as given when it contains "http", and otherwise
        /// as a path under the startup folder.
        /// </summary>
        private void btnInstallationManual_Click(object sender, EventArgs e)
        {
            // installation manual was pressed
            string sStartupPath = Application.StartupPath;
            try
            {
                if (germanCulture)
                {
                    // Application.StartupPath has no trailing separator, so each path setting here
                    // must begin with one to form a valid path.
                    if (File.Exists(sStartupPath + Properties.Settings.Default.InstallationManualPathGerman))
                    {
                        Process.Start(sStartupPath + Properties.Settings.Default.InstallationManualPathGerman);
                    }
                    else
                    {
                        if (Properties.Settings.Default.InstallationManualAlternativePathGerman.Contains("http"))
                        {
                            Process.Start(Properties.Settings.Default.InstallationManualAlternativePathGerman);
                        }
                        else
                        {
                            Process.Start(sStartupPath + Properties.Settings.Default.InstallationManualAlternativePathGerman);
                        }
                    }
                }
                else
                {
                    if (File.Exists(sStartupPath + Properties.Settings.Default.InstallationManualPathEnglish))
                    {
                        Process.Start(sStartupPath + Properties.Settings.Default.InstallationManualPathEnglish);
                    }
                    else
                    {
                        if (Properties.Settings.Default.InstallationManualAlternativePathEnglish.Contains("http"))
                        {
                            Process.Start(Properties.Settings.Default.InstallationManualAlternativePathEnglish);
                        }
                        else
                        {
                            Process.Start(sStartupPath + Properties.Settings.Default.InstallationManualAlternativePathEnglish);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any failure shows a fixed message in the current language instead of the
                // exception text.
                if (germanCulture)
                    MessageBox.Show("Kein Installations-Handbuch verfügbar.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    MessageBox.Show("No installation manual available.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Same pattern as the other group buttons: save LastGroup, persist the settings, then
        /// focus the calsariaINSERT group.
        /// </summary>
        private void btnInterface_Click(object sender, EventArgs e)
        {
            // calsariaINSERT button was pressed
            ProgramTabs ProgramTab = ProgramTabs.calsariaINSERT;
            Properties.Settings.Default.LastGroup = (int)ProgramTab;
            Properties.Settings.Default.Save();
            FocusGroup(ProgramTab);
        }

        /// <summary>
        /// The file name is set in the field before DownloadSoftware is called with the address
        /// from the settings. Exceptions from that call are shown as a warning.
        /// </summary>
        private void btnLabEXCELClinoInstallation_Click(object sender, EventArgs e)
        {
            try
            {
                sDownloadName = "LabexcelClino.zip";
                DownloadSoftware(Properties.Settings.Default.LabEXCELClino);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// A button text of exactly "De" selects German, and any other text selects English.
        /// </summary>
        private void btnLanguage_Click(object sender, System.EventArgs e)
        {
            CultureInfo newCulture = new CultureInfo("en");   // English
            if (this.btnLanguage.Text == "De")
                newCulture = new CultureInfo("de");       // German
            // Setting both thread cultures makes CultureInfo.CurrentCulture below return the new
            // culture, so its Name is "de" or "en".
            Thread.CurrentThread.CurrentCulture = newCulture;
            Thread.CurrentThread.CurrentUICulture = newCulture;

            // save the selected language into settings
            CultureInfo currentCulture = CultureInfo.CurrentCulture; // current culture after Thread.CurrentThread.CurrentCulture change!!!!
            Properties.Settings.Default.Culture = currentCulture.Name;
            Properties.Settings.Default.Save();

            // The culture is saved before the restart, so the setting is already stored when
            // Application.Restart closes this instance and starts a new one.
            Application.Restart();
        }
        private void btnLEDCrossConfigInstallation_Click(object sender, EventArgs e)
        {
            try
            {
                // Same as the other download buttons: the file name is set before DownloadSoftware
                // is called.
                sDownloadName = "LED-CROSS Configurator.zip";
                DownloadSoftware(Properties.Settings.Default.LEDCrossConfig);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnManuals_Click(object sender, EventArgs e)
        {
            try
            {
                if (germanCulture)
                    Process.Start(Properties.Settings.Default.ManualGerman);
                else
                    Process.Start(Properties.Settings.Default.ManualEnglish);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Saves and focuses the calsariaDYNAM group.
        /// </summary>
        private void btnMonitoring_Click(object sender, EventArgs e)
        {
            ProgramTabs ProgramTab = ProgramTabs.calsariaDYNAM;
            Properties.Settings.Default.LastGroup = (int)ProgramTab;
            Properties.Settings.Default.Save();
            FocusGroup(ProgramTab);
        }

        private void btnProducts_Click(object sender, EventArgs e)
        {
            try
            {
                if (germanCulture)
                    Process.Start(Properties.Settings.Default.ProductsGerman);
                else
                    Process.Start(Properties.Settings.Default.ProductsEnglish);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnSDK_Click(object sender, EventArgs e)
        {
            try
            {
                if (germanCulture)
                    Process.Start(Properties.Settings.Default.SDKGerman);
                else
                    Process.Start(Properties.Settings.Default.SDKEnglish);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Only passes the click on to SWToolsSelected.
        /// </summary>
        private void btnSDKandTools_Click(object sender, EventArgs e)
        {
            SWToolsSelected();
        }

        private void btnSWDownloads_Click(object sender, EventArgs e)
        {
            try
            {
                if (germanCulture)
                    Process.Start(Properties.Settings.Default.SoftwareGerman);
                else
                    Process.Start(Properties.Settings.Default.SoftwareEnglish);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Saves and focuses the calsariaSDK group.
        /// </summary>
        private void btnSWTools_Click(object sender, EventArgs e)
        {
            ProgramTabs ProgramTab = ProgramTabs.calsariaSDK;
            Properties.Settings.Default.LastGroup = (int)ProgramTab;
            Properties.Settings.Default.Save();
            FocusGroup(ProgramTab);
        }

        private void btnTrainings_Click(object sender, EventArgs e)
        {
            try
            {
                if (germanCulture)
                    Process.Start(Properties.Settings.Default.TrainingsGerman);
                else
                    Process.Start(Properties.Settings.Default.TrainingsEnglish);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnVideos_Click(object sender, EventArgs e)
        {
            try
            {
                if (germanCulture)
                    Process.Start(Properties.Settings.Default.VideosGerman);
                else
                    Process.Start(Properties.Settings.Default.VideosEnglish);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Saves and focuses the calsariaINFO group.
        /// </summary>
        private void btnCalsaria_Click(object sender, EventArgs e)
        {
            ProgramTabs ProgramTab = ProgramTabs.calsariaINFO;
            Properties.Settings.Default.LastGroup = (int)ProgramTab;
            Properties.Settings.Default.Save();
            FocusGroup(ProgramTab);
        }

        /// <summary>
        /// Selects calsariaCHART in the monitoring group. When focus is on the CHART start button,
        /// the click is ignored, so the start button keeps the current selection.
        /// </summary>
        private void btnCalsariaCHART_Click(object sender, EventArgs e)
        {
            if (ActiveControl != btnCalsariaCHARTStart)
            {
                bCalsariaCHART = true;
                bCalsariaPLOT = false;
                // CHART is selected with PLOT cleared, so MonitoringSelected gets true and false.
                MonitoringSelected(bCalsariaCHART, bCalsariaPLOT);
            }
        }

        /// <summary>
        /// Clicking the installed indicator starts calsariaCHART in the same way as the start
        /// button.
        /// </summary>
        private void btnCalsariaCHARTInstalled_Click(object sender, EventArgs e)
        {
            btnCalsariaCHARTStart_Click(sender, e);
        }

        /// <summary>
        /// Two names are possible for the help file. The first one found opens at the calsariaCHART
        /// topic. If neither exists, nothing happens and no message is shown.
        /// </summary>
        private void btnCalsariaCHARTManual_Click(object sender, EventArgs e)
        {
            try
            {
                // The path holds the program file, so the help files are looked for in its folder.
                string sDYNAMFolder = Path.GetDirectoryName(sCalsariaDYNAMPath) + "\\";
                // "DYNAM II Help.chm" is tried before "calsariaDYNAM_Help.chm", and whichever
                // exists first is opened with a null parent control.
                if (File.Exists(sDYNAMFolder + "DYNAM II Help.chm"))
                {
                    Help.ShowHelp(null, sDYNAMFolder + "DYNAM II Help.chm", HelpNavigator.Topic, "calsariaCHART.htm");
                }
                else
                {
                    if (File.Exists(sDYNAMFolder + "calsariaDYNAM_Help.chm"))
                    {
                        Help.ShowHelp(null, sDYNAMFolder + "calsariaDYNAM_Help.chm", HelpNavigator.Topic, "calsariaCHART.htm");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        private void btnCalsariaCHARTMovie_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the CHART video target from the settings, with any exception shown as a
                // warning.
                Process.Start(Properties.Settings.Default.calsariaCHARTmovie);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// calsariaCHART is the calsariaDYNAM executable started with the "-wc" argument.
        /// </summary>
        private void btnCalsariaCHARTStart_Click(object sender, EventArgs e)
        {
            // calsariaCHART start button was pressed
            if (!bCalsariaDYNAMStarted)
            {
                // The started flag is set before the launch, so further clicks do nothing. It is
                // reset only when an exception occurs, so the user can try again.
                try
                {
                    bCalsariaDYNAMStarted = true;
                    // The background workers are stopped before the launch, and the launcher ends
                    // itself afterwards through TerminateProgramm.
                    this.StopBackgroundWorkers();

                    {
                        Process process = new Process();
                        // This changes the field itself. A folder path such as "C:\Prog\" gets the
                        // program name appended once, and a later call sees ".exe" at the end and
                        // appends nothing.
                        if (!sCalsariaDYNAMPath.EndsWith(".exe")) sCalsariaDYNAMPath += sCalsariaDYNAMName;
                        // The quotes keep a path that contains spaces together as one file name.
                        process.StartInfo.FileName = "\"" + sCalsariaDYNAMPath + "\"";

                        // GetDirectoryName of the completed program path gives its folder as the
                        // working directory.
                        process.StartInfo.WorkingDirectory = Path.GetDirectoryName(sCalsariaDYNAMPath);
                        process.StartInfo.UseShellExecute = true;
                        process.StartInfo.Arguments = "-wc";
                        process.Start();
                    }
                    
                    TerminateProgramm();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    bCalsariaDYNAMStarted = false;
                }
            }
        }
        /// <summary>
        /// Selects plain calsariaDYNAM by clearing both the CHART and PLOT flags. It is ignored
        /// while the DYNAM start button has focus.
        /// </summary>
        private void btnCalsariaDYNAM_Click(object sender, EventArgs e)
        {
            // DYNAM is selected by clearing both flags, so MonitoringSelected gets false and
            // false.
            if (ActiveControl != btnCalsariaDYNAMStart)
            {
                bCalsariaCHART = false;
                bCalsariaPLOT = false;
                MonitoringSelected(bCalsariaCHART, bCalsariaPLOT);
            }
        }

        private void btnCalsariaDYNAMDownload_Click(object sender, System.EventArgs e)
        {
            try
            {
                sDownloadName = "Setup_calsariaDYNAM.zip";
                // The download address is taken from the DynamII setting, and the file name is set
                // before the call.
                DownloadSoftware(Properties.Settings.Default.DynamII);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnCalsariaDYNAMInstalled_Click(object sender, EventArgs e)
        {
            // Clicking the installed indicator starts calsariaDYNAM in the same way as the start
            // button.
            btnCalsariaDYNAMStart_Click(sender, e);
        }

        private void btnCalsariaDYNAMLicense_Click(object sender, System.EventArgs e)
        {
            // The form is disabled while initWyBus runs, so no other button can be clicked
            // meanwhile.
            this.Enabled = false;

            initWyBus();

            this.Enabled = true;

            // After the form is re-enabled, focus returns to the group last saved in LastGroup by
            // one of the group buttons.
            FocusGroup((ProgramTabs)Properties.Settings.Default.LastGroup);
        }
    }
}
