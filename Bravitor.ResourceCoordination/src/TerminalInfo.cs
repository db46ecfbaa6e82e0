/*
 * Queries the hardware abstraction layer through KernelIoControl for a device ID, a UUID and
 * hardware entropy, and returns each as an uppercase hex string. Each public property calls its
 * getter afresh, so every read makes a new kernel call with its own buffer; nothing is cached or
 * shared between calls.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Bravitor.ResourceCoordination
{
	public class TerminalInfo
	{
		#region PInvoke:
		/// <summary>
		/// The caller owns OutputBuffer, and the kernel fills it; BytesReturned reports how many
		/// leading bytes are valid.
		/// </summary>
		[DllImport("coredll.dll")]
		private static extern bool KernelIoControl(uint IoControlCode,
			IntPtr InputBuffer, int InputBufferSize,
			byte[] OutputBuffer, int OutputBufferSize, ref int BytesReturned);

		private const uint FILE_DEVICE_UNKNOWN = 0x00000022;
		private const uint FILE_DEVICE_HAL = 0x00000101;
		private const uint FILE_DEVICE_CONSOLE = 0x00000102;
		private const uint FILE_DEVICE_PSL = 0x00000103;

		private const uint METHOD_BUFFERED = 0;
		private const uint METHOD_IN_DIRECT = 1;
		private const uint METHOD_OUT_DIRECT = 2;
		private const uint METHOD_NEITHER = 3;

		private const uint FILE_ANY_ACCESS = 0;
		private const uint FILE_READ_ACCESS = 1;
		private const uint FILE_WRITE_ACCESS = 2;


		/// <summary>
		/// Packs the fields of an I/O control code: device type from bit 16 up, access in bits
		/// 14-15, function in bits 2-13 and transfer method in bits 0-1.
		/// </summary>
		private static uint CTL_CODE(uint DeviceType, uint Function,
			uint Method, uint Access)
		{
			return ((DeviceType << 16) | (Access << 14) |
				(Function << 2) | Method);
		}

		/// <summary>
		/// HAL device 0x101 with function 21 gives 0x01010000 | (21 &lt;&lt; 2 = 0x54), which is
		/// 0x01010054.
		/// </summary>
		private static uint IOCTL_HAL_GET_DEVICEID = CTL_CODE(
				FILE_DEVICE_HAL, 21, METHOD_BUFFERED, FILE_ANY_ACCESS);

		private static uint IOCTL_HAL_GET_HWENTROPY = CTL_CODE(
				FILE_DEVICE_HAL, 62, METHOD_BUFFERED, FILE_ANY_ACCESS);

		/// <summary>
		/// Function 13 shifts to 0x34, giving 0x01010034.
		/// </summary>
		private static uint IOCTL_HAL_GET_UUID = CTL_CODE(
				FILE_DEVICE_HAL, 13, METHOD_BUFFERED, FILE_ANY_ACCESS);
		#endregion

		private string GetHWEntropy()
		{
			// A 256-byte buffer caps the result at 512 hex characters.
			byte[] outValue = new byte[256];
			int outValueSize = outValue.Length;
			int outValueBytesReturned = 0;

			bool ret = KernelIoControl(IOCTL_HAL_GET_HWENTROPY,
				IntPtr.Zero, 0, outValue, outValueSize,
				ref outValueBytesReturned);

			// A failed call returns null instead of throwing, so callers must check the string
			// before using it.
			if (!ret) return null;   //see: Marshal.GetHRForLastWin32Error()

			// Only the reported byte count is converted, at two digits per byte, so 16 returned
			// bytes give 32 characters and zero bytes give an empty string.
			StringBuilder outValueString = new StringBuilder();

			//Copy raw HEX bytes to output string value
			for (int i = 0; i < outValueBytesReturned; i++)
				outValueString.Append(String.Format("{0:X2}", outValue[i]));

			return outValueString.ToString();
		}

		private string GetDeviceID()
		{
			byte[] outValue = new byte[256];
			int outValueSize = outValue.Length;
			int outValueBytesReturned = 0;

			bool ret = KernelIoControl(IOCTL_HAL_GET_DEVICEID,
				IntPtr.Zero, 0, outValue, outValueSize, ref outValueBytesReturned);

			if (!ret) return null;   //see: Marshal.GetHRForLastWin32Error()

			StringBuilder outValueString = new StringBuilder();

			//Copy raw HEX bytes to output string value
			for (int i = 0; i < outValueBytesReturned; i++)
				outValueString.Append(String.Format("{0:X2}", outValue[i]));

			return outValueString.ToString();
		}

		private string GetUUID()
		{
			byte[] outValue = new byte[256];
			int outValueSize = outValue.Length;
			int outValueBytesReturned = 0;

			bool ret = KernelIoControl(IOCTL_HAL_GET_UUID,
				IntPtr.Zero, 0, outValue, outValueSize, ref outValueBytesReturned);

			if (!ret) return null;   //see: Marshal.GetHRForLastWin32Error()

			StringBuilder outValueString = new StringBuilder();

			//Copy raw HEX bytes to output string value
			for (int i = 0; i < outValueBytesReturned; i++)
				outValueString.Append(String.Format("{0:X2}", outValue[i]));

			return outValueString.ToString();
		}

		public string DEVICEID { get { return GetDeviceID(); } }
		public string UUID { get { return GetUUID(); } }
		public string HWENTROPY { get { return GetHWEntropy(); } }
	}
}
