/*
 * Sets the factory name from the string table and maps Paused, Exited and Failed to LabelledQuizA,
 * SingleValueQuiz and LabelledQuizB. Resolve throws LookupException for any other phase.
 */
using App.Strings;
using Core;
using Core2;
using NumberWords.Forms;

namespace NumberWords.Forms
{
	internal class VariantFactoryA : Quiz.QuizFactory
	{
		public VariantFactoryA()
		{
			this.name = StringTable.Sx();
		}

		public override ITimedItem Resolve(Phase communication)
		{
			switch (communication) {
			case Phase.Paused:
				return new LabelledQuizA();
			case Phase.Exited:
				return new SingleValueQuiz();
			case Phase.Failed:
				return new LabelledQuizB();
			default:
				throw new LookupException(communication);
			}
		}
	}
}
