/*
 * Named by StringTable.Th(). Failed, Exited and Resumed resolve to new EmptyNodeG, EmptyNodeE and
 * EmptyNodeF instances respectively, and any other phase throws LookupException with that phase.
 */
namespace Messages
{
    using Core;
    using Core2;
    using Exercises3;

    internal class ChoiceFactoryE: AdvancedExerciseFactory
    {
        public ChoiceFactoryE()
        {
            this.name = App.Strings.StringTable.Th();
        }

        public override ITimedItem Resolve(Phase phase)
        {
            switch (phase)
            {
                case Phase.Failed:
                    return new EmptyNodeG();
                case Phase.Exited:
                    return new EmptyNodeE();
                case Phase.Resumed:
                    return new EmptyNodeF();
                default:
                    throw new LookupException(phase);
            }
        }
    }
}
