/*
 * Uses SequenceChoicePuzzle unchanged; this subclass overrides nothing.
 */
namespace Dutch.Formatting
{
    using Exercises3;

    internal class EmptyEntryOne : SequenceChoicePuzzle
    {
    }
}
