/*
 * Uses MultiplyChoiceQuiz unchanged; this subclass overrides nothing.
 */
namespace Dutch.Wording
{
    using Quiz;

    internal class EmptyEntryTwentyFour : MultiplyChoiceQuiz
    {
    }
}
