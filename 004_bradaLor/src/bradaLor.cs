namespace bradaLor
{
    using Calsaria.Support.Licence;
    using System;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Main form of the licence manager. Shows the dongle licence status of the three products and
    /// requests CopyMinder licences for the installed ones.
    /// </summary>
    public partial class bradaLor : Form
    {
        /// <summary>
        /// Set on start and read by CopyMinderLicenseRequest, which offers one checkbox per
        /// installed product.
        /// </summary>
        public static bool blnIsCalsariaSPECInstalled;
        public static bool blnIsCalsariaINSERTInstalled;
        public static bool blnIsCalsariaDYNAMInstalled;

        public bradaLor(string[] args)
        {
            InitializeComponent();

            // A product counts as installed when its folder under CommonApplicationData exists,
            // the folder that holds its licence.
            blnIsCalsariaSPECInstalled = Directory.Exists(GetProductDirectory("calsariaSPEC"));
            blnIsCalsariaINSERTInstalled = Directory.Exists(GetProductDirectory("calsariaINSERT"));
            blnIsCalsariaDYNAMInstalled = Directory.Exists(GetProductDirectory("calsariaDYNAM"));

            License.CopyLicenseLibraries();

            lblCalsariaSPECDongleStatus.Text = GetDongleLicenseStatus(License.GetDongleCalsariaSpecLicenseObject);
            lblCalsariaINSERTDongleStatus.Text = GetDongleLicenseStatus(License.GetDongleCalsariaInsertLicenseObject);
            lblCalsariaDYNAMDongleStatus.Text = GetDongleLicenseStatus(License.GetDongleCalsariaDynamLicenseObject);
        }

        /// <summary>
        /// For example, calsariaSPEC gives CommonApplicationData\&lt;Company&gt;\calsariaSPEC\.
        /// </summary>
        private static string GetProductDirectory(string strProductName)
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + Application.CompanyName + "\\" + strProductName + "\\";
        }

        /// <summary>
        /// The status message after a check, followed by the expiry date where the licence can
        /// expire. An exception from the licence object is shown as the status.
        /// </summary>
        private static string GetDongleLicenseStatus(Func<LicenceBase> getLicenseObject)
        {
            try
            {
                LicenceBase oLicense = getLicenseObject();
                oLicense.CheckLicence();
                string strStatus = oLicense.StatusMessage;
                if (oLicense.CanExpire)
                    strStatus += Environment.NewLine + oLicense.ExpiryDateAsShortDateString;
                return strStatus;
            }
            catch (Exception oException)
            {
                return oException.Message;
            }
        }

        private void btnRequestCopyMinderLicense_Click(object sender, EventArgs e)
        {
            CopyMinderLicenseRequest.lstRequestCopyMinderLicense.Clear();
            using (CopyMinderLicenseRequest oCopyMinderLicenseRequest = new CopyMinderLicenseRequest())
            {
                oCopyMinderLicenseRequest.ShowDialog(this);
            }

            foreach (string strProductName in CopyMinderLicenseRequest.lstRequestCopyMinderLicense)
            {
                string strProductCode = CopyMinder.CalsariaSpecProductCode;
                Label lblCopyMinderStatus = lblCalsariaSPECCopyMinderStatus;
                if (strProductName == "calsariaINSERT")
                {
                    strProductCode = CopyMinder.WynsertProductCode;
                    lblCopyMinderStatus = lblCalsariaINSERTCopyMinderStatus;
                }
                else if (strProductName == "calsariaDYNAM")
                {
                    strProductCode = CopyMinder.DynamIIProductCode;
                    lblCopyMinderStatus = lblCalsariaDYNAMCopyMinderStatus;
                }

                License.CopyCopyMinderLibrariesForProduct(strProductName);

                try
                {
                    // CopyMinder appends the library names, which start with a backslash, so the
                    // folder is given without a trailing one.
                    CopyMinder oCopyMinder = new CopyMinder(GetProductDirectory(strProductName) + "License", strProductName, CopyMinder.CalsariaDeveloperId, strProductCode);
                    oCopyMinder.CreateLicence();
                    oCopyMinder.CheckLicence(false, false);
                    lblCopyMinderStatus.Text = oCopyMinder.StatusMessage;
                }
                catch (Exception oException)
                {
                    lblCopyMinderStatus.Text = oException.Message;
                }
            }
        }
    }
}
