/*
 * Maps a Phase to a newly built trial. Resumed builds EmptyEntryTwenty, Failed builds
 * NoArgFormatterTen and Completed builds NoArgFormatterNine, and the factory name is entry
 * Text1697.
 */
namespace Dutch.Wording
{
    using Core;
    using Core2;
    using App.Strings;
    using Quiz;

    internal class SelectorFive : ReversedTrialFactory
    {
        public SelectorFive()
        {
            base.name = StringTable.Text1697();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Resumed:
                    return new EmptyEntryTwenty();

                case Phase.Failed:
                    return new NoArgFormatterTen();

                case Phase.Completed:
                    return new NoArgFormatterNine();
            }
            // Active, Paused, Exited and any other Phase not listed above raise LookupException.
            throw new LookupException(p);
        }
    }
}
