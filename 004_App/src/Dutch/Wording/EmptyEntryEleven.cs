/*
 * Uses SumQuestionLevel unchanged; this subclass overrides nothing.
 */
namespace Dutch.Wording
{
    using Exercises3;

    internal class EmptyEntryEleven : SumQuestionLevel
    {
    }
}
