/*
 * Sets a name and description and lists Exited, Active and Completed as its items. Resolve maps
 * those phases to MultiplicationTableQuiz, SumQuestionLevel and SumPairQuiz. Exited is checked
 * after the switch but is handled the same way, and any other phase throws LookupException.
 */
using App.Strings;
using Core;
using Core2;

namespace Exercises3
{
	internal class BasicQuizFactory : Template
	{
		public BasicQuizFactory()
		{
			this.name = StringTable.MM();
			this.description = StringTable.Mm(); 
			// The phases listed here are exactly the three that Resolve accepts, so adding an
			// entry needs a matching case below.
			this.items = new[]{Phase.Exited, Phase.Active, Phase.Completed};
		}

		public override ITimedItem Resolve(Phase communication)
		{
			switch (communication) {
			case Phase.Active:
				return new SumQuestionLevel();
			case Phase.Completed:
				return new SumPairQuiz();
			}
			if (communication == Phase.Exited)
				return new MultiplicationTableQuiz();
			throw new LookupException(communication);
		}
	}
}
