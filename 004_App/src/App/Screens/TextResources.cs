/*
 * Subclasses SequenceSplitExercise only to assign the sequence split category string.
 */
namespace App.Screens
{
	using App.Strings;
	using Exercises;

	internal class TextResources
		: SequenceSplitExercise
	{
		public TextResources()
		{
			category = StringTable.SequenceSplitCategory();
		}
	}
}
