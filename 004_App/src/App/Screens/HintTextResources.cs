/*
 * Subclasses DistinctPairExercise only to assign the distinct pair category string.
 */
namespace App.Screens
{
	using App.Strings;
	using Exercises;

	internal class HintTextResources
		: DistinctPairExercise
	{
		public HintTextResources()
		{
			category = StringTable.DistinctPairCategory();
		}
	}
}
