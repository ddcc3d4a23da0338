/*
 * Base for quiz screens counted through CountedActivity over QuizContent, with a shared question
 * limit of ten.
 */
using Game;
using NumberWords;

namespace Core
{
    abstract class QuizScreenBase : CountedActivity<QuizContent>
    {
        protected const int QuestionLimit = 10;
    }
}
