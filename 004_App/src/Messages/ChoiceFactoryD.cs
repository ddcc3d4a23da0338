/*
 * Named by StringTable.TH(). Active gives a new PairTripleFormatter, Completed an EmptyNodeD and
 * Failed a DescriptiveNodeB. Every other phase throws LookupException, so callers may ask only for
 * these three.
 */
namespace Messages
{
    using Core;
    using Core2;
    using Exercises3;

    internal class ChoiceFactoryD: ExerciseFactory2
    {
        public ChoiceFactoryD()
        {
            this.name = App.Strings.StringTable.TH();
        }

        public override ITimedItem Resolve(Phase phase)
        {
            switch (phase)
            {
                case Phase.Active:
                    return new PairTripleFormatter();
                case Phase.Completed:
                    return new EmptyNodeD();
                case Phase.Failed:
                    return new DescriptiveNodeB();
                default:
                    throw new LookupException(phase);
            }
        }
    }
}
