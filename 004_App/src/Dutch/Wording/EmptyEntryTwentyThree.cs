/*
 * Uses FactorPairTask unchanged; this subclass overrides nothing.
 */
namespace Dutch.Wording
{
    using Quiz;

    internal class EmptyEntryTwentyThree : FactorPairTask
    {
    }
}
