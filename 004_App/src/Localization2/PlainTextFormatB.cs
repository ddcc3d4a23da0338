/*
 * Uses MultiplicationTrial unchanged; ModeFactory creates it for Phase.Paused.
 */
namespace Localization2
{
    using Quiz;

    internal class PlainTextFormatB: MultiplicationTrial
    {
    }
}
