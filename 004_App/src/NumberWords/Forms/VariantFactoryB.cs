/*
 * Sets the factory name from the string table and maps Active, Paused and Completed to PlainQuizA,
 * PlainQuizB and LabelledQuizC. Resolve throws LookupException for any other phase.
 */
using App.Strings;
using Core;
using Core2;
using NumberWords.Forms;

namespace NumberWords.Forms
{
	internal class VariantFactoryB : Quiz.MeasurementLessonFactory
	{
		public VariantFactoryB()
		{
			this.name = StringTable.sA();
		}

		public override ITimedItem Resolve(Phase communication)
		{
			switch (communication) {
			case Phase.Active:
				return new PlainQuizA();
			case Phase.Paused:
				return new PlainQuizB();
			case Phase.Completed:
				return new LabelledQuizC();
			default:
				throw new LookupException(communication);
			}
		}
	}
}
