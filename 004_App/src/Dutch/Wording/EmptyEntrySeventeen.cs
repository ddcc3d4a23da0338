/*
 * Uses ThousandsLesson unchanged; this subclass overrides nothing.
 */
namespace Dutch.Wording
{
    using Quiz;

    internal class EmptyEntrySeventeen : ThousandsLesson
    {
    }
}
