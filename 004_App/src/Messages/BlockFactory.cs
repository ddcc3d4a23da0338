/*
 * Names itself with StringTable.TD() and maps Paused, Exited and Active to TripleOperandFormatter,
 * BlockLabelFormatter and NullNodeB, building a new one per call. Any other phase throws
 * LookupException with the phase.
 */
namespace Messages
{
    using Core;
    using Core2;
    using Quiz;

    internal class BlockFactory: TaskFactory
    {
        public BlockFactory()
        {
            this.name = App.Strings.StringTable.TD();
        }

        public override ITimedItem Resolve(Phase phase)
        {
            switch (phase)
            {
                case Phase.Paused:
                    return new TripleOperandFormatter();
                case Phase.Exited:
                    return new BlockLabelFormatter();
                case Phase.Active:
                    return new NullNodeB();
                default:
                    throw new LookupException(phase);
            }
        }
    }
}
