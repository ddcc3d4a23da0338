/*
 * Reuses PairSumLevel unchanged; ChoiceFactoryF creates it for Phase.Exited.
 */
namespace Messages
{
    using Exercises3;

    internal class EmptyNodeH: PairSumLevel
    {
    }
}
