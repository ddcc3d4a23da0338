/*
 * Returns the ascending and descending prompt strings its base quiz uses, both from the string
 * table.
 */
using App.Strings;
using Quiz;

namespace Localization.Phrases
{
    internal class ScalePhraseFormatter : OrderingQuiz
    {
        protected override string AscendingPrompt()
        {
            return StringTable.rw();
        }

        protected override string DescendingPrompt()
        {
            return StringTable.rX();
        }
    }
}
