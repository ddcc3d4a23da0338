/*
 * Preset screen that reuses ModeChoicePuzzle and only sets its category and title.
 */
using App.Strings;
using Exercises2;

namespace App.Screens
{
    internal class PrimaryPreset : ModeChoicePuzzle
    {
        public PrimaryPreset()
        {
            this.Category = StringTable.PresetCategory();
            this.Title2 = StringTable.PrimaryPresetName();
        }
    }
}
