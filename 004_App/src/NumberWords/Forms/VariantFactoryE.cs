/*
 * Sets the factory name from the string table and maps Resumed, Failed and Completed to
 * PlainQuizF, LabelledQuizF and LabelledQuizE. Resolve throws LookupException for any other phase.
 */
using App.Strings;
using Core;
using Core2;
using NumberWords.Forms;

namespace NumberWords.Forms
{
	internal class VariantFactoryE : Quiz.ReversedTrialFactory
	{
		public VariantFactoryE()
		{
			this.name = StringTable.sG();
		}

		public override ITimedItem Resolve(Phase communication)
		{
			switch (communication) {
			case Phase.Resumed:
				return new PlainQuizF();
			case Phase.Failed:
				return new LabelledQuizF();
			case Phase.Completed:
				return new LabelledQuizE();
			default:
				throw new LookupException(communication);
			}
		}
	}
}
