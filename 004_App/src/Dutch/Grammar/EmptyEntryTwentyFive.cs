/*
 * Uses TripleSumQuiz unchanged; this subclass overrides nothing.
 */
namespace Dutch.Grammar
{
    using Exercises3;

    internal class EmptyEntryTwentyFive : TripleSumQuiz
    {
    }
}
