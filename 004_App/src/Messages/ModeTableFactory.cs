/*
 * Named by StringTable.TG(), this factory also fills the inherited items array with Active,
 * Resumed, Exited and Paused, and Resolve handles exactly those four. Keep the two in step: a
 * phase added to items without a Resolve case throws LookupException.
 */
namespace Messages
{
    using Core;
    using Core2;
    using Exercises3;

    internal class ModeTableFactory: GroupedPuzzleFactory
    {
        public ModeTableFactory()
        {
            this.name = App.Strings.StringTable.TG();
            this.items = new[]
            {
                Phase.Active,
                Phase.Resumed,
                Phase.Exited,
                Phase.Paused
            };
        }

        public override ITimedItem Resolve(Phase phase)
        {
            switch (phase)
            {
                case Phase.Active:
                    return new EmptyNodeC();
                case Phase.Resumed:
                    return new DescriptiveNodeA();
                case Phase.Exited:
                    return new TileGrid();
                case Phase.Paused:
                    return new NamedTextProvider();
                default:
                    throw new LookupException(phase);
            }
        }
    }
}
