/*
 * Builds dongle license objects for three products and stages the native license libraries they
 * need. Files shipped under <startup path>\libraries\ are copied into a shared staging folder
 * under CommonApplicationData\<company>\<product>\License\, with a 32-bit folder and an x64 folder
 * per product. CopyCopyMinderLibrariesForProduct later pushes one product's staged files into that
 * product's own License folder. The license getters take the staging folder as their path, and the
 * overloads with a flag run the staging copy before building the object. Errors in either copy
 * routine are shown in a message box rather than thrown.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace bradaLor
{
    using Calsaria.Support.Licence;

    public class License
    {
        /// <summary>
        /// The staging root. Company and product come from the application's assembly attributes,
        /// giving CommonApplicationData\&lt;company&gt;\&lt;product&gt;\License\, and every
        /// concatenation below relies on its trailing backslash.
        /// </summary>
        private static string strLicenseDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + Application.CompanyName + "\\" + Application.ProductName + "\\License\\";
        private static string strLicenseDirectoryCopyMinderCalsariaSpec = strLicenseDirectory + "CopyMinderCalsariaSpec\\";
        private static string strLicenseDirectoryCopyMinderCalsariaInsert = strLicenseDirectory + "CopyMinderCalsariaInsert\\";
        private static string strLicenseDirectoryCopyMinderCalsariaDynam = strLicenseDirectory + "CopyMinderCalsariaDynam\\";

        /// <summary>
        /// Runs the staging copy first when asked, then builds the object whatever the copy
        /// returned. A failed copy has already shown its message box.
        /// </summary>
        public static LicenceBase GetDongleCalsariaSpecLicenseObject(bool blnCopyLicenseLibraries)
        {
            if (blnCopyLicenseLibraries) CopyLicenseLibraries();
            // The staging root is the path handed to the dongle object. The numeric and string
            // arguments are passed as they stand: Spec and Insert share the same first string,
            // while Dynam differs in both strings.
            return new DinkeyDonglePro(strLicenseDirectory, Application.ProductName, 11070, "WYLERSFT", "WYLERSPEC");
        }

        public static LicenceBase GetDongleCalsariaInsertLicenseObject(bool blnCopyLicenseLibraries)
        {
            if (blnCopyLicenseLibraries) CopyLicenseLibraries();
            return new DinkeyDonglePro(strLicenseDirectory, Application.ProductName, 11070, "WYLERSFT", "WYNSERT");
        }

        public static LicenceBase GetDongleCalsariaDynamLicenseObject(bool blnCopyLicenseLibraries)
        {
            if (blnCopyLicenseLibraries) CopyLicenseLibraries();
            return new DinkeyDonglePro(strLicenseDirectory, Application.ProductName, 11070, "DYNAM_II", "DynamII");
        }

        /// <summary>
        /// Returns the same objects as the overloads above but without copying, so these suit
        /// callers whose libraries are already staged.
        /// </summary>
        public static LicenceBase GetDongleCalsariaSpecLicenseObject()
        {
            return new DinkeyDonglePro(strLicenseDirectory, Application.ProductName, 11070, "WYLERSFT", "WYLERSPEC");
        }

        public static LicenceBase GetDongleCalsariaInsertLicenseObject()
        {
            return new DinkeyDonglePro(strLicenseDirectory, Application.ProductName, 11070, "WYLERSFT", "WYNSERT");
        }

        public static LicenceBase GetDongleCalsariaDynamLicenseObject()
        {
            return new DinkeyDonglePro(strLicenseDirectory, Application.ProductName, 11070, "DYNAM_II", "DynamII");
        }

        #region Copy Minder Directory Installation

        /// <summary>
        /// Copies every library found under &lt;startup path&gt;\libraries\ into the staging tree,
        /// creating folders as needed. Existing destination files are never overwritten, so once a
        /// copy is staged a newer source is ignored. Missing sources are skipped silently. The
        /// first exception stops the run, leaves already-copied files in place, shows its message
        /// and returns false.
        /// </summary>
        public static bool CopyLicenseLibraries()
        {
            try
            {
                // Only an exact string match with the staging root, trailing backslash included,
                // skips the copy and reports success.
                if (Application.StartupPath == strLicenseDirectory)
                {
                    return true;
                }

                // Source root, e.g. <startup path>\libraries\CopyMinderCalsariaSpec\cm.dll for the
                // Spec 32-bit library.
                string strCopyMinderLibrariesInstallDirectory = Application.StartupPath + "\\libraries\\";
                // Destination for the 64-bit shared libraries: the x64 folder inside the staging
                // root.
                string strCopyMinderLibraries64InstallDirectory = strLicenseDirectory + "x64\\";

                // CreateDirectory also creates any missing parent folders, so the first run builds
                // the whole company\product\License path.
                if (!Directory.Exists(strLicenseDirectory))
                {
                    Directory.CreateDirectory(strLicenseDirectory);
                }

                if (!Directory.Exists(strLicenseDirectory + "x64\\"))
                {
                    Directory.CreateDirectory(strLicenseDirectory + "x64\\");
                }

                #region CopyMinderCalsariaSpec

                // Each product block follows one pattern using its own source subfolder. cm.dll
                // goes to the 32-bit folder, cm64.dll goes to the x64 folder under its own name
                // and again as cm.dll, and cm.dll.cm goes to both folders. For Spec,
                // libraries\CopyMinderCalsariaSpec\cm64.dll becomes both
                // x64\CopyMinderCalsariaSpec\cm64.dll and x64\CopyMinderCalsariaSpec\cm.dll.
                string strCopyMinderCalsariaSpecInstallDirectory = strCopyMinderLibrariesInstallDirectory + "CopyMinderCalsariaSpec\\";
                string strCopyMinderCalsariaSpecLibrariesDirectory = strLicenseDirectory + "CopyMinderCalsariaSpec\\";
                if (!Directory.Exists(strCopyMinderCalsariaSpecLibrariesDirectory))
                {
                    Directory.CreateDirectory(strCopyMinderCalsariaSpecLibrariesDirectory);
                }

                string strCopyMinderCalsariaSpecLibrariesDirectory64 = strLicenseDirectory + "x64\\CopyMinderCalsariaSpec\\";
                if (!Directory.Exists(strCopyMinderCalsariaSpecLibrariesDirectory64))
                {
                    Directory.CreateDirectory(strCopyMinderCalsariaSpecLibrariesDirectory64);
                }

                // The existence check on the destination is what makes reruns harmless. File.Copy
                // without overwrite throws on an existing file, which would abort the whole
                // method.
                if (File.Exists(strCopyMinderCalsariaSpecInstallDirectory + "cm.dll"))
                    if (!File.Exists(strCopyMinderCalsariaSpecLibrariesDirectory + "cm.dll"))
                        File.Copy(strCopyMinderCalsariaSpecInstallDirectory + "cm.dll", strCopyMinderCalsariaSpecLibrariesDirectory + "cm.dll"); 

                if (File.Exists(strCopyMinderCalsariaSpecInstallDirectory + "cm64.dll"))
                {
                    if (!File.Exists(strCopyMinderCalsariaSpecLibrariesDirectory64 + "cm64.dll"))
                        File.Copy(strCopyMinderCalsariaSpecInstallDirectory + "cm64.dll", strCopyMinderCalsariaSpecLibrariesDirectory64 + "cm64.dll");
                    // Copying under the 32-bit name gives the x64 folder a file with the same name
                    // cm.dll as the 32-bit folder, but with 64-bit content.
                    if (!File.Exists(strCopyMinderCalsariaSpecLibrariesDirectory64 + "cm.dll"))
                        File.Copy(strCopyMinderCalsariaSpecInstallDirectory + "cm64.dll", strCopyMinderCalsariaSpecLibrariesDirectory64 + "cm.dll");
                }

                if (File.Exists(strCopyMinderCalsariaSpecInstallDirectory + "cm.dll.cm"))
                {
                    if (!File.Exists(strCopyMinderCalsariaSpecLibrariesDirectory + "cm.dll.cm"))
                        File.Copy(strCopyMinderCalsariaSpecInstallDirectory + "cm.dll.cm", strCopyMinderCalsariaSpecLibrariesDirectory + "cm.dll.cm");
                    // The same cm.dll.cm file is placed beside both builds.
                    if (!File.Exists(strCopyMinderCalsariaSpecLibrariesDirectory64 + "cm.dll.cm"))
                        File.Copy(strCopyMinderCalsariaSpecInstallDirectory + "cm.dll.cm", strCopyMinderCalsariaSpecLibrariesDirectory64 + "cm.dll.cm");
                }

                // dpcom64.dll comes from the shared libraries root, not the Spec subfolder, and
                // lands in the x64 staging folder.
                if (File.Exists(strCopyMinderLibrariesInstallDirectory + "dpcom64.dll"))
                    if (!File.Exists(strCopyMinderLibraries64InstallDirectory + "dpcom64.dll"))
                        File.Copy(strCopyMinderLibrariesInstallDirectory + "dpcom64.dll", strCopyMinderLibraries64InstallDirectory + "dpcom64.dll");

                #endregion CopyMinderCalsariaSpec

                #region CopyMinderCalsariaInsert

                // Same pattern as the Spec block, using the Insert subfolders; unlike Spec, it
                // copies no shared library.
                string strCopyMinderCalsariaInsertInstallDirectory = strCopyMinderLibrariesInstallDirectory + "CopyMinderCalsariaInsert\\";
                string strCopyMinderCalsariaInsertLibrariesDirectory = strLicenseDirectory + "CopyMinderCalsariaInsert\\";
                if (!Directory.Exists(strCopyMinderCalsariaInsertLibrariesDirectory))
                {
                    Directory.CreateDirectory(strCopyMinderCalsariaInsertLibrariesDirectory);
                }

                string strCopyMinderCalsariaInsertLibrariesDirectory64 = strLicenseDirectory + "x64\\CopyMinderCalsariaInsert\\";
                if (!Directory.Exists(strCopyMinderCalsariaInsertLibrariesDirectory64))
                {
                    Directory.CreateDirectory(strCopyMinderCalsariaInsertLibrariesDirectory64);
                }

                if (File.Exists(strCopyMinderCalsariaInsertInstallDirectory + "cm.dll"))
                    if (!File.Exists(strCopyMinderCalsariaInsertLibrariesDirectory + "cm.dll"))
                        File.Copy(strCopyMinderCalsariaInsertInstallDirectory + "cm.dll", strCopyMinderCalsariaInsertLibrariesDirectory + "cm.dll");

                if (File.Exists(strCopyMinderCalsariaInsertInstallDirectory + "cm64.dll"))
                {
                    if (!File.Exists(strCopyMinderCalsariaInsertLibrariesDirectory64 + "cm64.dll"))
                        File.Copy(strCopyMinderCalsariaInsertInstallDirectory + "cm64.dll", strCopyMinderCalsariaInsertLibrariesDirectory64 + "cm64.dll");
                    if (!File.Exists(strCopyMinderCalsariaInsertLibrariesDirectory64 + "cm.dll"))
                        File.Copy(strCopyMinderCalsariaInsertInstallDirectory + "cm64.dll", strCopyMinderCalsariaInsertLibrariesDirectory64 + "cm.dll");
                }

                if (File.Exists(strCopyMinderCalsariaInsertInstallDirectory + "cm.dll.cm"))
                {
                    if (!File.Exists(strCopyMinderCalsariaInsertLibrariesDirectory + "cm.dll.cm"))
                        File.Copy(strCopyMinderCalsariaInsertInstallDirectory + "cm.dll.cm", strCopyMinderCalsariaInsertLibrariesDirectory + "cm.dll.cm");
                    if (!File.Exists(strCopyMinderCalsariaInsertLibrariesDirectory64 + "cm.dll.cm"))
                        File.Copy(strCopyMinderCalsariaInsertInstallDirectory + "cm.dll.cm", strCopyMinderCalsariaInsertLibrariesDirectory64 + "cm.dll.cm");
                }

                #endregion CopyMinderCalsariaInsert

                #region CopyMinderCalsariaDynam

                // Same pattern again, using the Dynam subfolders.
                string strCopyMinderCalsariaDynamInstallDirectory = strCopyMinderLibrariesInstallDirectory + "CopyMinderCalsariaDynam\\";
                string strCopyMinderCalsariaDynamLibrariesDirectory = strLicenseDirectory + "CopyMinderCalsariaDynam\\";
                if (!Directory.Exists(strCopyMinderCalsariaDynamLibrariesDirectory))
                {
                    Directory.CreateDirectory(strCopyMinderCalsariaDynamLibrariesDirectory);
                }

                string strCopyMinderCalsariaDynamLibrariesDirectory64 = strLicenseDirectory + "x64\\CopyMinderCalsariaDynam\\";
                if (!Directory.Exists(strCopyMinderCalsariaDynamLibrariesDirectory64))
                {
                    Directory.CreateDirectory(strCopyMinderCalsariaDynamLibrariesDirectory64);
                }

                if (File.Exists(strCopyMinderCalsariaDynamInstallDirectory + "cm.dll"))
                    if (!File.Exists(strCopyMinderCalsariaDynamLibrariesDirectory + "cm.dll"))
                        File.Copy(strCopyMinderCalsariaDynamInstallDirectory + "cm.dll", strCopyMinderCalsariaDynamLibrariesDirectory + "cm.dll");

                if (File.Exists(strCopyMinderCalsariaDynamInstallDirectory + "cm64.dll"))
                {
                    if (!File.Exists(strCopyMinderCalsariaDynamLibrariesDirectory64 + "cm64.dll"))
                        File.Copy(strCopyMinderCalsariaDynamInstallDirectory + "cm64.dll", strCopyMinderCalsariaDynamLibrariesDirectory64 + "cm64.dll");
                    if (!File.Exists(strCopyMinderCalsariaDynamLibrariesDirectory64 + "cm.dll"))
                        File.Copy(strCopyMinderCalsariaDynamInstallDirectory + "cm64.dll", strCopyMinderCalsariaDynamLibrariesDirectory64 + "cm.dll");
                }

                if (File.Exists(strCopyMinderCalsariaDynamInstallDirectory + "cm.dll.cm"))
                {
                    if (!File.Exists(strCopyMinderCalsariaDynamLibrariesDirectory + "cm.dll.cm"))
                        File.Copy(strCopyMinderCalsariaDynamInstallDirectory + "cm.dll.cm", strCopyMinderCalsariaDynamLibrariesDirectory + "cm.dll.cm");
                    if (!File.Exists(strCopyMinderCalsariaDynamLibrariesDirectory64 + "cm.dll.cm"))
                        File.Copy(strCopyMinderCalsariaDynamInstallDirectory + "cm.dll.cm", strCopyMinderCalsariaDynamLibrariesDirectory64 + "cm.dll.cm");
                }

                #endregion CopyMinderCalsariaDynam

                #region Universal Dinkey Libraries

                // Shared libraries from the libraries root: 32-bit files go to the staging root
                // itself and 64-bit files to its x64 folder, each only if absent.
                if (File.Exists(strCopyMinderLibrariesInstallDirectory + "dpcom32.dll"))
                    if (!File.Exists(strLicenseDirectory + "dpcom32.dll"))
                        File.Copy(strCopyMinderLibrariesInstallDirectory + "dpcom32.dll", strLicenseDirectory + "dpcom32.dll");

                if (File.Exists(strCopyMinderLibrariesInstallDirectory + "dpwin32.dll"))
                    if (!File.Exists(strLicenseDirectory + "dpwin32.dll"))
                        File.Copy(strCopyMinderLibrariesInstallDirectory + "dpwin32.dll", strLicenseDirectory + "dpwin32.dll");

                if (File.Exists(strCopyMinderLibrariesInstallDirectory + "dpwin32debug.dll"))
                    if (!File.Exists(strLicenseDirectory + "dpwin32debug.dll"))
                        File.Copy(strCopyMinderLibrariesInstallDirectory + "dpwin32debug.dll", strLicenseDirectory + "dpwin32debug.dll");

                // Same source and destination as the copy in the Spec block, so after that copy
                // this check finds the file and skips it.
                if (File.Exists(strCopyMinderLibrariesInstallDirectory + "dpcom64.dll"))
                    if (!File.Exists(strLicenseDirectory + "x64\\dpcom64.dll"))
                        File.Copy(strCopyMinderLibrariesInstallDirectory + "dpcom64.dll", strLicenseDirectory + "x64\\dpcom64.dll");

                if (File.Exists(strCopyMinderLibrariesInstallDirectory + "dpwin64.dll"))
                    if (!File.Exists(strLicenseDirectory + "x64\\dpwin64.dll"))
                        File.Copy(strCopyMinderLibrariesInstallDirectory + "dpwin64.dll", strLicenseDirectory + "x64\\dpwin64.dll");

                #endregion 

                // Reached only if every step succeeded, including runs where no source files
                // existed at all.
                return true;
            }
            catch (Exception ex)
            {
                // Only the message is shown; the caller learns of the failure solely through the
                // false result.
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Pushes one product's staged libraries into that product's own license folder. For
        /// example, calsariaDYNAM gives
        /// CommonApplicationData\&lt;Company&gt;\calsariaDYNAM\License\ and its x64 subfolder.
        /// Unlike CopyLicenseLibraries it overwrites existing files, so the product always receives
        /// the staged copy. CopyLicenseLibraries must have run first for the sources to exist.
        /// </summary>
        public static void CopyCopyMinderLibrariesForProduct(string strProductName)
        {
            try
            {
                // The given product name takes the place of the application's product name in the
                // path, so each product gets a sibling of the staging root under the same company
                // folder.
                string strCopyMinderLibraries32InstallDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + Application.CompanyName + "\\" + strProductName + "\\License\\";
                string strCopyMinderLibraries64InstallDirectory = strCopyMinderLibraries32InstallDirectory + "x64\\";

                if (!Directory.Exists(strCopyMinderLibraries32InstallDirectory))
                {
                    Directory.CreateDirectory(strCopyMinderLibraries32InstallDirectory);
                }

                if (!Directory.Exists(strCopyMinderLibraries64InstallDirectory))
                {
                    Directory.CreateDirectory(strCopyMinderLibraries64InstallDirectory);
                }

                // Built from the same parts as the staging root field, so it names the same
                // folder.
                string strCopyMinderBradaLorDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + Application.CompanyName + "\\" + Application.ProductName + "\\License\\";
                string strCopyMinderBradaLorDirectoryProduct = string.Empty;
                string strCopyMinderBradaLorDirectoryProduct64 = string.Empty;

                // Only these three exact, case-sensitive strings select a source folder; they
                // match the checkbox texts of the license request form.
                if (strProductName == "calsariaINSERT")
                {
                    strCopyMinderBradaLorDirectoryProduct = strCopyMinderBradaLorDirectory + "CopyMinderCalsariaInsert\\";
                    strCopyMinderBradaLorDirectoryProduct64 = strCopyMinderBradaLorDirectory + "x64\\CopyMinderCalsariaInsert\\";
                }
                else if (strProductName == "calsariaDYNAM")
                {
                    strCopyMinderBradaLorDirectoryProduct = strCopyMinderBradaLorDirectory + "CopyMinderCalsariaDynam\\";
                    strCopyMinderBradaLorDirectoryProduct64 = strCopyMinderBradaLorDirectory + "x64\\CopyMinderCalsariaDynam\\";
                }
                else if (strProductName == "calsariaSPEC")
                {
                    strCopyMinderBradaLorDirectoryProduct = strCopyMinderBradaLorDirectory + "CopyMinderCalsariaSpec\\";
                    strCopyMinderBradaLorDirectoryProduct64 = strCopyMinderBradaLorDirectory + "x64\\CopyMinderCalsariaSpec\\";
                }

                // cm.dll is taken from the 32-bit staging folder and goes only to the product's
                // 32-bit folder.
                if (File.Exists(strCopyMinderBradaLorDirectoryProduct + "cm.dll"))
                {
                    File.Copy(strCopyMinderBradaLorDirectoryProduct + "cm.dll", strCopyMinderLibraries32InstallDirectory + "cm.dll", true);
                }

                // Staging keeps cm64.dll only in its x64 folder.
                if (File.Exists(strCopyMinderBradaLorDirectoryProduct64 + "cm64.dll"))
                {
                    File.Copy(strCopyMinderBradaLorDirectoryProduct64 + "cm64.dll", strCopyMinderLibraries64InstallDirectory + "cm64.dll", true);
                    // As in staging, the 64-bit build is also written under the name cm.dll in the
                    // x64 folder.
                    File.Copy(strCopyMinderBradaLorDirectoryProduct64 + "cm64.dll", strCopyMinderLibraries64InstallDirectory + "cm.dll", true);
                }

                // cm.dll.cm is read from the 32-bit staging folder and written to both destination
                // folders.
                if (File.Exists(strCopyMinderBradaLorDirectoryProduct + "cm.dll.cm"))
                {
                    File.Copy(strCopyMinderBradaLorDirectoryProduct + "cm.dll.cm", strCopyMinderLibraries32InstallDirectory + "cm.dll.cm", true);
                    File.Copy(strCopyMinderBradaLorDirectoryProduct + "cm.dll.cm", strCopyMinderLibraries64InstallDirectory + "cm.dll.cm", true);
                }
            }
            catch (Exception ex)
            {
                // The method returns nothing, so a failure shows only through this message box,
                // and files copied before the exception stay in place.
                MessageBox.Show(ex.Message);
            }
        }
        #endregion
    }
}
