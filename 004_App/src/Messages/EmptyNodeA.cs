/*
 * Reuses SumPuzzle unchanged; ChoiceFactory creates it for Phase.Resumed.
 */
namespace Messages
{
    using Exercises3;

    internal class EmptyNodeA: SumPuzzle
    {
    }
}
