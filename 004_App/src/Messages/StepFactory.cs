/*
 * Named by StringTable.TE(). Failed resolves to a new TripleFormatterF, Paused to PairFormatterE
 * and Active to PairFormatterD, and any other phase throws LookupException with the phase.
 */
namespace Messages
{
    using Core;
    using Core2;
    using Quiz;

    internal class StepFactory: ModeFactory
    {
        public StepFactory()
        {
            this.name = App.Strings.StringTable.TE();
        }

        public override ITimedItem Resolve(Phase phase)
        {
            switch (phase)
            {
                case Phase.Failed:
                    return new TripleFormatterF();
                case Phase.Paused:
                    return new PairFormatterE();
                case Phase.Active:
                    return new PairFormatterD();
                default:
                    throw new LookupException(phase);
            }
        }
    }
}
