/*
 * Maps a Phase to a newly built trial. Active builds ListFormatter, Paused builds LongFormatter
 * and Completed builds NoArgFormatterEight, and the factory name is entry Text1696.
 */
namespace Dutch.Wording
{
    using Core;
    using Core2;
    using App.Strings;
    using Quiz;

    internal class SelectorFour : TrialFactory
    {
        public SelectorFour()
        {
            base.name = StringTable.Text1696();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Active:
                    return new ListFormatter();

                case Phase.Paused:
                    return new LongFormatter();

                case Phase.Completed:
                    return new NoArgFormatterEight();
            }
            // Resumed, Failed, Exited and any other Phase not listed above raise LookupException.
            throw new LookupException(p);
        }
    }
}
