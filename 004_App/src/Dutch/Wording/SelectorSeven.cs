/*
 * Maps a Phase to a newly built task. Paused builds GenderFormatter, Exited builds
 * TermFormatterSeven and Active builds EmptyEntryTwentyTwo, and the factory name is entry
 * Text1699.
 */
namespace Dutch.Wording
{
    using Core;
    using Core2;
    using App.Strings;
    using Quiz;

    internal class SelectorSeven : TaskFactory
    {
        public SelectorSeven()
        {
            base.name = StringTable.Text1699();
        }

        public override ITimedItem Resolve(Phase p)
        {
            switch (p)
            {
                case Phase.Paused:
                    return new GenderFormatter();

                case Phase.Exited:
                    return new TermFormatterSeven();

                case Phase.Active:
                    return new EmptyEntryTwentyTwo();
            }
            // Resumed, Completed, Failed and any other Phase not listed above raise
            // LookupException.
            throw new LookupException(p);
        }
    }
}
