/*
 * Reuses ComparisonTrial as is and adds no overrides of its own.
 */
namespace Dutch.Wording
{
    using Quiz;

    internal class EmptyEntryNineteen : ComparisonTrial
    {
    }
}
