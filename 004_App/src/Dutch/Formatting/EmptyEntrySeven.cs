/*
 * Reuses PairComparisonExercise as is and adds no overrides of its own.
 */
namespace Dutch.Formatting
{
    using Exercises3;

    internal class EmptyEntrySeven : PairComparisonExercise
    {
    }
}
