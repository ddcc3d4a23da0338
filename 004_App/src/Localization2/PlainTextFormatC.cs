/*
 * Uses ComparisonTrial unchanged; ModeFactory creates it for Phase.Resumed.
 */
namespace Localization2
{
    using Quiz;

    internal class PlainTextFormatC: ComparisonTrial
    {
    }
}
