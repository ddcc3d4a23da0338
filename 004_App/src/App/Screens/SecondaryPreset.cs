/*
 * Preset screen that reuses FormulaPuzzle, setting only its category and Title4.
 */
using App.Strings;
using Exercises2;

namespace App.Screens
{
    internal class SecondaryPreset : FormulaPuzzle
    {
        public SecondaryPreset()
        {
            this.Category = StringTable.PresetCategory();
            this.Title4 = StringTable.SecondaryPresetName();
        }
    }
}
