/*
 * Spells a long as words group by group for values up to 10^12. Format checks the bound derived
 * from Number, spells the billions count by calling itself, then sends each nonzero three-digit
 * group (millions, thousands, units) to AppendHundreds, following the first two with their scale
 * words from the string table. AppendHundreds builds one group's hundreds, tens and units from the
 * unitWords and tensWords tables.
 */
using App.Strings;
using Core2;
using System;
using System.Text;

namespace NumberWords
{
    internal class NumberWordConverter2 : INumericLabel
    {
        private const string HundredWord = "cent";
        private const string ThousandWord = "mille";
        private const string MillionWord = "million";
        private const string BillionWord = "milliard";
        /// <summary>
        /// Indexed 0 to 20 directly by remainders up to 20, and at 10 plus the units digit for the
        /// 70s and 90s.
        /// </summary>
        private readonly string[] unitWords = new string[] { StringTable.Kk(), StringTable.KL(), StringTable.Kl(), StringTable.KM(), StringTable.Km(), StringTable.KN(), StringTable.Gp(), StringTable.Kn(), StringTable.KO(), StringTable.Ko(), StringTable.KP(), StringTable.Kp(), StringTable.KQ(), StringTable.Kq(), StringTable.KR(), StringTable.Kr(), StringTable.KS(), StringTable.Ks(), StringTable.KT(), StringTable.Kt(), StringTable.KU() };
        /// <summary>
        /// Indexed by the tens digit; only entries 2 to 6 are read, for remainders 21 to 69.
        /// </summary>
        private readonly string[] tensWords = new string[] { StringTable.Text163(), StringTable.KP(), StringTable.KU(), StringTable.Ku(), StringTable.KV(), StringTable.Kv(), StringTable.KW(), StringTable.KI(), StringTable.Kj(), StringTable.Kw() };

        /// <summary>
        /// Explicit interface member returning the Number property, so callers through
        /// INumericLabel also get 12, the exponent of Format's upper bound.
        /// </summary>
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
            StringBuilder r = new StringBuilder();
            // Only values above 10^12 are rejected, so 10^12 itself passes and is spelled with a
            // billions count of 1000.
            if (p > (long)Math.Pow(10.0, (double)this.Number))
            {
                throw new ArgumentOutOfRangeException(string.Format(StringTable.Gj(), this.Number));
            }
            // Extracts the three-digit group between divisor and modulus; p = 2,345,678 with
            // divisor 10^3 and modulus 10^6 gives 345.
            Func<long, long, int> func = (divisor, modulus) => (int)(p % modulus / divisor);
            Func<long, long, long> func1 = (divisor, modulus) => p % modulus % divisor;
            long num = (long)Math.Pow(10.0, (double)12);
            long single = (long)Math.Pow(10.0, (double)9);
            // The billions count, at most 1000 after the bound check, is spelled by a recursive
            // call; TrimEnd drops trailing spaces that call leaves before the scale word is added.
            if (p / single > 0)
            {
                r.Append(this.Format(p / single).TrimEnd());
                r.Append(" ").Append(StringTable.KG()).Append(" ");
                func1(single, num);
                r.Append(" ");
            }
            num = (long)Math.Pow(10.0, (double)9);
            single = (long)Math.Pow(10.0, (double)6);
            // Each lower group is written only when nonzero, so 5,000,007 writes the millions and
            // units groups and skips thousands entirely.
            if (func(single, num) > 0)
            {
                this.AppendHundreds(r, func(single, num));
                r.Append(" ").Append(StringTable.gB()).Append(" ");
                func1(single, num);
                r.Append(" ");
            }
            num = (long)Math.Pow(10.0, (double)6);
            single = (long)Math.Pow(10.0, (double)3);
            if (func(single, num) > 0)
            {
                this.AppendHundreds(r, func(single, num));
                r.Append(" ").Append(StringTable.Kg()).Append(" ");
                func1(single, num);
            }
            num = (long)Math.Pow(10.0, (double)3);
            single = (long)Math.Pow(10.0, (double)0);
            // A zero low group skips the group path. Zero itself indexes the unit words directly,
            // and negative values append nothing.
            if (func(single, num) > 0)
            {
                this.AppendHundreds(r, func(single, num));
            }
            else if (p <= (long)9 && p >= (long)0)
            {
                r.Append(this.unitWords[p]);
            }
            return r.ToString();
        }

        private void AppendHundreds(StringBuilder p, int q)
        {
            int num = q / 100; // 百位
            int num1 = q - num * 100; // 有剩余
            int num2 = num1 / 10; // 十位
            int num3 = num1 % 10; // 个位
            // Hundreds come first as the digit's unit word plus KH; an 's' follows only for an
            // exact multiple of 100 from 200 up, and a space only when tens or units follow. q =
            // 345 writes unitWords[3], KH, then a space.
            if (q >= 100)
            {
                p.Append(this.unitWords[num]);
                p.Append(StringTable.KH());
                if (num > 1 && num1 == 0)
                {
                    p.Append('s');
                }
                if (num1 != 0)
                {
                    p.Append(' ');
                }
            }
            // Remainders up to 20 use unitWords directly; 0 is written only when the whole group
            // is 0, so 300 ends after the hundreds.
            if (num1 <= 20)
            {
                if (num1 != 0 || num == 0)
                {
                    p.Append(this.unitWords[num1]);
                }
            }
            else if (num1 > 20 && num1 < 70)
            {
                // For 21 to 69 the tens word is followed by nothing at units 0, by Kh at units 1,
                // and otherwise by a hyphen and the units word; 45 gives tensWords[4], "-",
                // unitWords[5].
                switch (num3)
                {
                    case 0:
                        {
                            p.Append(this.tensWords[num2]);
                            break;
                        }
                    case 1:
                        {
                            p.Append(this.tensWords[num2]);
                            p.Append(StringTable.Kh());
                            break;
                        }
                    default:
                        {
                            p.Append(this.tensWords[num2]);
                            p.Append('-');
                            p.Append(this.unitWords[num3]);
                            break;
                        }
                }
            }
            else if (num1 >= 70 && num1 < 80)
            {
                // The 70s use their own strings for 70 and 71; 72 to 79 use the KJ prefix and
                // unitWords[10 + units], so 78 reads unitWords[18].
                switch (num3)
                {
                    case 0:
                        {
                            p.Append(StringTable.KI());
                            break;
                        }
                    case 1:
                        {
                            p.Append(StringTable.Ki());
                            break;
                        }
                    default:
                        {
                            int item = 10 + num3;
                            p.Append(StringTable.KJ());
                            p.Append(this.unitWords[item]);
                            break;
                        }
                }
            }
            else if (num1 >= 80 && num1 < 90)
            {
                // The 80s use Kj alone for 80 and the KK prefix plus the plain units word for 81
                // to 89.
                if (num3 == 0)
                {
                    p.Append(StringTable.Kj());
                }
                else
                {
                    p.Append(StringTable.KK());
                    p.Append(this.unitWords[num3]);
                }
            }
            else
            {
                // Only 90 to 99 reach here; like the 70s they add 10 to the units digit, so 93
                // gives KK plus unitWords[13].
                int item1 = 10 + num3;
                p.Append(StringTable.KK());
                p.Append(this.unitWords[item1]);
            }
        }
    }
}
