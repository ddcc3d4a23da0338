/*
 * Maps a Phase to a newly built lesson or trial. Active builds EmptyEntrySeventeen, Paused builds
 * EmptyEntryEighteen and Resumed builds EmptyEntryNineteen, and the factory name is entry
 * Text1695.
 */
namespace Dutch.Wording
{
    using Core;
    using Core2;
    using App.Strings;
    using Quiz;

    internal class EntrySelectorFour : ScaleLessonFactory
    {
        public EntrySelectorFour()
        {
            base.name = StringTable.Text1695();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Active:
                    return new EmptyEntrySeventeen();

                case Phase.Paused:
                    return new EmptyEntryEighteen();

                case Phase.Resumed:
                    return new EmptyEntryNineteen();
            }
            // Completed, Failed, Exited and any other Phase not listed above raise
            // LookupException.
            throw new LookupException(p);
        }
    }
}
