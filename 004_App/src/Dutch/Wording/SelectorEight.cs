/*
 * Maps a Phase to a newly built quiz or task. Failed builds NoArgFormatterTwelve, Exited builds
 * EmptyEntryTwentyThree and Completed builds EmptyEntryTwentyFour, and the factory name is entry
 * Text1700.
 */
namespace Dutch.Wording
{
    using Core;
    using Core2;
    using App.Strings;
    using Quiz;

    internal class SelectorEight : SessionFactory
    {
        public SelectorEight()
        {
            base.name = StringTable.Text1700();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Failed:
                    return new NoArgFormatterTwelve();

                case Phase.Exited:
                    return new EmptyEntryTwentyThree();

                case Phase.Completed:
                    return new EmptyEntryTwentyFour();
            }
            // Active, Paused, Resumed and any other Phase not listed above raise LookupException.
            throw new LookupException(p);
        }
    }
}
