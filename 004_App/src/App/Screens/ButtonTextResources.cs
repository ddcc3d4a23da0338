/*
 * Subclasses DigitSequenceQuiz only to assign the digit sequence category string.
 */
namespace App.Screens
{
	using App.MathQuiz;
	using App.Strings;

	internal class ButtonTextResources
		: DigitSequenceQuiz
	{
		public ButtonTextResources()
		{
			category = StringTable.DigitSequenceCategory();
		}
	}
}
