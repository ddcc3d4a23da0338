/*
 * Builds the question groups once, in the constructor, from the features of the current license.
 * Six feature strings are checked in turn. Each one present adds a Grade of MasterTheme entries,
 * and each theme holds newly constructed question and screen objects. The grades are copied into
 * an array that GetCategories returns as is. Grade order is therefore the order of the checks
 * below, whatever order the license lists its features in.
 */
namespace NumberWords {
    using App.Strings;
    using Audio;

    /// <summary>
    /// Provides all questions of the game.
    /// </summary>
    internal class Curriculum : Core2.IGameCategoryProvider {
        /// <summary>
        /// Gets the question groups.
        /// </summary>
        public Grade[] GetCategories() {
            // Returns the same array instance on every call and never rebuilds it, so a different
            // license only takes effect through a new Curriculum.
            return categories;
        }

        /// <summary>
        /// The question groups.
        /// </summary>
        private readonly Grade[] categories;

        /// <summary>
        /// Initializes a new instance of the <see cref="Curriculum"/> class.
        /// </summary>
        public Curriculum() {
            // With no current license the feature list is empty, every check below fails, and
            // categories becomes an empty array rather than null.
            string[] enabledQuestions;
            if (LicenseStore.GetCurrentLicense() != null) {
                // Features are read only here; the rest of the constructor tests membership in
                // this array.
                enabledQuestions = LicenseStore.GetCurrentLicense().GetFeatures();
            } else {
                enabledQuestions = new string[0];
            }

            // Capacity 6 matches the number of feature checks, so the list never holds more than
            // that.
            var questionGroups = new System.Collections.Generic.List<Grade>(6);

            // Enumerable.Contains uses default string equality, so a feature must match the
            // Text582 value exactly, including case. This grade has two themes of three and two
            // items. The second arguments Text717 and Text719 follow a by-position pattern that
            // later grades build on.
            if (System.Linq.Enumerable.Contains(enabledQuestions, StringTable.Text582())) {
                questionGroups.Add(new Grade(StringTable.Text715(), new MasterTheme[] {
                                            new MasterTheme(StringTable.Text716(), StringTable.Text717(), new IDescribedItem[] {
                                                new Bindings.MultiplicationPanel(),
                                                new Bindings.AdditionPanel(),
                                                new Bindings.SubtractionPanel(),
                                            }),
                                            new MasterTheme(StringTable.Text718(), StringTable.Text719(), new IDescribedItem[] {
                                                new Bindings.SummaryPanel(),
                                                new Bindings.ProgressPanel(),
                                            }),
                                        }));
            }

            // Each check is independent, so enabling this feature without Text582 still adds just
            // this grade, at index 0. A grade's array index therefore does not identify its
            // feature.
            if (System.Linq.Enumerable.Contains(enabledQuestions, StringTable.Text583())) {
                // Two themes, of five and eleven items. Inside a theme the array order is passed
                // as written, so moving an entry here changes the order the theme receives.
                questionGroups.Add(new Grade(StringTable.Text720(), new MasterTheme[] {
                                            new MasterTheme(StringTable.Text721(), StringTable.Text717(), new IDescribedItem[] {
                                                new App.Quizzes.PatternDrill(),
                                                new Bindings.ResultLabelView(),
                                                new App.Screens.TripleSplitDrillView(),
                                                new Bindings.ProgressBarView(),
                                                new App.Quizzes.DigitOptionDrill(),
                                            }),
                                            new MasterTheme(StringTable.Text722(), StringTable.Text719(), new IDescribedItem[] {
                                                new App.Quizzes.TablePairQuizPanel(),
                                                new App.Quizzes.PairDrillPanel(),
                                                new App.Quizzes.PairChoicePanel(),
                                                new App.Quizzes.TwoPartQuizPanel(),
                                                new App.Quizzes.ChoiceDrillPanel(),
                                                new App.Quizzes.ChoiceCountPanel(),
                                                new App.Quizzes.SumQuizPanel(),
                                                new App.Quizzes.ComparisonDrill(),
                                                new App.Quizzes.OperationQuizPanel(),
                                                new App.Quizzes.ProductQuizPanel(),
                                                new App.Quizzes.ComparisonQuizPanel(),
                                            }),
                                        }));
            }

            // Like the checks before it, this block runs whether or not the earlier features were
            // present.
            if (System.Linq.Enumerable.Contains(enabledQuestions, StringTable.Text584())) {
                // Three themes, of seven, nine and eight items. The third theme brings in Text727
                // as the second argument, which every later grade also gives its third theme.
                questionGroups.Add(new Grade(StringTable.Text723(), new MasterTheme[] {
                                            new MasterTheme(StringTable.Text724(), StringTable.Text717(), new IDescribedItem[] {
                                                new App.Screens.SummaryView(),
                                                new App.Screens.ReviewView(),
                                                new App.Quizzes.PairQuiz(),
                                                new App.Screens.LevelView(),
                                                new App.Screens.TutorialView(),
                                                new App.Screens.KeypadView(),
                                                new App.Screens.BannerView(),
                                            }),
                                            new MasterTheme(StringTable.Text725(), StringTable.Text719(), new IDescribedItem[] {
                                                new App.Quizzes.TripleSplitDrill(),
                                                new App.Quizzes.SplitDrill(),
                                                new App.Quizzes.ChoiceDrill(),
                                                new App.Quizzes.ArithmeticDrill(),
                                                new App.Quizzes.SumDifferenceDrill(),
                                                new App.Screens.ScorePanel(),
                                                new App.Screens.ChoiceDrillView(),
                                                new App.Screens.MixedDrillView(),
                                                new App.Screens.SplitDrillView(),
                                            }),
                                            new MasterTheme(StringTable.Text726(), StringTable.Text727(), new IDescribedItem[] {
                                                new App.Quizzes.RatioQuiz(),
                                                new App.Quizzes.FactorQuiz(),
                                                new App.Quizzes.MultiplicationSetQuiz(),
                                                new App.Quizzes.FractionQuiz(),
                                                new App.Quizzes.MultiplicationQuiz(),
                                                new App.Quizzes.TableChoiceQuiz(),
                                                new App.Quizzes.TableQuiz(),
                                                new App.Quizzes.ChoiceSetQuiz(),
                                            }),
                                        }));
            }

            // Only grades whose feature is present are constructed, so the items in a skipped
            // grade are never created.
            if (System.Linq.Enumerable.Contains(enabledQuestions, StringTable.Text585())) {
                // Four themes, of six, five, eight and three items. The fourth theme's second
                // argument, Text733, recurs in the fourth theme of the last two grades.
                questionGroups.Add(new Grade(StringTable.Text728(), new MasterTheme[] {
                                            new MasterTheme(StringTable.Text729(), StringTable.Text717(), new IDescribedItem[] {
                                                new App.Screens.SumSetSix(),
                                                new App.Screens.SumSetFive(),
                                                new App.Screens.SumSetOne(),
                                                new App.Screens.SumSetThree(),
                                                new App.Screens.SumSetTwo(),
                                                new App.Screens.SumSetFour(),
                                            }),
                                            new MasterTheme(StringTable.Text730(), StringTable.Text719(), new IDescribedItem[] {
                                                new App.Screens.ProgressView(),
                                                new App.Screens.ResultView(),
                                                new App.Screens.SettingsView(),
                                                new App.Screens.HelpView(),
                                                new App.Screens.MenuView(),
                                            }),
                                            new MasterTheme(StringTable.Text731(), StringTable.Text727(), new IDescribedItem[] {
                                                new App.Screens.ListSetFive(),
                                                new App.Screens.ListSetFour(),
                                                new App.Screens.ListSetTwo(),
                                                new App.Screens.ListSetThree(),
                                                new App.Screens.ListSetOne(),
                                                new App.Screens.ListSetSeven(),
                                                new App.Screens.ListSetSix(),
                                                new App.Screens.ListSetEight(),
                                            }),
                                            new MasterTheme(StringTable.Text732(), StringTable.Text733(), new IDescribedItem[] {
                                                new App.Screens.HintView(),
                                                new App.Screens.ScoreBoardView(),
                                                new App.Screens.TimerView(),
                                            }),
                                        }));
            }

            // Same membership test against the license features, for the fifth grade.
            if (System.Linq.Enumerable.Contains(enabledQuestions, StringTable.Text586())) {
                // Four themes, of six, three, nine and four items. From here on, the first theme's
                // second argument is Text736 instead of Text717, while the second theme keeps
                // Text719.
                questionGroups.Add(new Grade(StringTable.Text734(), new MasterTheme[] {
                                            new MasterTheme(StringTable.Text735(), StringTable.Text736(), new IDescribedItem[] {
                                                new App.Quizzes.SequenceQuestionSet(),
                                                new App.Quizzes.LongSequenceQuestionSet(),
                                                new App.Quizzes.SymbolComparisonQuestionSet(),
                                                new App.Screens.ButtonTextResources(),
                                                new App.Screens2.OverlayTextResources(),
                                                new App.Screens.TitleTextResources(),
                                            }),
                                            new MasterTheme(StringTable.Text737(), StringTable.Text719(), new IDescribedItem[] {
                                                new App.Screens.ProductSetFive(),
                                                new App.Quizzes.DigitSumPuzzle(),
                                                new App.Quizzes.RangeSumPuzzle(),
                                            }),
                                            new MasterTheme(StringTable.Text738(), StringTable.Text727(), new IDescribedItem[] {
                                                new App.Quizzes.DifficultyProductPuzzle(),
                                                new App.Quizzes.FactorPairPuzzle(),
                                                new App.Quizzes.RandomOperationPuzzle(),
                                                new App.Quizzes.ProductChoiceLimitedPuzzle(),
                                                new App.Quizzes.DifficultyPuzzle(),
                                                new App.Quizzes.ProductChoicePuzzle(),
                                                new App.Quizzes.NearbyAnswerPuzzle(),
                                                new App.Quizzes.EstimatePuzzle(),
                                                new App.Quizzes.ComparisonPuzzle(),
                                            }),
                                            new MasterTheme(StringTable.Text739(), StringTable.Text733(), new IDescribedItem[] {
                                                new App.Screens.ProductSetTwo(),
                                                new App.Screens.ProductSetFour(),
                                                new App.Screens.ProductSetOne(),
                                                new App.Screens.ProductSetThree(),
                                            }),
                                        }));
            }

            // This grade holds the exercises shown above. Its first theme has the ordering, number
            // line and comparison exercises. Its third has ResourceLessonA to C with the product,
            // tens-choice and area questions, and its fourth has ResourceLessonD and
            // ResourceLessonE.
            if (System.Linq.Enumerable.Contains(enabledQuestions, StringTable.Text587())) {
                // Four themes, of three, three, six and ten items. Each item is constructed here,
                // once per Curriculum: NumberLineExercise draws its random group bounds and keeps
                // them, AreaChoiceExercise picks its true and false patterns, and
                // ComparisonExercise reads its title and prompt through virtual calls.
                questionGroups.Add(new Grade(StringTable.Text740(), new MasterTheme[] {
                                            new MasterTheme(StringTable.Text741(), StringTable.Text736(), new IDescribedItem[] {
                                                new Exercises2.NumberOrderExercise(),
                                                new Exercises2.NumberLineExercise(),
                                                new Exercises2.ComparisonExercise(),
                                            }),
                                            new MasterTheme(StringTable.Text742(), StringTable.Text719(), new IDescribedItem[] {
                                                new Exercises2.LargeNumberQuestionSet(),
                                                new Exercises2.PlaceValueQuestionSet(),
                                                new Exercises2.ScaleComparisonQuestionSet(),
                                            }),
                                            new MasterTheme(StringTable.Text743(), StringTable.Text727(), new IDescribedItem[] {
                                                new App.Screens.ResourceLessonA(),
                                                new App.Screens.ResourceLessonB(),
                                                new App.Screens.ResourceLessonC(),
                                                new Exercises2.ProductExercise(),
                                                new Exercises2.TensChoiceExercise(),
                                                new Exercises2.AreaChoiceExercise(),
                                            }),
                                            new MasterTheme(StringTable.Text744(), StringTable.Text733(), new IDescribedItem[] {
                                                new App.Screens.ResourceLessonD(),
                                                new App.Screens.LabelTextResources(),
                                                new App.Screens.HintTextResources(),
                                                new App.Screens.ScoreTextResources(),
                                                new App.Screens.ErrorTextResources(),
                                                new App.Screens.TextResources(),
                                                new App.Screens.ResourceLessonE(),
                                                new Exercises2.FractionQuestionSet(),
                                                new Exercises2.ComparisonQuestionSet(),
                                                new Exercises2.PercentQuestionSet(),
                                            }),
                                        }));
            }

            // Sized to the grades that passed, zero to six, then filled in insertion order.
            categories = new Grade[questionGroups.Count];
            questionGroups.CopyTo(categories);
        }
    }
}
