namespace Bravitor.Barcode {
/// <summary>
/// The open scanner whose decoders are read: its handle is given by the library's caller.
/// </summary>
public class Reader {

	private	int	prvhScanner;

	public Reader(int hScanner) {
		prvhScanner = hScanner;
	}

	public int hScanner { get { return prvhScanner; } }
}

/// <summary>
/// The decoders whose parameter blocks DecoderParamsAPI.DecoderSpecific describes.
/// </summary>
public enum DecoderTypes : ushort {
	UPCE0 = 1,
	UPCE1,
	UPCA,
	MSI,
	EAN8,
	EAN13,
	CODABAR,
	CODE39,
	D2OF5,
	I2OF5,
	CODE11,
	CODE93,
	CODE128,
	TRIOPTIC39,
	IMAGE,
	SIGNATURE,
	PDF417,
	MICROPDF,
	WEBCODE,
	COMPOSITE_AB,
	COMPOSITE_C
}

/// <summary>
/// One decoder of an open scanner: reads its parameters on creation and sends each change of
/// its minimum or maximum length to the scanner.
/// </summary>
public class DecoderParamsBasic : DecoderParamsAPI {

	private	Reader		prvReader;
	private	DecoderTypes	prvDecoder;

	public DecoderParamsBasic(Reader clsReader, DecoderTypes dt, string Text) {
		prvReader = clsReader;
		prvDecoder = dt;
		RetrieveBasicData(clsReader, dt, Text);
	}

	public override int MinimumLength {
		get { return CurrentDecoderParams.dwMinLength; }
		set { CurrentDecoderParams.dwMinLength = value; SetBasicData(prvReader, prvDecoder); }
	}

	public override int MaximumLength {
		get { return CurrentDecoderParams.dwMaxLength; }
		set { CurrentDecoderParams.dwMaxLength = value; SetBasicData(prvReader, prvDecoder); }
	}
}

}
