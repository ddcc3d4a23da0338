/*
 * Sets the factory name from the string table and maps Active, Paused and Resumed to PlainQuizC,
 * PlainQuizD and PlainQuizE. Resolve throws LookupException for any other phase.
 */
using App.Strings;
using Core;
using Core2;
using NumberWords.Forms;

namespace NumberWords.Forms
{
	internal class VariantFactoryC : Quiz.ScaleLessonFactory
	{
		public VariantFactoryC()
		{
			this.name = StringTable.sa();
		}

		public override ITimedItem Resolve(Phase communication)
		{
			switch (communication) {
			case Phase.Active:
				return new PlainQuizC();
			case Phase.Paused:
				return new PlainQuizD();
			case Phase.Resumed:
				return new PlainQuizE();
			default:
				throw new LookupException(communication);
			}
		}
	}
}
