/*
 * Sets the factory name from the string table and maps Active, Paused and Completed to
 * OrdinalListQuiz, LongQuiz and LabelledQuizD. Resolve throws LookupException for any other phase.
 */
using App.Strings;
using Core;
using Core2;
using NumberWords.Forms;

namespace NumberWords.Forms
{
	internal class VariantFactoryD : Quiz.TrialFactory
	{
		public VariantFactoryD()
		{
			this.name = StringTable.sF();
		}

		public override ITimedItem Resolve(Phase communication)
		{
			switch (communication) {
			case Phase.Active:
				return new OrdinalListQuiz();
			case Phase.Paused:
				return new LongQuiz();
			case Phase.Completed:
				return new LabelledQuizD();
			default:
				throw new LookupException(communication);
			}
		}
	}
}
