/*
 * Named by StringTable.Ti(). Resumed gives EmptyNodeJ, Paused QuadFormatter and Failed
 * DescriptiveNodeC, each a new object; other phases, Idle included, throw LookupException holding
 * the phase.
 */
namespace Messages
{
    using Core;
    using Core2;
    using Exercises3;

    internal class ChoiceFactoryG: DifficultyFactory
    {
        public ChoiceFactoryG()
        {
            this.name = App.Strings.StringTable.Ti();
        }

        public override ITimedItem Resolve(Phase phase)
        {
            switch (phase)
            {
                case Phase.Resumed:
                    return new EmptyNodeJ();
                case Phase.Paused:
                    return new QuadFormatter();
                case Phase.Failed:
                    return new DescriptiveNodeC();
                default:
                    throw new LookupException(phase);
            }
        }
    }
}
