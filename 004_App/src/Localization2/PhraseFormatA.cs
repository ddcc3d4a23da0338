/*
 * Gives RoundingTrial its first and second labels from StringTable.mH() and StringTable.mh();
 * nothing else changes.
 */
namespace Localization2
{
    using App.Strings;
    using Quiz;

    internal class PhraseFormatA: RoundingTrial
    {
        protected override string GetFirstLabel()
        {
            return StringTable.mH();
        }

        protected override string GetSecondLabel()
        {
            return StringTable.mh();
        }
    }
}
