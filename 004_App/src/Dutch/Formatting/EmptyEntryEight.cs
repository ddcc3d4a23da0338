/*
 * Reuses the PairSumLevel exercise as is; no members are overridden here.
 */
namespace Dutch.Formatting
{
    using Exercises3;

    internal class EmptyEntryEight : PairSumLevel
    {
    }
}
