/*
 * Maps a Phase to a newly built lesson. Active builds EmptyEntryFifteen, Paused builds
 * EmptyEntrySixteen and Completed builds NoArgFormatterSeven, and the factory name is entry
 * Text1694.
 */
namespace Dutch.Wording
{
    using Core;
    using Core2;
    using App.Strings;
    using Quiz;

    internal class EntrySelectorThree : MeasurementLessonFactory
    {
        public EntrySelectorThree()
        {
            base.name = StringTable.Text1694();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Active:
                    return new EmptyEntryFifteen();

                case Phase.Paused:
                    return new EmptyEntrySixteen();

                case Phase.Completed:
                    return new NoArgFormatterSeven();
            }
            // Resumed, Failed, Exited and any other Phase not listed above raise LookupException.
            throw new LookupException(p);
        }
    }
}
