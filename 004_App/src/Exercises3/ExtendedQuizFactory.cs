/*
 * Sets a name and description and lists Completed, Active and Paused as its items. Resolve maps
 * those phases to OperationTripleQuiz, SequenceQuiz and SplitNumberQuiz, and any other phase
 * throws LookupException.
 */
using App.Strings;
using Core;
using Core2;

namespace Exercises3
{
	internal class ExtendedQuizFactory : Template
	{
		public ExtendedQuizFactory()
		{
			this.name = StringTable.MO();
			this.description = StringTable.Mo(); 
			// Every phase listed here has a case in Resolve; a phase added without a case would
			// reach the LookupException branch.
			this.items = new[]{Phase.Completed, Phase.Active, Phase.Paused};
		}

		public override ITimedItem Resolve(Phase communication)
		{
			switch (communication) {
			case Phase.Active:
				return new SequenceQuiz();
			case Phase.Paused:
				return new SplitNumberQuiz();
			case Phase.Completed:
				return new OperationTripleQuiz();
			default:
				throw new LookupException(communication);
			}
		}
	}
}
