/*
 * Subclasses RoundingQuestion only to assign the rounding category string.
 */
namespace App.Screens
{
	using App.MathQuiz;
	using App.Strings;

	internal class TitleTextResources
		: RoundingQuestion
	{
		public TitleTextResources()
		{
			category = StringTable.RoundingCategory();
		}
	}
}
