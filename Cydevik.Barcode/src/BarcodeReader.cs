/*
 * Declares eight enumerations of named numeric constants for a barcode reader: decode modes,
 * result codes, light states, parameter options, symbology identifiers, trigger modes, volume
 * source and beep durations. There are no methods or shared state, only values with fixed widths.
 * Each enum carries the Flags attribute, but only some hold distinct bits, so each one notes
 * whether bitwise tests such as HasFlag give meaningful results. The underlying types (byte, uint,
 * int) set the range each value can take.
 */
namespace Cydevik.Barcode
{
    using System;

    /// <summary>
    /// Each value is its own bit, so combinations stay unique in one byte; for example
    /// DECODE_STANDARD | DECODE_QUICK_OMNI is 5 and HasFlag finds both. No name is given to zero,
    /// so a default value prints as "0".
    /// </summary>
    [Flags]
    public enum DecodeMode : byte
    {
        DECODE_STANDARD     = 1,
        DECODE_ADVANCED_LINEAR = 2,
        DECODE_QUICK_OMNI   = 4
    }
    /// <summary>
    /// Apart from zero, these are consecutive integers rather than single bits, so compare them
    /// with equality. For example SC_ERR_POWERMODE is 0x03, so HasFlag(SC_ERR_NORMAL) and
    /// HasFlag(SC_ERR_SERIALPORT) are both true for it. ToString still prints "SC_ERR_POWERMODE"
    /// because an exact name match is used first.
    /// </summary>
    [Flags]
    public enum ErrorCode : uint
    {
        /// <summary>
        /// Because this value is zero, HasFlag(SC_SUCCESS) is true for every ErrorCode, so success
        /// must be tested with ==.
        /// </summary>
        SC_SUCCESS                          = 0,
        SC_ERR_NORMAL                       = 0x01,
        SC_ERR_SERIALPORT                   = 0x02,
        SC_ERR_POWERMODE                    = 0x03,
        SC_ERR_SCANENABLE                   = 0x04,
        SC_ERR_SCANDISABLE                  = 0x05,
        SC_ERR_STARTDECODE                  = 0x06,
        SC_ERR_STOPDECODE                   = 0x07,
        SC_ERR_PARAMREQUEST                 = 0x08,
        SC_ERR_PARAMSEND                    = 0x09,
        SC_ERR_PARAMDEFAULTS                = 0x0A,
        SC_ERR_LED                          = 0x0B,
        SC_ERR_BEEP                         = 0x0C,
        SC_ERR_SENDPACKET                   = 0x0D,
        SC_ERR_AIM                          = 0x0E,
        SC_ERR_NOBUFFER                     = 0x0F,
        SC_ERR_SCANCLOSE                    = 0x10,
        SC_ERR_TOOBIGSIZE                   = 0x11,
        SC_ERR_NOPARAMVALUE                 = 0x12,
        SC_ERR_NOHANDLEGRABBER              = 0x13
    }
    /// <summary>
    /// Illumination and aimer are separate bits, and SCAN_ON is their union: 0x1 | 0x2 = 0x3. ORing
    /// the two parts therefore gives a value that prints as "SCAN_ON". SCAN_OFF is zero, meaning
    /// neither bit is set.
    /// </summary>
    [Flags]
    public enum LightMode : byte
    {
        SCAN_OFF        = 0x0,
        SCAN_ILLUM_ON   = 0x1,
        SCAN_AIMER_ON   = 0x2,
        SCAN_ON         = 0x3
    }
    /// <summary>
    /// Holds 54 contiguous indices, 0x00 through 0x35, in a byte. They are not bits, so ORing two
    /// of them produces a different option instead of a set; for example OPT_BOOKLAND |
    /// OPT_CHECK_DIGIT_ALGORITHM is 0x06, OPT_COMPOSITE_ON_UCC_EAN.
    /// </summary>
    [Flags]
    public enum ParamOption : byte
    {
        /// <summary>
        /// Being zero, HasFlag(OPT_SYMBOLOGY) is true for every ParamOption, so test for it with
        /// equality.
        /// </summary>
        OPT_SYMBOLOGY                           = 0x00,
        OPT_ABC_CODE_ONLY                       = 0x01,
        OPT_BOOKLAND                            = 0x02,
        OPT_CHECK_DIGIT                         = 0x03,
        OPT_CHECK_DIGIT_ALGORITHM               = 0x04,
        OPT_CLSI_EDITING                        = 0x05,
        OPT_COMPOSITE_ON_UCC_EAN                = 0x06,
        OPT_CONVERT_A_TO_X                      = 0x07,
        OPT_CONVERT_CODE39_TO_CODE32            = 0x08,
        OPT_CONVERT_EAN_8_TO_EAN_13             = 0x09,
        OPT_CONVERT_INTERLEAVED2OF5_TO_EAN_13   = 0x0A,
        OPT_CONVERT_RSS_TO_UPC_EAN              = 0x0B,
        OPT_CONVERT_UPC_E_TO_UPC_A              = 0x0C,
        OPT_CONVERT_UPC_E1_TO_UPC_A             = 0x0D,
        OPT_CX_CODE_ONLY                        = 0x0E,
        OPT_EXPAND_VERSION_E                    = 0x0F,
        OPT_FONT                                = 0x10,
        OPT_FULL_ASCII                          = 0x11,
        OPT_GROUP_G                             = 0x12,
        OPT_GROUP_H                             = 0x13,
        OPT_IGNORE_LINK_FLAG                    = 0x14,
        OPT_INSERT_SPACE                        = 0x15,
        OPT_INTER_CHARACTER_GAP_CHECK           = 0x16,
        OPT_LEADING_ZERO                        = 0x17,
        OPT_LENGTH_MIN                          = 0x18,
        OPT_LENGTH_MAX                          = 0x19,
        OPT_LIMITED                             = 0x1A,
        OPT_MESA_CODE39                         = 0x1B,
        OPT_MESA_CODE93                         = 0x1C,
        OPT_MESA_CODE128                        = 0x1D,
        OPT_MESA_EAN13                          = 0x1E,
        OPT_MESA_INTERLEAVED2OF5                = 0x1F,
        OPT_MESA_UPC_A                          = 0x20,
        OPT_NOTIS_EDITING                       = 0x21,
        OPT_OLDSTYLE                            = 0x22,
        OPT_OUTPUT_MODE                         = 0x23,
        OPT_SUPPLEMENTCODE2                     = 0x24,
        OPT_SUPPLEMENTCODE5                     = 0x25,
        OPT_SUPPLEMENTCODE_SEPARATOR            = 0x26,
        OPT_TEMPLATE                            = 0x27,
        OPT_TRANSMIT_APPLICATION_IDENTIFIER     = 0x28,
        OPT_TRANSMIT_CHECK_DIGIT                = 0x29,
        OPT_TRANSMIT_DASH                       = 0x2A,
        OPT_TRANSMIT_ISBN                       = 0x2B,
        OPT_TRANSMIT_ISSN                       = 0x2C,
        OPT_TRANSMIT_ISMN                       = 0x2D,
        OPT_TRANSMIT_LEADING_A                  = 0x2E,
        OPT_TRANSMIT_NUMERIC_SYSTEM_DIGIT       = 0x2F,
        OPT_TRANSMIT_S_CODE_AS_INTERLEAVED2OF5  = 0x30,
        OPT_TRANSMIT_START_STOP                 = 0x31,
        OPT_TRIOPTIC_CODE39                     = 0x32,
        OPT_UCCEAN_128                          = 0x33,
        OPT_UPCEAN_SECURITY_LEVEL               = 0x34,
        OPT_APPEND                              = 0x35
    }
    /// <summary>
    /// Zero is NOTAPPLICABLE, and the named identifiers run contiguously from 17 to 68. Values 1
    /// through 16 and anything above 68 have no name, so Enum.IsDefined is false for a raw byte
    /// such as 5. These are identifiers, not bits; for example UPC_A | UPC_E is 19, which is
    /// UPC_E1.
    /// </summary>
    [Flags]
    public enum Symbology : byte
    {
        NOTAPPLICABLE                           = 0,
        UPC_A                                   = 17,
        UPC_E                                   = 18,
        UPC_E1                                  = 19,
        EAN8                                    = 20,
        EAN13                                   = 21,
        SUPPLEMENTCODE                          = 22,
        UCC_COUPON_EXTENDED                     = 23,
        CODE39                                  = 24,
        CODE93                                  = 25,
        CODE128                                 = 26,
        INTERLEAVED2OF5                         = 27,
        INDUSTRIAL2OF5                          = 28,
        CODABAR                                 = 29,
        KOREAN_POST                             = 30,
        CODE11                                  = 31,
        MSI                                     = 32,
        CHINESE_POST                            = 33,
        RSS                                     = 34,
        PDF417                                  = 35,
        ISBT128                                 = 36,
        IATA25                                  = 37,
        TELEPEN                                 = 38,
        MATRIX2OF5                              = 39,
        COMPOSITE                               = 40,
        DATAMATRIX                              = 41,
        MAXICODE                                = 42,
        AZTECCODE                               = 43,
        MICROPDF                                = 44,
        QRCODE                                  = 45,
        TRIOPTICCODE                            = 46,
        PLESSEY                                 = 47,
        CODE32                                  = 48,
        POSICODE                                = 49,
        JAPANESE_POST                           = 50,
        AUSTRALIAN_POST                         = 51,
        BRITISH_POST                            = 52,
        CANADIAN_POST                           = 53,
        NETHERLANDS_POST                        = 54,
        POSTNET                                 = 55,
        OCR                                     = 56,
        AZTEC_MESA                              = 57,
        CODE49                                  = 58,
        CODABLOCK                               = 59,
        PLANET                                  = 60,
        TLC39                                   = 61,
        STRAIGHT2OF5                            = 62,
        CODE16K                                 = 63,
        DISCRETE2OF5                            = 64,
        UK_PLESSEY                              = 65,
        AZTEC_RUNES                             = 66,
        USPS4CB                                 = 67,
        IDTAG                                   = 68
    }
    /// <summary>
    /// MODE_TRIGGER is zero, so HasFlag(MODE_TRIGGER) is always true. MODE_CONTINUOUS |
    /// MODE_MULTIPLE gives 3, which has no name.
    /// </summary>
    [Flags]
    public enum TriggerMode : byte
    {
        MODE_TRIGGER    = 0,
        MODE_CONTINUOUS = 1,
        MODE_MULTIPLE   = 2
    }
    /// <summary>
    /// Unlike the other enums, this one uses int as its underlying type, so casts to or from it
    /// need an int-sized value.
    /// </summary>
    [Flags]
    public enum VolumeMode : int
    {
        VOL_SYSTEM  = 0,
        VOL_BARCODE = 1
    }
    /// <summary>
    /// The eight patterns run from 0 to 7 and fit in three bits of a uint. Because they are
    /// consecutive, ORing them lands on other names; for example DUR_LONG | DUR_FASTWARBLE is 3,
    /// which is DUR_SLOWWARBLE. DUR_SHORT is zero and matches every value under HasFlag.
    /// </summary>
    [Flags]
    public enum Duration : uint
    {
        DUR_SHORT       = 0,
        DUR_LONG        = 1,
        DUR_FASTWARBLE  = 2,
        DUR_SLOWWARBLE  = 3,
        DUR_MIX1        = 4,
        DUR_MIX2        = 5,
        DUR_MIX3        = 6,
        DUR_MIX4        = 7
    }
}
