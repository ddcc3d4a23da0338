/*
 * Reuses SequenceQuiz unchanged; ViewFactory creates it for Phase.Active.
 */
namespace Messages
{
    using Exercises3;

    internal class EmptyNodeM: SequenceQuiz
    {
    }
}
