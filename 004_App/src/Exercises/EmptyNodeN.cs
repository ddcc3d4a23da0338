/*
 * Exposes OperationTripleQuiz under its own type name, adding no members.
 */
namespace Exercises
{
    using Exercises3;

    internal class EmptyNodeN: OperationTripleQuiz
    {
    }
}
