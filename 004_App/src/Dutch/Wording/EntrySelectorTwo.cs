/*
 * Maps a Phase to a newly built quiz. Active builds EmptyEntryThirteen, Paused builds
 * PairFormatterAlternate and Completed builds EmptyEntryFourteen, and the factory name is entry
 * Text1684.
 */
namespace Dutch.Wording
{
    using Core;
    using Core2;
    using App.Strings;
    using Exercises3;

    internal class EntrySelectorTwo : ExtendedQuizFactory
    {
        public EntrySelectorTwo()
        {
            base.name = StringTable.Text1684();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Active:
                    return new EmptyEntryThirteen();

                case Phase.Paused:
                    return new PairFormatterAlternate();

                case Phase.Completed:
                    return new EmptyEntryFourteen();
            }
            // Resumed, Failed, Exited and any other Phase not listed above raise LookupException.
            throw new LookupException(p);
        }
    }
}
