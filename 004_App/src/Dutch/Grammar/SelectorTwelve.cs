/*
 * Maps a Phase to a newly built exercise. Resumed builds EmptyEntryTwentyEight, Paused builds
 * PairFormatterSeven and Failed builds EmptyEntryTwentyNine, and the factory name is entry
 * Text1706.
 */
namespace Dutch.Grammar
{
    using Core;
    using Core2;
    using App.Strings;
    using Exercises3;

    internal class SelectorTwelve : ArithmeticPuzzleFactory
    {
        public SelectorTwelve()
        {
            base.name = StringTable.Text1706();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Resumed:
                    return new EmptyEntryTwentyEight();

                case Phase.Paused:
                    return new PairFormatterSeven();

                case Phase.Failed:
                    return new EmptyEntryTwentyNine();
            }
            // Any other Phase, Active for one, raises LookupException carrying that phase.
            throw new LookupException(p);
        }
    }
}
