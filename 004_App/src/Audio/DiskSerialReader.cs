/*
 * Reads an identifier from a Windows device through a raw DeviceIoControl query and returns it as
 * Base64; LicenseClient sends it to the server and LicenseStore compares it with a field of the
 * decrypted license. ReadSerialBytes makes the native calls and parses the reply, ReadSerialNumber
 * only encodes it.
 */
using System;
using System.Runtime.InteropServices;
using App.Strings;

namespace Audio
{
	internal class DiskSerialReader
	{
		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		private static extern IntPtr CreateFile(string fileName, uint desiredAccess, uint shareMode, IntPtr securityAttributes, uint creationDisposition, uint flagsAndAttributes, IntPtr templateFile);

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern bool CloseHandle(IntPtr handle);

		[DllImport("kernel32.dll", SetLastError = true)]
		internal static extern int DeviceIoControl(IntPtr device, uint ioControlCode, byte[] inBuffer, int inBufferSize, byte[] outBuffer, int outBufferSize, out int bytesReturned, IntPtr overlapped);

		public string ReadSerialNumber()
		{
			string result = string.Empty;
			byte[] array = this.ReadSerialBytes();
			// Null or empty bytes give an empty string rather than null, so callers compare
			// strings without a null check.
			if (array != null && array.Length != 0)
			{
				result = Convert.ToBase64String(array);
			}
			return result;
		}

		protected byte[] ReadSerialBytes()
		{
			byte[] result = null;
			byte[] array = new byte[1024];
			byte[] array2 = new byte[1024];
			// Share mode 3 with creation disposition 3 and zero desired access opens the existing
			// device for a query without asking for read or write rights.
			uint num = 3U;
			uint flagsAndAttributes = 0U;
			uint dwCreationDisposition = 3U;
			IntPtr intPtr = DiskSerialReader.CreateFile(StringTable.Text569(), 0U, num, IntPtr.Zero, dwCreationDisposition, flagsAndAttributes, IntPtr.Zero);
			int num2;
			DiskSerialReader.DeviceIoControl(intPtr, 2954240U, array, array.Length, array2, array2.Length, out num2, IntPtr.Zero);
			DiskSerialReader.CloseHandle(intPtr);
			// Byte 24 of the reply is read as the offset of the identifier text; an offset of 0
			// means none is present.
			int num3 = (int)array2[24];
			if (num3 != 0)
			{
				int num4 = 0;
				// Counts bytes from the offset up to the first zero or the end of the returned
				// data; for example offset 40, with bytes 40 to 47 non-zero and byte 48 zero,
				// copies 8 bytes.
				for (int i = num3; i < num2; i++)
				{
					if (array2[i] == 0)
					{
						break;
					}
					num4++;
				}
				if (num4 != 0)
				{
					byte[] array3 = new byte[num4];
					Array.Copy(array2, num3, array3, 0, array3.Length);
					result = array3;
				}
			}
			return result;
		}
	}
}
