/*
 * Reuses SequenceQuiz as is and adds no overrides of its own.
 */
namespace Dutch.Wording
{
    using Exercises3;

    internal class EmptyEntryThirteen : SequenceQuiz
    {
    }
}
