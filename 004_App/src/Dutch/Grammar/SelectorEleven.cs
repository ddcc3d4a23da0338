/*
 * Maps a Phase to a newly built exercise. Active builds PairFormatterFive, Completed builds
 * NoArgFormatterThirteen and Paused builds PairFormatterSix, and the factory name is entry
 * Text1705.
 */
namespace Dutch.Grammar
{
    using Core;
    using Core2;
    using App.Strings;
    using Exercises3;

    internal class SelectorEleven : PuzzleFactory
    {
        public SelectorEleven()
        {
            base.name = StringTable.Text1705();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Active:
                    return new PairFormatterFive();

                case Phase.Completed:
                    return new NoArgFormatterThirteen();

                case Phase.Paused:
                    return new PairFormatterSix();
            }
            // Any other Phase, Resumed for one, raises LookupException carrying that phase.
            throw new LookupException(p);
        }
    }
}
