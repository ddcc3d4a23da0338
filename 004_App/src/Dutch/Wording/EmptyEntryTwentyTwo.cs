/*
 * Reuses SequenceTask as is and adds no overrides of its own.
 */
namespace Dutch.Wording
{
    using Quiz;

    internal class EmptyEntryTwentyTwo : SequenceTask
    {
    }
}
