/*
 * Wraps two native calls in ScnApi32.dll that read and write one decoder's parameter block for a
 * scanner handle. It mirrors that block as managed structures whose private fields follow the
 * native layout in declaration order. RetrieveBasicData comes first: it allocates
 * CurrentDecoderParams, fills its size header, pins DataType to pass the decoder id by pointer,
 * and records in IsSupported whether the read succeeded. CurrentDecoderParams may then be changed
 * and sent back with SetBasicData. Both steps share CurrentDecoderParams and DataType, so
 * SetBasicData needs a prior RetrieveBasicData.
 */
using System.Runtime.InteropServices;

namespace Bravitor.Barcode {
/// <summary>
/// Abstract but without abstract members. It supplies the shared state and the native calls, while
/// MaximumLength and MinimumLength are virtual with do-nothing defaults.
/// </summary>
public abstract class DecoderParamsAPI {

	/// <summary>
	/// Entry point that writes a decoder's parameters, with the decoder id passed through a pointer
	/// to a single ushort. The parameter object has no [In, Out], so the marshaler copies it to
	/// native memory and copies nothing back.
	/// </summary>
	[DllImport("ScnApi32.dll", EntryPoint="SCAN_SetDecoderParams")]
	private static extern unsafe int SCAN_SetDecoderParams(
		int hScanner, 
		ushort* lpDecoder, 
		DecoderParamsAPI.DecoderParams lpDecoderParams);
		
	/// <summary>
	/// Entry point that fills a decoder's parameters. [In, Out] makes the marshaler copy the object
	/// to native memory before the call, so the header set by RetrieveBasicData reaches the native
	/// side. It also copies the filled fields back afterwards.
	/// </summary>
	[DllImport("ScnApi32.dll", EntryPoint="SCAN_GetDecoderParams")]
	private static extern unsafe int SCAN_GetDecoderParams(
		int hScanner, 
		ushort* lpDecoder, 
		[In, Out] DecoderParamsAPI.DecoderParams lpDecoderParams);
	
	//Member Variables
	private	bool	prvIsSupported;
	/// <summary>
	/// Label handed to RetrieveBasicData and exposed through Text; it is never sent to the native
	/// side.
	/// </summary>
	private	string	prvText;
	
	//Internal Member Variables
	internal	DecoderParams CurrentDecoderParams;
	/// <summary>
	/// Holds the decoder id as a ushort field so its address can be passed to the native calls. As
	/// a field of a heap object, it must be pinned with fixed while the pointer is in use.
	/// RetrieveBasicData and SetBasicData each overwrite it before their call.
	/// </summary>
	internal	ushort	DataType;
	
	/// <summary>
	/// Managed mirror of a decoder list: a uint count followed by 129 single-byte entries,
	/// prvbyList0 through prvbyList128. With no StructLayout attribute a C# struct is laid out
	/// sequentially, so the private fields must stay in this order. The data is 4 + 129 = 133
	/// bytes, rounded up to 136 for uint alignment.
	/// </summary>
	public struct Decoders {
		/// <summary>
		/// Nothing in this struct ties the count to how many of the byte entries below are filled.
		/// </summary>
		private	uint	prvdwDecoderCount;
		private	byte	prvbyList0;
		private	byte	prvbyList1;
		private	byte	prvbyList2;
		private	byte	prvbyList3;
		private	byte	prvbyList4;
		private	byte	prvbyList5;
		private	byte	prvbyList6;
		private	byte	prvbyList7;
		private	byte	prvbyList8;
		private	byte	prvbyList9;
		private	byte	prvbyList10;
		private	byte	prvbyList11;
		private	byte	prvbyList12;
		private	byte	prvbyList13;
		private	byte	prvbyList14;
		private	byte	prvbyList15;
		private	byte	prvbyList16;
		private	byte	prvbyList17;
		private	byte	prvbyList18;
		private	byte	prvbyList19;
		private	byte	prvbyList20;
		private	byte	prvbyList21;
		private	byte	prvbyList22;
		private	byte	prvbyList23;
		private	byte	prvbyList24;
		private	byte	prvbyList25;
		private	byte	prvbyList26;
		private	byte	prvbyList27;
		private	byte	prvbyList28;
		private	byte	prvbyList29;
		private	byte	prvbyList30;
		private	byte	prvbyList31;
		private	byte	prvbyList32;
		private	byte	prvbyList33;
		private	byte	prvbyList34;
		private	byte	prvbyList35;
		private	byte	prvbyList36;
		private	byte	prvbyList37;
		private	byte	prvbyList38;
		private	byte	prvbyList39;
		private	byte	prvbyList40;
		private	byte	prvbyList41;
		private	byte	prvbyList42;
		private	byte	prvbyList43;
		private	byte	prvbyList44;
		private	byte	prvbyList45;
		private	byte	prvbyList46;
		private	byte	prvbyList47;
		private	byte	prvbyList48;
		private	byte	prvbyList49;
		private	byte	prvbyList50;
		private	byte	prvbyList51;
		private	byte	prvbyList52;
		private	byte	prvbyList53;
		private	byte	prvbyList54;
		private	byte	prvbyList55;
		private	byte	prvbyList56;
		private	byte	prvbyList57;
		private	byte	prvbyList58;
		private	byte	prvbyList59;
		private	byte	prvbyList60;
		private	byte	prvbyList61;
		private	byte	prvbyList62;
		private	byte	prvbyList63;
		private	byte	prvbyList64;
		private	byte	prvbyList65;
		private	byte	prvbyList66;
		private	byte	prvbyList67;
		private	byte	prvbyList68;
		private	byte	prvbyList69;
		private	byte	prvbyList70;
		private	byte	prvbyList71;
		private	byte	prvbyList72;
		private	byte	prvbyList73;
		private	byte	prvbyList74;
		private	byte	prvbyList75;
		private	byte	prvbyList76;
		private	byte	prvbyList77;
		private	byte	prvbyList78;
		private	byte	prvbyList79;
		private	byte	prvbyList80;
		private	byte	prvbyList81;
		private	byte	prvbyList82;
		private	byte	prvbyList83;
		private	byte	prvbyList84;
		private	byte	prvbyList85;
		private	byte	prvbyList86;
		private	byte	prvbyList87;
		private	byte	prvbyList88;
		private	byte	prvbyList89;
		private	byte	prvbyList90;
		private	byte	prvbyList91;
		private	byte	prvbyList92;
		private	byte	prvbyList93;
		private	byte	prvbyList94;
		private	byte	prvbyList95;
		private	byte	prvbyList96;
		private	byte	prvbyList97;
		private	byte	prvbyList98;
		private	byte	prvbyList99;
		private	byte	prvbyList100;
		private	byte	prvbyList101;
		private	byte	prvbyList102;
		private	byte	prvbyList103;
		private	byte	prvbyList104;
		private	byte	prvbyList105;
		private	byte	prvbyList106;
		private	byte	prvbyList107;
		private	byte	prvbyList108;
		private	byte	prvbyList109;
		private	byte	prvbyList110;
		private	byte	prvbyList111;
		private	byte	prvbyList112;
		private	byte	prvbyList113;
		private	byte	prvbyList114;
		private	byte	prvbyList115;
		private	byte	prvbyList116;
		private	byte	prvbyList117;
		private	byte	prvbyList118;
		private	byte	prvbyList119;
		private	byte	prvbyList120;
		private	byte	prvbyList121;
		private	byte	prvbyList122;
		private	byte	prvbyList123;
		private	byte	prvbyList124;
		private	byte	prvbyList125;
		private	byte	prvbyList126;
		private	byte	prvbyList127;
		private	byte	prvbyList128;
		/// <summary>
		/// Properties are not part of the layout; each only reads or writes the matching private
		/// field.
		/// </summary>
		public uint dwDecoderCount { get { return prvdwDecoderCount; } set { prvdwDecoderCount = value; } } 
		public byte byList0 { get { return prvbyList0; } set { prvbyList0 = value; } } 
		public byte byList1 { get { return prvbyList1; } set { prvbyList1 = value; } } 
		public byte byList2 { get { return prvbyList2; } set { prvbyList2 = value; } } 
		public byte byList3 { get { return prvbyList3; } set { prvbyList3 = value; } } 
		public byte byList4 { get { return prvbyList4; } set { prvbyList4 = value; } } 
		public byte byList5 { get { return prvbyList5; } set { prvbyList5 = value; } } 
		public byte byList6 { get { return prvbyList6; } set { prvbyList6 = value; } } 
		public byte byList7 { get { return prvbyList7; } set { prvbyList7 = value; } } 
		public byte byList8 { get { return prvbyList8; } set { prvbyList8 = value; } } 
		public byte byList9 { get { return prvbyList9; } set { prvbyList9 = value; } } 
		public byte byList10 { get { return prvbyList10; } set { prvbyList10 = value; } } 
		public byte byList11 { get { return prvbyList11; } set { prvbyList11 = value; } } 
		public byte byList12 { get { return prvbyList12; } set { prvbyList12 = value; } } 
		public byte byList13 { get { return prvbyList13; } set { prvbyList13 = value; } } 
		public byte byList14 { get { return prvbyList14; } set { prvbyList14 = value; } } 
		public byte byList15 { get { return prvbyList15; } set { prvbyList15 = value; } } 
		public byte byList16 { get { return prvbyList16; } set { prvbyList16 = value; } } 
		public byte byList17 { get { return prvbyList17; } set { prvbyList17 = value; } } 
		public byte byList18 { get { return prvbyList18; } set { prvbyList18 = value; } } 
		public byte byList19 { get { return prvbyList19; } set { prvbyList19 = value; } } 
		public byte byList20 { get { return prvbyList20; } set { prvbyList20 = value; } } 
		public byte byList21 { get { return prvbyList21; } set { prvbyList21 = value; } } 
		public byte byList22 { get { return prvbyList22; } set { prvbyList22 = value; } } 
		public byte byList23 { get { return prvbyList23; } set { prvbyList23 = value; } } 
		public byte byList24 { get { return prvbyList24; } set { prvbyList24 = value; } } 
		public byte byList25 { get { return prvbyList25; } set { prvbyList25 = value; } } 
		public byte byList26 { get { return prvbyList26; } set { prvbyList26 = value; } } 
		public byte byList27 { get { return prvbyList27; } set { prvbyList27 = value; } } 
		public byte byList28 { get { return prvbyList28; } set { prvbyList28 = value; } } 
		public byte byList29 { get { return prvbyList29; } set { prvbyList29 = value; } } 
		public byte byList30 { get { return prvbyList30; } set { prvbyList30 = value; } } 
		public byte byList31 { get { return prvbyList31; } set { prvbyList31 = value; } } 
		public byte byList32 { get { return prvbyList32; } set { prvbyList32 = value; } } 
		public byte byList33 { get { return prvbyList33; } set { prvbyList33 = value; } } 
		public byte byList34 { get { return prvbyList34; } set { prvbyList34 = value; } } 
		public byte byList35 { get { return prvbyList35; } set { prvbyList35 = value; } } 
		public byte byList36 { get { return prvbyList36; } set { prvbyList36 = value; } } 
		public byte byList37 { get { return prvbyList37; } set { prvbyList37 = value; } } 
		public byte byList38 { get { return prvbyList38; } set { prvbyList38 = value; } } 
		public byte byList39 { get { return prvbyList39; } set { prvbyList39 = value; } } 
		public byte byList40 { get { return prvbyList40; } set { prvbyList40 = value; } } 
		public byte byList41 { get { return prvbyList41; } set { prvbyList41 = value; } } 
		public byte byList42 { get { return prvbyList42; } set { prvbyList42 = value; } } 
		public byte byList43 { get { return prvbyList43; } set { prvbyList43 = value; } } 
		public byte byList44 { get { return prvbyList44; } set { prvbyList44 = value; } } 
		public byte byList45 { get { return prvbyList45; } set { prvbyList45 = value; } } 
		public byte byList46 { get { return prvbyList46; } set { prvbyList46 = value; } } 
		public byte byList47 { get { return prvbyList47; } set { prvbyList47 = value; } } 
		public byte byList48 { get { return prvbyList48; } set { prvbyList48 = value; } } 
		public byte byList49 { get { return prvbyList49; } set { prvbyList49 = value; } } 
		public byte byList50 { get { return prvbyList50; } set { prvbyList50 = value; } } 
		public byte byList51 { get { return prvbyList51; } set { prvbyList51 = value; } } 
		public byte byList52 { get { return prvbyList52; } set { prvbyList52 = value; } } 
		public byte byList53 { get { return prvbyList53; } set { prvbyList53 = value; } } 
		public byte byList54 { get { return prvbyList54; } set { prvbyList54 = value; } } 
		public byte byList55 { get { return prvbyList55; } set { prvbyList55 = value; } } 
		public byte byList56 { get { return prvbyList56; } set { prvbyList56 = value; } } 
		public byte byList57 { get { return prvbyList57; } set { prvbyList57 = value; } } 
		public byte byList58 { get { return prvbyList58; } set { prvbyList58 = value; } } 
		public byte byList59 { get { return prvbyList59; } set { prvbyList59 = value; } } 
		public byte byList60 { get { return prvbyList60; } set { prvbyList60 = value; } } 
		public byte byList61 { get { return prvbyList61; } set { prvbyList61 = value; } } 
		public byte byList62 { get { return prvbyList62; } set { prvbyList62 = value; } } 
		public byte byList63 { get { return prvbyList63; } set { prvbyList63 = value; } } 
		public byte byList64 { get { return prvbyList64; } set { prvbyList64 = value; } } 
		public byte byList65 { get { return prvbyList65; } set { prvbyList65 = value; } } 
		public byte byList66 { get { return prvbyList66; } set { prvbyList66 = value; } } 
		public byte byList67 { get { return prvbyList67; } set { prvbyList67 = value; } } 
		public byte byList68 { get { return prvbyList68; } set { prvbyList68 = value; } } 
		public byte byList69 { get { return prvbyList69; } set { prvbyList69 = value; } } 
		public byte byList70 { get { return prvbyList70; } set { prvbyList70 = value; } } 
		public byte byList71 { get { return prvbyList71; } set { prvbyList71 = value; } } 
		public byte byList72 { get { return prvbyList72; } set { prvbyList72 = value; } } 
		public byte byList73 { get { return prvbyList73; } set { prvbyList73 = value; } } 
		public byte byList74 { get { return prvbyList74; } set { prvbyList74 = value; } } 
		public byte byList75 { get { return prvbyList75; } set { prvbyList75 = value; } } 
		public byte byList76 { get { return prvbyList76; } set { prvbyList76 = value; } } 
		public byte byList77 { get { return prvbyList77; } set { prvbyList77 = value; } } 
		public byte byList78 { get { return prvbyList78; } set { prvbyList78 = value; } } 
		public byte byList79 { get { return prvbyList79; } set { prvbyList79 = value; } } 
		public byte byList80 { get { return prvbyList80; } set { prvbyList80 = value; } } 
		public byte byList81 { get { return prvbyList81; } set { prvbyList81 = value; } } 
		public byte byList82 { get { return prvbyList82; } set { prvbyList82 = value; } } 
		public byte byList83 { get { return prvbyList83; } set { prvbyList83 = value; } } 
		public byte byList84 { get { return prvbyList84; } set { prvbyList84 = value; } } 
		public byte byList85 { get { return prvbyList85; } set { prvbyList85 = value; } } 
		public byte byList86 { get { return prvbyList86; } set { prvbyList86 = value; } } 
		public byte byList87 { get { return prvbyList87; } set { prvbyList87 = value; } } 
		public byte byList88 { get { return prvbyList88; } set { prvbyList88 = value; } } 
		public byte byList89 { get { return prvbyList89; } set { prvbyList89 = value; } } 
		public byte byList90 { get { return prvbyList90; } set { prvbyList90 = value; } } 
		public byte byList91 { get { return prvbyList91; } set { prvbyList91 = value; } } 
		public byte byList92 { get { return prvbyList92; } set { prvbyList92 = value; } } 
		public byte byList93 { get { return prvbyList93; } set { prvbyList93 = value; } } 
		public byte byList94 { get { return prvbyList94; } set { prvbyList94 = value; } } 
		public byte byList95 { get { return prvbyList95; } set { prvbyList95 = value; } } 
		public byte byList96 { get { return prvbyList96; } set { prvbyList96 = value; } } 
		public byte byList97 { get { return prvbyList97; } set { prvbyList97 = value; } } 
		public byte byList98 { get { return prvbyList98; } set { prvbyList98 = value; } } 
		public byte byList99 { get { return prvbyList99; } set { prvbyList99 = value; } } 
		public byte byList100 { get { return prvbyList100; } set { prvbyList100 = value; } } 
		public byte byList101 { get { return prvbyList101; } set { prvbyList101 = value; } } 
		public byte byList102 { get { return prvbyList102; } set { prvbyList102 = value; } } 
		public byte byList103 { get { return prvbyList103; } set { prvbyList103 = value; } } 
		public byte byList104 { get { return prvbyList104; } set { prvbyList104 = value; } } 
		public byte byList105 { get { return prvbyList105; } set { prvbyList105 = value; } } 
		public byte byList106 { get { return prvbyList106; } set { prvbyList106 = value; } } 
		public byte byList107 { get { return prvbyList107; } set { prvbyList107 = value; } } 
		public byte byList108 { get { return prvbyList108; } set { prvbyList108 = value; } } 
		public byte byList109 { get { return prvbyList109; } set { prvbyList109 = value; } } 
		public byte byList110 { get { return prvbyList110; } set { prvbyList110 = value; } } 
		public byte byList111 { get { return prvbyList111; } set { prvbyList111 = value; } } 
		public byte byList112 { get { return prvbyList112; } set { prvbyList112 = value; } } 
		public byte byList113 { get { return prvbyList113; } set { prvbyList113 = value; } } 
		public byte byList114 { get { return prvbyList114; } set { prvbyList114 = value; } } 
		public byte byList115 { get { return prvbyList115; } set { prvbyList115 = value; } } 
		public byte byList116 { get { return prvbyList116; } set { prvbyList116 = value; } } 
		public byte byList117 { get { return prvbyList117; } set { prvbyList117 = value; } } 
		public byte byList118 { get { return prvbyList118; } set { prvbyList118 = value; } } 
		public byte byList119 { get { return prvbyList119; } set { prvbyList119 = value; } } 
		public byte byList120 { get { return prvbyList120; } set { prvbyList120 = value; } } 
		public byte byList121 { get { return prvbyList121; } set { prvbyList121 = value; } } 
		public byte byList122 { get { return prvbyList122; } set { prvbyList122 = value; } } 
		public byte byList123 { get { return prvbyList123; } set { prvbyList123 = value; } } 
		public byte byList124 { get { return prvbyList124; } set { prvbyList124 = value; } } 
		public byte byList125 { get { return prvbyList125; } set { prvbyList125 = value; } } 
		public byte byList126 { get { return prvbyList126; } set { prvbyList126 = value; } } 
		public byte byList127 { get { return prvbyList127; } set { prvbyList127 = value; } } 
		public byte byList128 { get { return prvbyList128; } set { prvbyList128 = value; } } 
	};

	/// <summary>
	/// Size header that starts both DecoderList and DecoderParams: two uints, 8 bytes.
	/// RetrieveBasicData fills it before asking the native side for data.
	/// </summary>
	public struct StructInfo {
		private	uint	prvdwAllocated;
		private	uint	prvdwUsed;
		public uint dwAllocated { get { return prvdwAllocated; } set { prvdwAllocated = value; } } 
		public uint dwUsed { get { return prvdwUsed; } set { prvdwUsed = value; } } 
	};

	/// <summary>
	/// Formatted class holding the header and then the decoder array, which therefore begins at
	/// offset 8. Its properties return copies of these structs, so changing one member means
	/// reading the struct, changing it and assigning it back.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public class DecoderList {
		private	StructInfo	prvStructInformation;
		private	Decoders	prvDecoders;
		public StructInfo StructInformation { get { return prvStructInformation; } set { prvStructInformation = value; } }
		public Decoders Decoders { get { return prvDecoders; } set { prvDecoders = value; } }
	};
	
	/// <summary>
	/// Parameter block of bool, uint, bool. In a marshaled struct each bool becomes a 4-byte Win32
	/// BOOL, so this occupies 12 bytes, and the field order must match the native layout.
	/// </summary>
	public struct tagUPCE0_PARAMS {
		// structure information...
		private	bool	prvbReportCheckDigit;
		private	uint	prvdwPreamble;
		private	bool	prvbConvertToUPCA;
		public bool bReportCheckDigit { get { return prvbReportCheckDigit; } set { prvbReportCheckDigit = value; } } 
		public uint dwPreamble { get { return prvdwPreamble; } set { prvdwPreamble = value; } } 
		public bool bConvertToUPCA { get { return prvbConvertToUPCA; } set { prvbConvertToUPCA = value; } } 
	};

	/// <summary>
	/// Same fields and 12-byte layout as tagUPCE0_PARAMS, kept as a separate type with its own slot
	/// in DecoderSpecific.
	/// </summary>
	public struct tagUPCE1_PARAMS {
		// structure information...
		private	bool	prvbReportCheckDigit;
		private	uint	prvdwPreamble;
		private	bool	prvbConvertToUPCA;
		public bool bReportCheckDigit { get { return prvbReportCheckDigit; } set { prvbReportCheckDigit = value; } } 
		public uint dwPreamble { get { return prvdwPreamble; } set { prvdwPreamble = value; } } 
		public bool bConvertToUPCA { get { return prvbConvertToUPCA; } set { prvbConvertToUPCA = value; } } 
	};
	
	/// <summary>
	/// A bool and a uint, 8 bytes when marshaled.
	/// </summary>
	public struct tagUPCA_PARAMS {
		// structure information...
		private	bool	prvbReportCheckDigit;
		private	uint	prvdwPreamble;
		public bool bReportCheckDigit { get { return prvbReportCheckDigit; } set { prvbReportCheckDigit = value; } } 
		public uint dwPreamble { get { return prvdwPreamble; } set { prvdwPreamble = value; } } 
	};
	
	/// <summary>
	/// bool, two uints, bool: 16 bytes when marshaled. The uint fields are passed through as plain
	/// numbers, and nothing here limits their values.
	/// </summary>
	public struct tagMSI_PARAMS {
		// structure information...
		private	bool	prvbRedundancy;
		private	uint	prvdwCheckDigits;
		private	uint	prvdwCheckDigitScheme;
		private	bool	prvbReportCheckDigit;
		public bool bRedundancy { get { return prvbRedundancy; } set { prvbRedundancy = value; } } 
		public uint dwCheckDigits { get { return prvdwCheckDigits; } set { prvdwCheckDigits = value; } } 
		public uint dwCheckDigitScheme { get { return prvdwCheckDigitScheme; } set { prvdwCheckDigitScheme = value; } } 
		public bool bReportCheckDigit { get { return prvbReportCheckDigit; } set { prvbReportCheckDigit = value; } } 
	};
	
	/// <summary>
	/// A single bool, marshaled as one 4-byte BOOL.
	/// </summary>
	public struct tagEAN8_PARAMS {
		// structure information...
		private	bool	prvbConvertToEAN13;
		public bool bConvertToEAN13 { get { return prvbConvertToEAN13; } set { prvbConvertToEAN13 = value; } } 
	};
	
	/// <summary>
	/// Three bools, 12 bytes when marshaled.
	/// </summary>
	public struct tagCODABAR_PARAMS {
		// structure information...
		private	bool	prvbRedundancy;
		private	bool	prvbClsiEditing;
		private	bool	prvbNotisEditing;
		public bool bRedundancy { get { return prvbRedundancy; } set { prvbRedundancy = value; } } 
		public bool bClsiEditing { get { return prvbClsiEditing; } set { prvbClsiEditing = value; } } 
		public bool bNotisEditing { get { return prvbNotisEditing; } set { prvbNotisEditing = value; } } 
	};
	
	/// <summary>
	/// Seven bools, 28 bytes when marshaled, the largest all-bool block here. Each property maps to
	/// the field of the same name without the prv prefix.
	/// </summary>
	public struct tagCODE39_PARAMS {
		// structure information...
		private	bool	prvbVerifyCheckDigit;
		private	bool	prvbReportCheckDigit;
		private	bool	prvbConcatenation;
		private	bool	prvbFullAscii;
		private	bool	prvbRedundancy;
		private	bool	prvbConvertToCode32;
		private	bool	prvbCode32Prefix;
		public bool bVerifyCheckDigit { get { return prvbVerifyCheckDigit; } set { prvbVerifyCheckDigit = value; } } 
		public bool bReportCheckDigit { get { return prvbReportCheckDigit; } set { prvbReportCheckDigit = value; } } 
		public bool bConcatenation { get { return prvbConcatenation; } set { prvbConcatenation = value; } } 
		public bool bFullAscii { get { return prvbFullAscii; } set { prvbFullAscii = value; } } 
		public bool bRedundancy { get { return prvbRedundancy; } set { prvbRedundancy = value; } } 
		public bool bConvertToCode32 { get { return prvbConvertToCode32; } set { prvbConvertToCode32 = value; } } 
		public bool bCode32Prefix { get { return prvbCode32Prefix; } set { prvbCode32Prefix = value; } } 
	};

	/// <summary>
	/// One bool, 4 bytes when marshaled; tagCODE93_PARAMS, tagTRIOPTIC39_PARAMS and
	/// tagWEBCODE_PARAMS have the same single-bool shape.
	/// </summary>
	public struct tagD2OF5_PARAMS {
		// structure information...
		private	bool	prvbRedundancy;
		public bool bRedundancy { get { return prvbRedundancy; } set { prvbRedundancy = value; } } 
	};
	
	/// <summary>
	/// bool, uint, bool, bool: 16 bytes when marshaled. dwVerifyCheckDigit is a uint rather than a
	/// bool, so it takes a number instead of true or false.
	/// </summary>
	public struct tagI2OF5_PARAMS {
		// structure information...
		private	bool	prvbRedundancy;
		private	uint	prvdwVerifyCheckDigit;
		private	bool	prvbReportCheckDigit;
		private	bool	prvbConvertToEAN13;
		public bool bRedundancy { get { return prvbRedundancy; } set { prvbRedundancy = value; } } 
		public uint dwVerifyCheckDigit { get { return prvdwVerifyCheckDigit; } set { prvdwVerifyCheckDigit = value; } } 
		public bool bReportCheckDigit { get { return prvbReportCheckDigit; } set { prvbReportCheckDigit = value; } } 
		public bool bConvertToEAN13 { get { return prvbConvertToEAN13; } set { prvbConvertToEAN13 = value; } } 
	};
	
	/// <summary>
	/// bool, uint, bool: 12 bytes when marshaled.
	/// </summary>
	public struct tagCODE11_PARAMS {
		// structure information...
		private	bool	prvbRedundancy;
		private	uint	prvdwCheckDigitCount;
		private	bool	prvbReportCheckDigit;
		public bool bRedundancy { get { return prvbRedundancy; } set { prvbRedundancy = value; } } 
		public uint dwCheckDigitCount { get { return prvdwCheckDigitCount; } set { prvdwCheckDigitCount = value; } } 
		public bool bReportCheckDigit { get { return prvbReportCheckDigit; } set { prvbReportCheckDigit = value; } } 
	};

	public struct tagCODE93_PARAMS {
		// structure information...
		private	bool	prvbRedundancy;

		public bool bRedundancy { get { return prvbRedundancy; } set { prvbRedundancy = value; } } 
	};
	
	/// <summary>
	/// Four bools, 16 bytes when marshaled.
	/// </summary>
	public struct tagCODE128_PARAMS {
		// structure information...
		private	bool	prvbRedundancy;
		private	bool	prvbEAN128;
		private	bool	prvbISBT128;
		private	bool	prvbOther128;
		public bool bRedundancy { get { return prvbRedundancy; } set { prvbRedundancy = value; } } 
		public bool bEAN128 { get { return prvbEAN128; } set { prvbEAN128 = value; } } 
		public bool bISBT128 { get { return prvbISBT128; } set { prvbISBT128 = value; } } 
		public bool bOther128 { get { return prvbOther128; } set { prvbOther128 = value; } } 
	};
	
	public struct tagTRIOPTIC39_PARAMS {
		// structure information...
		private	bool	prvbRedundancy;

		public bool bRedundancy { get { return prvbRedundancy; } set { prvbRedundancy = value; } } 
	};

	/// <summary>
	/// Four bools, 16 bytes when marshaled. tagMACROMICROPDF_PARAMS below has the same shape, with
	/// its last flag named for MicroPDF.
	/// </summary>
	public struct tagMACROPDF_PARAMS {
		// structure information...
		private	bool	prvbReportAppendInfo;
		private	bool	prvbBufferLabels;
		private	bool	prvbExclusive;
		private	bool	prvbConvertToPDF417;
		public bool bReportAppendInfo { get { return prvbReportAppendInfo; } set { prvbReportAppendInfo = value; } } 
		public bool bBufferLabels { get { return prvbBufferLabels; } set { prvbBufferLabels = value; } } 
		public bool bExclusive { get { return prvbExclusive; } set { prvbExclusive = value; } } 
		public bool bConvertToPDF417 { get { return prvbConvertToPDF417; } set { prvbConvertToPDF417 = value; } } 
	};

	public struct tagMACROMICROPDF_PARAMS {
		// structure information...
		private	bool	prvbReportAppendInfo;
		private	bool	prvbBufferLabels;
		private	bool	prvbExclusive;
		private	bool	prvbConvertToMicroPDF;
		public bool bReportAppendInfo { get { return prvbReportAppendInfo; } set { prvbReportAppendInfo = value; } } 
		public bool bBufferLabels { get { return prvbBufferLabels; } set { prvbBufferLabels = value; } } 
		public bool bExclusive { get { return prvbExclusive; } set { prvbExclusive = value; } } 
		public bool bConvertToMicroPDF { get { return prvbConvertToMicroPDF; } set { prvbConvertToMicroPDF = value; } } 
	};

	/// <summary>
	/// Four uints, 16 bytes, with no properties, so managed code cannot set the edges. A RECT can
	/// only stay at its default of zeros or be copied as a whole.
	/// </summary>
	public struct RECT {
		// structure information...
		private	uint	left;
		private uint	top;
		private uint	right;
		private uint	bottom;
	}
	
	/// <summary>
	/// Starts with the 16-byte RECT, then a uint, two bools and three uints: 40 bytes when
	/// marshaled.
	/// </summary>
	public struct tagIMAGE_PARAMS {
		// structure information...
		private	RECT	prvCroppingRect;
		/// <summary>
		/// Begins at offset 16, directly after the RECT.
		/// </summary>
		private	uint	prvdwResolutionDivisor;
		private	bool	prvbEnableAiming;
		private	bool	prvbEnableIllumination;
		private	uint	prvdwImageFormat;
		private	uint	prvdwJpegImageQuality;
		private	uint	prvdwJpegImageSize;
		public RECT CroppingRect { get { return prvCroppingRect; } set { prvCroppingRect = value; } } 
		public uint dwResolutionDivisor { get { return prvdwResolutionDivisor; } set { prvdwResolutionDivisor = value; } } 
		public bool bEnableAiming { get { return prvbEnableAiming; } set { prvbEnableAiming = value; } } 
		public bool bEnableIllumination { get { return prvbEnableIllumination; } set { prvbEnableIllumination = value; } } 
		public uint dwImageFormat { get { return prvdwImageFormat; } set { prvdwImageFormat = value; } } 
		public uint dwJpegImageQuality { get { return prvdwJpegImageQuality; } set { prvdwJpegImageQuality = value; } } 
		public uint dwJpegImageSize { get { return prvdwJpegImageSize; } set { prvdwJpegImageSize = value; } }  
	};
	
	/// <summary>
	/// Five uints, 20 bytes.
	/// </summary>
	public struct tagSIGNATURE_PARAMS {
		// structure information...
		private	uint	prvdwImageFormat;
		private	uint	prvdwJpegImageQuality;
		private	uint	prvdwJpegImageSize;
		private	uint	prvdwImageWidth;
		private	uint	prvdwImageHeight;
		public uint dwImageFormat { get { return prvdwImageFormat; } set { prvdwImageFormat = value; } } 
		public uint dwJpegImageQuality { get { return prvdwJpegImageQuality; } set { prvdwJpegImageQuality = value; } } 
		public uint dwJpegImageSize { get { return prvdwJpegImageSize; } set { prvdwJpegImageSize = value; } } 
		public uint dwImageWidth { get { return prvdwImageWidth; } set { prvdwImageWidth = value; } } 
		public uint dwImageHeight { get { return prvdwImageHeight; } set { prvdwImageHeight = value; } } 
	};
	
	public struct tagWEBCODE_PARAMS {
		// structure information...
		private	bool	prvbGTWebcode;
		public bool bGTWebcode { get { return prvbGTWebcode; } set { prvbGTWebcode = value; } } 
	};
	
	/// <summary>
	/// Two uints, 8 bytes.
	/// </summary>
	public struct tagCOMPOSITE_AB_PARAMS {
		// structure information...
		private	uint	prvdwUCCLinkMode;
		private	uint	prvdwMultiMode;
		public uint dwUCCLinkMode { get { return prvdwUCCLinkMode; } set { prvdwUCCLinkMode = value; } } 
		public uint dwMultiMode { get { return prvdwMultiMode; } set { prvdwMultiMode = value; } } 
	};

	/// <summary>
	/// One uint, 4 bytes.
	/// </summary>
	public struct tagCOMPOSITE_C_PARAMS {
		// structure information...
		private	uint	prvdwMultiMode;
		public uint dwMultiMode { get { return prvdwMultiMode; } set { prvdwMultiMode = value; } } 
	};
	
	// "dec_specific" structure (The Union API Function has no equivalent)...
	public struct DecoderSpecific {
		// structure information...
		private	uint	prvdwUntyped0;
		private	uint	prvdwUntyped1;
		private	uint	prvdwUntyped2;
		private	uint	prvdwUntyped3;
		private	uint	prvdwUntyped4;
		private	uint	prvdwUntyped5;
		private	uint	prvdwUntyped6;
		private	uint	prvdwUntyped7;
		private	uint	prvdwUntyped8;
		private	uint	prvdwUntyped9;
		private	uint	prvdwUntyped10;
		private	uint	prvdwUntyped11;
		private	uint	prvdwUntyped12;
		private	uint	prvdwUntyped13;
		private	uint	prvdwUntyped14;
		private	uint	prvdwUntyped15;
		private	uint	prvdwUntyped16;
		private	uint	prvdwUntyped17;
		private	uint	prvdwUntyped18;
		private	uint	prvdwUntyped19;
		/// <summary>
		/// The twenty untyped uints above take the first 80 bytes. The typed blocks then follow one
		/// after another in declaration order, for 256 more bytes when marshaled. Moving, adding or
		/// resizing any member shifts every later offset the native side reads.
		/// </summary>
		private	tagUPCE0_PARAMS	prvupce0_params;
		private	tagUPCE1_PARAMS	prvupce1_params;
		private	tagUPCA_PARAMS	prvupca_params;
		private	tagMSI_PARAMS	prvmsi_params;
		private	tagEAN8_PARAMS	prvean8_params;
		private	tagCODABAR_PARAMS	prvcodabar_params;
		private	tagCODE39_PARAMS	prvcode39_params;
		private	tagD2OF5_PARAMS	prvd2of5_params;
		private	tagI2OF5_PARAMS	prvi2of5_params;
		private	tagCODE11_PARAMS	prvcode11_params;
		private	tagCODE93_PARAMS	prvcode93_params;
		private	tagCODE128_PARAMS	prvcode128_params;
		private	tagTRIOPTIC39_PARAMS	prvtrioptic39_params;
		private	tagIMAGE_PARAMS	prvimage_params;
		private	tagSIGNATURE_PARAMS	prvsignature_params;
		private	tagMACROPDF_PARAMS	prvmacropdf_params;
		private	tagMACROMICROPDF_PARAMS	prvmacromicropdf_params;
		private	tagWEBCODE_PARAMS	prvwebcode_params;
		private	tagCOMPOSITE_AB_PARAMS	prvcomposite_ab_params;
		private	tagCOMPOSITE_C_PARAMS	prvcomposite_c_params;
		/// <summary>
		/// Every property returns a copy of its struct, so dec_specific.code39_params.bRedundancy =
		/// true does not compile. Read the block, change it and assign it back, then assign the
		/// changed DecoderSpecific back to dec_specific as well.
		/// </summary>
		public uint dwUntyped0 { get { return prvdwUntyped0; } set { prvdwUntyped0 = value; } } 
		public uint dwUntyped1 { get { return prvdwUntyped1; } set { prvdwUntyped1 = value; } } 
		public uint dwUntyped2 { get { return prvdwUntyped2; } set { prvdwUntyped2 = value; } } 
		public uint dwUntyped3 { get { return prvdwUntyped3; } set { prvdwUntyped3 = value; } } 
		public uint dwUntyped4 { get { return prvdwUntyped4; } set { prvdwUntyped4 = value; } } 
		public uint dwUntyped5 { get { return prvdwUntyped5; } set { prvdwUntyped5 = value; } } 
		public uint dwUntyped6 { get { return prvdwUntyped6; } set { prvdwUntyped6 = value; } } 
		public uint dwUntyped7 { get { return prvdwUntyped7; } set { prvdwUntyped7 = value; } } 
		public uint dwUntyped8 { get { return prvdwUntyped8; } set { prvdwUntyped8 = value; } } 
		public uint dwUntyped9 { get { return prvdwUntyped9; } set { prvdwUntyped9 = value; } } 
		public uint dwUntyped10 { get { return prvdwUntyped10; } set { prvdwUntyped10 = value; } } 
		public uint dwUntyped11 { get { return prvdwUntyped11; } set { prvdwUntyped11 = value; } } 
		public uint dwUntyped12 { get { return prvdwUntyped12; } set { prvdwUntyped12 = value; } } 
		public uint dwUntyped13 { get { return prvdwUntyped13; } set { prvdwUntyped13 = value; } } 
		public uint dwUntyped14 { get { return prvdwUntyped14; } set { prvdwUntyped14 = value; } } 
		public uint dwUntyped15 { get { return prvdwUntyped15; } set { prvdwUntyped15 = value; } } 
		public uint dwUntyped16 { get { return prvdwUntyped16; } set { prvdwUntyped16 = value; } } 
		public uint dwUntyped17 { get { return prvdwUntyped17; } set { prvdwUntyped17 = value; } } 
		public uint dwUntyped18 { get { return prvdwUntyped18; } set { prvdwUntyped18 = value; } } 
		public uint dwUntyped19 { get { return prvdwUntyped19; } set { prvdwUntyped19 = value; } } 
		public tagUPCE0_PARAMS upce0_params { get { return prvupce0_params; } set { prvupce0_params = value; } } 
		public tagUPCE1_PARAMS upce1_params { get { return prvupce1_params; } set { prvupce1_params = value; } } 
		public tagUPCA_PARAMS upca_params { get { return prvupca_params; } set { prvupca_params = value; } } 
		public tagMSI_PARAMS msi_params { get { return prvmsi_params; } set { prvmsi_params = value; } } 
		public tagEAN8_PARAMS ean8_params { get { return prvean8_params; } set { prvean8_params = value; } } 
		public tagCODABAR_PARAMS codabar_params { get { return prvcodabar_params; } set { prvcodabar_params = value; } } 
		public tagCODE39_PARAMS code39_params { get { return prvcode39_params; } set { prvcode39_params = value; } } 
		public tagD2OF5_PARAMS d2of5_params { get { return prvd2of5_params; } set { prvd2of5_params = value; } } 
		public tagI2OF5_PARAMS i2of5_params { get { return prvi2of5_params; } set { prvi2of5_params = value; } } 
		public tagCODE11_PARAMS code11_params { get { return prvcode11_params; } set { prvcode11_params = value; } } 
		public tagCODE93_PARAMS code93_params { get { return prvcode93_params; } set { prvcode93_params = value; } } 
		public tagCODE128_PARAMS code128_params { get { return prvcode128_params; } set { prvcode128_params = value; } } 
		public tagTRIOPTIC39_PARAMS trioptic39_params { get { return prvtrioptic39_params; } set { prvtrioptic39_params = value; } } 
		public tagIMAGE_PARAMS image_params { get { return prvimage_params; } set { prvimage_params = value; } } 
		public tagSIGNATURE_PARAMS signature_params { get { return prvsignature_params; } set { prvsignature_params = value; } } 
		public tagMACROPDF_PARAMS macropdf_params { get { return prvmacropdf_params; } set { prvmacropdf_params = value; } } 
		public tagMACROMICROPDF_PARAMS macromicropdf_params { get { return prvmacromicropdf_params; } set { prvmacromicropdf_params = value; } } 
		public tagWEBCODE_PARAMS webcode_params { get { return prvwebcode_params; } set { prvwebcode_params = value; } } 
		public tagCOMPOSITE_AB_PARAMS composite_ab_params { get { return prvcomposite_ab_params; } set { prvcomposite_ab_params = value; } } 
		public tagCOMPOSITE_C_PARAMS composite_c_params { get { return prvcomposite_c_params; } set { prvcomposite_c_params = value; } } 
	};
	
	// The Structure...
	[StructLayout(LayoutKind.Sequential)]
	public class DecoderParams {
		/// <summary>
		/// Fields are internal so RetrieveBasicData can set prvStructInformation.dwAllocated
		/// directly; through the StructInformation property it would change a copy, which the
		/// compiler rejects. Declaration order is the native layout.
		/// </summary>
		internal	StructInfo	prvStructInformation;
		/// <summary>
		/// Under default sequential packing, the 2-byte decoder id is followed by 2 padding bytes.
		/// That puts dwMinLength on a 4-byte boundary, at offset 12 after the 8-byte header.
		/// </summary>
		internal	ushort		prvcDecoder;
		internal	int			prvdwMinLength;
		internal	int			prvdwMaxLength;
		/// <summary>
		/// Starts at offset 20, after the two 4-byte lengths.
		/// </summary>
		internal	DecoderSpecific	prvdec_specific;
		// Read-Write poperties
		public StructInfo StructInformation { get { return prvStructInformation; } set { prvStructInformation = value; } }
		public ushort cDecoder { get { return prvcDecoder; } set { prvcDecoder = value; } }
		public int dwMinLength { get { return prvdwMinLength; } set { prvdwMinLength = value; } }
		public int dwMaxLength { get { return prvdwMaxLength; } set { prvdwMaxLength = value; } }
		public DecoderSpecific dec_specific { get { return prvdec_specific; } set { prvdec_specific = value; } }
	}

	
	
/// <summary>
/// True only when the last RetrieveBasicData call got status 0 from the native read; false before
/// any call.
/// </summary>
public bool IsSupported { get { return prvIsSupported; } }		
public string Text { get { return prvText; } }
/// <summary>
/// Thin wrapper over the native write; the status it returns is not passed to the caller. lpDecoder
/// must stay pinned for the duration of the call.
/// </summary>
internal unsafe void SetDecoderParams(int hScanner, ushort * lpDecoder, DecoderParams lpDecoderParams) {
	SCAN_SetDecoderParams(hScanner, lpDecoder, lpDecoderParams);
}	
/// <summary>
/// Returns the native status unchanged; RetrieveBasicData treats 0 as success.
/// </summary>
internal unsafe int GetDecoderParams(int hScanner, ushort * lpDecoder, DecoderParams lpDecoderParams) {
	return SCAN_GetDecoderParams(hScanner, lpDecoder, lpDecoderParams);
}	
/// <summary>
/// Base versions report 0 and discard assigned values; they do nothing unless overridden.
/// </summary>
public virtual int MaximumLength { get { return 0; } set { } }
public virtual int MinimumLength { get { return 0; } set { } }

		
/// <summary>
/// Replaces CurrentDecoderParams with a fresh object, so values from an earlier call are lost, then
/// fills it from the scanner for decoder dt. Text here is the parameter, which hides the Text
/// property, and it is stored as the label.
/// </summary>
internal unsafe void RetrieveBasicData(Reader clsReader, DecoderTypes dt, string Text) {
// Just gets the basic data available to all decoders...
	CurrentDecoderParams = new DecoderParams();
	// The header must be set before the call because the [In, Out] import sends it to the native
	// side. The rest of the object is zero until the native call fills it.
	CurrentDecoderParams.prvStructInformation.dwAllocated = 100;
	CurrentDecoderParams.prvStructInformation.dwUsed = 8;
	// Stored in the DataType field and pinned with fixed below, which keeps the object from moving
	// while the native side reads the id through the pointer.
	DataType = (ushort)dt;
	// Assigned inside the fixed block, the only place where the pointer d is valid.
	int status;
	// Fix the address...
	fixed(ushort *d = &DataType) {
		// Now set up the Decoder State...
		status = GetDecoderParams(clsReader.hScanner, d, CurrentDecoderParams);
		
	}
	prvText = Text;
	// Any non-zero status marks the decoder as unsupported; the label is kept either way.
	prvIsSupported = status == 0;
}

/// <summary>
/// Requires a prior RetrieveBasicData, which creates CurrentDecoderParams. It resets DataType to dt
/// and sends that object, including any changes made since it was read.
/// </summary>
internal unsafe void SetBasicData(Reader clsReader, DecoderTypes dt) {
// Just sets the basic data available to all decoders...
	DataType = (ushort)dt;
	// Fix the address...
	fixed(ushort *d = &DataType) {
		// Now set up the Decoder State...
		SetDecoderParams(clsReader.hScanner, d, CurrentDecoderParams);
	}
}		

/// <summary>
/// Maps true to 1 and false to 0.
/// </summary>
internal uint ConvertBoolToUInt(bool State) {
	if (State) 
		return 1;
	else
		return 0;
}

/// <summary>
/// Only exactly 1 gives true; for example, 0 and 2 both give false. It is the inverse of
/// ConvertBoolToUInt only for the values 0 and 1.
/// </summary>
internal bool ConvertUIntToBool(uint Value) {
	if (Value == 1) 
		return true;
	else
		return false;
}
			
}

}
