/*
 * Sets the add-subtract category and medium preset title on a FormulaPuzzle.
 */
using App.Strings;
using Exercises2;

namespace Puzzles
{
	class MediumPreset : FormulaPuzzle
	{
		public MediumPreset()
		{
			Category = StringTable.AddSubtractCategory();
			Title4 = StringTable.MediumPresetTitle();
		}
	}
}
