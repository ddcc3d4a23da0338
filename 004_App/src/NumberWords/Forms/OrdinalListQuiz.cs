/*
 * Sets each answer row's content for the OrderingTrial base by filling an ordinal word and the
 * item value into one template.
 */
using System;
using App.Strings;

namespace NumberWords.Forms {
	internal class OrdinalListQuiz : Quiz.OrderingTrial
	{
		static readonly string[] OrdinalWords =
		{
			StringTable.Text163(), StringTable.sb(), StringTable.sC(), StringTable.sc(), StringTable.sD(), StringTable.sd(), StringTable.sE(), StringTable.se()
		};

		protected override void SetAnswerText(QuizContent currentRow, int item, int desiredBase)
		{
			// desiredBase indexes the eight-entry OrdinalWords table, so it must lie between 0 and
			// 7.
			currentRow.Content(String.Format(StringTable.sB(), OrdinalWords[desiredBase], item));
		}
	}
}
