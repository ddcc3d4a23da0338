/*
 * Uses OperationTripleQuiz unchanged; this subclass overrides nothing.
 */
namespace Dutch.Wording
{
    using Exercises3;

    internal class EmptyEntryFourteen : OperationTripleQuiz
    {
    }
}
