/*
 * Maps a Phase to a newly built exercise. Resumed builds EmptyEntryOne, Paused builds
 * PairFormatterLower and Failed builds EmptyEntryTwo, and the factory name is entry Text1674.
 */
namespace Dutch.Formatting
{
    using Core;
    using Core2;
    using Exercises3;

    internal class TermFormatterSelector : ArithmeticPuzzleFactory
    {
        public TermFormatterSelector()
        {
            base.name = App.Strings.StringTable.Text1674();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Resumed:
                    return new EmptyEntryOne();

                case Phase.Paused:
                    return new PairFormatterLower();

                case Phase.Failed:
                    return new EmptyEntryTwo();
            }
            // Any Phase without a case, Active among them, raises LookupException here.
            throw new LookupException(p);
        }
    }
}
