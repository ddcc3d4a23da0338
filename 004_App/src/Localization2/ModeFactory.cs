/*
 * Names itself with StringTable.TA() and maps Active, Paused and Resumed to PlainTextFormatA, B
 * and C, creating a new one per call; other phases throw LookupException naming the phase.
 */
namespace Localization2
{
    using Core;
    using Core2;
    using Quiz;

    internal class ModeFactory: ScaleLessonFactory
    {
        public ModeFactory()
        {
            this.name = App.Strings.StringTable.TA();
        }

        public override ITimedItem Resolve(Phase phase)
        {
            switch (phase)
            {
                case Phase.Active:
                    return new PlainTextFormatA();
                case Phase.Paused:
                    return new PlainTextFormatB();
                case Phase.Resumed:
                    return new PlainTextFormatC();
                default:
                    throw new LookupException(phase);
            }
        }
    }
}
