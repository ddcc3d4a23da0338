/*
 * Holds a fixed set of strings in a byte array that is transformed once when the class initializes
 * and decoded into strings on demand. Each GetString accessor returns its cached entry if there is
 * one, or else decodes a fixed slice of the bytes as UTF-8 and caches it. Later calls reuse the
 * cached string.
 */
using System.Runtime.InteropServices;

namespace Resources
{
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
internal class StringTable
{
	internal static byte[] encodedBytes;

	internal static string[] decodedStrings;

	/// <summary>
	/// Decodes length bytes starting at position and stores the result under token before returning
	/// it.
	/// </summary>
	private static string Decode(int token, int position, int length)
	{
		string @string = System.Text.Encoding.UTF8.GetString(StringTable.encodedBytes, position, length);
		StringTable.decodedStrings[token] = @string;
		return @string;
	}

	/// <summary>
	/// Each slice starts where the previous one ends: 0 for 23 bytes, then 23 for 8, then 31 for
	/// 25, and so on.
	/// </summary>
	public static string GetString0()
	{
		return StringTable.decodedStrings[0] ?? StringTable.Decode(0, 0, 23);
	}

	public static string GetString1()
	{
		return StringTable.decodedStrings[1] ?? StringTable.Decode(1, 23, 8);
	}

	public static string GetString2()
	{
		return StringTable.decodedStrings[2] ?? StringTable.Decode(2, 31, 25);
	}

	public static string GetString3()
	{
		return StringTable.decodedStrings[3] ?? StringTable.Decode(3, 56, 13);
	}

	public static string GetString4()
	{
		return StringTable.decodedStrings[4] ?? StringTable.Decode(4, 69, 6);
	}

	public static string GetString5()
	{
		return StringTable.decodedStrings[5] ?? StringTable.Decode(5, 75, 53);
	}

	public static string GetString6()
	{
		return StringTable.decodedStrings[6] ?? StringTable.Decode(6, 128, 20);
	}

	static StringTable()
	{
		{
			// Seven slots, one per accessor; a null slot means that string has not been decoded
			// yet.
			StringTable.decodedStrings = new string[7];
			StringTable.encodedBytes = new byte[]
			{
				225,
				194,
				198,
				204,
				205,
				219,
				140,
				196,
				209,
				131,
				206,
				206,
				210,
				135,
				199,
				202,
				212,
				213,
				221,
				218,
				202,
				218,
				216,
				252,
				222,
				223,
				144,
				194,
				211,
				195,
				149,
				204,
				243,
				242,
				241,
				164,
				195,
				194,
				161,
				233,
				230,
				163,
				200,
				201,
				171,
				234,
				233,
				168,
				233,
				232,
				184,
				255,
				248,
				249,
				250,
				251,
				233,
				163,
				237,
				177,
				187,
				183,
				239,
				164,
				151,
				197,
				130,
				153,
				137,
				191,
				132,
				130,
				150,
				140,
				147,
				162,
				135,
				137,
				195,
				145,
				218,
				152,
				138,
				156,
				159,
				139,
				153,
				221,
				130,
				155,
				159,
				133,
				153,
				132,
				212,
				152,
				171,
				162,
				166,
				233,
				170,
				166,
				190,
				168,
				161,
				183,
				175,
				179,
				191,
				235,
				228,
				178,
				181,
				181,
				255,
				173,
				254,
				171,
				189,
				182,
				183,
				243,
				160,
				185,
				185,
				163,
				187,
				166,
				108,
				74,
				65,
				69,
				75,
				75,
				12,
				89,
				77,
				3,
				83,
				64,
				80,
				66,
				4,
				85,
				82,
				84,
				76,
				86
			};
			// Each byte is XORed with its own index and a fixed constant. Because this runs in the
			// static constructor, it finishes before any GetString call reads the bytes.
			for (int i = 0; i < StringTable.encodedBytes.Length; i++)
			{
				StringTable.encodedBytes[i] = (byte)(StringTable.encodedBytes[i] ^ i ^ 170);
			}
		}
	}
}
}
