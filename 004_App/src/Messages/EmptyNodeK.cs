/*
 * Reuses SumQuestionLevel unchanged; ChoiceFactoryH creates it for Phase.Active.
 */
namespace Messages
{
    using Exercises3;

    internal class EmptyNodeK: SumQuestionLevel
    {
    }
}
