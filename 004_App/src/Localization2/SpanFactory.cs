/*
 * Names itself with StringTable.Tc() and resolves Failed, Paused and Resumed to PhraseFormatB,
 * IntPairFormatterB and NullNodeA, creating a new one each time. Any other phase throws
 * LookupException carrying that phase.
 */
namespace Localization2
{
    using Core;
    using Core2;
    using Quiz;
    using Messages;

    internal class SpanFactory: ShuffledTrialFactory
    {
        public SpanFactory()
        {
            this.name = App.Strings.StringTable.Tc();
        }

        public override ITimedItem Resolve(Phase phase)
        {
            switch (phase)
            {
                case Phase.Failed:
                    return new PhraseFormatB();
                case Phase.Paused:
                    return new IntPairFormatterB();
                case Phase.Resumed:
                    return new NullNodeA();
                default:
                    throw new LookupException(phase);
            }
        }
    }
}
