/*
 * Names itself with StringTable.Ta() and maps Active, Paused and Completed to
 * IndexedLabelFormatter, LongValueFormatter and PhraseFormatA. Each call creates a new object; any
 * other phase throws LookupException.
 */
namespace Localization2
{
    using Core;
    using Core2;
    using Quiz;

    internal class LabelFactory: TrialFactory
    {
        public LabelFactory()
        {
            this.name = App.Strings.StringTable.Ta();
        }

        public override ITimedItem Resolve(Phase phase)
        {
            switch (phase)
            {
                case Phase.Active:
                    return new IndexedLabelFormatter();
                case Phase.Paused:
                    return new LongValueFormatter();
                case Phase.Completed:
                    return new PhraseFormatA();
                default:
                    throw new LookupException(phase);
            }
        }
    }
}
