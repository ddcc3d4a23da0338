/*
 * Reuses ProductTrial as is and adds no overrides of its own.
 */
namespace Dutch.Wording
{
    using Quiz;

    internal class EmptyEntryTwenty : ProductTrial
    {
    }
}
