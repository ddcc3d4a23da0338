/*
 * Offers three phases and maps each to a new activity: Active to ThousandsLesson, Paused to
 * MultiplicationTrial and Resumed to ComparisonTrial. Resolve throws LookupException for any other
 * phase.
 */
using Core;
using Core2;
using NumberWords;
using Game;
using App.Strings;
namespace Quiz
{
    internal class ScaleLessonFactory : Template
    {
        public ScaleLessonFactory()
        {
            this.name = StringTable.ScaleName();
            this.description = StringTable.ScaleDescription();
            // Each listed phase needs a matching case in Resolve.
            this.items = new Phase[]
            {
                Phase.Active,
                Phase.Paused,
                Phase.Resumed
            };
        }
        public override ITimedItem Resolve(Core.Phase phase)
        {
            switch (phase)
            {
            case Phase.Active:
                return new ThousandsLesson();
            case Phase.Paused:
                return new MultiplicationTrial();
            case Phase.Resumed:
                return new ComparisonTrial();
            default:
                throw new LookupException(phase);
            }
        }
    }
}
