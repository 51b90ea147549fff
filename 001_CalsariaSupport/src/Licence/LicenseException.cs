using System.Management;
using Calsaria.Support.Resources;

namespace Calsaria.Support.Licence
{
    /// <summary>
    /// Unknown is 0, the default value.
    /// </summary>
    public enum ProtectionType
    {
        /// <summary>
        /// UNKNOWN
        /// </summary>

        Unknown,

        DinkeyDonglePro,
        CopyMinder,
        calsariaCONNECT,
    }
    /// <summary>
    /// calsariaINSERT and calsariaDYNAM share 0, so converting 0 to a name may give either.
    /// calsariaCHART is 1.
    /// </summary>
    public enum enmFeatures
    {
        // calsariaINSERT
        calsariaINSERT = 0x00000,

        // calsariaELEMENTS
        calsariaELEMENTS = 0x00009,

        // calsariaPROFESSIONAL
        calsariaPROFESSIONAL = 0x0008F,

        // calsariaSPEC
        calsariaSPEC = 0x0FFFF,
        
        // calsariaDYNAM
        calsariaDYNAM = 0x000,
        
        // calsariaCHART
        calsariaCHART = 0x001,
    }
}
