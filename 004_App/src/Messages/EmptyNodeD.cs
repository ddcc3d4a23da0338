/*
 * Reuses QuadSplitExercise unchanged; ChoiceFactoryD creates it for Phase.Completed.
 */
namespace Messages
{
    using Exercises3;

    internal class EmptyNodeD: QuadSplitExercise
    {
    }
}
