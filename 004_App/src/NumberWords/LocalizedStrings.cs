/*
 * Fills an ExpressionFormatter with text from the string table. The constructor loads the words
 * and symbols that the formatter's fields hold and sets a NumberToWords root, and each override
 * fills one resource template with its arguments. Most overrides are a single string.Format.
 * FormatRange, FormatRanges and FormatSpan instead pick a fixed text by a small number, and either
 * throw or fall back for other values.
 */
using System;
using System.Text;
using Core2;
using Quiz;
using Res = App.Strings.StringTable;

namespace NumberWords
{
    internal class LocalizedStrings : ExpressionFormatter
    {
        public LocalizedStrings()
        {
            betweenStart = Res.Text680();
            betweenEnd = Res.Text681();
            rangeLow = Res.Text682();
            rangeHigh = Res.Text683();
            notEqualSymbol = Res.Text684();
            andWord = Res.Text685();
            orWord = Res.Text686();
            notWord = Res.Text687();
            existsWord = Res.Text688();
            rootNode = new NumberToWords();
        }

        public override string FormatIndexed(int count, int total)
        {
            return string.Format(Res.Text689(), count, total);
        }

        public override string FormatSpanAlt(int count, int total)
        {
            return string.Format(Res.Text690(), count, total);
        }

        public override string FormatPair(Fraction first, Fraction second)
        {
            return string.Format(Res.Text691(), first, second);
        }

        public override string FormatRange(IntRange range)
        {
            // Only high is read: 0, 1 and 2 map to fixed texts, and any other value falls back to
            // the range's own ToString.
            switch (range.high)
            {
                case 0:
                    return Res.Text692();
                case 1:
                    return Res.Text693();
                case 2:
                    return Res.Text694();
                default:
                    return range.ToString();
            }
        }

        public override string FormatEqual(int number, int count)
        {
            return string.Format(Res.Text695(), number, RandomUtil.FormatDigits(count));
        }

        public override string FormatRanges(IntRange first, IntRange second, IntRange third)
        {
            // Appends the range's low value followed by a suffix chosen by high. A high outside 0
            // to 2 throws, so all three ranges must use those values.
            Action<StringBuilder, IntRange> append = (builder, range) =>
            {
                switch (range.high)
                {
                    case 0:
                        builder.Append(range.low).Append(Res.Text1561());
                        return;
                    case 1:
                        builder.Append(range.low).Append(Res.Text1562());
                        return;
                    case 2:
                        builder.Append(range.low).Append(Res.Text1563());
                        return;
                    default:
                        throw new ArgumentOutOfRangeException("range");
                }
            };
            var stringBuilder = new StringBuilder();
            append(stringBuilder, first);
            // The terms are joined by a space, plusSymbol and another space, giving three terms
            // with two separators.
            stringBuilder.Append(' ').Append(plusSymbol).Append(' ');
            append(stringBuilder, second);
            stringBuilder.Append(' ').Append(plusSymbol).Append(' ');
            append(stringBuilder, third);
            return stringBuilder.ToString();
        }

        public override string FormatAtMost(int match, int play)
        {
            // Shares template Text696 with FormatAtLeast; only the middle symbol differs,
            // divideSymbol here and timesSymbol there.
            return string.Format(Res.Text696(), match, divideSymbol, play);
        }

        public override string FormatLessThan(int count, int total)
        {
            return string.Format(Res.Text697(), count, total);
        }

        public override string FormatInRange(int number, int count, int value)
        {
            return string.Format(Res.Text698(), number, count, value);
        }

        public override string FormatGreaterThan(int count, int total)
        {
            return string.Format(Res.Text699(), count, total);
        }

        public override string FormatOutOfRange(int number, int count, int value)
        {
            return string.Format(Res.Text700(), number, count, value);
        }

        public override string FormatAtLeast(int count, int total)
        {
            return string.Format(Res.Text696(), count, timesSymbol, total);
        }

        public override string FormatSpan(int count, int total)
        {
            string s;
            // total selects one of six words for 0 to 5, and any other total throws
            // ArgumentOutOfRangeException.
            switch (total)
            {
                case 0:
                    s = Res.Text701();
                    break;
                case 1:
                    s = Res.Text702();
                    break;
                case 2:
                    s = Res.Text703();
                    break;
                case 3:
                    s = Res.Text677();
                    break;
                case 4:
                    s = Res.Text704();
                    break;
                case 5:
                    s = Res.Text705();
                    break;
                default:
                    throw new ArgumentOutOfRangeException("total");
            }

            if (count == 1)
            {
                // TrimEnd removes every trailing 's', not just one, before the count and the word
                // are formatted.
                s = s.TrimEnd(new[] {'s'});
            }

            return string.Format(Res.Text706(), count, s);
        }

        public override string FormatSingle(int messageId)
        {
            return string.Format(Res.Text707(), messageId);
        }

        public override string FormatCount(int count)
        {
            return string.Format(Res.Text708(), count);
        }

        public override string FormatDecimalRange(decimal par, decimal score, decimal overCount)
        {
            // blankSymbol fills the third slot, between score and overCount.
            return string.Format(Res.Text709(), par, score, blankSymbol, overCount);
        }

        public override string FormatDecimal(decimal part, decimal parameter)
        {
            return string.Format(Res.Text710(), part, parameter);
        }

        public override string FormatNotEqual(int id, int number)
        {
            // Built by concatenation rather than from a template: two resource texts alternate
            // with id and number.
            return string.Concat(new object[] {Res.Text711(), id, Res.Text712(), number});
        }

        public override string FormatLong(long count)
        {
            // FormatDigits shapes the digits before they go into the template; FormatEqual uses it
            // the same way on count.
            string digits = RandomUtil.FormatDigits(count);
            return string.Format(Res.Text713(), digits);
        }

        public override string FormatText(string value)
        {
            return string.Format(Res.Text714(), value);
        }
    }
}
