/*
 * Holds two integers and converts them to and from text of the form "first,second", so Parse reads
 * back what ToString writes.
 */
using System;
using System.Text;

namespace Audio {
    struct IntPair {
        public int First;
        public int Second;

        public IntPair(int first, int second) {
            First = first; 
            Second = second;
        }

        public static IntPair Parse(string text) {
            if (String.IsNullOrEmpty(text)) {
                return new IntPair();
            }

            // A comma is tried before a semicolon, and only the first separator splits: "3;4"
            // gives (3,4), while "1,2,3" fails when parsing "2,3".
            int separatorIndex = text.IndexOf(',');
            if (separatorIndex == -1) {
                separatorIndex = text.IndexOf(';');
            }
            
            if (separatorIndex != -1) {
                string firstText = text.Substring(0, separatorIndex);
                string secondText = text.Substring(separatorIndex + 1);
                int first = int.Parse(firstText);
                int second = int.Parse(secondText);
                return new IntPair(first, second);
            }

            // With no separator, the single number fills both: "5" gives (5,5). Null or empty text
            // returned (0,0) above.
            int value = int.Parse(text);
            return new IntPair(value, value);
        }

        public override string ToString() {
            return new StringBuilder().Append(First).Append(',').Append(Second).ToString();
        }
    }
}
