/*
 * Holds the assembly's strings as one byte array that the static constructor transforms in place
 * once, at type initialization. Each numbered getter then reads a fixed slice of that array as
 * UTF-8 and caches the result. The slices are contiguous and cover the array exactly. For example,
 * slice 0 spans bytes 0 to 42, slice 1 starts at 43 (0 + 43), slice 2 starts at 62 (43 + 19), and
 * slice 19 ends at 581 (570 + 11), which is the array's length. Because the transform runs only in
 * the static constructor, it happens exactly once before any getter reads the data.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Resources
{
    /// <summary>
    /// Encoded strings used in this assembly, decoded on first use.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal class StringTable
    {
        /// <summary>
        /// After the static constructor finishes, this holds UTF-8 bytes. Re-running the transform
        /// on it would corrupt every string.
        /// </summary>
        internal static byte[] EncodedData;
        /// <summary>
        /// One slot per getter, 20 in all. A null slot means that string has not been decoded yet.
        /// </summary>
        internal static string[] CachedStrings;

        /// <summary>
        /// Decodes length bytes starting at offset and stores the result in slot index, so later
        /// calls return the cached string. Offset and length count bytes, not characters.
        /// </summary>
        private static string DecodeString(int index, int offset, int length)
        {
            string text = Encoding.UTF8.GetString(EncodedData, offset, length);
            CachedStrings[index] = text;
            return text;
        }

        public static string GetStringAt0()
        {
            // The null-coalescing check decodes only on first use. Two threads calling at the same
            // time may both decode, but each gets the same text.
            return CachedStrings[0] ?? DecodeString(0, 0, 43);
        }

        public static string GetStringAt1()
        {
            return CachedStrings[1] ?? DecodeString(1, 43, 19);
        }

        public static string GetStringAt2()
        {
            return CachedStrings[2] ?? DecodeString(2, 62, 23);
        }

        public static string GetStringAt3()
        {
            return CachedStrings[3] ?? DecodeString(3, 85, 42);
        }

        public static string GetStringAt4()
        {
            return CachedStrings[4] ?? DecodeString(4, 127, 20);
        }

        public static string GetStringAt5()
        {
            return CachedStrings[5] ?? DecodeString(5, 147, 8);
        }

        public static string GetStringAt6()
        {
            return CachedStrings[6] ?? DecodeString(6, 155, 7);
        }

        public static string GetStringAt7()
        {
            return CachedStrings[7] ?? DecodeString(7, 162, 51);
        }

        public static string GetStringAt8()
        {
            // Offsets and lengths in these getters must stay in step with the array. Changing one
            // slice's length shifts the start of every later slice.
            return CachedStrings[8] ?? DecodeString(8, 213, 38);
        }

        public static string GetStringAt9()
        {
            return CachedStrings[9] ?? DecodeString(9, 251, 41);
        }

        public static string GetStringAt10()
        {
            return CachedStrings[10] ?? DecodeString(10, 292, 32);
        }

        public static string GetStringAt11()
        {
            return CachedStrings[11] ?? DecodeString(11, 324, 90);
        }

        public static string GetStringAt12()
        {
            return CachedStrings[12] ?? DecodeString(12, 414, 15);
        }

        public static string GetStringAt13()
        {
            return CachedStrings[13] ?? DecodeString(13, 429, 23);
        }

        public static string GetStringAt14()
        {
            return CachedStrings[14] ?? DecodeString(14, 452, 14);
        }

        public static string GetStringAt15()
        {
            return CachedStrings[15] ?? DecodeString(15, 466, 46);
        }

        public static string GetStringAt16()
        {
            return CachedStrings[16] ?? DecodeString(16, 512, 15);
        }

        public static string GetStringAt17()
        {
            return CachedStrings[17] ?? DecodeString(17, 527, 25);
        }

        public static string GetStringAt18()
        {
            return CachedStrings[18] ?? DecodeString(18, 552, 18);
        }

        public static string GetStringAt19()
        {
            // This is the last slice, ending exactly at the array's final byte.
            return CachedStrings[19] ?? DecodeString(19, 570, 11);
        }

        static StringTable()
        {
            // The cache size must match the number of getters, because indexes 0 to 19 are written
            // directly.
            CachedStrings = new string[20];
            EncodedData = new byte[] {
                235, 217, 205, 137, 215, 192, 217, 141, 209, 214, 210, 196, 134, 222, 203, 208, 154, 204, 217, 215, 202, 159, 200, 210, 146, 198, 222, 216, 216, 196, 192, 212,
                230, 231, 168, 195, 251, 226, 252, 228, 230, 236, 191, 203, 243, 234, 244, 236, 254, 244, 184, 204, 240, 246, 242, 238, 230, 242, 252, 253, 243, 229, 193, 251,
                131, 133, 155, 157, 143, 131, 128, 132, 140, 132, 192, 171, 147, 138, 148, 140, 158, 148, 214, 215, 208, 166, 147, 136, 210, 158, 133, 130, 130, 215, 134, 128,
                164, 235, 188, 161, 167, 188, 236, 189, 176, 172, 167, 179, 167, 170, 228, 164, 169, 251, 185, 189, 179, 182, 178, 180, 161, 167, 162, 176, 162, 184, 166, 150,
                70, 78, 73, 71, 71, 65, 75, 13, 87, 83, 0, 83, 67, 64, 77, 86, 78, 73, 65, 106, 81, 89, 72, 74, 83, 65, 85, 123, 67, 90, 68, 92,
                110, 100, 91, 102, 104, 123, 123, 108, 112, 102, 92, 76, 111, 100, 118, 106, 105, 116, 126, 109, 66, 72, 117, 115, 118, 124, 103, 98, 74, 84, 97, 103,
                24, 14, 6, 29, 56, 10, 30, 30, 11, 12, 14, 61, 51, 9, 13, 11, 9, 15, 25, 21, 18, 4, 62, 59, 52, 49, 72, 71, 79, 65, 89, 71,
                8, 13, 14, 100, 122, 121, 120, 127, 111, 123, 121, 117, 119, 106, 112, 116, 98, 99, 27, 109, 24, 105, 108, 24, 20, 102, 45, 3, 51, 35, 38, 60,
                207, 221, 193, 199, 201, 143, 197, 195, 209, 215, 193, 205, 202, 135, 200, 202, 217, 218, 204, 208, 209, 209, 156, 219, 192, 220, 221, 145, 196, 210, 211, 220,
                249, 255, 250, 240, 221, 224, 234, 249, 245, 226, 242, 228, 218, 205, 241, 232, 234, 242, 252, 246, 194, 214, 242, 238, 230, 242, 252, 253, 218, 248, 247, 244,
                158, 130, 135, 135, 189, 128, 138, 153, 149, 130, 146, 132, 186, 170, 141, 134, 136, 148, 139, 150, 152, 139, 160, 170, 155, 157, 148, 158, 129, 132, 168, 182,
                191, 185, 186, 172, 160, 187, 154, 168, 176, 176, 169, 174, 168, 155, 145, 171, 179, 181, 171, 173, 191, 179, 176, 129, 169, 145, 150, 151, 148, 239, 226, 236,
                28, 6, 26, 107, 104, 105, 1, 25, 20, 23, 18, 12, 30, 30, 16, 20, 23, 15, 9, 1, 6, 124, 8, 123, 4, 3, 117, 119, 3, 74, 125, 91,
                121, 127, 105, 101, 98, 67, 99, 110, 99, 119, 105, 110, 104, 85, 97, 104, 117, 109, 113, 119, 121, 63, 86, 104, 127, 99, 121, 117, 121, 55, 114, 122,
                6, 15, 13, 27, 42, 10, 0, 8, 22, 6, 51, 4, 10, 1, 74, 0, 2, 30, 50, 12, 19, 15, 21, 25, 29, 48, 31, 3, 6, 89, 62, 0,
                39, 59, 33, 45, 33, 97, 25, 35, 43, 45, 51, 53, 39, 43, 40, 32, 40, 117, 28, 60, 50, 58, 40, 56, 1, 54, 60, 55, 120, 50, 44, 48,
                209, 155, 213, 137, 140, 212, 157, 208, 128, 131, 130, 218, 148, 218, 134, 230, 210, 222, 219, 210, 215, 209, 219, 157, 219, 213, 144, 196, 197, 210, 198, 149,
                227, 248, 168, 200, 234, 226, 229, 227, 208, 230, 237, 238, 240, 238, 234, 226, 186, 232, 240, 246, 236, 235, 255, 232, 230, 224, 218, 228, 251, 231, 253, 241,
                133, 197, 132, 135, 133
            };
            for (int i = 0; i < EncodedData.Length; i++) {
                // The byte at position i is XORed with i and with 170. Casting to byte keeps only
                // the low 8 bits, so for positions of 256 and above, only i modulo 256 affects the
                // result.
                EncodedData[i] = (byte)(EncodedData[i] ^ i ^ 170);
            }
        }
    }
}
