namespace NumberWords {
    using System;
    using System.Text;
    using App.Strings;
    using Core2;

    /// <summary>
    /// Represents a formatter for 12-digit solid numbers at most.
    /// </summary>
    internal class NumberToWords : INumericLabel {
        /// <summary>
        /// The words for the digits 0~9.
        /// </summary>
        private readonly string[] digitWords = new[]{
            StringTable.DigitWord0(), StringTable.DigitWord1(), StringTable.DigitWord2(), StringTable.DigitWord3(), StringTable.DigitWord4(),
            StringTable.DigitWord5(), StringTable.DigitWord6(), StringTable.DigitWord7(), StringTable.DigitWord8(), StringTable.DigitWord9()
        };

        /// <summary>
        /// The words for the numbers 0~20.
        /// </summary>
        private readonly string[] smallNumberWords = new[] {
            StringTable.DigitWord0(), StringTable.DigitWord1(), StringTable.DigitWord2(), StringTable.DigitWord3(), StringTable.DigitWord4(),
            StringTable.DigitWord5(), StringTable.DigitWord6(), StringTable.DigitWord7(), StringTable.DigitWord8(), StringTable.DigitWord9(),
            StringTable.NumberWord10(), StringTable.NumberWord11(), StringTable.NumberWord12(), StringTable.NumberWord13(), StringTable.NumberWord14(),
            StringTable.NumberWord15(), StringTable.NumberWord16(), StringTable.NumberWord17(), StringTable.NumberWord18(), StringTable.NumberWord19(),
            StringTable.NumberWord20()
        };

        /// <summary>
        /// The words for the tens, indexed by the tens digit.
        /// </summary>
        private readonly string[] tensWords = new[] {
            StringTable.Text163(), StringTable.NumberWord10(), StringTable.NumberWord20(), StringTable.TensWord30(), StringTable.TensWord40(),
            StringTable.TensWord50(), StringTable.TensWord60(), StringTable.TensWord70(), StringTable.TensWord80(), StringTable.TensWord90()
        };

        /// <summary>
        /// Index 0 uses the same entry as tensWords[0]; entries 1 to 3 are scale words.
        /// </summary>
        private readonly string[] scaleWords = new[] {
            StringTable.Text163(), StringTable.ScaleWord1(), StringTable.ScaleWord2(), StringTable.ScaleWord3()
        };

        /// <summary>
        /// Gets the max length of this instance, 12 digits.
        /// </summary>
        /// <returns>The length of the result.</returns>
        public int Number() {
            return 12;
        }

        /// <summary>
        /// Be formatted to a result string.
        /// </summary>
        /// <param name="number">12-digit solid numbers at most.</param>
        /// <returns>The format result string.</returns>
        public string Format(long number) {
            var input = new {
                Data = number
            };
            
            var sb = new StringBuilder();
            // Only numbers above 10^12 are rejected, so exactly 10^12 passes this check.
            if (input.Data > Math.Pow(10, 12)) {
                throw new ArgumentOutOfRangeException(string.Format(StringTable.NumberTooLargeFormat(), this.Number()));
            }
            // extractGroup gives one three-digit group, e.g. 1234567 with divisor 1000 and modulus
            // 10^6 gives 234.
            Func<long, long, int> extractGroup = (divisor, modulus) => (int)((input.Data % modulus) / divisor);
            // getRemainder gives everything below the group, e.g. 1234567 with divisor 1000 gives
            // 567.
            Func<long, long, long> getRemainder = (divisor, modulus) => (input.Data % modulus) % divisor;

            long upper = (long)Math.Pow(10, 12);
            long lower = (long)Math.Pow(10, 9);
            long rest;
            // A value equal to the divisor is included; a zero group is skipped.
            if (input.Data >= lower && extractGroup(lower, upper) != 0) {
                this.AppendHundreds(sb, extractGroup(lower, upper));
                sb.Append(StringTable.BillionWord());
                rest = getRemainder(lower, upper);
                // A remainder of 100 or more gets the group separator and one from 1 to 99 gets Text338;
                // zero gets neither.
                if (rest >= 100) {
                    sb.Append(StringTable.GroupSeparator());
                }
                else if (rest > 0) {
                    sb.Append(StringTable.Text338());
                }
            }
            upper = (long)Math.Pow(10, 9);
            lower = (long)Math.Pow(10, 6);
            if (input.Data >= lower && extractGroup(lower, upper) != 0) {
                this.AppendHundreds(sb, extractGroup(lower, upper));
                sb.Append(StringTable.MillionWord());
                rest = getRemainder(lower, upper);
                if (rest >= 100) {
                    sb.Append(StringTable.GroupSeparator());
                }
                else if (rest > 0) {
                    sb.Append(StringTable.Text338());
                }
            }
            upper = (long)Math.Pow(10, 6);
            lower = (long)Math.Pow(10, 3);
            if (input.Data >= lower && extractGroup(lower, upper) != 0) {
                this.AppendHundreds(sb, extractGroup(lower, upper));
                sb.Append(StringTable.ThousandWord());
                rest = getRemainder(lower, upper);
                if (rest >= 100) {
                    sb.Append(StringTable.GroupSeparator());
                }
                else if (rest > 0) {
                    sb.Append(StringTable.Text338());
                }
            }
            upper = (long)Math.Pow(10, 3);
            lower = (long)Math.Pow(10, 0);
            // Values 2 to 999 in this group are spelled by AppendHundreds.
            if (input.Data > lower) {
                this.AppendHundreds(sb, extractGroup(lower, upper));
            }
            else if (input.Data <= 9 && input.Data >= 0) {
                sb.Append(this.digitWords[input.Data]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Put an int which belongs to [0, 999] into a <see cref="StringBuilder"/> object.
        /// </summary>
        /// <param name="sb">The <see cref="StringBuilder"/> object that was chosen.</param>
        /// <param name="value">The belonging to [0, 999] integer.</param>
        private void AppendHundreds(StringBuilder sb, int value) {
            // For 345: hundreds 3, remainder 45, tens 4, ones 5.
            int hundreds = value / 100;
            int remainder = value - hundreds * 100;
            int tens = remainder / 10;
            int ones = remainder % 10;
            if (value >= 100) {
                sb.Append(this.digitWords[hundreds]);
                sb.Append(StringTable.HundredWord());
                // Text338 is added only when something follows the hundreds, so 300 is spelled
                // without it.
                if (value % 100 != 0) {
                    sb.Append(StringTable.Text338());
                }
            }
            // Up to 20 comes straight from smallNumberWords; above 20 it is a tens word, plus a
            // hyphen and a digit unless the remainder is a round ten.
            if (remainder > 20) {
                sb.Append(this.tensWords[tens]);
                if (remainder % 10 != 0) {
                    sb.Append('-');
                    sb.Append(this.digitWords[ones]);
                }
            }
            else if (remainder != 0) {
                sb.Append(this.smallNumberWords[remainder]);
            }
        }
    }
}
