/*
 * Reuses ChoicePickLevel unchanged; ChoiceFactoryF creates it for Phase.Resumed.
 */
namespace Messages
{
    using Exercises3;

    internal class EmptyNodeI: ChoicePickLevel
    {
    }
}
