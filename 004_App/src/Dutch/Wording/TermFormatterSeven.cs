/*
 * Supplies the DigitCardTask texts: the fixed prompt Text898, an answer built from p and from q
 * run through RandomUtil.FormatDigits into Text695, and each card as its own ToString.
 */
namespace Dutch.Wording
{
    using Core2;
    using App.Strings;
    using Quiz;

    internal class TermFormatterSeven : DigitCardTask
    {
        protected override string FormatPrompt()
        {
            return StringTable.Text898();
        }

        protected override string FormatAnswerText(int p, int q)
        {
            return string.Format(StringTable.Text695(), p, RandomUtil.FormatDigits(q));
        }

        protected override string FormatCard(DigitCardTask.DigitCard p)
        {
            return p.ToString();
        }
    }
}
