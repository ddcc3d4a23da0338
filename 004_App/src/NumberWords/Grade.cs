/*
 * Builds the menu tree: a Grade holds MasterThemes, and each theme holds games as IDescribedItem
 * leaves. Constructors set each child's parent to the new owner, so a tree is linked up as it is
 * built. Clone copies a whole grade by cloning every theme and game and rebuilding the links
 * through the same constructors.
 */
using System;
using Core2;

namespace NumberWords
{
    [System.Diagnostics.DebuggerDisplay("Grade {Name}, {Themes.Length}")]
    class Grade : INode
    {
        public readonly string name;
        public readonly MasterTheme[] themes;

        public string Name()
        {
            return name;
        }

        public MasterTheme[] Count()
        {
            return themes;
        }

        public string Label
        {
            get { return name; }
        }

        /// <summary>
        /// Grades are roots: Parent is always null and SetParent ignores its argument.
        /// </summary>
        public INode Parent()
        {
            return null;
        }

        public void SetParent(INode parent)
        {
        }

        /// <summary>
        /// A new array is returned, so callers cannot replace entries of themes, though the theme
        /// objects themselves are shared.
        /// </summary>
        INode[] INode.Children()
        {
            INode[] nodes = new INode[Count().Length];
            Array.Copy(Count(), nodes, Count().Length);
            return nodes;
        }

        public Grade(string name, params MasterTheme[] themes)
        {
            this.name = name;
            this.themes = themes;

            foreach (MasterTheme theme in themes)
            {
                ((INode)theme).SetParent(this);
            }
        }

        /// <summary>
        /// The copied themes are passed to a new Grade, whose constructor sets the new grade as
        /// their parent.
        /// </summary>
        public Grade Clone()
        {
            MasterTheme[] copies = null;
            if (themes != null)
            {
                copies = new MasterTheme[themes.Length];
                for (int i = 0; i < copies.Length; i++)
                {
                    copies[i] = themes[i].Clone();
                }
            }

            return new Grade(name, copies);
        }
    }

    [System.Diagnostics.DebuggerDisplay("MasterTheme {Name}, {Games.Length}")]
    class MasterTheme : INode
    {
        public readonly string title;
        public readonly string name;
        public readonly IDescribedItem[] games;
        public Grade grade;

        public string Name()
        {
            return name;
        }

        public string Count()
        {
            return title;
        }

        INode INode.Parent()
        {
            return grade;
        }

        /// <summary>
        /// The parent is cast to Grade, so passing any other INode type throws
        /// InvalidCastException.
        /// </summary>
        void INode.SetParent(INode parent)
        {
            grade = (Grade)parent;
        }

        INode[] INode.Children()
        {
            INode[] nodes = new INode[games.Length];
            Array.Copy(games, nodes, games.Length);
            return nodes;
        }

        public MasterTheme(string name, string title, params IDescribedItem[] games)
        {
            this.name = name;
            this.title = title;
            this.games = games;

            foreach (IDescribedItem game in games)
            {
                game.SetParent(this);
            }
        }

        /// <summary>
        /// Each game is cloned and cast back to IDescribedItem. The new theme's constructor then
        /// sets itself as the parent of every copy.
        /// </summary>
        public MasterTheme Clone()
        {
            IDescribedItem[] copies = null;
            if (games != null)
            {
                copies = new IDescribedItem[games.Length];
                for (int i = 0; i < games.Length; i++)
                {
                    copies[i] = (IDescribedItem)games[i].Clone();
                }
            }

            return new MasterTheme(name, title, copies);
        }
    }
}
