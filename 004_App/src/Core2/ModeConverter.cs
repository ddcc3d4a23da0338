/*
 * Converts between Phase values and text drawn from StringTable. Parse matches case-insensitively
 * and falls back to Phase.Idle for unknown text, while ToText maps each Phase to its own table
 * string.
 */
namespace Core2
{
    using System;
    using Core;
    using App.Strings;

    internal static class ModeConverter
    {
        public static Phase Parse(string text)
        {
            // Only null throws; empty or unrecognized text returns Phase.Idle rather than failing.
            if (text == null)
            {
                throw new ArgumentNullException(StringTable.EJ());
            }

            // Lower-casing with the invariant culture lets input in any letter case match the
            // table strings, and the result does not depend on the current culture.
            string lowered = text.ToLowerInvariant();
            if (lowered == StringTable.Ej())
            {
                return Phase.Active;
            }

            if (lowered == StringTable.EK())
            {
                return Phase.Paused;
            }

            if (lowered == StringTable.Ek())
            {
                return Phase.Resumed;
            }

            if (lowered == StringTable.EL())
            {
                return Phase.Completed;
            }

            if (lowered == StringTable.El())
            {
                return Phase.Failed;
            }

            if (lowered == StringTable.EM())
            {
                return Phase.Exited;
            }

            return Phase.Idle;
        }

        public static string ToText(this Phase phase)
        {
            switch (phase)
            {
                case Phase.Idle:
                    return StringTable.Em();
                case Phase.Active:
                    return StringTable.Text026();
                case Phase.Resumed:
                    return StringTable.Text030();
                case Phase.Failed:
                    return StringTable.Text027();
                case Phase.Paused:
                    return StringTable.Text028();
                case Phase.Completed:
                    return StringTable.Text029();
                case Phase.Exited:
                    return StringTable.Text031();
                default:
                    // Reached only by values outside the named members, such as an out-of-range
                    // integer cast to Phase.
                    return StringTable.EN();
            }
        }
    }
}
