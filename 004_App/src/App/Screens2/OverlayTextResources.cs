/*
 * Subclasses EasyPreset only to assign the easy preset category string.
 */
namespace App.Screens2
{
	using App.Strings;
	using Puzzles;

	internal class OverlayTextResources
		: EasyPreset
	{
		public OverlayTextResources()
		{
			category = StringTable.EasyPresetCategory();
		}
	}
}
