/*
 * Declares identifier enums for device models, pendulum sensor ranges and hardware types, each
 * member carrying a Description text, with EnumDescriptionConverter attached as the type
 * converter. It also declares the Intel HEX record types. Every member has an explicit number, and
 * several numbers fall out of declaration order or leave gaps, so conversions to and from raw
 * values must go by value, not by position in the list.
 */
using System;
using System.ComponentModel;
using System.IO.Ports;
using System.Management;
using Calsaria.Support.ComponentModel;

namespace Calsaria.Support.IO
{
    #region Enums

    /// <summary>
    /// DeviceId is int-backed with gaps such as 0x06 to 0x10 and 0x25 to 0x32; Zeromatic22 is
    /// declared before Zeromatic21 although its value is higher.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionConverter))]
    public enum DeviceId
    {
        [Description("ZEROTRONIC Type 1")]
        Zerotronic1 = 0x01,

        [Description("ZEROTRONIC Type 2")]
        Zerotronic2 = 0x02,

        [Description("ZEROTRONIC Type 3")]
        Zerotronic3 = 0x03,

        [Description("MINILEVEL NT")]
        MinilevelNt = 0x04,

        [Description("Levelmeter 2000")]
        Levelmeter2000 = 0x05,

        [Description("Clinotronic PLUS")]
        ClinotronicPlus = 0x06,

        [Description("Mini TC Europa")]
        MiniTcEu = 0x10,

        [Description("Mini TC US")]
        MiniTcUs = 0x11,

        [Description("Multi TC")]
        MultiTc = 0x12,

        [Description("ZEROMATIC 22")]
        Zeromatic22 = 0x16,

        [Description("ZEROMATIC 21")]
        Zeromatic21 = 0x15,

        [Description("BlueCLINO")]
        BlueClino = 0x1d,

        [Description("BlueLEVEL")]
        BlueLevel = 0x1e,

        [Description("BlueTC")]
        BlueTc = 0x1f,

        [Description("BlueMETER")]
        BlueMeter = 0x20,

        [Description("BlueMETER SIGMA")]
        BlueMeterSigma = 0x21,


        [Description("calsariaCLINO-3D")]
        CalsariaClino3D = 0x22,

        [Description("NivelSWISS-D")]
        NivelSwissD = 0x23,

        [Description("calsariaCUBE")]
        CalsariaCube = 0x24,

        [Description("BlueLEVEL-2D")]
        BlueLevel2D = 0x25,

        [Description("Analog 1D")]
        Analog1D = 0x32
    }

    /// <summary>
    /// PendulumType is uint-backed. The ZEROTRONIC ranges use 0 to 8 in an order that does not
    /// follow the angle (3° is 7, 6° is 8), 9 and 10 are unassigned, and the CLINOTRONIC ranges
    /// take 11 to 16 in ascending angle.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionConverter))]
    public enum PendulumType : uint
    {
        // ZEROTRONIC 0.5°
        [Description("ZEROTRONIC 0.5°")]
        ZEROTRONIC_00_5 = 0,

        // ZEROTRONIC 1°
        [Description("ZEROTRONIC 1°")]
        ZEROTRONIC_01_0 = 1,

        // ZEROTRONIC 3°
        [Description("ZEROTRONIC 3°")]
        ZEROTRONIC_03_0 = 7,

        // ZEROTRONIC 5°
        [Description("ZEROTRONIC 5°")]
        ZEROTRONIC_05_0 = 2,

        // ZEROTRONIC 6°
        [Description("ZEROTRONIC 6°")]
        ZEROTRONIC_06_0 = 8,

        // ZEROTRONIC 10°
        [Description("ZEROTRONIC 10°")]
        ZEROTRONIC_10_0 = 3,

        // ZEROTRONIC 30°
        [Description("ZEROTRONIC 30°")]
        ZEROTRONIC_30_0 = 4,

        // ZEROTRONIC 45°
        [Description("ZEROTRONIC 45°")]
        ZEROTRONIC_45_0 = 5,

        // ZEROTRONIC 60°
        [Description("ZEROTRONIC 60°")]
        ZEROTRONIC_60_0 = 6,

        // CLINOTRONIC 1°
        [Description("CLINOTRONIC 1°")]
        CLINOTRONIC_01_0 = 11,

        // CLINOTRONIC 5°
        [Description("CLINOTRONIC 5°")]
        CLINOTRONIC_05_0 = 12,

        // CLINOTRONIC 10°
        [Description("CLINOTRONIC 10°")]
        CLINOTRONIC_10_0 = 13,

        // CLINOTRONIC 30°
        [Description("CLINOTRONIC 30°")]
        CLINOTRONIC_30_0 = 14,

        // CLINOTRONIC 45°
        [Description("CLINOTRONIC 45°")]
        CLINOTRONIC_45_0 = 15,

        // CLINOTRONIC 60°
        [Description("CLINOTRONIC 60°")]
        CLINOTRONIC_60_0 = 16
    }

    /// <summary>
    /// HardwareType is one byte wide and 0x06 has no member; casting an undefined byte to it still
    /// yields a value, just an unnamed one.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionConverter))]
    public enum HardwareType : byte
    {
        /// <summary>
        /// Error is declared first but is 255, so it is not the default: a zero-initialised
        /// HardwareType reads as FPGA.
        /// </summary>
        [Description("Nicht gesetzt.")]
        Error = 255,                       // bISP only: hardware type not set.

        // DEVICE IDS-> FPGA
        [Description("FPGA")]
        FPGA = 0x00,          // Ohne Typangabe handelt es sich um eine FPGA Soft-Core Version zwischen 0x00 ... 0x1F

        [Description("ZERTRONIC ASIC")]
        ASIC_ZEROTRONIC = 0x01,

        [Description("ZEROMATIC ASIC")]
        ACIS_ZEROMATIC = 0x02,

        [Description("ZEROTRONIC ASIC 29")]
        ASIC_ZEROTRONIC_29 = 0x03,

        [Description("ZEROTRONIC 29 R")]
        AXIS_ZEROTRONIC_29_R = 0x04,

        [Description("MINILEVEL NT")]
        MINILEVEL_NT = 0x05,

        [Description("ZEROTRONIC 97")]
        ASIC_ZEROTRONIC_97 = 0x07,     // Siehe auch FW 2.02

        [Description("ZEROTRONIC 98")]
        ASIC_ZEROTRONIC_98 = 0x08,

        [Description("Remote LED")]
        REMOTE_LED = 0x09,     // (BlueCLINO, BlueLEVEL)

        [Description("CLINOTRONIC PLUS ( Prototype )")]
        PIC17_CLINO_PLUS_PROTO = 0x0A,     // (BOOTL_VERSION=0x12)  // REV. B PROTOTYPE  DETECT_BNIG_FIRMWARE=0x0A

        [Description("CLINOTRONIC PLUS ( PIC17 )")]
        PIC17_CLINO_PLUS = 0x0B,     // (BOOTL_VERSION=0x13)

        [Description("CLINOTRONIC PLUS ( PIC18 )")]
        PIC18_CLINO_HLS = 0x0C,     // (BOOTL_VERSION=0x14)

        [Description("ZERO PLUS")]
        PIC17_ZERO_PLUS = 0x0D,     // (BOOTL_VERSION=0x15)

        [Description("ZERO HLS")]
        PIC18_ZERO_HLS = 0x0E,       // (BOOTL_VERSION=0x16)

        [Description("CLINOTRONIC S rev.C")] // (intern HLS08  REV. C)
        CLINOTRONIC_S_REV_C = 0x0F,       // (= New DongleMaster)

        [Description("ZEROTRONIC C (PIC32)")] // (intern HLS10  REV.A/B)
        ZEROTRONIC_C_PIC32_REV_A = 0x10,       // == LONG_AXIS_PIC32_REV_A

        [Description("calsariaCUBE rev.B")]
        CALSARIA_CUBE_REV_B = 0x11,

        [Description("calsariaCUBE 2 Axes")]
        CALSARIA_CUBE_2_AXES = 0x12
    }
    #endregion

    #region Structs

    /// <summary>
    /// Record type codes of the Intel HEX format, numbered as in that format's one-byte record type
    /// field.
    /// </summary>
    internal enum IntelHexRecordType : byte
    {
        /// <summary>
        /// Data records carry payload bytes at the record's 16-bit address offset.
        /// </summary>
        Data = 0x00,
        EndOfFile = 0x01,
        /// <summary>
        /// Supplies a segment base that is multiplied by 16 and added to the addresses of later
        /// data records.
        /// </summary>
        ExtendedSegmentAddress = 0x02,
        StartSegmentAddress = 0x03,
        /// <summary>
        /// Supplies the upper 16 bits of the 32-bit address for later data records.
        /// </summary>
        ExtendedLinearAddress = 0x04,
        /// <summary>
        /// Gives a 32-bit start execution address and carries no data to place.
        /// </summary>
        StartLinearAddress = 0x05
    }

    #endregion
}
