/*
 * Supplies a prompt from the string table, an answer text that fills p and the
 * RandomUtil.FormatDigits form of q into a template, and each card's own ToString text.
 */
using App.Strings;
using Quiz;
using Core2;

namespace Localization.Phrases
{
    internal class DateSpanFormatter : DigitCardTask
    {
        protected override string FormatPrompt()
        {
            return StringTable.Sf();
        }

        protected override string FormatAnswerText(int p, int q)
        {
            return string.Format(StringTable.ir(), p, RandomUtil.FormatDigits(q));
        }

        protected override string FormatCard(DigitCardTask.DigitCard p)
        {
            return p.ToString();
        }
    }
}
