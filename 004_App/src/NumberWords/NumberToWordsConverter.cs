/*
 * Spells a long up to 10^12 as words assembled from StringTable entries. Format peels off the
 * billions, millions and thousands groups in that order through a NumberHolder whose Value is
 * replaced by the remainder after each group, then writes the final group below a thousand.
 * AppendGroup spells any group below a thousand from the hundreds, tens and small-number arrays. A
 * group's units digit above twenty comes from the DigitForms row its caller picks, and the
 * thousands group picks a different row from the others.
 */
namespace NumberWords {
    using System;
    using System.Linq;
    using System.Text;
    using Core2;
    using App.Strings;

    internal class NumberToWordsConverter : INumericLabel {
        /// <summary>
        /// Row indexes into DigitForms, where each row holds ten digit words indexed 0 to 9.
        /// </summary>
        private const int DefaultForm = 0;
        private const int SecondForm = 1;
        private const int ThirdForm = 2;
        private readonly string[,] DigitForms = new[,] {
            { StringTable.Text851(), StringTable.Text852(), StringTable.Text853(), StringTable.Text854(), StringTable.Text855(), StringTable.Text856(), StringTable.Text857(), StringTable.Text858(), StringTable.Text859(), StringTable.Text860() },
            { StringTable.Text851(), StringTable.Text861(), StringTable.Text862(), StringTable.Text854(), StringTable.Text855(), StringTable.Text856(), StringTable.Text857(), StringTable.Text863(), StringTable.Text859(), StringTable.Text860() },
            { StringTable.Text851(), StringTable.Text864(), StringTable.Text862(), StringTable.Text854(), StringTable.Text855(), StringTable.Text856(), StringTable.Text857(), StringTable.Text865(), StringTable.Text866(), StringTable.Text860() }
        };
        /// <summary>
        /// Indexed directly by values 0 to 20, so AppendGroup spells any last-two-digit value up to
        /// 20 from it.
        /// </summary>
        private readonly string[] SmallNumbers = new[] {
            StringTable.Text851(), StringTable.Text852(), StringTable.Text853(), StringTable.Text854(), StringTable.Text855(), StringTable.Text856(), StringTable.Text857(), StringTable.Text858(), StringTable.Text867(), StringTable.Text860(), StringTable.Text868(), StringTable.Text869(), StringTable.Text870(), StringTable.Text871(), StringTable.Text872(), StringTable.Text873(), StringTable.Text874(), StringTable.Text875(), StringTable.Text876(), StringTable.Text877(), StringTable.Text878()
        };
        private readonly string[] Tens = new[] {
            StringTable.Text163(), StringTable.Text868(), StringTable.Text878(), StringTable.Text879(), StringTable.Text880(), StringTable.Text881(), StringTable.Text882(), StringTable.Text883(), StringTable.Text884(), StringTable.Text885()
        };
        private readonly string[] Hundreds = new[] {
            StringTable.Text163(), StringTable.Text886(), StringTable.Text887(), StringTable.Text888(), StringTable.Text889(), StringTable.Text890(), StringTable.Text891(), StringTable.Text892(), StringTable.Text893(), StringTable.Text894()
        };
        sealed class NumberHolder {
            /// <summary>
            /// Returns the digits of Value between place values p and q, and RemainderSegment keeps
            /// those below p. For Value = 1,234,567, p = 1,000 and q = 1,000,000, the segment is
            /// 234,567 / 1,000 = 234 and the remainder is 567.
            /// </summary>
            internal int DivideSegment(long p, long q) {
                return (int)(this.Value % q / p);
            }

            internal long RemainderSegment(long p, long q) {
                return (this.Value % q) % p;
            }
            public long Value;
        }

        int Core2.INumericLabel.Number() => Number;
        public int Number {
            get {
                return 12;
            }
        }

        public string Format(long p) {
            var holder = new NumberHolder {
                Value = p
            };
            var s = new StringBuilder();
            // The check compares against a double and is strict, so 10^12 itself passes. A
            // negative input passes too and yields an empty string, since every later branch needs
            // a Value of zero or more.
            if (holder.Value > Math.Pow(10, Number)) throw new ArgumentOutOfRangeException(string.Format(StringTable.Text643(), Number));
            // Both delegates read the holder's current Value, which each block below replaces with
            // its remainder.
            Func<long, long, int> divide = holder.DivideSegment;
            Func<long, long, long> remainder = holder.RemainderSegment;
            var q = (long)Math.Pow(10, 12);
            var r = (long)Math.Pow(10, 9);
            if (holder.Value >= r) {
                int t = divide(r, q);
                // A group of exactly 1 uses a single fixed text. Larger ones are
                // spelled through AppendGroup and then followed by the scale word.
                if (t > 1) {
                    s.Append(StringTable.Text844());
                    this.AppendGroup(s, t, DefaultForm);
                }
                else s.Append(StringTable.Text845());
                holder.Value = remainder(r, q);
                // The separator Text338 is written only when lower digits remain, so 2,000,000,000
                // ends right after the billions group.
                if (holder.Value > 0) s.Append(StringTable.Text338());
            }
            q = (long)Math.Pow(10, 9);
            r = (long)Math.Pow(10, 6);
            // Unlike the billions group, the millions scale word Text846 follows the spelled count
            // rather than preceding it.
            if (holder.Value >= r) {
                int t = divide(r, q);
                if (t > 1) {
                    this.AppendGroup(s, t, DefaultForm);
                    s.Append(StringTable.Text846());
                }
                else s.Append(StringTable.Text847());
                holder.Value = remainder(r, q);
                if (holder.Value > 0) s.Append(StringTable.Text338());
            }
            q = (long)Math.Pow(10, 6);
            r = (long)Math.Pow(10, 3);
            if (holder.Value >= r) {
                int t = divide(r, q);
                if (t > 1) {
                    // Thousands spell their count with the SecondForm row: 22,000 takes its units
                    // word from DigitForms[1, 2], while 5,000 becomes SmallNumbers[5] plus Text848
                    // and nothing more.
                    this.AppendGroup(s, t, SecondForm);
                    s.Append(StringTable.Text848());
                }
                else s.Append(StringTable.Text849());
                holder.Value = remainder(r, q);
                if (holder.Value > 0) s.Append(StringTable.Text338());
            }
            q = (long)Math.Pow(10, 3);
            r = (long)Math.Pow(10, 0);
            // Value is below 1,000 here, so divide(1, 1000) returns it unchanged, and values from
            // 2 up are spelled by AppendGroup.
            if (holder.Value > r) {
                int t = divide(r, q);
                this.AppendGroup(s, t, DefaultForm);
            }
            else if (holder.Value <= 9 && holder.Value >= 0 && (holder.Value > 0 || s.Length == 0)) s.Append(this.DigitForms[DefaultForm, holder.Value]);
            return s.ToString();
        }

        void AppendGroup(StringBuilder p, int q, int r) {
            // Splits q into hundreds digit s, last two digits t, and t's tens digit u and units
            // digit v: q = 347 gives s = 3, t = 47, u = 4, v = 7. q must stay below 1,000 for
            // Hundreds[s] to be in range, which the segment arithmetic in Format keeps.
            int s = q / 100;
            int t = q - s * 100;
            int u = t / 10;
            int v = t % 10;
            if (q >= 100) {
                p.Append(this.Hundreds[s]);
                if (q % 100 != 0) p.Append(StringTable.Text338());
            }
            // Values 1 to 20 come whole from SmallNumbers. Above 20, the tens word is followed by
            // Text850 and the row-r units word when the units are not zero: 347 with r = 0 gives
            // Hundreds[3], Text338, Tens[4], Text850, DigitForms[0, 7].
            if (t > 20) {
                p.Append(this.Tens[u]);
                if (t % 10 != 0) {
                    p.Append(StringTable.Text850());
                    p.Append(this.DigitForms[r, v]);
                }
            }
            else if (t != 0) p.Append(this.SmallNumbers[t]);
        }
    }
}
