/*
 * Offers three phases and maps each to a new lesson: Active to PlaceValueLesson, Paused to
 * ProductGridLesson and Completed to SeriesLesson. Resolve creates a fresh instance per call and
 * throws LookupException for any other phase.
 */
using Core;
using Core2;
using NumberWords;
using Game;
using App.Strings;
namespace Quiz
{
    internal class MeasurementLessonFactory : Template
    {
        public MeasurementLessonFactory()
        {
            this.name = StringTable.MeasurementName();
            this.description = StringTable.MeasurementDescription();
            // Each listed phase needs a matching case in Resolve.
            this.items = new Phase[]
            {
                Phase.Active,
                Phase.Paused,
                Phase.Completed
            };
        }
        public override ITimedItem Resolve(Core.Phase phase)
        {
            switch (phase)
            {
            case Phase.Active:
                return new PlaceValueLesson();
            case Phase.Paused:
                return new ProductGridLesson();
            case Phase.Completed:
                return new SeriesLesson();
            default:
                throw new LookupException(phase);
            }
        }
    }
}
