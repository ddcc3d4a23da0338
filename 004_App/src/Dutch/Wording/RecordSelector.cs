/*
 * Maps a Phase to a newly built level. Exited builds EmptyEntryEight, Resumed builds
 * EmptyEntryNine and Paused builds PairFormatterBasic, all three from Dutch.Formatting. The
 * factory name is entry Text1682.
 */
namespace Dutch.Wording
{
    using Core;
    using Core2;
    using Exercises3;
    using Dutch.Formatting;

    internal class RecordSelector : LevelFactory
    {
        public RecordSelector()
        {
            base.name = App.Strings.StringTable.Text1682();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Exited:
                    return new EmptyEntryEight();

                case Phase.Resumed:
                    return new EmptyEntryNine();

                case Phase.Paused:
                    return new PairFormatterBasic();
            }
            // Active, Completed, Failed and any other Phase not listed above raise
            // LookupException.
            throw new LookupException(p);
        }
    }
}
