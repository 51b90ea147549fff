/*
 * Declares two enums nested in the form: one of license states, and one of tab identifiers with
 * explicit values.
 */
using Microsoft.Win32;
using System.Windows.Forms;
using System.IO.Compression;
using System.Xml.Serialization;

namespace TeldeVan
{
    public partial class formTeldeVan : System.Windows.Forms.Form
    {
        /// <summary>
        /// There are nine values numbered 0 to 8: a valid and not-valid pair for each of three
        /// sources, followed by three further states.
        /// </summary>
        enum LicenseType
        {
            CalsariaConnectValid = 0,
            CalsariaConnectNotValid = 1,
            DongleValid = 2,
            DongleNotValid = 3,
            InternetValid = 4,
            InternetNotValid = 5,
            NoLicense = 6,
            NotKnown = 7,
            Query = 8,
        }
        /// <summary>
        /// The values are not consecutive (0, 10–12, 20–22, 30, 40), so they cannot serve directly
        /// as positional tab indexes.
        /// </summary>
        enum ProgramTabs
        {
            calsariaINFO = 0,
            calsariaELEMENTS = 10,
            calsariaPROFESSIONAL = 11,
            calsariaSPEC = 12,
            calsariaCHART = 20,
            calsariaPLOT = 21,
            calsariaDYNAM = 22,
            calsariaINSERT = 30,
            calsariaSDK = 40
        }
    }
}
