using System;

namespace Audio
{
    /// <summary>
    /// 保存當前狀態用的資料類別。
    /// </summary>
    internal struct HistoryEntry
    {
        /// <summary>
        /// 表示初期狀態的資料。
        /// </summary>
        public static readonly HistoryEntry Empty = new HistoryEntry() { Index = -1, Folder = null };

        /// <summary>
        /// 目前的選單項目。
        /// </summary>
        public Game.MenuItem Folder;

        /// <summary>
        /// 選單的游標位置。
        /// </summary>
        public int Index;
        
        /// <summary>
        /// 取得此物件的字串表示。
        /// </summary>
        /// <returns>此物件的字串表示。</returns>
        public override string ToString()
        {
            // Folder is null for Empty; string.Format writes a null argument as an empty string,
            // so Empty formats without throwing.
            return string.Format(App.Strings.StringTable.fn(), this.Folder, this.Index);
        }
    }
}
