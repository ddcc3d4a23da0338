/*
 * Named by StringTable.Tf(). Resumed yields a new NullNodeE, Paused a PairFormatterH and Failed an
 * EmptyNodeB, while any other phase throws LookupException carrying the phase.
 */
namespace Messages
{
    using Core;
    using Core2;
    using Exercises3;

    internal class ChoiceFactoryC: ArithmeticPuzzleFactory
    {
        public ChoiceFactoryC()
        {
            this.name = App.Strings.StringTable.Tf();
        }

        public override ITimedItem Resolve(Phase phase)
        {
            switch (phase)
            {
                case Phase.Resumed:
                    return new NullNodeE();
                case Phase.Paused:
                    return new PairFormatterH();
                case Phase.Failed:
                    return new EmptyNodeB();
                default:
                    throw new LookupException(phase);
            }
        }
    }
}
