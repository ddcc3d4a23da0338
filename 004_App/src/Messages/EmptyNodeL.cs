/*
 * Reuses MultiplicationTableQuiz unchanged; ChoiceFactoryH creates it for Phase.Exited.
 */
namespace Messages
{
    using Exercises3;

    internal class EmptyNodeL: MultiplicationTableQuiz
    {
    }
}
