/*
 * Reuses SequenceTask unchanged; BlockFactory creates it for Phase.Active.
 */
namespace Messages
{
    using Quiz;

    internal class NullNodeB: SequenceTask
    {
    }
}
