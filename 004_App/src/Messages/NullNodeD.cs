/*
 * Reuses ThreeNumberQuiz unchanged; ChoiceFactory creates it for Phase.Completed.
 */
namespace Messages
{
    using Exercises3;

    internal class NullNodeD: ThreeNumberQuiz
    {
    }
}
