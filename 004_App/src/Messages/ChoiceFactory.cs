/*
 * Names itself with StringTable.Te() and resolves Completed, Resumed and Exited to NullNodeD,
 * EmptyNodeA and NullNodeC, making a new object on each call. Any other phase throws
 * LookupException.
 */
namespace Messages
{
    using Core;
    using Core2;
    using Exercises3;

    internal class ChoiceFactory: ExerciseFactory
    {
        public ChoiceFactory()
        {
            this.name = App.Strings.StringTable.Te();
        }

        public override ITimedItem Resolve(Phase phase)
        {
            switch (phase)
            {
                case Phase.Completed:
                    return new NullNodeD();
                case Phase.Resumed:
                    return new EmptyNodeA();
                case Phase.Exited:
                    return new NullNodeC();
                default:
                    throw new LookupException(phase);
            }
        }
    }
}
