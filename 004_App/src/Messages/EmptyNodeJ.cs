/*
 * Reuses MentalMathLevel unchanged; ChoiceFactoryG creates it for Phase.Resumed.
 */
namespace Messages
{
    using Exercises3;

    internal class EmptyNodeJ: MentalMathLevel
    {
    }
}
