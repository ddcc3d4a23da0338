/*
 * Gives LargeNumberTask its Parent and hint texts from StringTable.mH() and mh().
 */
namespace Messages
{
    using App.Strings;
    using Quiz;

    internal class PhraseFormatB: LargeNumberTask
    {
        protected override string Parent()
        {
            return StringTable.mH();
        }

        protected override string GetHint()
        {
            return StringTable.mh();
        }
    }
}
