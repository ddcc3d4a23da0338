/*
 * Reuses ThreeNumberQuiz as is and adds no overrides of its own.
 */
namespace Dutch.Grammar
{
    using Exercises3;

    internal class EmptyEntryTwentySix : ThreeNumberQuiz
    {
    }
}
