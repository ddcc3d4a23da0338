/*
 * Subclasses MultipleTableExercise only to assign the multiple table category string.
 */
namespace App.Screens
{
	using App.Strings;
	using Exercises;

	internal class ErrorTextResources
		: MultipleTableExercise
	{
		public ErrorTextResources()
		{
			Category = StringTable.MultipleTableCategory();
		}
	}
}
