/*
 * Maps a Phase to a newly built exercise. Paused builds PairFormatterUpper, Active builds
 * SignedRangeFormatterB and Completed builds SignedNounSuffixForms, and the factory name comes
 * from Text1673.
 */
namespace Dutch.Formatting
{
    using Core;
    using Core2;
    using Exercises3;

    internal class PairFormatterSelector : PuzzleFactory
    {
        public PairFormatterSelector()
        {
            base.name = App.Strings.StringTable.Text1673();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Paused:
                    return new PairFormatterUpper();

                case Phase.Active:
                    return new SignedRangeFormatterB();

                case Phase.Completed:
                    return new SignedNounSuffixForms();
            }
            // Phases without a case, such as Failed, end here with LookupException.
            throw new LookupException(p);
        }
    }
}
