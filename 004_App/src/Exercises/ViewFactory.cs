/*
 * Names itself with StringTable.Tj() and resolves Active, Paused and Completed to exercise types.
 * Each call returns a new instance, and any other phase throws LookupException carrying that
 * phase.
 */
namespace Exercises
{
    using Core;
    using Core2;
    using Exercises3;
    using Messages;

    internal class ViewFactory: ExtendedQuizFactory
    {
        public ViewFactory()
        {
            this.name = App.Strings.StringTable.Tj();
        }

        public override ITimedItem Resolve(Phase phase)
        {
            switch (phase)
            {
                case Phase.Active:
                    return new EmptyNodeM();
                case Phase.Paused:
                    return new RangeFormatter();
                case Phase.Completed:
                    return new EmptyNodeN();
                default:
                    throw new LookupException(phase);
            }
        }
    }
}
