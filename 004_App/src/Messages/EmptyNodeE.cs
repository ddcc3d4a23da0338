/*
 * Reuses DifferenceTableExercise unchanged; ChoiceFactoryE creates it for Phase.Exited.
 */
namespace Messages
{
    using Exercises3;

    internal class EmptyNodeE: DifferenceTableExercise
    {
    }
}
