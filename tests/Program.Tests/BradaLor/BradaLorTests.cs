using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Xunit;
using License = bradaLor.License;
using CopyMinderLicenseRequest = bradaLor.CopyMinderLicenseRequest;

namespace Program.Tests.BradaLor
{
    /// <summary>
    /// The licence manager's jobs: staging the vendor libraries, offering installed products and
    /// requesting their CopyMinder licences. Folders and files under CommonApplicationData and the
    /// startup path that a test creates are removed again.
    /// </summary>
    public class BradaLorTests : IDisposable
    {
        // In the test host Mono has no entry assembly, so Application.CompanyName and ProductName
        // read the calling assembly: bradaLor in its own code.
        static readonly Assembly oBradaLor = typeof(License).Assembly;
        static readonly string strCompanyDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), oBradaLor.GetCustomAttribute<AssemblyCompanyAttribute>().Company);
        static readonly string strLicenseDirectory = Path.Combine(strCompanyDirectory, oBradaLor.GetCustomAttribute<AssemblyProductAttribute>().Product, "License");
        readonly List<string> lstCreated = new List<string>();

        static string LicenceText(string strName)
        {
            return new ResourceManager("Calsaria.Support.Properties.Resources", typeof(Calsaria.Support.Licence.LicenceBase).Assembly).GetString(strName);
        }

        /// <summary>Creates the directory and remembers its topmost new ancestor for Dispose.</summary>
        string Own(string strDirectory)
        {
            string strTop = null;
            for (string strPath = strDirectory; !Directory.Exists(strPath); strPath = Path.GetDirectoryName(strPath))
                strTop = strPath;
            if (strTop != null)
                lstCreated.Add(strTop);
            Directory.CreateDirectory(strDirectory);
            return strDirectory;
        }

        /// <summary>Writes a file (with null only claims it) that must not exist yet, so Dispose may remove it.</summary>
        void Write(string strFile, string strText)
        {
            Assert.False(File.Exists(strFile), strFile);
            Own(Path.GetDirectoryName(strFile));
            if (strText != null)
                File.WriteAllText(strFile, strText);
            lstCreated.Add(strFile);
        }

        /// <summary>Stages a runtime stand-in that the build ships beside the tests, unless an earlier
        /// start of bradaLor on this machine staged it already.</summary>
        void Stage(string strSource, string strTarget)
        {
            string strFile = Path.Combine(strLicenseDirectory, strTarget);
            if (File.Exists(strFile)) return;
            Write(strFile, null);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libraries", strSource), strFile);
        }

        public void Dispose()
        {
            foreach (string strPath in Enumerable.Reverse(lstCreated))
            {
                if (File.Exists(strPath)) File.Delete(strPath);
                else if (Directory.Exists(strPath)) Directory.Delete(strPath, true);
            }
        }

        [Fact]
        public void StagingCopiesOnlyMissingFilesAndNeverOverwrites()
        {
            Own(strLicenseDirectory);
            string strSource = Path.Combine(Application.StartupPath, "libraries");
            Write(Path.Combine(strSource, "dpwin32debug.dll"), "shipped debug");
            Write(Path.Combine(strSource, "dpcom32.dll"), "shipped com");
            Write(Path.Combine(strLicenseDirectory, "dpcom32.dll"), "staged com");
            Write(Path.Combine(strLicenseDirectory, "dpwin32debug.dll"), null);

            Assert.True(License.CopyLicenseLibraries());

            Assert.Equal("shipped debug", File.ReadAllText(Path.Combine(strLicenseDirectory, "dpwin32debug.dll")));
            Assert.Equal("staged com", File.ReadAllText(Path.Combine(strLicenseDirectory, "dpcom32.dll")));
        }

        [Fact]
        public void InstalledProductIsOfferedAndOkRequestsItsLicenceWithTheStagedLibraries()
        {
            // The test host's startup path ships no libraries, so the refusing runtime stand-ins of
            // stubs/native are staged here.
            string strProduct = Own(Path.Combine(strCompanyDirectory, "calsariaINSERT"));
            Own(strLicenseDirectory);
            Stage("dpwin64.dll", Path.Combine("x64", "dpwin64.dll"));
            Stage(Path.Combine("CopyMinderCalsariaInsert", "cm64.dll"), Path.Combine("x64", "CopyMinderCalsariaInsert", "cm64.dll"));

            List<string> lstOffered = null;
            EventHandler onIdle = null;
            onIdle = (sender, e) =>
            {
                Form oDialog = Application.OpenForms.OfType<CopyMinderLicenseRequest>().FirstOrDefault();
                if (oDialog == null) return;
                Application.Idle -= onIdle;
                List<CheckBox> lstBoxes = oDialog.Controls.Find("pnlRequestCopyMinderLicense", true)[0].Controls.OfType<CheckBox>().ToList();
                lstOffered = lstBoxes.Select(cb => cb.Text).ToList();
                // Only the product this test installed: others on the machine stay untouched.
                lstBoxes.Where(cb => cb.Text == "calsariaINSERT").ToList().ForEach(cb => cb.Checked = true);
                ((Button)oDialog.Controls.Find("btnOK", true)[0]).PerformClick();
            };

            using (Form oForm = new bradaLor.bradaLor(new string[0]))
            {
                oForm.Show();
                Assert.Equal(string.Format(LicenceText("Licence_Dinkey_NoDongle"), "bradaLor"), oForm.Controls.Find("lblCalsariaINSERTDongleStatus", true)[0].Text);
                Application.Idle += onIdle;
                ((Button)oForm.Controls.Find("btnRequestCopyMinderLicense", true)[0]).PerformClick();

                Assert.Contains("calsariaINSERT", lstOffered);
                Assert.Equal(new[] { "calsariaINSERT" }, CopyMinderLicenseRequest.lstRequestCopyMinderLicense);
                Assert.Equal(File.ReadAllBytes(Path.Combine(strLicenseDirectory, "x64", "CopyMinderCalsariaInsert", "cm64.dll")), File.ReadAllBytes(Path.Combine(strProduct, "License", "x64", "cm.dll")));
                // The status comes from the refusing runtime's answer to the check after the request.
                Assert.Equal(LicenceText("Licence_Status_ProductKeyNotEntered"), oForm.Controls.Find("lblCalsariaINSERTCopyMinderStatus", true)[0].Text);
            }
        }

        [Fact]
        public void CancelKeepsThePreviousSelectionAndOkReplacesIt()
        {
            bradaLor.bradaLor.blnIsCalsariaSPECInstalled = true;
            bradaLor.bradaLor.blnIsCalsariaINSERTInstalled = bradaLor.bradaLor.blnIsCalsariaDYNAMInstalled = false;
            CopyMinderLicenseRequest.lstRequestCopyMinderLicense.Clear();
            CopyMinderLicenseRequest.lstRequestCopyMinderLicense.Add("calsariaDYNAM");

            foreach (string strButton in new[] { "btnCancel", "btnOK" })
            {
                using (CopyMinderLicenseRequest oDialog = new CopyMinderLicenseRequest())
                {
                    oDialog.Show();
                    oDialog.Controls.Find("pnlRequestCopyMinderLicense", true)[0].Controls.OfType<CheckBox>().Single().Checked = true;
                    ((Button)oDialog.Controls.Find(strButton, true)[0]).PerformClick();
                }
                Assert.Equal(strButton == "btnOK" ? "calsariaSPEC" : "calsariaDYNAM", CopyMinderLicenseRequest.lstRequestCopyMinderLicense.Single());
            }
        }
    }
}
