/*
 * Reuses MixedOperationPuzzle unchanged; ChoiceFactoryC creates it for Phase.Failed.
 */
namespace Messages
{
    using Exercises3;

    internal class EmptyNodeB: MixedOperationPuzzle
    {
    }
}
