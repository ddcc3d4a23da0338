/*
 * Passes the value through RandomUtil.FormatDigits and places the result into one string-table
 * template.
 */
using App.Strings;
using Core2;
using Quiz;

namespace Localization.Phrases
{
    internal class OrdinalWordFormatter : CountingTrial
    {
        protected override string FormatValue(long p)
        {
            string str = RandomUtil.FormatDigits(p);
            return string.Format(StringTable.Sc(), str);
        }
    }
}
