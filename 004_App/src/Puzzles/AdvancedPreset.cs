/*
 * Sets the advanced preset's category and title on a DigitPlacementProblem.
 */
using App.Strings;
using Exercises2;

namespace Puzzles
{
	class AdvancedPreset : DigitPlacementProblem
	{
		public AdvancedPreset()
		{
			category = StringTable.AdvancedPresetCategory();
			leafName = StringTable.AdvancedPresetTitle();
		}
	}
}
