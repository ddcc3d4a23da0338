/*
 * Maps a Phase to a newly built exercise. Exited builds EmptyEntryThirtyFive, Resumed builds
 * EmptyEntryThirtySix and Paused builds PairFormatterEight, and the factory name is entry
 * Text1710.
 */
namespace Dutch.Grammar
{
    using Core;
    using Core2;
    using App.Strings;
    using Exercises3;

    internal class SelectorFourteen : LevelFactory
    {
        public SelectorFourteen()
        {
            base.name = StringTable.Text1710();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Exited:
                    return new EmptyEntryThirtyFive();

                case Phase.Resumed:
                    return new EmptyEntryThirtySix();

                case Phase.Paused:
                    return new PairFormatterEight();
            }
            // Active, Completed, Failed and any other Phase not listed above raise
            // LookupException.
            throw new LookupException(p);
        }
    }
}
