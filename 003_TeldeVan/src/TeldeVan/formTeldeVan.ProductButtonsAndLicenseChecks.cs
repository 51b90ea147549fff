/*
 * Handles the launcher form's product buttons and the license checks behind them. Selection
 * buttons set the product flags and switch the group shown. Start buttons stop the background
 * workers, launch the chosen program through a Process and then end this program. Manual, movie
 * and release-note buttons open help files or targets held in the settings. License buttons re-run
 * initWyBus while the form is disabled, and the CheckLicense methods mark their buttons as queried
 * before starting a background worker. The check methods return validity and report features, a
 * license type, a status text and an expiry text through out parameters; the WyBus check also
 * reads the selection flags set by the selection buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Compression;
using System.Linq.Expressions;
using System.Windows.Forms;
using Calsaria.WyBus;

namespace TeldeVan
{
    /// <summary>
    /// The Form TeldeVan
    /// </summary>
    public partial class formTeldeVan : Form
    {
        #region Event Handler

        /// <summary>Event triggered when the manual for CalsariaDYNAM should be displayed</summary>
        private void btnCalsariaDYNAMManual_Click(object sender, EventArgs e)
        {
            // Errors from building the folder path or from opening the help file are caught and
            // shown to the user in a message box instead of being thrown on.
            try
            {
                // The path holds the program file, so the help files are looked for in its folder.
                string sDYNAMFolder = System.IO.Path.GetDirectoryName(sCalsariaDYNAMPath) + "\\";
                // The "DYNAM II Help.chm" name is tried before "calsariaDYNAM_Help.chm"; if
                // neither file exists in the program's folder, the click does nothing.
                if (System.IO.File.Exists(sDYNAMFolder + "DYNAM II Help.chm"))
                {
                    // The path is wrapped in quotes so that a folder name with spaces reaches the
                    // shell as one path.
                    System.Diagnostics.Process.Start("\"" + sDYNAMFolder + "DYNAM II Help.chm\"");
                }
                else if (System.IO.File.Exists(sDYNAMFolder + "calsariaDYNAM_Help.chm"))
                {
                    System.Diagnostics.Process.Start("\"" + sDYNAMFolder + "calsariaDYNAM_Help.chm\"");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>Event triggered when CalsariaDYNAM should be started</summary>
        private void btnCalsariaDYNAMStart_Click(object sender, EventArgs e)
        {
            // The started flag turns away further clicks while a launch is under way.
            if (!bCalsariaDYNAMStarted)
            {
                try
                {
                    // The flag is set before any other step, so re-entry is blocked at once; only
                    // the catch below clears it again.
                    bCalsariaDYNAMStarted = true;

                    // The background workers are stopped before the launch, because this program
                    // ends right after a successful start.
                    StopBackgroundWorkers();

                    System.Diagnostics.Process objProcess = new System.Diagnostics.Process();

                    // The stored path may name the program itself or only its folder. Only a value
                    // ending in ".exe" is used as it is; any other value gets the program name
                    // appended directly, with no separator added.
                    if (sCalsariaDYNAMPath.EndsWith(".exe"))
                    {
                        objProcess.StartInfo.FileName = "\"" + sCalsariaDYNAMPath + "\"";
                    }
                    else
                    {
                        // The field itself is extended here, and the working directory set below
                        // is derived from the extended value.
                        sCalsariaDYNAMPath += sCalsariaDYNAMName;
                        objProcess.StartInfo.FileName = "\"" + sCalsariaDYNAMPath + "\"";
                    }
                    // The launched program runs with its own folder, taken from the full path, as
                    // its working directory.
                    objProcess.StartInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(sCalsariaDYNAMPath);
                    // With shell execution on, the quoted file name is handed to the shell to
                    // start.
                    objProcess.StartInfo.UseShellExecute = true;
                    objProcess.StartInfo.Arguments = string.Empty;
                    objProcess.Start();

                    // This program ends only after Start returned without an exception.
                    TerminateProgramm();
                }
                catch (Exception exStart)
                {
                    // On failure the message is shown and the flag is cleared, so the user can try
                    // again.
                    MessageBox.Show(exStart.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    bCalsariaDYNAMStarted = false;
                }
            }
        }

        /// <summary>Event triggered when the selection has changed to CalsariaELEMENTS</summary>
        private void btnCalsariaELEMENTS_Click(object sender, EventArgs e)
        {
            // The ELEMENTS variant is selected only while the ELEMENTS start button is not the
            // active control.
            if (ActiveControl != btnCalsariaSPECStart_E)
            {
                // Exactly one of the three SPEC variant flags ends up true.
                // CheckCalsariaConnectLicense reads these flags when it looks for a SPEC entry.
                bCalsariaELEMENTS = true;
                bCalsariaPROFESSIONAL = false;
                bCalsariaSPEC = false;

                ShowCalsariaELEMENTS();
            }
        }

        /// <summary>Event triggered when the manual for GarbeLio should be displayed</summary>
        private void btnGarbeLioManual_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("https://www.software-vendor.example/fileadmin/pdf/manuel/calsariaCONNECT/Manual%20garbeLio.PDF");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>Event triggered when the release notes for GarbeLio should be displayed</summary>
        private void btnGarbeLioReleaseNotes_Click(object sender, EventArgs e)
        {
            try
            {
                // The release-notes target is read from the application settings, and the shell
                // opens it with its default handler.
                System.Diagnostics.Process.Start(Properties.Settings.Default.garbeLioReleaseNotes);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>Event triggered when the selection has changed to CalsariaINSERT</summary>
        private void btnCalsariaINSERT_Click(object sender, EventArgs e)
        {
            // InterfaceSelected runs only while the INSERT start button is not the active control.
            if (ActiveControl != btnCalsariaINSERTStart)
            {
                InterfaceSelected();
            }
        }

        /// <summary>Event triggered when the download shall be started for CalsariaINSERT</summary>
        private void btnCalsariaINSERTDownload_Click(object sender, EventArgs e)
        {
            try
            {
                // The file name is stored in the shared field before DownloadSoftware is called
                // with the address held in the settings.
                sDownloadName = "Setup_Wynsert.zip";
                DownloadSoftware(Properties.Settings.Default.Wynsert);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>Event triggered when CalsariaINSERT should be started</summary>
        private void btnCalsariaINSERTInstalled_Click(object sender, EventArgs e)
        {
            // Forwards to the start handler, so this button is subject to the same started-flag
            // guard.
            btnCalsariaINSERTStart_Click(sender, e);
        }

        /// <summary>Event triggered when the license of CalsariaINSERT should be checked</summary>
        private void btnCalsariaINSERTLicense_Click(object sender, EventArgs e)
        {
            // The form is disabled while initWyBus runs, so no clicks are taken while the check is
            // in progress. Afterwards the group saved in the settings as LastGroup gets the focus
            // back; its stored number is cast to ProgramTabs.
            Enabled = false;
            initWyBus();
            Enabled = true;
            FocusGroup((ProgramTabs)Properties.Settings.Default.LastGroup);
        }

        /// <summary>Event triggered when the manual for CalsariaINSERT should be displayed</summary>
        private void btnCalsariaINSERTManual_Click(object sender, EventArgs e)
        {
            try
            {
                // germanCulture picks the German or the English help. Within each language the
                // Wynsert file name is tried before the calsariaINSERT name, and nothing opens if
                // neither file exists.
                if (germanCulture)
                {
                    // The "help\" part is joined to the stored path with no separator, so the path
                    // is expected to end with one.
                    if (System.IO.File.Exists(sCalsariaINSERTPath + @"help\Wynsert_de.chm"))
                    {
                        // Inside the verbatim string, the doubled quote gives the closing quote,
                        // so the whole path reaches the shell quoted.
                        System.Diagnostics.Process.Start("\"" + sCalsariaINSERTPath + @"help\Wynsert_de.chm""");
                    }
                    else if (System.IO.File.Exists(sCalsariaINSERTPath + @"help\calsariaINSERT_de.chm"))
                    {
                        System.Diagnostics.Process.Start("\"" + sCalsariaINSERTPath + @"help\calsariaINSERT_de.chm""");
                    }
                }
                else
                {
                    if (System.IO.File.Exists(sCalsariaINSERTPath + @"help\Wynsert_en.chm"))
                    {
                        System.Diagnostics.Process.Start("\"" + sCalsariaINSERTPath + @"help\Wynsert_en.chm""");
                    }
                    else if (System.IO.File.Exists(sCalsariaINSERTPath + @"help\calsariaINSERT_en.chm"))
                    {
                        System.Diagnostics.Process.Start("\"" + sCalsariaINSERTPath + @"help\calsariaINSERT_en.chm""");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>Event triggered when the release notes for CalsariaINSERT should be displayed</summary>
        private void btnCalsariaINSERTReleaseNotes_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(Properties.Settings.Default.calsariaINSERTReleaseNotes);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>Event triggered when CalsariaINSERT should be started</summary>
        private void btnCalsariaINSERTStart_Click(object sender, EventArgs e)
        {
            // Same guard as the other start handlers: the flag is set at once and cleared only if
            // the start throws.
            if (!bCalsariaINSERTStarted)
            {
                try
                {
                    bCalsariaINSERTStarted = true;

                    StopBackgroundWorkers();

                    // The full path is kept apart from the field, so a retry and the other uses
                    // of the field still see the stored path; the program runs in its folder.
                    string sFileName;
                    // The stored value is either the program path itself or a folder to which the
                    // program name is appended directly.
                    if (sCalsariaINSERTPath.EndsWith(".exe"))
                    {
                        sFileName = sCalsariaINSERTPath;
                    }
                    else
                    {
                        sFileName = sCalsariaINSERTPath + sCalsariaINSERTName;
                    }

                    System.Diagnostics.Process calsariaInsertProcess = new System.Diagnostics.Process()
                    {
                        StartInfo =
                        {
                            FileName = sFileName,
                            WorkingDirectory = System.IO.Path.GetDirectoryName(sFileName),
                            UseShellExecute = true,
                            Arguments = string.Empty
                        }
                    };

                    // With shell execution on, the file is started through the shell, in the
                    // folder derived above.
                    calsariaInsertProcess.Start();

                    // This program ends only after a start that did not throw.
                    TerminateProgramm();
                }
                catch (Exception exStart)
                {
                    MessageBox.Show(exStart.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    // Clearing the flag lets the user retry after the error message.
                    bCalsariaINSERTStarted = false;
                }
            }
        }

        /// <summary>Event triggered when the user has clicked for a license</summary>
        private void btnBradaLor_Click(object sender, EventArgs e)
        {
            try
            {
                // The workers are stopped as in the other start handlers, but no started flag
                // guards this handler against repeated clicks.
                StopBackgroundWorkers();

                System.Diagnostics.Process objProcess = new System.Diagnostics.Process();

                // Both the working directory and the program path come from the current directory
                // of this process, so a changed current directory changes which file is started.
                objProcess.StartInfo.WorkingDirectory = System.Environment.CurrentDirectory;
                // For example, a current directory of X gives X\bradaLor\net481\bradaLor.exe.
                objProcess.StartInfo.FileName = System.IO.Path.Combine(objProcess.StartInfo.WorkingDirectory, "bradaLor", "net481", "bradaLor.exe");
                objProcess.StartInfo.UseShellExecute = true;
                objProcess.StartInfo.Arguments = string.Empty;
                objProcess.Start();

                // This program ends only if Start returned without an exception. Otherwise the
                // error is shown and the form stays open.
                TerminateProgramm();
            }
            catch (Exception exStart)
            {
                MessageBox.Show(exStart.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>Event triggered when the manual for BradaLor should be displayed</summary>
        private void btnBradaLorManual_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("https://www.software-vendor.example/fileadmin/pdf/manuel/calsariaCONNECT/Manual%20bradaLor.PDF");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>Event triggered when the release notes for BradaLor should be displayed</summary>
        private void btnBradaLorReleaseNotes_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(Properties.Settings.Default.bradaLorReleaseNotes);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>Event triggered when the selection has changed to CalsariaPLOT</summary>
        private void btnCalsariaPLOT_Click(object sender, EventArgs e)
        {
            // The CHART and PLOT flags are set as a pair, and both are passed to
            // MonitoringSelected.
            if (ActiveControl != btnCalsariaPLOTStart)
            {
                bCalsariaCHART = false;
                bCalsariaPLOT = true;

                MonitoringSelected(bCalsariaCHART, bCalsariaPLOT);
            }
        }

        /// <summary>Event triggered when the download shall be started for CalsariaPLOT</summary>
        private void btnCalsariaPLOTDownload_Click(object sender, EventArgs e)
        {
            try
            {
                // The archive name is stored before the download is started with the address from
                // the settings.
                sDownloadName = "Setup_calsariaPLOT.zip";
                DownloadSoftware(Properties.Settings.Default.calsariaPLOT);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>Event triggered when CalsariaDYNAM/CalsariaPLOT should be started</summary>
        private void btnCalsariaPLOTInstalled_Click(object sender, EventArgs e)
        {
            // Forwards to the PLOT start handler and its guard.
            btnCalsariaPLOTStart_Click(sender, e);
        }

        /// <summary>Event triggered when the license of CalsariaPLOT should be checked</summary>
        private void btnCalsariaPLOTLicense_Click(object sender, EventArgs e)
        {
            // Same sequence as the other license buttons: the form stays disabled while initWyBus
            // runs, and the saved group is focused afterwards.
            Enabled = false;
            initWyBus();
            Enabled = true;
            FocusGroup((ProgramTabs)Properties.Settings.Default.LastGroup);
        }

        /// <summary>Event triggered when the release notes for CalsariaPLOT should be displayed</summary>
        private void btnCalsariaPLOTReleaseNotes_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(Properties.Settings.Default.calsariaPLOTReleaseNotes);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>Event triggered when CalsariaPLOT should be started</summary>
        private void btnCalsariaPLOTStart_Click(object sender, EventArgs e)
        {
            // This handler checks and sets the same started flag as the DYNAM start handler, so a
            // start in progress for either one turns away clicks on both.
            if (!bCalsariaDYNAMStarted)
            {
                try
                {
                    bCalsariaDYNAMStarted = true;

                    StopBackgroundWorkers();

                    // The folder and program name are joined with a backslash. No working
                    // directory or shell flag is set here, so the Process defaults apply.
                    System.Diagnostics.Process calsariaPlotProcess = new System.Diagnostics.Process()
                    {
                        StartInfo =
                        {
                            FileName = sCalsariaPLOTPath + "\\" + sCalsariaPLOTName,
                            Arguments = string.Empty
                        }
                    };

                    calsariaPlotProcess.Start();

                    TerminateProgramm();
                }
                catch (Exception exStart)
                {
                    MessageBox.Show(exStart.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    bCalsariaDYNAMStarted = false;
                }
            }
        }

        /// <summary>Event triggered when the selection has changed to CalsariaPROFESSIONAL</summary>
        private void btnCalsariaPROFESSIONAL_Click(object sender, EventArgs e)
        {
            // The PROFESSIONAL variant is selected only while its own start button is not the
            // active control. It then becomes the only SPEC variant flag set.
            if (ActiveControl != btnCalsariaSPECStart_P)
            {
                bCalsariaELEMENTS = false;
                bCalsariaPROFESSIONAL = true;
                bCalsariaSPEC = false;

                ShowCalsariaPROFESSIONAL();
            }
        }

        /// <summary>Event triggered when the selection has changed to CalsariaSPEC</summary>
        private void btnCalsariaSPEC_Click(object sender, EventArgs e)
        {
            // The SPEC variant is selected only while the SPEC start button is not the active
            // control. The other two variant flags are cleared.
            if (ActiveControl != btnCalsariaSPECStart)
            {
                bCalsariaSPEC = true;
                bCalsariaELEMENTS = false;
                bCalsariaPROFESSIONAL = false;

                ShowCalsariaSPEC();
            }
        }

        /// <summary>Event triggered when the download shall be started for CalsariaSPEC</summary>
        private void btnCalsariaSPECDownload_Click(object sender, EventArgs e)
        {
            try
            {
                // The archive name is stored before the download is started with the address from
                // the settings.
                sDownloadName = "Setup_calsariaSPEC.zip";
                DownloadSoftware(Properties.Settings.Default.calsariaSPEC);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>Event triggered when CalsariaSPEC should be started</summary>
        private void btnCalsariaSPECInstalled_Click(object sender, EventArgs e)
        {
            btnCalsariaSPECStart_Click(sender, e);
        }

        /// <summary>Event triggered when the license of CalsariaSPEC should be checked</summary>
        private void btnCalsariaSPECLicense_Click(object sender, EventArgs e)
        {
            // Same sequence as the other license buttons: disable the form, run initWyBus, enable
            // the form and focus the saved group again.
            Enabled = false;
            initWyBus();
            Enabled = true;
            FocusGroup((ProgramTabs)Properties.Settings.Default.LastGroup);
        }

        /// <summary>Event triggered when the manual for CalsariaSPEC should be displayed</summary>
        private void btnCalsariaSPECManual_Click(object sender, EventArgs e)
        {
            try
            {
                // No existence check is made here. A missing help file makes Process.Start throw,
                // and the catch shows the message.
                if (germanCulture)
                {
                    // The "Help\" part is appended with no separator, so the stored path is
                    // expected to end with one.
                    System.Diagnostics.Process.Start(sCalsariaSPECPath + @"Help\calsariaSPEC_de.chm");
                }
                else
                {
                    System.Diagnostics.Process.Start(sCalsariaSPECPath + @"Help\calsariaSPEC_en.chm");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>Event triggered when the release notes for CalsariaSPEC should be displayed</summary>
        private void btnCalsariaSPECReleaseNotes_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(Properties.Settings.Default.calsariaSPECReleaseNotes);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>Event triggered when the movie for CalsariaSPEC should be displayed</summary>
        private void btnCalsariaSPECMovie_Click(object sender, EventArgs e)
        {
            try
            {
                // The movie target is taken from the settings, in German or English according to
                // germanCulture.
                if (germanCulture)
                {
                    System.Diagnostics.Process.Start(Properties.Settings.Default.calsariaSPECMoviePathGerman);
                }
                else
                {
                    System.Diagnostics.Process.Start(Properties.Settings.Default.calsariaSPECMoviePathEnglish);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>Event triggered when CalsariaSPEC should be started</summary>
        private void btnCalsariaSPECStart_Click(object sender, EventArgs e)
        {
            // Guarded like the other start handlers: the flag is set first and cleared only on
            // failure.
            if (!bCalsariaSPECStarted)
            {
                try
                {
                    bCalsariaSPECStarted = true;

                    StopBackgroundWorkers();

                    System.Diagnostics.Process objProcess = new System.Diagnostics.Process();

                    // This is a case-insensitive suffix test. For a path "D:\Apps\Spec" and a name
                    // "spec.exe" the result is "D:\Apps\Spec\spec.exe", while
                    // "D:\Apps\Spec\SPEC.EXE" is used unchanged.
                    if (sCalsariaSPECPath.ToLower().EndsWith(sCalsariaSPECName.ToLower()))
                    {
                        objProcess.StartInfo.FileName = sCalsariaSPECPath;
                    }
                    else
                    {
                        objProcess.StartInfo.FileName = sCalsariaSPECPath + "\\" + sCalsariaSPECName;
                    }
                    // No working directory or shell flag is set, so the Process defaults apply.
                    objProcess.StartInfo.Arguments = string.Empty;
                    objProcess.Start();

                    TerminateProgramm();
                }
                catch (Exception exStart)
                {
                    MessageBox.Show(exStart.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    bCalsariaSPECStarted = false;
                }
            }
        }

        #endregion Event Handler

        #region Private methods

        /// <summary>
        /// Checks for a valid CopyMinder license
        /// </summary>
        /// <param name="_sLicenseDirectory">License directory</param>
        /// <param name="_sProductName">Name of the product to check the license</param>
        /// <param name="_sCopyMinderProductCode">The CopyMinder product code</param>
        /// <param name="_nFeatures">Indicates the features of the license</param>
        /// <param name="_licenseType">Indicates the type of the license</param>
        /// <param name="_sStatus">Status of license message</param>
        /// <param name="_sExpiryDate">Expiry date</param>
        /// <returns>True if license is valid</returns>
        private bool CheckCopyMinderLicense(string _sLicenseDirectory, string _sProductName, string _sCopyMinderProductCode,
                                            out uint _nFeatures, out LicenseType _licenseType, out string _sStatus, out string _sExpiryDate)
        {
            // The out values start as "no valid license", so a path that sets nothing else still
            // returns defined values.
            bool success = false;
            _nFeatures = 0;
            // dateTime keeps its default value, zero ticks, unless the license can expire. Both
            // the fallback check and the expiry text depend on that.
            DateTime dateTime = new DateTime();
            _sStatus = Translations.sNoValidLicense;
            _sExpiryDate = "";
            _licenseType = LicenseType.NoLicense;

            Calsaria.Support.Licence.CopyMinder copyMinder = null;
            // A missing license folder skips the license object and reports NotKnown with the
            // not-installed text.
            if (System.IO.Directory.Exists(_sLicenseDirectory))
            {
                try
                {
                    copyMinder = new Calsaria.Support.Licence.CopyMinder(_sLicenseDirectory, _sProductName, "KF", _sCopyMinderProductCode);
                    // The result of CheckLicence is only the first verdict; the fallback below can
                    // still turn false into true.
                    success = copyMinder.CheckLicence(true, true);

                    // Only a product key that begins with the requested code counts. Any other key
                    // is reported as NoLicense with no features.
                    if (copyMinder.ProductKey.StartsWith(_sCopyMinderProductCode))
                    {
                        if (copyMinder.CanExpire)
                        {
                            dateTime = copyMinder.ExpiryDate;
                        }

                        // Fallback example: CheckLicence returns false, the product key is valid
                        // and the expiry is a month ahead, so the license counts as valid with the
                        // object's features. A past expiry fails here. A license that cannot
                        // expire keeps the default date, so it is valid only if CheckLicence said
                        // so.
                        if (success || (copyMinder.HasValidProductKey && dateTime > DateTime.Now && dateTime < new DateTime(2200, 1, 1)))
                        {
                            success = true;
                            _nFeatures = copyMinder.Features;
                            // IsTrial chooses only the status text; the type is InternetValid
                            // either way.
                            _sStatus = copyMinder.IsTrial ? Translations.sInternetTrialLicenseValid : Translations.sInternetLicenseValid;
                            _licenseType = LicenseType.InternetValid;
                        }
                        else
                        {
                            _nFeatures = 0;
                            // IsTrial again chooses only the status text; the type is
                            // InternetNotValid and no features are reported.
                            _sStatus = copyMinder.IsTrial ? Translations.sInternetTrialLicenseNotValid : Translations.sInternetLicenseNotValid;
                            _licenseType = LicenseType.InternetNotValid;
                        }
                    }
                    else
                    {
                        _nFeatures = 0;
                        _sStatus = Translations.sNoValidLicense;
                        _licenseType = LicenseType.NoLicense;
                    }

                    // An expiry text is produced only for a real date below the cutoff. The
                    // default date and dates past the cutoff leave it empty.
                    if (dateTime.Ticks != 0 && dateTime < new DateTime(2200, 1, 1))
                    {
                        _sExpiryDate = dateTime.ToShortDateString();
                    }
                }
                catch (Exception ex)
                {
                    // On an exception the product code and the message are appended to the status
                    // text. The other out values keep whatever they held when the exception
                    // occurred.
                    _sStatus += " " + _sCopyMinderProductCode + "\n" + ex.Message;
                }
            }
            else
            {
                success = false;
                _nFeatures = 0;
                _licenseType = LicenseType.NotKnown;
                _sStatus = Translations.sLicenseNotInstalled;
                _sExpiryDate = "";
            }

            return success;
        }

        /// <summary>
        /// Checks for a valid dongle license
        /// </summary>
        /// <param name="_sLicenseDirectory">License directory</param>
        /// <param name="_sProductName">Name of the product to check the license</param>
        /// <param name="_sProductCode">The CopyMinder product code</param>
        /// <param name="_sDongleLicenseName">Dongle license name</param>
        /// <param name="_bDongleDetected">Indicates if a dongle is detected</param>
        /// <param name="_nFeatures">Indicates the features of the license</param>
        /// <param name="_licenseType">Indicates the type of the license</param>
        /// <param name="_sStatus">Status of license message</param>
        /// <param name="_sExpiryDate">Expiry date</param>
        /// <returns>True if license is valid</returns>
        private bool CheckDongleLicense(string _sLicenseDirectory, string _sProductName, string _sProductCode, string _sDongleLicenseName,
                                        out bool _bDongleDetected, out uint _nFeatures,
                                        out LicenseType _licenseType, out string _sStatus, out string _sExpiryDate)
        {
            bool success = false;
            _bDongleDetected = false;
            _nFeatures = 0;
            DateTime dateTime = new DateTime();
            _sStatus = Translations.sNoValidLicense;
            _sExpiryDate = "";
            // The defaults describe "no valid license", as in the file-based check.
            _licenseType = LicenseType.NoLicense;

            Calsaria.Support.Licence.DinkeyDonglePro dinkey = null;
            // A missing license folder gives NotKnown and the not-installed text, with no dongle
            // reported.
            if (System.IO.Directory.Exists(_sLicenseDirectory))
            {
                try
                {
                    dinkey = new Calsaria.Support.Licence.DinkeyDonglePro(_sLicenseDirectory, _sProductName, 11070, _sProductCode, _sDongleLicenseName);
                    // CheckLicence is called with both flags false here, and there is no fallback:
                    // success comes only from this call.
                    success = dinkey.CheckLicence(false, false);
                    _bDongleDetected = dinkey.DongleDetected;

                    // Without a detected dongle, the type and status report NoLicense and no
                    // features are passed on.
                    if (_bDongleDetected)
                    {
                        // The expiry is read only from a detected dongle that can expire;
                        // otherwise the date stays at zero ticks.
                        if (dinkey.CanExpire)
                        {
                            dateTime = dinkey.ExpiryDate;
                        }

                        if (success)
                        {
                            _nFeatures = dinkey.Features;
                            _sStatus = Translations.sDongleLicenseValid;
                            _licenseType = LicenseType.DongleValid;
                        }
                        else
                        {
                            _nFeatures = 0;
                            _sStatus = Translations.sDongleLicenseNotValid;
                            _licenseType = LicenseType.DongleNotValid;
                        }
                    }
                    else
                    {
                        _nFeatures = 0;
                        _sStatus = Translations.sNoValidLicense;
                        _licenseType = LicenseType.NoLicense;
                    }

                    // The same expiry-text rule applies as in the file-based check: a default or
                    // far-future date leaves the text empty.
                    if (dateTime.Ticks != 0 && dateTime < new DateTime(2200, 1, 1))
                    {
                        _sExpiryDate = dateTime.ToShortDateString();
                    }
                }
                catch (Exception ex)
                {
                    // The status text gets the product code, the dongle license name and the
                    // message appended. Values set before the exception are kept.
                    _sStatus += " " + _sProductCode + " " + _sDongleLicenseName + "\n" + ex.Message;
                }
            }
            else
            {
                success = false;
                _bDongleDetected = false;
                _nFeatures = 0;
                _licenseType = LicenseType.NotKnown;
                _sStatus = Translations.sLicenseNotInstalled;
                _sExpiryDate = "";
            }

            return success;
        }

        /// <summary>Checks if the next dongle entry for CalsariaDYNAM can be found</summary>
        private void CheckLicenseCalsariaDYNAM()
        {
            // The wait cursor covers only the setup. RunWorkerAsync returns at once, so the old
            // cursor comes back while the check is still running on the worker.
            Cursor curOld = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // If the worker is already busy, nothing changes and the running check's result
            // stands.
            if (!bgLicenseCalsariaDYNAM.IsBusy)
            {
                // The Query state marks the check as pending. The CHART and PLOT license buttons
                // show the same state as DYNAM, because they share this one result.
                ltCalsariaDYNAMLicense = LicenseType.Query;

                SetLicenseButtonImage(btnCalsariaDYNAMLicense, ltCalsariaDYNAMLicense);
                SetLicenseButtonImage(btnCalsariaCHARTLicense, ltCalsariaDYNAMLicense);
                SetLicenseButtonImage(btnCalsariaPLOTLicense, ltCalsariaDYNAMLicense);

                toolTip.SetToolTip(btnCalsariaDYNAMLicense, Translations.sLicenseNotTestedYet);
                toolTip.SetToolTip(btnCalsariaCHARTLicense, Translations.sLicenseNotTestedYet);
                toolTip.SetToolTip(btnCalsariaPLOTLicense, Translations.sLicenseNotTestedYet);

                // The worker carries out the actual check away from the UI thread.
                bgLicenseCalsariaDYNAM.RunWorkerAsync();
            }

            Cursor.Current = curOld;
        }

        /// <summary>Checks if the next dongle entry for CalsariaINSERT can be found</summary>
        private void CheckLicenseCalsariaINSERT()
        {
            Cursor curOld = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // A check already running is not restarted, and the button state is left as it is.
            if (!bgLicenseCalsariaINSERT.IsBusy)
            {
                // Only the single INSERT license button is reset to the pending state and its
                // tooltip.
                ltCalsariaINSERTLicense = LicenseType.Query;

                SetLicenseButtonImage(btnCalsariaINSERTLicense, ltCalsariaINSERTLicense);
                toolTip.SetToolTip(btnCalsariaINSERTLicense, Translations.sLicenseNotTestedYet);

                bgLicenseCalsariaINSERT.RunWorkerAsync();
            }

            Cursor.Current = curOld;
        }

        /// <summary>Checks if the next dongle entry for CalsariaSPEC can be found</summary>
        private void CheckLicenseCalsariaSPEC()
        {
            Cursor curOld = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            if (!bgLicenseCalsariaSPEC.IsBusy)
            {
                // The SPEC state is shown on all three variant license buttons: _E, _P and the
                // plain one.
                ltCalsariaSPECLicense = LicenseType.Query;

                SetLicenseButtonImage(btnCalsariaSPECLicense_E, ltCalsariaSPECLicense);
                SetLicenseButtonImage(btnCalsariaSPECLicense_P, ltCalsariaSPECLicense);
                SetLicenseButtonImage(btnCalsariaSPECLicense, ltCalsariaSPECLicense);

                toolTip.SetToolTip(btnCalsariaSPECLicense_E, Translations.sLicenseNotTestedYet);
                toolTip.SetToolTip(btnCalsariaSPECLicense_P, Translations.sLicenseNotTestedYet);
                toolTip.SetToolTip(btnCalsariaSPECLicense, Translations.sLicenseNotTestedYet);

                // Only one SPEC check runs at a time; a click during a running check is turned
                // away by the IsBusy test.
                bgLicenseCalsariaSPEC.RunWorkerAsync();
            }

            Cursor.Current = curOld;
        }

        /// <summary>
        /// Gets the calsariaCONNECT license
        /// </summary>
        /// <param name="strProductName">Name of the product to check the license</param>
        /// <param name="intFeatures">Indicates the features of the license</param>
        /// <param name="licenseType">Indicates the type of the license</param>
        /// <param name="strStatus">Status of license message</param>
        /// <param name="strExpiryDate">Expiry date</param>
        /// <returns>True if license is valid</returns>
        private bool CheckCalsariaConnectLicense(string strProductName, out uint intFeatures, out LicenseType licenseType, out string strStatus, out string strExpiryDate)
        {
            // license stays null until an entry is picked. Whether it is set decides the type,
            // status and expiry text assigned after the branches.
            bool success = false;
            CWyBusLicense license = null;

            intFeatures = 0;
            licenseType = LicenseType.CalsariaConnectNotValid;
            strStatus = Translations.sCalsariaConnectLicenseNotValid;
            strExpiryDate = string.Empty;

            try
            {
                // Every product is matched against this one list. Find returns the first entry
                // with the required Application code and the state Valid, so entries in other
                // states are passed over.
                List<CWyBusLicense> lLicenses = objWyBus.GetLicenses();

                // An empty licence list gives NoLicense. A list that has entries but no match
                // keeps CalsariaConnectNotValid.
                if (lLicenses.Count == 0)
                {
                    intFeatures = 0;
                    licenseType = LicenseType.NoLicense;
                    strStatus = Translations.sNoValidLicense;
                    strExpiryDate = "";
                    return success;
                }

                // Product names are compared exactly, so case matters. Any name other than the
                // three listed falls through to the INSERT branch.
                if (strProductName == "calsariaSPEC")
                {
                    CWyBusLicense specPremiumLicense = lLicenses.Find(p => p.Application == "029-SPEC" && p.State == WyBusLicenseState.Valid);
                    CWyBusLicense specProfessionalLicense = lLicenses.Find(p => p.Application == "029-PROF" && p.State == WyBusLicenseState.Valid);
                    CWyBusLicense specElementsLicense = lLicenses.Find(p => p.Application == "029-ELEMENTS" && p.State == WyBusLicenseState.Valid);

                    // Tiers are checked from highest to lowest, and only the highest tier present
                    // is considered. If no SPEC variant flag is set, even a found entry is not
                    // used and lower tiers are not tried, so success stays false.
                    if (specPremiumLicense != null)
                    {
                        if (bCalsariaSPEC || bCalsariaPROFESSIONAL || bCalsariaELEMENTS)
                        {
                            license = specPremiumLicense;
                            success = true;
                            // The masks are nested: 0x09 sets bits 0 and 3, which lie within 0x8f
                            // (bits 0 to 3 and 7), which lies within 0xffff (bits 0 to 15).
                            intFeatures = 0x0000ffff;
                        }
                    }
                    else if (specProfessionalLicense != null)
                    {
                        if (bCalsariaSPEC || bCalsariaPROFESSIONAL || bCalsariaELEMENTS)
                        {
                            license = specProfessionalLicense;
                            success = true;
                            intFeatures = 0x0000008f;
                        }
                    }
                    else if (specElementsLicense != null)
                    {
                        if (bCalsariaSPEC || bCalsariaPROFESSIONAL || bCalsariaELEMENTS)
                        {
                            license = specElementsLicense;
                            success = true;
                            intFeatures = 0x00000009;
                        }
                    }
                }
                else if (strProductName == "calsariaPLOT")
                {
                    CWyBusLicense calsariaPlotLicense = lLicenses.Find(p => p.Application == "calsariaPLOT" && p.State == WyBusLicenseState.Valid);

                    // A PLOT entry gives success, and the features stay at 0.
                    if (calsariaPlotLicense != null)
                    {
                        license = calsariaPlotLicense;
                        success = true;
                    }
                }
                else if (strProductName == "calsariaDYNAM")
                {
                    CWyBusLicense calsariaDynamLicense = lLicenses.Find(p => p.Application == "029-DYNAM" && p.State == WyBusLicenseState.Valid);
                    CWyBusLicense calsariaChartLicense = lLicenses.Find(p => p.Application == "029-CHART" && p.State == WyBusLicenseState.Valid);
                    // A DYNAM entry wins whatever bCalsariaCHART is. A CHART entry alone counts
                    // only while CHART is selected, and then it gives feature value 1 instead of
                    // 0.
                    if (calsariaDynamLicense != null)
                    {
                        license = calsariaDynamLicense;
                        success = true;
                        intFeatures = 0;
                    }
                    else if ((calsariaChartLicense != null) && (bCalsariaCHART))
                    {
                        license = calsariaChartLicense;
                        success = true;
                        intFeatures = 1;
                    }
                }
                else
                {
                    CWyBusLicense calsariaInsertLicense = lLicenses.Find(p => p.Application == "029-INSERT" && p.State == WyBusLicenseState.Valid);

                    // An INSERT entry gives success with features 0.
                    if (calsariaInsertLicense != null)
                    {
                        license = calsariaInsertLicense;
                        success = true;
                        intFeatures = 0;
                    }
                }
                // license is set exactly when success became true in one of the branches above.
                if (license != null)
                {
                    licenseType = LicenseType.CalsariaConnectValid;
                    strStatus = Translations.sCalsariaConnectLicenseValid;
                    // A null EndTime gives the no-expiry text. Otherwise the date uses a fixed
                    // day.month.year pattern, with the dots written literally, whatever the
                    // current culture.
                    if (license.EndTime != null)
                    {
                        strExpiryDate = $"{license.EndTime:dd.MM.yyyy}";
                    }
                    else
                    {
                        strExpiryDate = Translations.sNoExpiryDate;
                    }
                }


            }
            catch (Exception ex)
            {
                // The exception's message and source are shown. The method then returns whatever
                // success held, and the out values keep their last assignment.
                MessageBox.Show(ex.Message + " " + ex.Source);
            }

            return success;
        }

        /// <summary>Event triggered when GarbeLio should be started</summary>
        private void cmdGarbeLio_Click(object sender, EventArgs e)
        {
            try
            {
                // As in the bradaLor handler, the workers are stopped first and no started flag
                // guards repeated clicks.
                StopBackgroundWorkers();

                System.Diagnostics.Process objProcess = new System.Diagnostics.Process();

                // The program is found below the process's current directory, in garbeLio\net481,
                // and not relative to this program's own location.
                objProcess.StartInfo.WorkingDirectory = System.Environment.CurrentDirectory;
                objProcess.StartInfo.FileName = System.IO.Path.Combine(objProcess.StartInfo.WorkingDirectory, "garbeLio", "net481", "garbeLio.exe");
                objProcess.StartInfo.UseShellExecute = true;
                objProcess.StartInfo.Arguments = string.Empty;
                objProcess.Start();

                // This program ends only after a start that did not throw.
                TerminateProgramm();
            }
            catch (Exception exStart)
            {
                MessageBox.Show(exStart.Message, Translations.sError, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Deletes the file if it exists and blocks the calling thread, polling every 100 ms until
        /// the file no longer shows as existing. A missing file returns at once.
        /// </summary>
        private void DeleteFile(string fileToDelete)
        {
            System.IO.FileInfo fi = new System.IO.FileInfo(fileToDelete);
            if (fi.Exists)
            {
                fi.Delete();
                // FileInfo caches Exists from the moment it first read the file, so Refresh is
                // needed before each test. Without it the loop would keep seeing the old value.
                fi.Refresh();
                while (fi.Exists)
                {
                    System.Threading.Thread.Sleep(100);
                    fi.Refresh();
                }
            }
        }

        #endregion Private methods
    }
}
