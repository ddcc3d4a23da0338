/*
 * Reuses MixedArithmeticTask unchanged; SpanFactory creates it for Phase.Resumed.
 */
namespace Messages
{
    using Quiz;

    internal class NullNodeA: MixedArithmeticTask
    {
    }
}
