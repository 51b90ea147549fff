/*
 * Gathers product code strings as public compile-time constants on one class that has no other
 * members.
 */
namespace Calsaria.Support.Licence
{
    public class calsariaCONNECT
    {
        public const string ProductCode_calsariaDYNAM = "029-DYNAM";
        public const string ProductCode_calsariaCHART = "029-CHART";
        public const string ProductCode_calsariaINSERT = "029-INSERT";
        public const string ProductCode_calsariaELEMENTS = "029-ELEMENTS";
        public const string ProductCode_calsariaPROFESSIONAL = "029-PROF";
        public const string ProductCode_calsariaSPEC = "029-SPEC";
        /// <summary>
        /// Unlike every code above it, this one has no "029-" prefix.
        /// </summary>
        public const string ProductCode_calsariaPLOT = "calsariaPLOT";
    }
}
