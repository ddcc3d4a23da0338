/*
 * Uses DifferenceTableExercise unchanged; this subclass overrides nothing.
 */
namespace Dutch.Grammar
{
    using Exercises3;

    internal class EmptyEntryThirtyTwo : DifferenceTableExercise
    {
    }
}
