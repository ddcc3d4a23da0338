/*
 * Formats a CountingTrial value through RandomUtil.FormatDigits into Text911, as
 * DutchNumberFormatter.FormatLong does.
 */
namespace Dutch.Wording
{
    using Core2;
    using App.Strings;
    using Quiz;

    internal class LongFormatter : CountingTrial
    {
        protected override string FormatValue(long p)
        {
            return string.Format(StringTable.Text911(), RandomUtil.FormatDigits(p));
        }
    }
}
