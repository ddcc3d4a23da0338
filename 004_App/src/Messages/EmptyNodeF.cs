/*
 * Reuses TimedDifferenceExercise unchanged; ChoiceFactoryE creates it for Phase.Resumed.
 */
namespace Messages
{
    using Exercises3;

    internal class EmptyNodeF: TimedDifferenceExercise
    {
    }
}
