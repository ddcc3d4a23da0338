/*
 * Sets the factory name from the string table and maps Paused, Exited and Active to TripleQuiz,
 * TokenQuiz and PlainQuizH. Resolve throws LookupException for any other phase.
 */
using App.Strings;
using Core;
using Core2;
using NumberWords.Forms;

namespace NumberWords.Forms
{
	internal class VariantFactoryG : Quiz.TaskFactory
	{
		public VariantFactoryG()
		{
			this.name = StringTable.si();
		}

		public override ITimedItem Resolve(Phase communication)
		{
			switch (communication) {
			case Phase.Paused:
				return new TripleQuiz();
			case Phase.Exited:
				return new TokenQuiz();
			case Phase.Active:
				return new PlainQuizH();
			default:
				throw new LookupException(communication);
			}
		}
	}
}
