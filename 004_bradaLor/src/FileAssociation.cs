/*
 * Registers a per-user file association under HKEY_CURRENT_USER\Software\Classes and checks
 * whether one already exists. Associate first asks IsAssociated and writes only when that check
 * fails. It sets the extension key's default value to the ProgID and the ProgID key's default
 * value to the description. It points DefaultIcon and Shell\Open\Command at the application's
 * short path, then tells the shell that associations changed. Both methods report exceptions in a
 * message box and return false, so false can mean invalid input, nothing to change, or an error.
 */
namespace bradaLor
{
    using Microsoft.Win32;
    using System;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;

    public class FileAssociation
    {
        // Associate file extension with progID, description, icon and application  
        public static bool Associate(string applicationName, string extension, string progID, string description, string application)
        {
            // A null or empty ProgID is rejected before any registry access.
            if ((progID == null) || (progID.Length <= 0))
                return false;

            // False here also means the association is already in place, so nothing is written.
            if (IsAssociated(extension, progID, application))
                return false;

            try
            {
                using RegistryKey oSoftware = Registry.CurrentUser.OpenSubKey(@"Software\Classes\", true);
                // Opened writable; the result is null if the Classes key does not exist.
                if (oSoftware == null)
                    return false;

                using RegistryKey oFileTypeKey = oSoftware.CreateSubKey(extension);
                if (oFileTypeKey == null)
                    return false;
                
                oFileTypeKey.SetValue("", progID);

                // The description belongs to the ProgID's own key; the extension key's default
                // value keeps the ProgID that IsAssociated compares.
                if (description != null)
                    using (RegistryKey oProgIDKey = oSoftware.CreateSubKey(progID))
                        oProgIDKey.SetValue("", description);

                using RegistryKey oDefaultIconKey = oFileTypeKey.CreateSubKey("DefaultIcon");
                if (oDefaultIconKey == null)
                    return false;

                // The icon value is the bare short path with no icon index, which is exactly the
                // form IsAssociated compares.
                oDefaultIconKey.SetValue("", ToShortPathName(application));

                if (application != null)
                {
                    using RegistryKey oOpenCommandKey = oFileTypeKey.CreateSubKey(@"Shell\Open\Command");
                    // The shell substitutes the opened file's path for %1, and the quotes keep
                    // paths with spaces intact. The command starts with the short path, so
                    // IsAssociated's prefix test matches.
                    oOpenCommandKey.SetValue("", ToShortPathName(application) + " \"%1\"");
                }

                // Notify Windows that file type associations have changed  
                SHChangeNotify(SHCNE_ASSOCCHANGED, SHCNF_FLUSH, IntPtr.Zero, IntPtr.Zero);

                return true;
            }
            catch (Exception oException)
            {
                MessageBox.Show(oException.Message, "File Association", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
        }

        public static bool IsAssociated(string extension, string progID, string application)
        {
            // Computed once, so the command prefix and the icon value are compared against the
            // same string.
            string strApplicationShortPathName = ToShortPathName(application);

            try
            {
                using RegistryKey oSoftware = Registry.CurrentUser.OpenSubKey(@"Software\Classes\"); 

                if (oSoftware == null)
                    return false;

                using RegistryKey oFileTypeKey = oSoftware.OpenSubKey(extension);
                if (oFileTypeKey == null)
                    return false;


                string strProgID = oFileTypeKey.GetValue("") as string; 

                if (strProgID == null)
                    return false;

                // The comparison is ordinal and case-sensitive, so a ProgID that differs only in
                // case counts as not associated and gets rewritten.
                if (strProgID != progID)
                    return false;

                using RegistryKey oOpenCommandKey = oFileTypeKey.OpenSubKey(@"Shell\Open\Command");

                if (oOpenCommandKey == null)
                    return false;

                string strOpenCommandKeyValue = oOpenCommandKey.GetValue("") as string;

                if (strOpenCommandKeyValue == null)
                    return false;

                // Only a prefix has to match, so the arguments after the program path may differ;
                // the icon value, by contrast, must match exactly.
                if (!strOpenCommandKeyValue.StartsWith(strApplicationShortPathName))
                    return false;

                using RegistryKey oDefaultIconKey = oFileTypeKey.OpenSubKey("DefaultIcon");

                if (oDefaultIconKey == null)
                    return false;

                string strDefaultIconKeyValue = oDefaultIconKey.GetValue("") as string;

                if (strDefaultIconKeyValue == null)
                    return false;

                if (strDefaultIconKeyValue != strApplicationShortPathName)
                    return false;

                return true;
            }
            catch (Exception oException)
            {
                MessageBox.Show(oException.Message, "File Association", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
        }

        private static string ToShortPathName(string longName)
        {
            // GetShortPathName writes at most the buffer capacity in characters, here 1000, and
            // the buffer's contents are returned as they stand.
            StringBuilder shortNameBuffer = new StringBuilder(1000);
            uint bufferSize = (uint)shortNameBuffer.Capacity;
            GetShortPathName(longName, shortNameBuffer, bufferSize);
            return shortNameBuffer.ToString();
        }

        #region win32

        // Windows Constants
        private const int SHCNE_ASSOCCHANGED = 0x8000000;
        private const int SHCNF_FLUSH = 0x1000;

        // This is the Win32 call to notify the shell of the changes.
        [DllImport("Shell32.dll", CharSet = CharSet.Ansi)]
        private static extern int SHChangeNotify(int eventId, int flags, IntPtr item1, IntPtr item2);

        // This is the Win32 call to determine the short path name
        [DllImport("Kernel32.dll")]
        private static extern uint GetShortPathName(string lpszLongPath, [Out] StringBuilder lpszShortPath, uint cchBuffer);

        #endregion win32
    }
}
