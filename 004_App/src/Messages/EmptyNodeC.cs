/*
 * Reuses MultiDigitPuzzle unchanged; ModeTableFactory creates it for Phase.Active.
 */
namespace Messages
{
    using Exercises3;

    internal class EmptyNodeC: MultiDigitPuzzle
    {
    }
}
