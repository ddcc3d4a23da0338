/*
 * Maps a Phase to a newly built task. Failed builds NoArgFormatterEleven, Paused builds
 * PairFormatterReverse and Resumed builds EmptyEntryTwentyOne, and the factory name is entry
 * Text1698.
 */
namespace Dutch.Wording
{
    using Core;
    using Core2;
    using App.Strings;
    using Quiz;

    internal class SelectorSix : ShuffledTrialFactory
    {
        public SelectorSix()
        {
            base.name = StringTable.Text1698();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Failed:
                    return new NoArgFormatterEleven();

                case Phase.Paused:
                    return new PairFormatterReverse();

                case Phase.Resumed:
                    return new EmptyEntryTwentyOne();
            }
            // Active, Completed, Exited and any other Phase not listed above raise
            // LookupException.
            throw new LookupException(p);
        }
    }
}
