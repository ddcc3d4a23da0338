/*
 * Customizes ProductQuiz: the three-integer question uses StringTable.Qa(), the intro comes from
 * sX() and the outro from mh().
 */
namespace Messages
{
    using App.Strings;
    using Quiz;

    internal class TripleFormatterE: ProductQuiz
    {
        protected override string FormatQuestion(int first, int second, int third)
        {
            return string.Format(StringTable.Qa(), first, second, third);
        }

        protected override string GetIntro()
        {
            return StringTable.sX();
        }

        protected override string GetOutro()
        {
            return StringTable.mh();
        }
    }
}
