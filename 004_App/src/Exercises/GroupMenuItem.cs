/*
 * Menu node over an array of grades. GetChildren wraps each grade in a RootNode, Copy deep-copies
 * the grades into a new item, and Descriptor always throws.
 */
using App.Strings;
using Game;
using NumberWords;
using Puzzles;
using System;

namespace Exercises
{
    internal class GroupMenuItem : MenuItem
    {
        private Grade[] grades;

        public GroupMenuItem(Grade[] grades)
        {
            this.grades = grades;
            Hint = StringTable.GroupHint();
            Label = StringTable.GroupLabel();
            Detail = StringTable.DefaultDetail();
        }

        /// <summary>
        /// Each grade is cloned, so the copy shares no Grade objects with the original. CopyTo then
        /// overwrites the copied text fields, but not Detail, which keeps the constructor's
        /// DefaultDetail.
        /// </summary>
        public override MenuItem Copy()
        {
            Grade[] copies = new Grade[grades.Length];
            for (int i = 0; i < grades.Length; i++)
            {
                copies[i] = grades[i].Clone();
            }
            GroupMenuItem copy = new GroupMenuItem(copies);
            CopyTo(copy);
            return copy;
        }

        public override TexturedSprite Descriptor()
        {
            throw new NotSupportedException();
        }

        public override MenuItem[] GetChildren()
        {
            MenuItem[] children = new MenuItem[grades.Length];
            for (int i = 0; i < children.Length; i++)
            {
                // A new RootNode is made on every call, so repeated calls return distinct
                // children.
                children[i] = new RootNode(grades[i]);
            }
            return children;
        }
    }
}
