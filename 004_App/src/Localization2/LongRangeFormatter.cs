/*
 * Supplies ProductGridLesson's left, right and product texts for long operands. All three pass
 * both values through RandomUtil.FormatDigits before formatting and differ only in the StringTable
 * format string: sZ(), sz() or sx().
 */
namespace Localization2
{
    using App.Strings;
    using Core2;
    using Quiz;

    internal class LongRangeFormatter: ProductGridLesson
    {
        protected override string FormatLeft(long first, long second)
        {
            return string.Format(StringTable.sZ(), RandomUtil.FormatDigits(first), RandomUtil.FormatDigits(second));
        }

        protected override string FormatRight(long first, long second)
        {
            return string.Format(StringTable.sz(), RandomUtil.FormatDigits(first), RandomUtil.FormatDigits(second));
        }

        protected override string FormatProduct(long first, long second)
        {
            return string.Format(StringTable.sx(), RandomUtil.FormatDigits(first), RandomUtil.FormatDigits(second));
        }
    }
}
