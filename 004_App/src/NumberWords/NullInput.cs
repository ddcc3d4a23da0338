/*
 * Content slot that ignores SetState and Release, reports Compact for both layouts, and is never
 * loaded or ready.
 */
using Core;
using Core2;

namespace NumberWords
{
    internal class NullInput : IContentSlot
    {
        public void Release()
        {
        }

        public void SetState(Layout layout)
        {
        }

        /// <summary>
        /// Returns Compact whatever SetState last received.
        /// </summary>
        public Layout Content()
        {
            return Layout.Compact;
        }

        public Layout Resource()
        {
            return Layout.Compact;
        }

        public bool IsLoaded()
        {
            return false;
        }

        public bool IsReady()
        {
            return false;
        }
    }
}
