/*
 * Preset that reuses DifferencePuzzle and only sets its category and leaf name.
 */
using App.Strings;
using Exercises2;

namespace Puzzles
{
    internal class DefaultPreset : DifferencePuzzle
    {
        public DefaultPreset()
        {
            this.category = StringTable.PresetCategory();
            this.leafName = StringTable.DefaultPresetName();
        }
    }
}
