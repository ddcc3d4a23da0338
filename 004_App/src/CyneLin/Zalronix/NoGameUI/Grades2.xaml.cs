/*
 * Builds a two-level view model from the item catalog: one entry per category, each holding its
 * themes, each holding its games. It places the categories in a grid of three columns and at most
 * two rows. The resulting array becomes the DataContext for the markup. Clicks on theme buttons
 * come back through GradeButton_Click and are passed on as ThemeClick with that theme's view
 * model.
 */
namespace CyneLin.Zalronix.NoGameUI
{
    using Core;
    using Core2;
    using NumberWords;
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    public partial class Grades2 : Grid
    {
        public event EventHandler<MasterThemeEventArgs> ThemeClick;

        public Grades2()
        {
            InitializeComponent();

            var grades = ItemRegistry.GetCatalog().GetCategories();

            // Three columns by two rows gives six cells, so a seventh category would have no place
            // in the layout.
            if (grades.Length > 6)
            {
                throw new NotSupportedException("Supports up to 6 items");
            }

            var result = new GradeViewModel[grades.Length];

            for (int gradeIndex = 0; gradeIndex < grades.Length; gradeIndex++)
            {
                // Index 4 maps to column 1, row 1; index 5 to column 2, row 1, with margins Top
                // 10, Left 10, Right 20, Bottom 20. Index 0 gets Top 20, Right 10, Bottom 10,
                // which doubles the outer edges of the block.
                result[gradeIndex] = new GradeViewModel()
                {
                    Name = grades[gradeIndex].name,
                    Grade = grades[gradeIndex].name,
                    GridColumn = gradeIndex % 3,
                    GridRow = gradeIndex / 3,
                    Margin = new Thickness()
                    {
                        Top = 10 + ((gradeIndex / 3) == 0 ? 10 : 0),
                        Left = 10,
                        Right = 10 + ((gradeIndex % 3) == 2 ? 10 : 0),
                        Bottom = 10 + ((gradeIndex / 3) == 1 ? 10 : 0),
                    },
                    Themes = grades[gradeIndex].themes.Select(theme =>
                    {
                        return new MasterThemeViewModel()
                        {
                            Grade = theme.grade.name,
                            Name = theme.title,
                            Games = theme.games.Select(game =>
                            {
                                return new GameViewModel
                                {
                                    Available = true,
                                    CoreId = game.Title(),
                                    UniqueId = ((INode)game).Name(),
                                    Title = game.Label(),
                                    GameType = DisplayTextExtensions.ToDisplayName(game.Descriptor()),
                                };
                            }).ToArray(),
                        };
                    }).ToArray(),
                };
            }

            this.DataContext = result;
        }

        private void GradeButton_Click(object sender, RoutedEventArgs e)
        {
            // The handler is copied to a local first, so the null check and the call use the same
            // delegate.
            var themeClick = this.ThemeClick;
            if (themeClick == null)
                return;
            if (!(sender is Button))
                return;
            Button button = (Button)sender;
            // Only buttons bound to a theme view model raise ThemeClick; any other sender or
            // binding is ignored without error.
            if (!(button.DataContext is MasterThemeViewModel))
                return;
            MasterThemeViewModel dataContext = (MasterThemeViewModel)button.DataContext;
            themeClick(this, new MasterThemeEventArgs()
            {
                ViewModel = dataContext,
            });
        }
    }
}
