/*
 * Formats CountingTrial's value by passing it through RandomUtil.FormatDigits and then into the
 * StringTable.mY() format.
 */
namespace Localization2
{
    using Core2;
    using App.Strings;
    using Quiz;

    internal class LongValueFormatter: CountingTrial
    {
        protected override string FormatValue(long value)
        {
            string digits = RandomUtil.FormatDigits(value);
            return string.Format(StringTable.mY(), digits);
        }
    }
}
