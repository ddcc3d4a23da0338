/*
 * Uses MentalMathLevel unchanged; this subclass overrides nothing.
 */
namespace Dutch.Wording
{
    using Exercises3;

    internal class EmptyEntryTen : MentalMathLevel
    {
    }
}
