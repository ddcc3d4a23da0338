/*
 * Named by StringTable.TJ(). Active gives EmptyNodeK, Completed DescriptiveNodeD and Exited
 * EmptyNodeL, all freshly created; any other phase throws LookupException with the requested
 * phase.
 */
namespace Messages
{
    using Core;
    using Core2;
    using Exercises3;

    internal class ChoiceFactoryH: BasicQuizFactory
    {
        public ChoiceFactoryH()
        {
            this.name = App.Strings.StringTable.TJ();
        }

        public override ITimedItem Resolve(Phase phase)
        {
            switch (phase)
            {
                case Phase.Active:
                    return new EmptyNodeK();
                case Phase.Completed:
                    return new DescriptiveNodeD();
                case Phase.Exited:
                    return new EmptyNodeL();
                default:
                    throw new LookupException(phase);
            }
        }
    }
}
