/*
 * Reuses PairComparisonExercise unchanged; ChoiceFactoryE creates it for Phase.Failed.
 */
namespace Messages
{
    using Exercises3;

    internal class EmptyNodeG: PairComparisonExercise
    {
    }
}
