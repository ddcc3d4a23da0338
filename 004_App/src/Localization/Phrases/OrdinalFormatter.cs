/*
 * Writes the answer into the given content, which must be a ContentItem, by filling one of seven
 * static labels, indexed by r from 0 to 6, and q into a template.
 */
using App.Strings;
using Core;
using NumberWords;
using Quiz;

namespace Localization.Phrases
{
    internal class OrdinalFormatter : OrderingTrial
    {
        private static readonly string[] ordinalLabels = new string[] { StringTable.Text163(), StringTable.rz(), StringTable.SA(), StringTable.Sa(), StringTable.SB(), StringTable.Sb(), StringTable.SC() };

        protected override void SetAnswerText(QuizContent p, int q, int r)
        {
            ((ContentItem)p).Content(string.Format(StringTable.rZ(), OrdinalFormatter.ordinalLabels[r], q));
        }
    }
}
