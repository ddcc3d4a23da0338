/*
 * Sets the factory name from the string table and maps Paused, Resumed and Completed to
 * SwappedDecimalQuiz, IntegerPairQuiz and DecimalQuiz. Resolve throws LookupException for any
 * other phase.
 */
using App.Strings;
using Core;
using Core2;
using NumberWords.Forms;

namespace DecimalQuizzes
{
	internal class DecimalQuizFactory : Quiz.ProblemFactory
	{
		public DecimalQuizFactory()
		{
			this.name = StringTable.SU();
		}

		public override ITimedItem Resolve(Phase communication)
		{
			switch (communication) {
			case Phase.Paused:
				return new SwappedDecimalQuiz();
			case Phase.Resumed:
				return new IntegerPairQuiz();
			case Phase.Completed:
				return new DecimalQuiz();
			default:
				throw new LookupException(communication);
			}
		}
	}
}
