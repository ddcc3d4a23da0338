/*
 * Base for timed result screens over QuizContent, with a shared limit of ten results.
 */
using System.Diagnostics;
using Game;
using NumberWords;

namespace Core2
{
    [DebuggerDisplay("Content={Content}")]
    abstract class ResultScreenBase : TimedActivity<QuizContent>
    {
        protected const int MaxResults = 10;
    }
}
