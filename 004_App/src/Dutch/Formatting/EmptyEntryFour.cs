/*
 * Uses QuadSplitExercise unchanged; this subclass overrides nothing.
 */
namespace Dutch.Formatting
{
    using Exercises3;

    internal class EmptyEntryFour : QuadSplitExercise
    {
    }
}
