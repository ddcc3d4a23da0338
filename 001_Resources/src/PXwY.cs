using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Resources {
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	internal class StringTable {
		/// <summary>
		/// The static constructor unscrambles this array in place, so any Decode call reads plain
		/// UTF-8. The array is never scrambled again.
		/// </summary>
		internal static byte[] EncodedBytes;

		/// <summary>
		/// One slot per getter, indices 0 to 64. A null slot means the entry has not been decoded
		/// yet. The getters' ?? relies on a decoded string never being null.
		/// </summary>
		internal static string[] DecodedStrings;
		/// <summary>
		/// Offset and count are byte positions, not character positions. There is no locking, so
		/// two threads reading the same entry for the first time may each decode it and store equal
		/// text.
		/// </summary>
		private static string Decode(int index, int offset, int count) {
			string value = Encoding.UTF8.GetString(EncodedBytes, offset, count);
			DecodedStrings[index] = value;
			return value;
		}
		/// <summary>
		/// The entries sit end to end: each offset is the previous offset plus its count. For
		/// example, entry 1 starts at 39 = 0 + 39, and entry 64 ends at 1110 + 27 = 1137. Changing
		/// one entry's byte length means shifting every later offset. A count that splits a
		/// multi-byte UTF-8 sequence would produce replacement characters.
		/// </summary>
		public static string GetString00() => DecodedStrings[0] ?? Decode(0, 0, 39);
		public static string GetString01() => DecodedStrings[1] ?? Decode(1, 39, 45);
		public static string GetString02() => DecodedStrings[2] ?? Decode(2, 84, 11);
		public static string GetString03() => DecodedStrings[3] ?? Decode(3, 95, 8);
		public static string GetString04() => DecodedStrings[4] ?? Decode(4, 103, 24);
		public static string GetString05() => DecodedStrings[5] ?? Decode(5, 127, 1);
		public static string GetString06() => DecodedStrings[6] ?? Decode(6, 128, 11);
		public static string GetString07() => DecodedStrings[7] ?? Decode(7, 139, 3);
		public static string GetString08() => DecodedStrings[8] ?? Decode(8, 142, 19);
		public static string GetString09() => DecodedStrings[9] ?? Decode(9, 161, 7);
		public static string GetString10() => DecodedStrings[10] ?? Decode(10, 168, 7);
		public static string GetString11() => DecodedStrings[11] ?? Decode(11, 175, 1);
		public static string GetString12() => DecodedStrings[12] ?? Decode(12, 176, 6);
		public static string GetString13() => DecodedStrings[13] ?? Decode(13, 182, 4);
		public static string GetString14() => DecodedStrings[14] ?? Decode(14, 186, 12);
		public static string GetString15() => DecodedStrings[15] ?? Decode(15, 198, 34);
		public static string GetString16() => DecodedStrings[16] ?? Decode(16, 232, 11);
		public static string GetString17() => DecodedStrings[17] ?? Decode(17, 243, 6);
		public static string GetString18() => DecodedStrings[18] ?? Decode(18, 249, 27);
		public static string GetString19() => DecodedStrings[19] ?? Decode(19, 276, 4);
		public static string GetString20() => DecodedStrings[20] ?? Decode(20, 280, 10);
		public static string GetString21() => DecodedStrings[21] ?? Decode(21, 290, 5);
		public static string GetString22() => DecodedStrings[22] ?? Decode(22, 295, 6);
		public static string GetString23() => DecodedStrings[23] ?? Decode(23, 301, 11);
		public static string GetString24() => DecodedStrings[24] ?? Decode(24, 312, 30);
		public static string GetString25() => DecodedStrings[25] ?? Decode(25, 342, 24);
		public static string GetString26() => DecodedStrings[26] ?? Decode(26, 366, 33);
		public static string GetString27() => DecodedStrings[27] ?? Decode(27, 399, 27);
		public static string GetString28() => DecodedStrings[28] ?? Decode(28, 426, 12);
		public static string GetString29() => DecodedStrings[29] ?? Decode(29, 438, 7);
		public static string GetString30() => DecodedStrings[30] ?? Decode(30, 445, 27);
		public static string GetString31() => DecodedStrings[31] ?? Decode(31, 472, 8);
		public static string GetString32() => DecodedStrings[32] ?? Decode(32, 480, 14);
		public static string GetString33() => DecodedStrings[33] ?? Decode(33, 494, 24);
		public static string GetString34() => DecodedStrings[34] ?? Decode(34, 518, 24);
		public static string GetString35() => DecodedStrings[35] ?? Decode(35, 542, 30);
		public static string GetString36() => DecodedStrings[36] ?? Decode(36, 572, 28);
		public static string GetString37() => DecodedStrings[37] ?? Decode(37, 600, 26);
		public static string GetString38() => DecodedStrings[38] ?? Decode(38, 626, 8);
		public static string GetString39() => DecodedStrings[39] ?? Decode(39, 634, 6);
		public static string GetString40() => DecodedStrings[40] ?? Decode(40, 640, 31);
		public static string GetString41() => DecodedStrings[41] ?? Decode(41, 671, 29);
		public static string GetString42() => DecodedStrings[42] ?? Decode(42, 700, 5);
		public static string GetString43() => DecodedStrings[43] ?? Decode(43, 705, 4);
		public static string GetString44() => DecodedStrings[44] ?? Decode(44, 709, 13);
		public static string GetString45() => DecodedStrings[45] ?? Decode(45, 722, 31);
		public static string GetString46() => DecodedStrings[46] ?? Decode(46, 753, 24);
		public static string GetString47() => DecodedStrings[47] ?? Decode(47, 777, 17);
		public static string GetString48() => DecodedStrings[48] ?? Decode(48, 794, 11);
		public static string GetString49() => DecodedStrings[49] ?? Decode(49, 805, 15);
		public static string GetString50() => DecodedStrings[50] ?? Decode(50, 820, 24);
		public static string GetString51() => DecodedStrings[51] ?? Decode(51, 844, 15);
		public static string GetString52() => DecodedStrings[52] ?? Decode(52, 859, 36);
		public static string GetString53() => DecodedStrings[53] ?? Decode(53, 895, 27);
		public static string GetString54() => DecodedStrings[54] ?? Decode(54, 922, 28);
		public static string GetString55() => DecodedStrings[55] ?? Decode(55, 950, 27);
		public static string GetString56() => DecodedStrings[56] ?? Decode(56, 977, 20);
		public static string GetString57() => DecodedStrings[57] ?? Decode(57, 997, 23);
		public static string GetString58() => DecodedStrings[58] ?? Decode(58, 1020, 26);
		public static string GetString59() => DecodedStrings[59] ?? Decode(59, 1046, 9);
		public static string GetString60() => DecodedStrings[60] ?? Decode(60, 1055, 42);
		public static string GetString61() => DecodedStrings[61] ?? Decode(61, 1097, 4);
		public static string GetString62() => DecodedStrings[62] ?? Decode(62, 1101, 4);
		public static string GetString63() => DecodedStrings[63] ?? Decode(63, 1105, 5);
		public static string GetString64() => DecodedStrings[64] ?? Decode(64, 1110, 27);
		/// <summary>
		/// The runtime runs this before the first access to any static member, so the unscrambling
		/// pass always finishes before any getter reads the bytes.
		/// </summary>
		static StringTable() {
			// The size must match the number of getters. A new getter needs a bigger array, or its
			// index throws IndexOutOfRangeException.
			DecodedStrings = new string[65];
			EncodedBytes = new byte[]
			{
				194, 223, 220, 217, 148, 128, 131, 216, 210, 199,
				193, 213, 195, 212, 138, 207, 207, 214, 200, 208,
				218, 208, 146, 222, 221, 222, 159, 219, 195, 218,
				196, 220, 238, 228, 167, 253, 235, 252, 248, 229,
				246, 247, 240, 187, 169, 168, 241, 245, 254, 250,
				236, 252, 237, 177, 246, 232, 255, 227, 249, 245,
				249, 185, 247, 250, 135, 196, 130, 156, 131, 159,
				133, 137, 141, 204, 150, 190, 129, 147, 129, 186,
				203, 164, 192, 214, 180, 138, 145, 141, 155, 151,
				159, 223, 147, 143, 145, 147, 163, 167, 173, 167,
				175, 162, 169, 139, 171, 175, 165, 175, 167, 170,
				161, 229, 185, 186, 182, 183, 177, 171, 252, 191,
				183, 243, 181, 188, 166, 163, 173, 248, 88, 68,
				71, 93, 107, 67, 73, 64, 71, 77, 84, 85,
				71, 64, 112, 68, 93, 27, 91, 88, 80, 81,
				83, 73, 18, 81, 85, 17, 83, 90, 68, 65,
				115, 65, 125, 100, 126, 102, 104, 98, 87, 115,
				100, 96, 114, 98, 119, 39, 50, 71, 68, 48,
				53, 59, 56, 44, 54, 34, 68, 116, 101, 99,
				89, 122, 14, 14, 70, 29, 22, 27, 67, 56,
				18, 7, 1, 21, 3, 21, 95, 6, 21, 22,
				8, 22, 16, 26, 18, 9, 93, 4, 17, 24,
				2, 0, 29, 27, 46, 36, 63, 103, 54, 46,
				33, 33, 55, 51, 36, 32, 50, 34, 54, 107,
				46, 35, 44, 118, 46, 62, 40, 62, 58, 124,
				5, 33, 50, 54, 32, 48, 216, 144, 203, 198,
				195, 223, 195, 195, 199, 205, 212, 142, 199, 215,
				212, 139, 194, 218, 213, 213, 209, 145, 211, 239,
				252, 220, 144, 231, 211, 197, 199, 220, 229, 229,
				198, 230, 174, 192, 223, 195, 237, 163, 195, 237,
				244, 201, 235, 165, 214, 244, 251, 248, 234, 246,
				243, 243, 214, 246, 228, 244, 245, 227, 253, 251,
				141, 203, 129, 135, 157, 155, 141, 129, 142, 134,
				132, 193, 144, 130, 150, 150, 147, 148, 150, 215,
				208, 209, 170, 152, 128, 128, 153, 158, 152, 215,
				143, 197, 183, 235, 161, 186, 238, 166, 162, 190,
				182, 162, 172, 173, 163, 163, 129, 183, 168, 180,
				170, 249, 186, 186, 168, 184, 177, 167, 185, 191,
				177, 247, 189, 187, 89, 95, 73, 69, 66, 74,
				72, 13, 84, 70, 82, 82, 79, 72, 74, 102,
				82, 94, 91, 82, 87, 81, 91, 29, 84, 92,
				66, 17, 88, 82, 67, 21, 124, 110, 122, 122,
				103, 96, 98, 35, 44, 45, 47, 119, 99, 117,
				119, 108, 117, 117, 54, 97, 115, 115, 106, 120,
				96, 96, 121, 126, 120, 84, 117, 123, 4, 4,
				28, 73, 30, 14, 30, 30, 7, 67, 15, 15,
				10, 14, 10, 0, 90, 13, 29, 11, 13, 22,
				19, 19, 17, 27, 21, 18, 29, 4, 1, 24,
				4, 36, 104, 39, 43, 56, 108, 59, 39, 49,
				51, 40, 41, 41, 7, 36, 52, 53, 55, 45,
				126, 60, 51, 51, 60, 54, 51, 37, 118, 35,
				59, 117, 217, 206, 218, 223, 203, 221, 239, 204,
				204, 205, 207, 213, 134, 210, 202, 193, 223, 201,
				203, 205, 223, 209, 216, 157, 193, 214, 194, 199,
				211, 197, 247, 212, 228, 229, 231, 253, 174, 252,
				237, 251, 231, 163, 238, 228, 241, 167, 242, 224,
				232, 232, 241, 246, 240, 191, 242, 232, 255, 241,
				245, 227, 216, 242, 227, 181, 156, 142, 154, 154,
				135, 128, 130, 205, 153, 211, 157, 193, 143, 148,
				196, 132, 140, 154, 145, 149, 159, 157, 144, 152,
				182, 156, 135, 159, 154, 152, 149, 145, 163, 165,
				175, 233, 160, 170, 187, 237, 180, 166, 178, 178,
				175, 168, 170, 235, 244, 245, 247, 162, 238, 162,
				242, 167, 187, 163, 165, 161, 178, 182, 160, 176,
				111, 89, 90, 70, 92, 15, 79, 69, 71, 64,
				75, 72, 72, 64, 4, 80, 74, 95, 89, 77,
				91, 31, 85, 83, 70, 86, 87, 67, 95, 67,
				77, 112, 120, 121, 103, 123, 46, 107, 99, 122,
				108, 111, 111, 96, 98, 110, 106, 98, 58, 117,
				125, 110, 62, 105, 121, 111, 97, 122, 127, 127,
				100, 114, 117, 113, 19, 47, 7, 7, 11, 33,
				3, 77, 12, 6, 23, 65, 19, 23, 0, 4,
				14, 30, 59, 24, 16, 17, 19, 9, 82, 3,
				17, 3, 5, 18, 84, 27, 47, 60, 104, 63,
				43, 61, 63, 36, 45, 45, 96, 47, 51, 42,
				38, 32, 40, 31, 55, 46, 48, 51, 51, 60,
				54, 54, 52, 113, 35, 39, 48, 52, 222, 206,
				136, 192, 221, 143, 195, 193, 198, 246, 208, 197,
				199, 211, 205, 203, 221, 155, 222, 208, 210, 218,
				207, 147, 156, 157, 229, 193, 210, 214, 192, 208,
				248, 165, 237, 241, 235, 218, 226, 232, 250, 243,
				229, 226, 242, 226, 224, 165, 234, 250, 236, 241,
				218, 246, 238, 248, 241, 231, 255, 227, 239, 183,
				250, 244, 135, 142, 200, 158, 135, 155, 132, 205,
				134, 130, 148, 128, 179, 151, 128, 132, 142, 158,
				216, 154, 145, 146, 140, 145, 151, 135, 149, 176,
				132, 148, 156, 156, 188, 174, 186, 233, 168, 174,
				165, 161, 167, 167, 224, 182, 175, 179, 172, 229,
				191, 169, 170, 182, 172, 255, 191, 178, 182, 182,
				234, 241, 173, 231, 169, 145, 79, 71, 77, 93,
				71, 65, 75, 13, 86, 70, 77, 81, 73, 85,
				69, 87, 67, 27, 94, 80, 82, 90, 79, 19,
				28, 29, 115, 80, 88, 89, 91, 65, 42, 111,
				109, 101, 107, 123, 105, 45, 119, 115, 100, 96,
				114, 98, 36, 117, 123, 120, 115, 120, 121, 122,
				95, 124, 124, 125, 127, 101, 54, 115, 113, 121,
				15, 31, 13, 73, 27, 31, 8, 12, 22, 6,
				64, 12, 7, 21, 15, 0, 8, 55, 25, 12,
				16, 28, 20, 20, 28, 20, 80, 59, 3, 26,
				4, 28, 46, 36, 102, 103, 96, 5, 57, 32,
				50, 42, 36, 46, 102, 36, 37, 43, 52, 52,
				44, 121, 60, 58, 124, 59, 61, 38, 62, 53,
				28, 34, 57, 37, 195, 207, 199, 137, 205, 206,
				194, 195, 205, 215, 128, 195, 195, 135, 200, 196,
				207, 213, 219, 209, 219, 219, 146, 225, 222, 220,
				215, 159, 194, 207, 192, 206, 186, 246, 199, 218,
				180, 175, 247, 188, 255, 184, 160, 194, 202, 213,
				190, 165, 225, 169, 229, 162, 190, 211, 243, 254,
				243, 231, 249, 254, 248, 173, 180, 238, 217, 150,
				211, 146, 218, 146, 151, 216, 159, 170, 142, 135,
				137, 176, 133, 151, 148, 190, 138, 139, 145, 141,
				135, 205, 200, 128, 141, 209, 173, 140, 197, 136,
				151, 235, 147, 178, 252, 178, 145, 237, 185, 240,
				189, 186, 242, 186, 191, 240, 167
			};
			// Each byte is XORed with its own array position and with 170. A stored byte therefore
			// only unscrambles at the exact position it was written for, and bytes cannot be moved
			// or reordered on their own. The operation is its own inverse, so the same loop over
			// plain UTF-8 produces the stored form. Because of the cast to byte, only the low 8
			// bits of i matter, so the mask repeats every 256 positions. Running this loop a
			// second time would scramble the text again.
			for (int i = 0; i < EncodedBytes.Length; i++) {
				EncodedBytes[i] = (byte)(EncodedBytes[i] ^ i ^ 170);
			}
		}
	}
}
namespace ErrorHandling {
	/// <summary>
	/// Contract for reacting to update errors at three levels. Each callback receives the object
	/// the problem arose in and the exception that was raised.
	/// </summary>
	internal interface IErrorHandler
	{
		void OnError(object context, Exception exception);
		void OnWarning(object context, Exception exception);
		void OnFailure(object context, Exception exception);
	}
	/// <summary>
	/// Ignore has the value 0, so a default or unset ErrorAction means Ignore.
	/// </summary>
	internal enum ErrorAction
	{
		Ignore,
		Retry
	}
	/// <summary>
	/// Numbering starts at 1, so Medium is 2 and High is 3. default(ErrorSeverity) is 0, which
	/// matches no named member. The values rise with severity, so numeric comparisons such as
	/// severity &gt;= Medium follow that order.
	/// </summary>
	internal enum ErrorSeverity
	{
		Low = 1,
		Medium,
		High
	}
}
