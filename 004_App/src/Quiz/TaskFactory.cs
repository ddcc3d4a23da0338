/*
 * Maps three Phase values to tasks: Paused to PlaceValueTask, Exited to DigitCardTask and Active
 * to SequenceTask. Resolve builds a new instance on each call and throws LookupException for any
 * other phase.
 */
using App.Strings;
using Core;
using Core2;

namespace Quiz
{
    /// <summary>
    /// Groups the place-value, digit-card and sequence tasks.
    /// </summary>
    internal class TaskFactory : Template
    {
        /// <summary>
        /// Initializes a new instance of <see cref="TaskFactory" />
        /// </summary>
        public TaskFactory()
        {
            name = StringTable.PlaceValueGroupName();
            description = StringTable.PlaceValueGroupDescription();
            // Lists exactly the phases Resolve handles.
            items = new Phase[] { Phase.Paused, Phase.Exited, Phase.Active };
        }


        public override ITimedItem Resolve(Phase phase)
        {
            switch (phase)
            {
                case Phase.Paused:
                    return new PlaceValueTask();
                case Phase.Exited:
                    return new DigitCardTask();
                case Phase.Active:
                    return new SequenceTask();
                default:
                    throw new LookupException(phase);
            }
        }
    }
}
