/*
 * Writes an answer's text as one of seven fixed labels followed by the value, with
 * StringTable.mV() as the format.
 */
namespace Localization2
{
    using App.Strings;
    using Core;
    using NumberWords;
    using Quiz;

    internal class IndexedLabelFormatter: OrderingTrial
    {
        private static readonly string[] Labels = new[]
        {
            StringTable.Text163(),
            StringTable.mS(),
            StringTable.ms(),
            StringTable.mT(),
            StringTable.mt(),
            StringTable.mU(),
            StringTable.mu()
        };

        protected override void SetAnswerText(QuizContent content, int value, int index)
        {
            ((ContentItem)content).Content(string.Format(StringTable.mV(), Labels[index], value));
        }
    }
}
