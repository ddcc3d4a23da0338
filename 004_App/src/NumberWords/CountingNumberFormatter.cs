/*
 * Provides string-table wording for an expression formatter. The constructor assigns the inherited
 * word fields and creates a NumberWordsConverter as rootNode. Each override then fills a
 * string-table template with its arguments and returns the text without changing any field.
 * FormatRanges assembles a three-term sum of unit phrases with a local helper, FormatSpan selects
 * a word by index before formatting, and FormatEqual and FormatLong pass numbers through
 * RandomUtil.FormatDigits first.
 */
using App.Strings;
using Core2;
using Quiz;
using System;
using System.Text;

namespace NumberWords
{
    internal class CountingNumberFormatter : ExpressionFormatter
    {
        public CountingNumberFormatter()
        {
            // These inherited word fields must be set before any format call reads them;
            // timesSymbol, divideSymbol, plusSymbol and blankSymbol, which later methods read, are
            // not assigned in this constructor.
            this.betweenStart = StringTable.KX();
            this.betweenEnd = StringTable.Kx();
            this.rangeLow = StringTable.KY();
            this.rangeHigh = StringTable.Ky();
            this.notEqualSymbol = StringTable.KZ();
            this.andWord = StringTable.Kz();
            this.orWord = StringTable.kA();
            this.notWord = StringTable.ka();
            this.existsWord = StringTable.kB();
            this.rootNode = new NumberWordsConverter();
        }

        public override string FormatLessThan(int p, int q)
        {
            return string.Format(StringTable.kb(), p, q);
        }

        public override string FormatInRange(int p, int q, int r)
        {
            return string.Format(StringTable.kC(), p, q, r);
        }

        public override string FormatGreaterThan(int p, int q)
        {
            return string.Format(StringTable.kc(), p, q);
        }

        public override string FormatOutOfRange(int p, int q, int r)
        {
            return string.Format(StringTable.kD(), p, q, r);
        }

        /// <summary>
        /// Unlike the other methods this concatenates instead of using a template, so the text is
        /// kd, p, gS, q with no spacing beyond what those strings hold.
        /// </summary>
        public override string FormatNotEqual(int p, int q)
        {
            return StringTable.kd() + p + StringTable.gS() + q;
        }

        public override string FormatText(string p)
        {
            return string.Format(StringTable.kE(), p);
        }

        /// <summary>
        /// FormatAtLeast and FormatAtMost share the template ke and differ only in the third
        /// argument, timesSymbol here and divideSymbol in the next method.
        /// </summary>
        public override string FormatAtLeast(int p, int q)
        {
            return string.Format(StringTable.ke(), p, q, this.timesSymbol);
        }

        public override string FormatAtMost(int p, int q)
        {
            return string.Format(StringTable.ke(), p, q, this.divideSymbol);
        }

        /// <summary>
        /// Writes the three ranges as one line: each becomes a unit phrase, and the phrases are
        /// joined by plusSymbol with a space on either side.
        /// </summary>
        public override string FormatRanges(IntRange p, IntRange q, IntRange r)
        {
            Action<StringBuilder, IntRange> appendUnitPhrase = (builder, range) =>
            {
                // range.high selects the unit, 0, 1 or 2; a low of exactly 1 uses that unit's
                // single string, and any other low is written as the number plus the unit's
                // suffix, so low 4 with high 1 gives "4" + ST(). A high outside 0 to 2 appends
                // nothing, leaving only the surrounding separators.
                switch (range.high)
                {
                    case 0:
                        {
                            if (range.low != 1)
                            {
                                builder.Append(range.low).Append(StringTable.Ss());
                            }
                            else
                            {
                                builder.Append(StringTable.kq());
                            }
                            break;
                        }
                    case 1:
                        {
                            if (range.low != 1)
                            {
                                builder.Append(range.low).Append(StringTable.ST());
                            }
                            else
                            {
                                builder.Append(StringTable.kV());
                            }
                            break;
                        }
                    case 2:
                        {
                            if (range.low != 1)
                            {
                                builder.Append(range.low).Append(StringTable.St());
                            }
                            else
                            {
                                builder.Append(StringTable.Li());
                            }
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            };
            StringBuilder s = new StringBuilder();
            appendUnitPhrase(s, p);
            s.Append(' ').Append(this.plusSymbol).Append(' ');
            appendUnitPhrase(s, q);
            s.Append(' ').Append(this.plusSymbol).Append(' ');
            appendUnitPhrase(s, r);
            return s.ToString();
        }

        public override string FormatRange(IntRange p)
        {
            return this.rootNode.Format(p.low * (int)Math.Pow(10d, (double)p.low));
        }

        /// <summary>
        /// Uses the same template as DateSpanFormatter.FormatAnswerText, with q passed through
        /// RandomUtil.FormatDigits before formatting.
        /// </summary>
        public override string FormatEqual(int p, int q)
        {
            return string.Format(StringTable.ir(), p, RandomUtil.FormatDigits(q));
        }

        public override string FormatLong(long p)
        {
            // The RandomUtil.FormatDigits form, not the raw long, goes into the kF template.
            string q = RandomUtil.FormatDigits(p);
            return string.Format(StringTable.kF(), q);
        }

        public override string FormatSpan(int p, int q)
        {
            string r;
            // q picks one of six strings for 0 to 5, so 3 selects kH, and that string fills the ki
            // template beside p; any other q throws NotImplementedException before any formatting.
            switch (q)
            {
                case 0:
                    r = StringTable.kf();
                    break;
                case 1:
                    r = StringTable.kG();
                    break;
                case 2:
                    r = StringTable.kg();
                    break;
                case 3:
                    r = StringTable.kH();
                    break;
                case 4:
                    r = StringTable.kh();
                    break;
                case 5:
                    r = StringTable.kI();
                    break;
                default:
                    throw new NotImplementedException();
            }
            return string.Format(StringTable.ki(), p, r);
        }

        public override string FormatPair(Fraction p, Fraction q)
        {
            return string.Format(StringTable.kJ(), new object[0]);
        }

        public override string FormatSpanAlt(int p, int q)
        {
            return string.Format(StringTable.kj(), p, q);
        }

        public override string FormatSingle(int p)
        {
            return string.Format(StringTable.kK(), p);
        }

        public override string FormatCount(int p)
        {
            return string.Format(StringTable.kk(), p);
        }

        public override string FormatDecimalRange(decimal p, decimal q, decimal r)
        {
            // blankSymbol fills the third placeholder, so r takes the fourth.
            return string.Format(StringTable.kL(), p, q, this.blankSymbol, r);
        }

        public override string FormatIndexed(int p, int q)
        {
            return string.Format(StringTable.kl(), p, q);
        }

        public override string FormatDecimal(decimal p, decimal q)
        {
            return string.Format(StringTable.kM(), p, q);
        }
    }
}
