/*
 * Named by StringTable.TF(). Returns a new PairFormatterG for Paused, PairFormatterF for Active
 * and TripleFormatterG for Completed, and throws LookupException with the phase for anything else.
 */
namespace Messages
{
    using Core;
    using Core2;
    using Exercises3;

    internal class ChoiceFactoryB: PuzzleFactory
    {
        public ChoiceFactoryB()
        {
            this.name = App.Strings.StringTable.TF();
        }

        public override ITimedItem Resolve(Phase phase)
        {
            switch (phase)
            {
                case Phase.Paused:
                    return new PairFormatterG();
                case Phase.Active:
                    return new PairFormatterF();
                case Phase.Completed:
                    return new TripleFormatterG();
                default:
                    throw new LookupException(phase);
            }
        }
    }
}
