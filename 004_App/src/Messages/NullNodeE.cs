/*
 * Reuses SequenceChoicePuzzle unchanged; ChoiceFactoryC creates it for Phase.Resumed.
 */
namespace Messages
{
    using Exercises3;

    internal class NullNodeE: SequenceChoicePuzzle
    {
    }
}
