/*
 * Event data that carries a page index together with a game item. Both are fixed at construction
 * and exposed read-only.
 */
using System;

using Audio;

namespace Core
{
    internal class PageChangedArgs : EventArgs
    {
        private readonly Int32 pageIndex;
        private readonly IGameInfo item;

        public PageChangedArgs(Int32 pageIndex, IGameInfo item)
        {
            this.pageIndex = pageIndex;
            this.item = item;
        }

        public Int32 PageIndex
        {
            get
            {
                return this.pageIndex;
            }
        }

        public IGameInfo Item
        {
            get
            {
                return this.item;
            }
        }
    }
}
