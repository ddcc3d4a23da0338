/*
 * Abstract base for menu nodes. The constructor fills the display strings and bounds with
 * defaults, and the accessors expose them under other names: Key returns Label, Title returns
 * Hint, Phase returns Detail and Subtitle returns Title3. Create picks the concrete node class
 * from the runtime type of an INode.
 */
using App.Strings;
using Audio;
using Core2;
using Exercises;
using Microsoft.Xna.Framework;
using NumberWords;
using Puzzles;
using System;
using Grade = NumberWords.Grade;

namespace Game
{
    internal abstract class MenuItem : IGameInfo
    {
        protected string Title3;

        protected string Description2;

        protected string Hint;

        protected string Label;

        protected Rectangle? Bounds2;

        protected string Detail;

        public abstract MenuItem Copy();

        public abstract TexturedSprite Descriptor();

        public abstract MenuItem[] GetChildren();

        public string Key()
        {
            return Label;
        }

        public string Title()
        {
            return Hint;
        }

        /// <summary>
        /// Returns the Detail string; ModeSelectScreen uses it for its title button text.
        /// </summary>
        public string Phase()
        {
            return Detail;
        }

        public void SetDetail(string value)
        {
            Detail = value;
        }

        public string Subtitle()
        {
            return Title3;
        }

        public string Description()
        {
            return Description2;
        }

        public MenuItem()
        {
            Title3 = DefaultTitle;
            Description2 = DefaultDescription;
            Hint = StringTable.DefaultHint();
            Label = StringTable.DefaultLabel();
            Bounds2 = DefaultBounds;
        }

        /// <summary>
        /// Types are tested in order: Grade, MasterTheme, IDescribedItem, then null. Null gives a
        /// GroupMenuItem over all registry groups, and any other type throws. Detail is always
        /// reset to DefaultDetail afterwards.
        /// </summary>
        public static MenuItem Create(INode node)
        {
            MenuItem item;
            if (node is Grade)
            {
                item = new RootNode((Grade)node);
            }
            else if (node is MasterTheme)
            {
                item = new GroupNode((MasterTheme)node);
            }
            else if (node is IDescribedItem)
            {
                item = new ItemNode((IDescribedItem)node);
            }
            else if (node == null)
            {
                item = new GroupMenuItem(ItemRegistry.GetGroups());
            }
            else
            {
                throw new NotSupportedException(StringTable.UnsupportedNodeMessage());
            }
            item.SetDetail(StringTable.DefaultDetail());
            return item;
        }

        /// <summary>
        /// Copies only the four text fields; the target keeps its own Bounds2 and Detail.
        /// </summary>
        protected void CopyTo(MenuItem target)
        {
            target.Title3 = Title3;
            target.Description2 = Description2;
            target.Hint = Hint;
            target.Label = Label;
        }

        public Rectangle? Bounds()
        {
            return Bounds2;
        }

        public override string ToString()
        {
            return Label;
        }

        /// <summary>
        /// These static readonly fields are set before any instance constructor runs, so the
        /// constructor can rely on them.
        /// </summary>
        protected static readonly Rectangle DefaultBounds = new Rectangle(63, 45, 132, 211);

        protected static readonly string DefaultDescription = StringTable.DefaultDescription();

        protected static readonly string DefaultTitle = StringTable.DefaultSubtitle();
    }
}
