/*
 * Supplies the text for an ExpressionFormatter. The constructor loads connective words and symbols
 * from the string table into base fields and sets a NumberWordConverter as rootNode, and each
 * override fills a string-table template with its arguments. Most overrides are single
 * string.Format calls; FormatRanges relies on AppendAtom to build place-value parts, and
 * FormatSpan picks a name by index. Many Dutch exercise subclasses reuse these same template
 * entries, so editing an entry here changes their texts too.
 */
namespace NumberWords
{
    using Core2;
    using App.Strings;
    using System;
    using System.Text;

    internal class DutchNumberFormatter : ExpressionFormatter
    {
        /// <summary>
        /// The fields are set before any override can read them; divideSymbol from Text901 feeds
        /// FormatAtMost, while timesSymbol and plusSymbol, used below, are left as the base has
        /// them.
        /// </summary>
        public DutchNumberFormatter()
        {
            base.betweenStart = StringTable.Text895();
            base.betweenEnd = StringTable.Text896();
            base.rangeLow = StringTable.Text897();
            base.rangeHigh = StringTable.Text683();
            base.notEqualSymbol = StringTable.Text898();
            base.andWord = StringTable.Text899();
            base.orWord = StringTable.Text900();
            base.divideSymbol = StringTable.Text901();
            base.notWord = StringTable.Text902();
            base.existsWord = StringTable.Text903();
            base.rootNode = new NumberWordConverter();
        }

        public override string FormatLessThan(int p, int q)
        {
            return string.Format(StringTable.Text904(), p, q);
        }

        public override string FormatInRange(int p, int q, int r)
        {
            return string.Format(StringTable.Text905(), p, q, r);
        }

        public override string FormatGreaterThan(int p, int q)
        {
            return string.Format(StringTable.Text906(), p, q);
        }

        public override string FormatOutOfRange(int p, int q, int r)
        {
            return string.Format(StringTable.Text907(), p, q, r);
        }

        public override string FormatNotEqual(int p, int q)
        {
            // Built by concatenation instead of a template. p 3 and q 7 give Text908, then "3",
            // then Text712, then "7", with each int written by its default ToString.
            return (StringTable.Text908() + p + StringTable.Text712() + q);
        }

        public override string FormatText(string p)
        {
            return string.Format(StringTable.Text909(), p);
        }

        /// <summary>
        /// Shares template Text910 with FormatAtMost, and only the third argument differs:
        /// base.timesSymbol here, divideSymbol there. Slot 2 of the template is what tells the two
        /// texts apart.
        /// </summary>
        public override string FormatAtLeast(int p, int q)
        {
            return string.Format(StringTable.Text910(), p, q, base.timesSymbol);
        }

        public override string FormatAtMost(int p, int q)
        {
            return string.Format(StringTable.Text910(), p, q, base.divideSymbol);
        }

        /// <summary>
        /// Writes p, q and r in the order passed, each through AppendAtom, separated by a space,
        /// base.plusSymbol and a space. An atom whose high is outside 0 to 2 throws before any text
        /// is returned.
        /// </summary>
        public override string FormatRanges(IntRange p, IntRange q, IntRange r)
        {
            Action<StringBuilder, IntRange> action = AppendAtom;
            StringBuilder builder = new StringBuilder();
            action(builder, p);
            builder.Append(' ').Append(base.plusSymbol).Append(' ');
            action(builder, q);
            builder.Append(' ').Append(base.plusSymbol).Append(' ');
            action(builder, r);
            return builder.ToString();
        }

        public override string FormatRange(IntRange p)
        {
            return p.ToString();
        }

        public override string FormatEqual(int p, int q)
        {
            return string.Format(StringTable.Text695(), p, RandomUtil.FormatDigits(q));
        }

        public override string FormatLong(long p)
        {
            return string.Format(StringTable.Text911(), RandomUtil.FormatDigits(p));
        }

        /// <summary>
        /// q picks one of six names, with 0 to 5 mapping to Text912 to Text917. The name goes into
        /// slot 0 of Text918 and p into slot 1, so q 2 with p 40 fills Text918 with Text914 and 40.
        /// ListFormatter fills the same template from a table shifted by one.
        /// </summary>
        public override string FormatSpan(int p, int q)
        {
            string str;
            switch (q)
            {
                case 0:
                    str = StringTable.Text912();
                    break;

                case 1:
                    str = StringTable.Text913();
                    break;

                case 2:
                    str = StringTable.Text914();
                    break;

                case 3:
                    str = StringTable.Text915();
                    break;

                case 4:
                    str = StringTable.Text916();
                    break;

                case 5:
                    str = StringTable.Text917();
                    break;

                // A q below 0 or above 5 throws NotImplementedException instead of returning text.
                default:
                    throw new NotImplementedException();
            }
            return string.Format(StringTable.Text918(), str, p);
        }

        public override string FormatPair(Fraction p, Fraction q)
        {
            // Both fractions are ignored; since no format arguments are passed, Text919 must hold
            // no placeholders or string.Format throws FormatException.
            return string.Format(StringTable.Text919(), new object[0]);
        }

        public override string FormatSpanAlt(int p, int q)
        {
            return string.Format(StringTable.Text920(), p, q);
        }

        public override string FormatSingle(int p)
        {
            return string.Format(StringTable.Text921(), p);
        }

        public override string FormatCount(int p)
        {
            return string.Format(StringTable.Text922(), p);
        }

        public override string FormatDecimalRange(decimal p, decimal q, decimal r)
        {
            return string.Format(StringTable.Text923(), p, q, r);
        }

        public override string FormatIndexed(int p, int q)
        {
            return string.Format(StringTable.Text924(), p, q);
        }

        public override string FormatDecimal(decimal p, decimal q)
        {
            return string.Format(StringTable.Text925(), p, q);
        }

        /// <summary>
        /// q.high picks the place, 0, 1 or 2, and q.low is the digit. A digit other than 1 is
        /// appended followed by that place's suffix, while 1 is replaced by a standalone entry.
        /// High 1 with low 5 appends "5" then Text1688, and high 2 with low 1 appends only
        /// Text1691, the same pairs GenderFormatter.FormatPlace uses.
        /// </summary>
        private static void AppendAtom(StringBuilder p, IntRange q)
        {
            switch (q.high)
            {
                case 0:
                    if (q.low != 1)
                    {
                        p.Append(q.low).Append(StringTable.Text1686());
                    }
                    else
                    {
                        p.Append(StringTable.Text1687());
                    }
                    return;

                case 1:
                    if (q.low != 1)
                    {
                        p.Append(q.low).Append(StringTable.Text1688());
                    }
                    else
                    {
                        p.Append(StringTable.Text1689());
                    }
                    return;

                case 2:
                    if (q.low != 1)
                    {
                        p.Append(q.low).Append(StringTable.Text1690());
                    }
                    else
                    {
                        p.Append(StringTable.Text1691());
                    }
                    return;
            }
            // A high value outside 0 to 2 throws NotImplementedException, so FormatRanges yields
            // no text for that call.
            throw new NotImplementedException();
        }
    }
}
