/*
 * Sets the numbers category and easy preset title on a DigitSlotProblem.
 */
using App.Strings;
using Exercises2;

namespace Puzzles
{
	class EasyPreset : DigitSlotProblem
	{
		public EasyPreset()
		{
			category = StringTable.NumbersCategory();
			leafName = StringTable.EasyPresetTitle();
		}
	}
}
