/*
 * Maps a Phase to a newly built exercise. Failed builds TripleFormatterTwo, and Paused and Active
 * build PairFormatterFour and PairFormatterThree from Dutch.Wording. The factory name is entry
 * Text1702.
 */
namespace Dutch.Grammar
{
    using Core;
    using Core2;
    using App.Strings;
    using Quiz;
    using Dutch.Wording;

    internal class SelectorNine : ModeFactory
    {
        public SelectorNine()
        {
            base.name = StringTable.Text1702();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Failed:
                    return new TripleFormatterTwo();

                case Phase.Paused:
                    return new PairFormatterFour();

                case Phase.Active:
                    return new PairFormatterThree();
            }
            // Any other Phase, Resumed for one, raises LookupException carrying that phase.
            throw new LookupException(p);
        }
    }
}
