/*
 * Reuses TripleSumQuiz unchanged; ChoiceFactory creates it for Phase.Exited.
 */
namespace Messages
{
    using Exercises3;

    internal class NullNodeC: TripleSumQuiz
    {
    }
}
