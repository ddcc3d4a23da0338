using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using App.Strings;
using Audio;
using Core;
using Core2;
using NumberWords;
using Xunit;
using Assert = Xunit.Assert;

namespace Game.Tests
{
    /// <summary>
    /// One test per exercise family: the first item of that family in the real catalogue is
    /// cloned and started as its screen does, the right answer is found the way the screen finds
    /// it, and a right and a wrong answer are recorded through the call the screen makes.
    /// </summary>
    public class ExerciseTests
    {
        [Fact]
        public void Catalogue_UnlocksOnlyTheLicensedGrades()
        {
            try
            {
                SetLicense(null);
                Assert.Empty(new Curriculum().GetCategories());
                SetLicense(new[] { GradeKeys[3] });
                Assert.Single(new Curriculum().GetCategories());
            }
            finally
            {
                SetLicense(null);
            }
        }

        /// <summary>
        /// Every grade builds, and every game in it gives a question in each of a few rounds,
        /// answered right and wrong as its screen answers. A game that never gives one is stopped
        /// by the time limit and named.
        /// </summary>
        [Fact]
        public void Catalogue_EveryGameGivesAQuestionEachRound()
        {
            try
            {
                SetLicense(GradeKeys);
                NumberWords.Grade[] grades = new Curriculum().GetCategories();
                Assert.Equal(GradeKeys.Length, grades.Length);
                var failures = new List<string>();
                foreach (var item in Games(grades).Cast<ITimedItem>())
                {
                    var play = Task.Run(() => PlayRounds(item.Clone(), 4));
                    string name = ((Core2.INode)item).Name() + " (" + item.GetType().Name + ")";
                    try
                    {
                        if (!play.Wait(TimeSpan.FromSeconds(5))) failures.Add(name + ": no question within 5 s");
                    }
                    catch (AggregateException e)
                    {
                        failures.Add(name + ": " + e.InnerException.GetType().Name + " " + e.InnerException.Message + " " + e.InnerException.StackTrace.Split('\n')[0]);
                    }
                }
                Assert.True(failures.Count == 0, string.Join("\n", failures));
            }
            finally
            {
                SetLicense(null);
            }
        }

        private static void PlayRounds(ITimedItem game, int rounds)
        {
            for (int round = 0; round < rounds; round++)
            {
                game.Start();
                Assert.NotNull(game.Model());
                bool right = round % 2 == 0;
                if (game is IRotatableItem rotatable) rotatable.SetRotation(right);
                else ((IScalableItem)game).RecordAnswers(right, false);
            }
        }

        [Fact]
        public void Balloon_RightPickCountsAWin_WrongPickOnlyAnAttempt()
        {
            var game = StartFirst<CoreBalloonSelector>();
            // RaceScreen: a racer is right when Model.Model().Content()[racer].IsCorrect().
            var answers = ((Stopwatch<QuizContent>)game).Model().Content();
            Assert.Single(answers, a => a.IsCorrect());
            Assert.Contains(answers, a => !a.IsCorrect());

            game.SetRotation(answers.Single(a => a.IsCorrect()).IsCorrect());
            AssertCounters(1, 1, ((CountedActivity<QuizContent>)game).Progress(), game.Attempts());
            game.SetRotation(answers.First(a => !a.IsCorrect()).IsCorrect());
            AssertCounters(1, 2, ((CountedActivity<QuizContent>)game).Progress(), game.Attempts());
            AssertResetAtTarget<QuizContent>(game);
        }

        [Fact]
        public void Grid_RightRowCountsForThatPlayer_BothWrongOnlyAnAttempt()
        {
            var game = StartFirst<CoreGridSelector>();
            // LevelScreen: row i is right when Model().Content()[i].IsCorrect() (LevelData.Flags).
            var rows = ((Stopwatch<QuizContent>)game).Model().Content();
            Assert.Single(rows, r => r.IsCorrect());
            Assert.Contains(rows, r => !r.IsCorrect());

            game.RecordAnswers(true, false);   // player 0 picked the right row
            AssertCounters(1, 1, ((TimedActivity<QuizContent>)game).PrimaryCount(), game.Attempts());
            Assert.Equal(0, ((TimedActivity<QuizContent>)game).SecondaryCount());
            game.RecordAnswers(false, false);  // both players picked a wrong row
            AssertCounters(1, 2, ((TimedActivity<QuizContent>)game).PrimaryCount(), game.Attempts());
            AssertResetAtTarget<QuizContent>(game);
        }

        [Fact]
        public void Basket_DropInTargetBasketCountsAWin_OtherBasketOnlyAnAttempt()
        {
            var game = StartFirst<CoreBasketSelector>();
            // GameScene: the item's target basket is Model().Index(), baskets are Choices().
            int baskets = game.Choices().Count;
            int target = ((Stopwatch<ChoiceAnswer>)game).Model().Index();
            Assert.InRange(target, 0, baskets - 1);
            int wrongBasket = Enumerable.Range(0, baskets).First(b => b != target);

            int droppedIn = target;
            game.SetRotation(droppedIn == target);
            AssertCounters(1, 1, ((CountedActivity<ChoiceAnswer>)game).Progress(), game.Attempts());
            droppedIn = wrongBasket;
            game.SetRotation(droppedIn == target);
            AssertCounters(1, 2, ((CountedActivity<ChoiceAnswer>)game).Progress(), game.Attempts());
            AssertResetAtTarget<ChoiceAnswer>(game);
        }

        [Fact]
        public void Nested_RightActionCountsForThatPlayer_BothWrongOnlyAnAttempt()
        {
            var game = StartFirst<CoreNestedSelector>();
            // The question's ActionContent holds the right Pattern; the picker offers ActionItems.
            Pattern right = ((Stopwatch<ActionContent>)game).Model().Content();
            var offered = ((ActionPicker)game).Items();
            Assert.Single(offered, i => i.Action() == right);
            Assert.Contains(offered, i => i.Action() != right);

            game.RecordAnswers(true, false);   // player 0 picked the right action
            AssertCounters(1, 1, ((TimedActivity<ActionContent>)game).PrimaryCount(), game.Attempts());
            Assert.Equal(0, ((TimedActivity<ActionContent>)game).SecondaryCount());
            game.RecordAnswers(false, false);  // both wrong
            AssertCounters(1, 2, ((TimedActivity<ActionContent>)game).PrimaryCount(), game.Attempts());
            AssertResetAtTarget<ActionContent>(game);
        }

        [Fact]
        public void Timed_ItemOnItsOwnSideCountsAWin_OtherSideOnlyAnAttempt()
        {
            var game = StartFirst<TimedExerciseBase>();
            // GameScreen3: the slot accepts the item only on the side of Placement.Position
            // (Wide = left pile, Stacked = right pile).
            Layout right = ((Stopwatch<Placement>)game).Model().Position;
            Assert.Contains(right, new[] { Layout.Wide, Layout.Stacked });
            Layout wrong = right == Layout.Wide ? Layout.Stacked : Layout.Wide;

            game.SetRotation(right == ((Stopwatch<Placement>)game).Model().Position);
            AssertCounters(1, 1, ((CountedActivity<Placement>)game).Progress(), game.Attempts());
            game.SetRotation(wrong == ((Stopwatch<Placement>)game).Model().Position);
            AssertCounters(1, 2, ((CountedActivity<Placement>)game).Progress(), game.Attempts());
            AssertResetAtTarget<Placement>(game);
        }

        [Fact]
        public void Carrier_ItemInItsLaneCountsAWin_OtherLaneOnlyAnAttempt()
        {
            var game = StartFirst<ExerciseBase>();
            // GameScreen2: the item's lane is TweenSettings.Duration(); lanes are ChoiceGroup.Choices().
            int right = ((Stopwatch<TweenSettings>)game).Model().Duration();
            var lanes = ((ChoiceGroup)game).Choices();
            Assert.Single(lanes, c => c.Index == right);
            int wrong = lanes.First(c => c.Index != right).Index;

            game.SetRotation(right == ((Stopwatch<TweenSettings>)game).Model().Duration());
            AssertCounters(1, 1, ((CountedActivity<TweenSettings>)game).Progress(), game.Attempts());
            game.SetRotation(wrong == ((Stopwatch<TweenSettings>)game).Model().Duration());
            AssertCounters(1, 2, ((CountedActivity<TweenSettings>)game).Progress(), game.Attempts());
            AssertResetAtTarget<TweenSettings>(game);
        }

        // ---- shared helpers ----

        /// <summary>The first item of the family in the catalogue, cloned and started as the screens do.</summary>
        private static T StartFirst<T>() where T : class, ITimedItem
        {
            try
            {
                SetLicense(GradeKeys);
                IDescribedItem item = Games(new Curriculum().GetCategories()).First(g => g is T);
                var game = (T)((ITimedItem)item).Clone();
                game.Start();
                Assert.NotNull(game.Model());
                return game;
            }
            finally
            {
                SetLicense(null);
            }
        }

        /// <summary>Every game of the grades, theme by theme, as the browser lists them.</summary>
        internal static IEnumerable<IDescribedItem> Games(NumberWords.Grade[] grades)
        {
            return grades.SelectMany(g => g.Count()).SelectMany(t => t.games);
        }

        internal static readonly string[] GradeKeys = { StringTable.Text582(), StringTable.Text583(), StringTable.Text584(),
                                                       StringTable.Text585(), StringTable.Text586(), StringTable.Text587() };

        internal static void SetLicense(string[] features)
        {
            LicenseData data = null;
            if (features != null)
            {
                data = new LicenseData();
                data.SetFeatures(features);
            }
            typeof(LicenseStore).GetMethod("SetCurrentLicense", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { data });
        }

        private static void AssertCounters(int wins, int attempts, int actualWins, int actualAttempts)
        {
            Assert.Equal(wins, actualWins);
            Assert.Equal(attempts, actualAttempts);
        }

        /// <summary>The game is over (IsReset) exactly when the wins reach the target count.</summary>
        private static void AssertResetAtTarget<TContent>(CountedActivity<TContent> game) where TContent : ContentItem
        {
            Assert.False(game.IsReset());
            while (game.Progress() < ((Stopwatch<TContent>)game).Count()) game.SetRotation(true);
            Assert.True(game.IsReset());
        }

        private static void AssertResetAtTarget<TContent>(TimedActivity<TContent> game) where TContent : ContentItem
        {
            Assert.False(game.IsReset());
            while (game.PrimaryCount() < ((Stopwatch<TContent>)game).Count()) game.RecordAnswers(true, false);
            Assert.True(game.IsReset());
        }
    }
}
