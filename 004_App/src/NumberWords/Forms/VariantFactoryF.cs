/*
 * Sets the factory name from the string table and maps Failed, Paused and Resumed to
 * LabelledQuizG, PairQuiz and PlainQuizG. Resolve throws LookupException for any other phase.
 */
using App.Strings;
using Core;
using Core2;
using NumberWords.Forms;

namespace NumberWords.Forms
{
	internal class VariantFactoryF : Quiz.ShuffledTrialFactory
	{
		public VariantFactoryF()
		{
			this.name = StringTable.sg();
		}

		public override ITimedItem Resolve(Phase communication)
		{
			switch (communication) {
			case Phase.Failed:
				return new LabelledQuizG();
			case Phase.Paused:
				return new PairQuiz();
			case Phase.Resumed:
				return new PlainQuizG();
			default:
				throw new LookupException(communication);
			}
		}
	}
}
