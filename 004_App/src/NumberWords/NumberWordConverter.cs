/*
 * Turns a long into number words. It cuts the value into three-digit groups at 10^9, 10^6, 10^3
 * and 1, writes each positive group through AppendHundreds and follows the first three groups with
 * a scale word from the string table. RangeSplitter holds the input and extracts each group by
 * modulo and division. Number, fixed at 12, sets the largest power of ten accepted.
 */
namespace NumberWords
{
    using Core2;
    using App.Strings;
    using System;
    using System.Text;

    internal class NumberWordConverter : INumericLabel
    {
        private const string HundredWord = "honderd";
        private const string ThousandWord = "duizend";
        private const string MillionWord = "miljoen";
        private const string BillionWord = "miljard";

        /// <summary>
        /// Twenty-one entries, indexed 0 to 20, serve both as whole values up to 20 and as single
        /// digits such as a hundreds count or a units digit.
        /// </summary>
        private static readonly string[] smallNumbers = new string[] { StringTable.Text933(), StringTable.Text934(), StringTable.Text935(), StringTable.Text936(), StringTable.Text937(), StringTable.Text938(), StringTable.Text939(), StringTable.Text940(), StringTable.Text941(), StringTable.Text942(), StringTable.Text943(), StringTable.Text944(), StringTable.Text945(), StringTable.Text946(), StringTable.Text947(), StringTable.Text948(), StringTable.Text949(), StringTable.Text950(), StringTable.Text951(), StringTable.Text952(), StringTable.Text953() };
        /// <summary>
        /// Indexed by the tens digit; AppendHundreds reads it only when the last two digits exceed
        /// 20, so only indices 2 to 9 are reached.
        /// </summary>
        private static readonly string[] tensWords = new string[] { StringTable.Text163(), StringTable.Text943(), StringTable.Text953(), StringTable.Text954(), StringTable.Text955(), StringTable.Text956(), StringTable.Text957(), StringTable.Text958(), StringTable.Text959(), StringTable.Text960() };

        int Core2.INumericLabel.Number() => Number;
        public int Number
        {
            get
            {
                return 12;
            }
        }

        public string Format(long p)
        {
            RangeSplitter splitter = new RangeSplitter {
                Remainder = p
            };
            StringBuilder builder = new StringBuilder();
            // Inputs up to and including 10^12 pass; larger ones throw
            // ArgumentOutOfRangeException.
            if (splitter.Remainder <= ((long) Math.Pow(10.0, (double) this.Number)))
            {
                // Each quotient(lower, upper) call yields (input mod upper) / lower, the group
                // between those two powers. For 1,234,567 the 10^3 to 10^6 call gives 234.
                Func<long, long, int> quotient = new Func<long, long, int>(splitter.Quotient);
                long upper = (long) Math.Pow(10.0, (double) this.Number);
                long lower = (long) Math.Pow(10.0, 9.0);
                if (quotient(lower, upper) > 0)
                {
                    this.AppendHundreds(builder, quotient(lower, upper));
                    builder.Append(' ').Append(StringTable.Text926()).Append(' ');
                    builder.Append(' ');
                }
                upper = (long) Math.Pow(10.0, 9.0);
                // For 2,005,000 this million group is 2 and the next group is 5, giving the words
                // for 2, Text927, the words for 5 and Text928, with no units group.
                lower = (long) Math.Pow(10.0, 6.0);
                if (quotient(lower, upper) > 0)
                {
                    this.AppendHundreds(builder, quotient(lower, upper));
                    builder.Append(' ').Append(StringTable.Text927()).Append(' ');
                    builder.Append(' ');
                }
                upper = (long) Math.Pow(10.0, 6.0);
                lower = (long) Math.Pow(10.0, 3.0);
                if (quotient(lower, upper) > 0)
                {
                    this.AppendHundreds(builder, quotient(lower, upper));
                    builder.Append(' ').Append(StringTable.Text928()).Append(' ');
                }
                upper = (long) Math.Pow(10.0, 3.0);
                lower = (long) Math.Pow(10.0, 0.0);
                // A positive last group is written and returned at once, so the lines below run
                // only when the last three digits give no positive group.
                if (quotient(lower, upper) > 0)
                {
                    this.AppendHundreds(builder, quotient(lower, upper));
                    return builder.ToString();
                }
                // Among non-negative inputs this check passes only for 0, which is written as
                // smallNumbers[0]; a negative input forms no positive group and returns an empty
                // string.
                if ((splitter.Remainder <= 9L) && (splitter.Remainder >= 0L))
                {
                    builder.Append(smallNumbers[splitter.Remainder]);
                }
                return builder.ToString();
            }
            throw new ArgumentOutOfRangeException(string.Format(StringTable.Text643(), this.Number));
        }

        /// <summary>
        /// Writes one group q from 1 to 999. A hundreds part is Text929, preceded by the hundreds
        /// digit only when that digit exceeds 1, then Text930 if more digits follow. Last two
        /// digits up to 20 come straight from smallNumbers; larger ones are written units first,
        /// joined by Text932 after 2 or 3 and by Text931 otherwise, then the tens word. So 123
        /// gives Text929, Text930, smallNumbers[3], Text932, tensWords[2].
        /// </summary>
        private void AppendHundreds(StringBuilder p, int q)
        {
            int hundreds = q / 100;
            int rest = q - (hundreds * 100);
            int tens = rest / 10;
            int units = rest % 10;
            if (q >= 100)
            {
                if (hundreds > 1)
                {
                    p.Append(smallNumbers[hundreds]);
                }
                p.Append(StringTable.Text929());
                if (rest != 0)
                {
                    p.Append(StringTable.Text930());
                }
            }
            if (rest <= 20)
            {
                // A zero remainder after a hundreds part writes nothing, so 300 ends with Text929.
                if ((rest != 0) || (q < 100))
                {
                    p.Append(smallNumbers[rest]);
                }
            }
            else
            {
                if (units != 0)
                {
                    p.Append(smallNumbers[units]);
                    if ((units == 2) || (units == 3))
                    {
                        p.Append(StringTable.Text932());
                    }
                    else
                    {
                        p.Append(StringTable.Text931());
                    }
                }
                p.Append(tensWords[tens]);
            }
        }

        /// <summary>
        /// Holds the whole input; Quotient never changes it, so every group is cut from the same
        /// value.
        /// </summary>
        private sealed class RangeSplitter
        {
            public long Remainder;

            /// <summary>
            /// The int cast holds because, for the power pairs Format passes, (Remainder % q) / p
            /// stays below 1000.
            /// </summary>
            internal int Quotient(long p, long q)
            {
                return (int) ((this.Remainder % q) / p);
            }
        }
    }
}
