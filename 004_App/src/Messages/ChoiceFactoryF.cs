/*
 * Named by StringTable.TI(). Exited gives EmptyNodeH, Resumed EmptyNodeI and Paused
 * PairFormatterI, each created anew per call; any phase outside these three throws
 * LookupException.
 */
namespace Messages
{
    using Core;
    using Core2;
    using Exercises3;

    internal class ChoiceFactoryF: LevelFactory
    {
        public ChoiceFactoryF()
        {
            this.name = App.Strings.StringTable.TI();
        }

        public override ITimedItem Resolve(Phase phase)
        {
            switch (phase)
            {
                case Phase.Exited:
                    return new EmptyNodeH();
                case Phase.Resumed:
                    return new EmptyNodeI();
                case Phase.Paused:
                    return new PairFormatterI();
                default:
                    throw new LookupException(phase);
            }
        }
    }
}
