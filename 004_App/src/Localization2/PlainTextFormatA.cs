/*
 * Uses ThousandsLesson unchanged; ModeFactory creates it for Phase.Active.
 */
namespace Localization2
{
    using Quiz;

    internal class PlainTextFormatA: ThousandsLesson
    {
    }
}
