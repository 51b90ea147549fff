/*
 * Runs the licence wrappers and FileAssociation against library files copied from the test
 * output's libraries folder, with no dongle and no product key present, so each licence check is
 * expected to fail in a known way. Each test instance gets its own temporary licence folder with a
 * fresh GUID in its name; Stage copies files into it, and Dispose deletes the folder after the
 * test. Expected status texts are read from the Calsaria.Support resources rather than written
 * out, so the assertions follow the resource strings. The file-association test works in the
 * current user's registry and removes its keys in a finally block.
 */
using System;
using System.IO;
using System.Resources;
using Calsaria.Support.Licence;
using Microsoft.Win32;
using Xunit;
using FileAssociation = bradaLor.FileAssociation;

namespace Program.Tests.Licence
{
    /// <summary>
    /// The licence wrappers of Calsaria.Support and bradaLor's FileAssociation under Mono, through
    /// the Windows-call stand-in, with the dongle and CopyMinder runtime stand-ins bradaLor ships in
    /// its libraries folder (no dongle attached, no CopyMinder product key). Each test lays out its
    /// own licence folder as License.CopyLicenseLibraries stages it (64-bit files under x64).
    /// </summary>
    public class LicenceTests : IDisposable
    {
        static readonly string strLibraries = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libraries");
        static readonly ResourceManager oResources = new ResourceManager("Calsaria.Support.Properties.Resources", typeof(LicenceBase).Assembly);
        /// <summary>
        /// xUnit creates a new instance for each test case, so each theory row gets its own folder
        /// and never sees files staged by another row.
        /// </summary>
        readonly string strLicenceDirectory = Path.Combine(Path.GetTempPath(), "LicenceTests" + Guid.NewGuid().ToString("N"));

        void Stage(string strSource, string strTarget)
        {
            // The folder part of the full target comes first, e.g. x64 for "x64/dpwin64.dll";
            // File.Copy does not create folders, so this call must run before it.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(strLicenceDirectory, strTarget)));
            // File.Copy is called without overwrite and throws if the target exists, so each
            // target may be staged only once per test.
            File.Copy(Path.Combine(strLibraries, strSource), Path.Combine(strLicenceDirectory, strTarget));
        }

        public void Dispose()
        {
            // The check is needed because a test that stages nothing, such as the file-association
            // test, never creates the folder; the delete is recursive so it also removes nested
            // folders such as CalsariaSft/x64.
            if (Directory.Exists(strLicenceDirectory))
                Directory.Delete(strLicenceDirectory, true);
        }

        [Theory]
        [InlineData(DinkeyDonglePro.ProductCode_CalsariaMultiDongle, DinkeyDonglePro.LicenceName_CalsariaSolid)]
        [InlineData(DinkeyDonglePro.ProductCode_DynamII, DinkeyDonglePro.LicenceName_DynamII)]
        public void DongleLicenceIsRefusedWithoutDongle(string strProductCode, string strLicenceName)
        {
            Stage("dpwin64.dll", "x64/dpwin64.dll");
            // The DYNAM_II wrapper falls back to a second runtime in CalsariaSft.
            Stage("dpwin64.dll", "CalsariaSft/x64/dpwin64.dll");
            var oDongle = new DinkeyDonglePro(strLicenceDirectory, "calsariaTEST", DinkeyDonglePro.CalsariaSDSN, strProductCode, strLicenceName);

            // CheckLicence runs first, and the properties below are read after it fails.
            Assert.False(oDongle.CheckLicence());
            Assert.False(oDongle.DongleDetected);
            // The expected text is the resource format string with the name passed to the
            // constructor filled in, so a change to the resource wording does not break the test.
            Assert.Equal(string.Format(oResources.GetString("Licence_Dinkey_NoDongle"), "calsariaTEST"), oDongle.StatusMessage);
            // With no dongle, ProductCode reads "-" instead of the code passed in, and expiry
            // reads as never.
            Assert.Equal("-", oDongle.ProductCode);
            Assert.False(oDongle.CanExpire);
            Assert.False(oDongle.HasExpired);
            Assert.Equal(oResources.GetString("Licence_Status_Never"), oDongle.ExpiryDateAsShortDateString);
        }

        [Fact]
        public void DynamDongleWithoutCalsariaSftRuntimeThrows()
        {
            Stage("dpwin64.dll", "x64/dpwin64.dll");

            // Only the x64 runtime is staged here, not the CalsariaSft copy, so the DYNAM_II
            // wrapper throws while it is being constructed, before any licence check.
            Assert.Throws<FileNotFoundException>(() => new DinkeyDonglePro(strLicenceDirectory, "calsariaDYNAM", DinkeyDonglePro.CalsariaSDSN, DinkeyDonglePro.ProductCode_DynamII, DinkeyDonglePro.LicenceName_DynamII));
        }

        [Fact]
        public void CopyMinderLicenceIsRefusedWithoutProductKey()
        {
            // The 64-bit library is staged under the name cm.dll inside x64.
            Stage("CopyMinderCalsariaSpec/cm64.dll", "x64/cm.dll");
            var oCopyMinder = new CopyMinder(strLicenceDirectory, "calsariaSPEC", CopyMinder.CalsariaDeveloperId, CopyMinder.CalsariaSpecProductCode);

            // CreateLicence fails without a product key and leaves the no-licence text as the
            // status; the later two-argument CheckLicence(false, false) replaces it with the
            // product-key-not-entered text.
            Assert.False(oCopyMinder.CreateLicence());
            Assert.Equal(oResources.GetString("Licence_Status_NoLicence"), oCopyMinder.StatusMessage);
            Assert.False(oCopyMinder.CheckLicence());
            Assert.False(oCopyMinder.HasValidProductKey);
            Assert.False(oCopyMinder.CheckLicence(false, false));
            Assert.Equal(oResources.GetString("Licence_Status_ProductKeyNotEntered"), oCopyMinder.StatusMessage);
            // Unlike the dongle wrapper, a missing CopyMinder licence counts as expirable and
            // already expired.
            Assert.True(oCopyMinder.CanExpire);
            Assert.True(oCopyMinder.HasExpired);
            Assert.Equal(oResources.GetString("Licence_Status_Expired"), oCopyMinder.ExpiryDateAsShortDateString);
        }

        [Fact]
        public void FileAssociationRoundTrips()
        {
            string strApplication = typeof(FileAssociation).Assembly.Location;
            // Windows always has this key; Mono's registry on a new machine does not.
            Registry.CurrentUser.CreateSubKey(@"Software\Classes").Close();
            try
            {
                // This must be false at the start; the extension and type names are used only by
                // this test, and the finally block removes them.
                Assert.False(FileAssociation.IsAssociated(".calsariatest", "Calsaria.Test", strApplication));
                Assert.True(FileAssociation.Associate("calsariaTEST", ".calsariatest", "Calsaria.Test", "Calsaria test file", strApplication));
                Assert.True(FileAssociation.IsAssociated(".calsariatest", "Calsaria.Test", strApplication));
                // Already associated: nothing is written again.
                Assert.False(FileAssociation.Associate("calsariaTEST", ".calsariatest", "Calsaria.Test", "Calsaria test file", strApplication));
            }
            finally
            {
                // The false argument stops DeleteSubKeyTree from throwing when a key is absent,
                // for example when Associate failed before writing it.
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\.calsariatest", false);
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\Calsaria.Test", false);
            }
        }
    }
}
