using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using App.Quizzes;
using App.Screens2;
using App.Strings;
using Audio;
using Bindings;
using Core;
using Core2;
using Game;
using NumberWords;
using Puzzles;
using Grade = NumberWords.Grade;

namespace Quiz
{
#if ALTERNATIVE_CATALOGUES // names classes that exist nowhere; see README
    class CategoryCatalog : IGameCategoryProvider
    {
        private readonly Grade[] categories;
        public Grade[] GetCategories() {
            return categories;
        }

        public CategoryCatalog() {
            string[] strArray;
            // A missing licence is treated as an empty list of keys, so no grade is unlocked and
            // the catalogue is empty rather than failing.
            if (LicenseStore.GetCurrentLicense() != null) {
                strArray = LicenseStore.GetCurrentLicense().ReadStoredLicenseText();
            }
            else {
                strArray = new string[0];
            }

            List<Grade> list = new List<Grade>(5);
            // Each grade is added only when its key appears as a whole line of the stored licence
            // text, since Contains on the string array compares whole elements; the five grades
            // are unlocked independently.
            if (strArray.Contains(StringTable.Text780())) {
                list.Add(new Grade(StringTable.Text781(), new MasterTheme[] {
                    new MasterTheme(StringTable.Text722(), StringTable.Text719(),
                             new IDescribedItem[] {
                                 new PatternSet(),
                                 new TimerSet(),
                                 new IconSet(),
                                 new LayoutSet(),
                                 new StyleSet(),
                                 new ThemeSet(),
                                 new SoundSet(),
                                 new AdditionProblem(),
                                 new CatalogEntry(),
                                 new ShapeSet(),
                                 new ColorSet(),
                                 new TextSet()
                             }),
                    new MasterTheme(StringTable.Text782(), StringTable.Text783(),
                             new IDescribedItem[] {
                                 new EquationPuzzle(),
                                 new SetPuzzle(),
                                 new SequencePuzzle(),
                                 new MixedEquationPuzzle(),
                                 new FractionComparisonPuzzle(),
                                 new ArithmeticQuiz()
                             })
                }));
            }

            if (strArray.Contains(StringTable.Text784())) {
                list.Add(new Grade(StringTable.Text785(), new MasterTheme[] {
                    new MasterTheme(StringTable.Text725(), StringTable.Text719(),
                             new IDescribedItem[] {
                                 new LyBinder(),
                                 new LmmBinder(),
                                 new LmlBinder(),
                                 new LmMBinder(),
                                 new LmNBinder(),
                                 new LmnBinder()
                             }),
                    new MasterTheme(StringTable.Text786(), StringTable.Text727(),
                             new IDescribedItem[] {
                                 new ToolbarTextBinder(),
                                 new LnBinder(),
                                 new BannerTextBinder(),
                                 new GridTextBinder(),
                                 new CaptionTextBinder(),
                                 new ListTextBinder(),
                                 new LPBinder(),
                                 new LoBinder(),
                                 new LOBinder()
                             }),
                    new MasterTheme(StringTable.Text787(), StringTable.Text783(),
                             new IDescribedItem[] {
                                 new NumberSetPuzzle(),
                                 new DigitPuzzle(),
                                 new Puzzles.ComparisonPuzzle(),
                                 new PairSumPuzzle()
                             })
                }));
            }

            if (strArray.Contains(StringTable.Text788())) {
                list.Add(new Grade(StringTable.Text789(), new MasterTheme[] {
                    new MasterTheme(StringTable.Text730(), StringTable.Text719(),
                             new IDescribedItem[] {
                                 new ReminderTextBinder(),
                                 new WarningTextBinder(),
                                 new NoticeTextBinder(),
                                 new PromptTextBinder()
                             }),
                    new MasterTheme(StringTable.Text731(), StringTable.Text727(),
                             new IDescribedItem[] {
                                 new TooltipTextBinder(),
                                 new DialogTextBinder(),
                                 new MessageTextBinder(),
                                 new ButtonTextBinder()
                             }),
                    new MasterTheme(StringTable.Text790(), StringTable.Text783(),
                             new IDescribedItem[] {
                                 new FooterTextBinder(),
                                 new UserPreferences(),
                                 new NotificationSettings(),
                                 new SeriesQuestion()
                             })
                }));
            }

            if (strArray.Contains(StringTable.Text791())) {
                list.Add(new Grade(StringTable.Text792(), new MasterTheme[] {
                    new MasterTheme(StringTable.Text737(), StringTable.Text719(),
                             new IDescribedItem[] {
                                 new TitleTextBinder(),
                                 new HelpTextBinder(),
                                 new MenuTextBinder(),
                                 new StatusTextBinder()
                             }),
                    new MasterTheme(StringTable.Text738(), StringTable.Text727(),
                             new IDescribedItem[] {
                                 new ProductQuestion(),
                                 new TimesTableQuestion(),
                                 new ProductComparisonQuestion(),
                                 new LabelTextBinder()
                             }),
                    new MasterTheme(StringTable.Text793(), StringTable.Text783(),
                             new IDescribedItem[] {
                                 new ThemeSettings(),
                                 new RandomOrderQuestion(),
                                 new NearbyValueQuestion(),
                                 new ComparisonQuestion()
                             })
                }));
            }

            if (strArray.Contains(StringTable.Text794())) {
                list.Add(new Grade(StringTable.Text795(), new MasterTheme[] {
                    new MasterTheme(StringTable.Text796(), StringTable.Text797(),
                             new IDescribedItem[] {
                                 new NumberSequenceQuestion(),
                                 new IntervalExercise(),
                                 new ComparisonExercise()
                             }),
                    new MasterTheme(StringTable.Text798(), StringTable.Text799(),
                             new IDescribedItem[] {
                                 new PercentFractionExercise(),
                                 new MultipleChoiceExercise(),
                                 new PercentageExercise()
                             }),
                    new MasterTheme(StringTable.Text744(), StringTable.Text733(),
                             new IDescribedItem[] {
                                 new SummaryTextBinder(),
                                 new HintTextBinder(),
                                 new TimerTextBinder(),
                                 new ScoreTextBinder(),
                                 new PageTextBinder(),
                                 new ErrorTextBinder(),
                                 new ResultTextBinder()
                             })
                }));
            }

            // The result holds only unlocked grades, in the fixed order of the checks above; with
            // no stored licence it is an empty array, never null.
            categories = new Grade[list.Count];
            list.CopyTo(categories);
        }
    }
#endif
}

namespace Quiz
{
    class NumberWordsConverter : INumericLabel
    {
        public int Number() {
            return 12;
        }
        /// <summary>
        /// Writes a non-negative number as words, one group of three digits at a time: billions,
        /// millions, thousands, then the last three digits.
        /// </summary>
        public string Format(long p) {
            long q = p;
            StringBuilder r = new StringBuilder();
            // Numbers above 10^12, taken from Number(), are rejected before any text is built, so
            // the billions group never needs more than three digits.
            if (q > (long)Math.Pow(10.0, (double)(Number())))
                throw new ArgumentOutOfRangeException(string.Format(StringTable.Text643(), Number()));
            // s picks one three-digit group: (q % max) / min. For q = 1,234,567 the millions group
            // is (q % 10^9) / 10^6 = 1, the thousands group (q % 10^6) / 10^3 = 234, and the units
            // group (q % 1000) / 1 = 567.
            Func<long, long, int> s = (long min, long max) => (int)((q % max) / min);
            Func<long, long, long> t = (long min, long max) => (q % max) % min;
            long max_num = (long)Math.Pow(10.0, 12.0);
            long min_num = (long)Math.Pow(10.0, 9.0);
            int rem;
            if (q >= min_num && s(min_num, max_num) != 0) {
                rem = s(min_num, max_num);
                // A group value of 1 takes the fixed wording from the else branch instead of a
                // hundreds-based phrase followed by the group word; a zero group is skipped.
                if (rem > 1) {
                    r.Append(StringTable.Text1117());
                    AppendHundreds(r, rem);
                }
                else {
                    r.Append(StringTable.Text1118());
                }

                t(min_num, max_num);
                r.Append(StringTable.Text338());
            }

            max_num = (long)Math.Pow(10.0, 9.0);
            min_num = (long)Math.Pow(10.0, 6.0);
            if (q >= min_num && s(min_num, max_num) != 0) {
                rem = s(min_num, max_num);
                if (rem > 1) {
                    AppendHundreds(r, rem);
                    r.Append(StringTable.Text1119());
                }
                else {
                    r.Append(StringTable.Text1120());
                }

                t(min_num, max_num);
                r.Append(StringTable.Text338());
            }

            max_num = (long)Math.Pow(10.0, 6.0);
            min_num = (long)Math.Pow(10.0, 3.0);
            if (q >= min_num && s(min_num, max_num) != 0) {
                rem = s(min_num, max_num);
                if (rem > 1) {
                    AppendHundreds(r, rem);
                    r.Append(StringTable.Text1121());
                }
                else {
                    r.Append(StringTable.Text1122());
                }

                t(min_num, max_num);
                r.Append(StringTable.Text338());
            }

            max_num = (long)Math.Pow(10.0, 3.0);
            min_num = (long)Math.Pow(10.0, 0.0);
            if (q > min_num) {
                if (s(min_num, max_num) != 0) {
                    AppendHundreds(r, s(min_num, max_num));
                }
                else if (r.Length >= StringTable.Text338().Length) {
                    r.Length -= StringTable.Text338().Length;
                }
            }
            else if (q >= 0 && q <= 9) {
                r.Append(Units[q]);
            }

            return r.ToString();
        }

        /// <summary>
        /// Appends the words for a value of a three-digit group. It splits q into r hundreds and a
        /// remainder s of 0 to 99, and s into tens t and units u. For 347 that gives r = 3, s = 47,
        /// t = 4, u = 7.
        /// </summary>
        private void AppendHundreds(StringBuilder p, int q) {
            int r = q / 100;
            int s = q - r * 100;
            int t = s / 10;
            int u = s % 10;
            // The separator after the hundreds word is added only when tens or units follow, so
            // 300 gets no trailing separator.
            if (q >= 100) {
                p.Append(Hundreds[r]);
                if (q % 100 != 0) {
                    p.Append(StringTable.Text338());
                }
            }

            // Remainders 1 to 30 have their own entry in Units, and a remainder of 0 adds nothing.
            // Only above 30 are the words built from a tens word and a units word.
            if (s > 30) {
                p.Append(Tens[t]);
                if (s % 10 != 0) {
                    p.Append(StringTable.Text1123());
                    p.Append(Units[u]);
                }
            }
            else if (s != 0) {
                p.Append(Units[s]);
            }
        }

        /// <summary>
        /// Indexed directly by values from 0 to 30, so it must keep 31 entries in numeric order.
        /// </summary>
        private static readonly string[] Units = new string[] {
            StringTable.Text1124(), StringTable.Text1125(), StringTable.Text1126(), StringTable.Text1127(),
            StringTable.Text1128(), StringTable.Text1129(), StringTable.Text1130(), StringTable.Text1131(),
            StringTable.Text1132(), StringTable.Text1133(), StringTable.Text1134(), StringTable.Text1135(),
            StringTable.Text1136(), StringTable.Text1137(), StringTable.Text1138(), StringTable.Text1139(),
            StringTable.Text1140(), StringTable.Text1141(), StringTable.Text1142(), StringTable.Text1143(),
            StringTable.Text1144(), StringTable.Text1145(), StringTable.Text1146(), StringTable.Text1147(),
            StringTable.Text1148(), StringTable.Text1149(), StringTable.Text1150(), StringTable.Text1151(),
            StringTable.Text1152(), StringTable.Text1153(), StringTable.Text1154()
        };
        /// <summary>
        /// Indexed by the tens digit, 0 to 10. Entry 0 is never read, because this table is used
        /// only when the remainder is above 30.
        /// </summary>
        private static readonly string[] Tens = new string[] {
            StringTable.Text163(), StringTable.Text1134(), StringTable.Text1144(), StringTable.Text1154(),
            StringTable.Text1155(), StringTable.Text1156(), StringTable.Text1157(), StringTable.Text1158(),
            StringTable.Text1159(), StringTable.Text1160(), StringTable.Text1161()
        };
        /// <summary>
        /// Indexed by the hundreds digit.
        /// </summary>
        private static readonly string[] Hundreds = new string[] {
            StringTable.Text163(), StringTable.Text1161(), StringTable.Text1162(), StringTable.Text1163(),
            StringTable.Text1164(), StringTable.Text1165(), StringTable.Text1166(), StringTable.Text1167(),
            StringTable.Text1168(), StringTable.Text1169(), StringTable.Text1122()
        };
    }
}
namespace App.Quizzes
{
    /// <summary>
    /// Percentage exercise. A statement "Percent% of Amount is Answer" is shown, and the player
    /// says whether Answer is below, above or equal to the true value. Kind 0 means below, 1 above
    /// and 2 equal.
    /// </summary>
    class PercentageExercise : CoreNestedSelector, ICounter
    {
        private readonly Pattern aboveAction, belowAction, equalAction;
        private WeightedSelector kindSelector;
        private BoundedList<PercentProblem> recentProblems;
        public PercentageExercise() {
            category = StringTable.Text2508();
            leafName = StringTable.Text2509();
            // The three patterns are matched to answer buttons below; the order of the buttons
            // differs from the order of the patterns, so the labels must stay paired with the
            // right fields.
            Pattern[] patterns = ActionPicker.PickPatterns(3);
            aboveAction = patterns[0];
            belowAction = patterns[1];
            equalAction = patterns[2];
            range = new AdaptiveLevel(maximum, minimum);
            kindSelector = new WeightedSelector(3);
            ((Stopwatch<ActionContent>)this).SetTargetCount(RandomUtil.DefaultSize ?? 20);
            this.SetItems(new List<ActionItem>());
            this.Items().Add(new ActionItem(StringTable.Text1176(), belowAction));
            this.Items().Add(new ActionItem(StringTable.Text1177(), aboveAction));
            this.Items().Add(new ActionItem(StringTable.Text1178(), equalAction));
            // Remembers the last five problems. Equality compares only Percent and Amount, so the
            // same percent of the same amount is not asked again within five questions, whatever
            // the kind.
            recentProblems = new BoundedList<PercentProblem>(5);
        }
        public override void SetValue(int p) {
            if (((Stopwatch<ActionContent>)this).Model() == null)
                SetModel(new ActionContent());
            PercentProblem q;
            // Level 0 is easy and level 1 is medium; every other value is treated as hard.
            if (p == 0) {
                q = CreateEasyProblem();
            }
            else if (p == 1) {
                q = CreateMediumProblem();
            }
            else {
                q = CreateHardProblem();
            }

            // The expected answer action is set from Kind before the content is set, so the two
            // always describe the same problem.
            if (q.Kind == 1) {
                ((Stopwatch<ActionContent>)this).Model().Action(aboveAction);
            }
            else if (q.Kind == 0) {
                ((Stopwatch<ActionContent>)this).Model().Action(belowAction);
            }
            else {
                ((Stopwatch<ActionContent>)this).Model().Action(equalAction);
            }

            ((Stopwatch<ActionContent>)this).Model().Content(ExpressionFormatter.GetInstance().FormatDecimalRange(q.Percent, q.Amount, q.Answer));
        }
        /// <summary>
        /// Easy problems are always 10% of a multiple of 10 or 100, for example 10% of 700 = 70.
        /// </summary>
        private PercentProblem CreateEasyProblem() {
            PercentProblem p = default(PercentProblem);
            p.Percent = 10;
            p.Kind = kindSelector.Pick();
            // The loop draws again until the percent and amount pair is not among the recent ones.
            do {
                p = CompleteProblem(p, 1);
            }
            while (recentProblems.Contains(p));
            recentProblems.Add(p);
            return p;
        }
        /// <summary>
        /// Picks Amount as 1 to 9 times 10 or 100, so it is between 10 and 900, and keeps it only
        /// if it is divisible by q. This makes Percent% of Amount a whole number, for example 25%
        /// of 40 and 50% of 600.
        /// </summary>
        private PercentProblem CompleteProblem(PercentProblem p, int q) {
            int[] r = new int[2] { 10, 100 };
            int s;
            do {
                s = RandomUtil.GetRandom().Next(1, 10);
                p.Amount = s * RandomUtil.RandomItem(r);
            }
            while ((p.Amount % q != 0) || (p.Kind == 0 && p.ComputeResult() == 1));
            int t = p.ComputeResult();
            // Offset candidates for large amounts are 5% and 10% of the true value. For a true
            // value of 30 they are 1.5 and 3, and the cast in RandomOffset truncates them to 1 and
            // 3.
            decimal[] v = new decimal[2]
                {
                                                0.05m * t,
                                                0.1m * t
                };
            if (p.Kind == 0) {
                int u;
                // Redraws until the shown answer is positive and strictly under the true value,
                // with a non-zero offset.
                do {
                    u = RandomOffset(p.Amount, s, v);
                    p.Answer = t - u;
                }
                while (u == 0 || p.Answer <= 0 || t <= p.Answer);
            }
            else if (p.Kind == 1) {
                int w;
                // Redraws until the shown answer is strictly above the true value, with a non-zero
                // offset.
                do {
                    w = RandomOffset(p.Amount, s, v);
                    p.Answer = t + w;
                }
                while (w == 0 || p.Answer <= 0 || t >= p.Answer);
            }
            else {
                p.Answer = t;
            }

            return p;
        }
        /// <summary>
        /// For amounts under 100 the offset is between 1 and the multiplier q used for the amount,
        /// or between 1 and 9 when that multiplier is 1. Larger amounts use one of the
        /// percentage-based candidates in r. Random.Next excludes its upper bound.
        /// </summary>
        private int RandomOffset(int p, int q, decimal[] r) {
            int s;
            if (p < 100) {
                if (q > 1) {
                    s = RandomUtil.GetRandom().Next(1, q + 1);
                }
                else {
                    s = RandomUtil.GetRandom().Next(1, 10);
                }
            }
            else {
                s = (int)RandomUtil.RandomItem(r);
            }

            return s;
        }
        private PercentProblem CreateMediumProblem() {
            PercentProblem p;
            p = default(PercentProblem);
            p.Kind = kindSelector.Pick();
            do {
                int q;
                // Medium problems ask for 25% or 50% and require the amount to be divisible by 4
                // or by 2 to match.
                if (RandomUtil.NextBool()) {
                    p.Percent = 25;
                    q = 4;
                }
                else {
                    p.Percent = 50;
                    q = 2;
                }

                p = CompleteProblem(p, q);
            }
            while (recentProblems.Contains(p));
            recentProblems.Add(p);
            return p;
        }
        private PercentProblem CreateHardProblem() {
            PercentProblem p;
            p = default(PercentProblem);
            p.Kind = kindSelector.Pick();
            do {
                p = CompleteFixedProblem(p);
            }
            while (recentProblems.Contains(p) || p.Answer <= 0);
            recentProblems.Add(p);
            return p;
        }
        /// <summary>
        /// Hard problems use fixed amount lists that give whole results: 20% of 5 to 25 is 1 to 5,
        /// and 75% of 4 to 24 is 3 to 18. The offset is 1 to q - 1, so 1 to 4 for 20% and 1 to 3
        /// for 75%.
        /// </summary>
        private PercentProblem CompleteFixedProblem(PercentProblem p) {
            int q;
            if (RandomUtil.NextBool()) {
                q = 5;
                p.Percent = 20;
                p.Amount = RandomUtil.RandomItem(new int[] { 5, 10, 15, 20, 25 });
            }
            else {
                q = 4;
                p.Percent = 75;
                p.Amount = RandomUtil.RandomItem(new int[] { 4, 8, 16, 20, 24 });
            }

            int r = p.ComputeResult();
            int s = RandomUtil.GetRandom().Next(1, q);
            if (p.Kind == 0) {
                p.Answer = r - s;
            }
            else if (p.Kind == 1) {
                p.Answer = r + s;
            }
            else {
                p.Answer = r;
            }

            return p;
        }
        private struct PercentProblem {
            public int Percent;
            public int Amount;
            public int Answer;
            public int Kind;
            public int ComputeResult() {
                // Decimal arithmetic avoids floating-point rounding, and the cast truncates toward
                // zero. For example, 75% of 16 is 0.75 × 16 = 12.
                return (int)((decimal)Percent / 100.0m * Amount);
            }
            /// <summary>
            /// Hashes only Percent and Amount, to match Equals.
            /// </summary>
            public override int GetHashCode() {
                return (17 * 31 + Percent) * 31 + Amount;
            }
            public override bool Equals(object p) {
                if (!(p is PercentProblem)) {
                    return false;
                }
                PercentProblem q = (PercentProblem)p;
                return Percent == q.Percent && Amount == q.Amount;
            }
        }
    }
    /// <summary>
    /// Percent-to-fraction exercise. A fraction is shown and the player picks 25%, 50% or 75%.
    /// </summary>
    class PercentFractionExercise : ExerciseBase
    {
        private WeightedSelector choiceSelector;
        private int[] percentages;
        private Dictionary<int, KeyValuePair<int, int>> fractions;
        public PercentFractionExercise() {
            Category = StringTable.Text2510();
            Title2 = StringTable.Text2511();
            Pacer = new AdaptiveLevel(Stage, Tier);
            percentages = new int[3] { 25, 50, 75 };
            fractions = new Dictionary<int, KeyValuePair<int, int>>();
            fractions[25] = new KeyValuePair<int, int>(1, 4);
            fractions[50] = new KeyValuePair<int, int>(1, 2);
            fractions[75] = new KeyValuePair<int, int>(3, 4);
            // The buttons are shuffled once per instance. Each choice's id is its position after
            // the shuffle, and Duration(q) stores that same position as the correct answer.
            RandomUtil.Shuffle(percentages);
            for (int p = 0; p < percentages.Length; p++) {
                ((ChoiceGroup)this).Choices().Add(new global::Core2.Choice(percentages[p] + StringTable.Text1180(), p));
            }

            choiceSelector = new WeightedSelector(percentages.Length);
        }
        public override void SetValue(int p) {
            TweenSettings oldProblem = ((Stopwatch<TweenSettings>)this).Model();
            // Builds questions until the new one is a different object from the previous one. Each
            // builder returns a new object, so one pass normally suffices.
            do {
                if (p == 0) {
                    SetModel(CreateEasyQuestion());
                    ((Stopwatch<TweenSettings>)this).Model().Scale(10.0f);
                    SetMaximum(4.0f);
                }
                else if (p == 1) {
                    SetModel(CreateMediumQuestion());
                    ((Stopwatch<TweenSettings>)this).Model().Scale(7.0f);
                    SetMaximum(4.0f);
                }
                else {
                    SetModel(CreateHardQuestion());
                    ((Stopwatch<TweenSettings>)this).Model().Scale(6.0f);
                    SetMaximum(3.0f);
                }
            }
            while (oldProblem == ((Stopwatch<TweenSettings>)this).Model());
            // Only the first question of a run gets the extra scale call.
            if (FirstRun) {
                ((Stopwatch<TweenSettings>)this).Model().Scale(0.5f);
                FirstRun = false;
            }
        }
        private TweenSettings CreateEasyQuestion() {
            TweenSettings p = new TweenSettings();
            p.Ease(Deck.Next());
            p.Delay(RandomUtil.GetRandom().Next(0, 3));
            int q = choiceSelector.Pick();
            // The base fraction is scaled by num so that the same percentage appears in different
            // forms. 3/4 with num = 3 becomes 9/12. num is 1 to 2 when easy, 2 to 3 when medium
            // and 2 to 4 when hard, because Random.Next excludes its upper bound.
            KeyValuePair<int, int> keyValuePair = fractions[percentages[q]];
            int num = RandomUtil.GetRandom().Next(1, 3);
            p.Duration(q);
            p.Content(ExpressionFormatter.GetInstance().FormatIndexed(keyValuePair.Key * num, keyValuePair.Value * num));
            return p;
        }
        private TweenSettings CreateMediumQuestion() {
            TweenSettings p = new TweenSettings();
            p.Ease(Deck.Next());
            p.Delay(RandomUtil.GetRandom().Next(0, 3));
            int q = choiceSelector.Pick();
            KeyValuePair<int, int> keyValuePair = fractions[percentages[q]];
            int num = RandomUtil.GetRandom().Next(2, 4);
            p.Duration(q);
            p.Content(ExpressionFormatter.GetInstance().FormatIndexed(keyValuePair.Key * num, keyValuePair.Value * num));
            return p;
        }
        private TweenSettings CreateHardQuestion() {
            TweenSettings p = new TweenSettings();
            p.Ease(Deck.Next());
            p.Delay(RandomUtil.GetRandom().Next(0, 3));
            int q = choiceSelector.Pick();
            KeyValuePair<int, int> keyValuePair = fractions[percentages[q]];
            int num = RandomUtil.GetRandom().Next(2, 5);
            p.Duration(q);
            p.Content(ExpressionFormatter.GetInstance().FormatIndexed(keyValuePair.Key * num, keyValuePair.Value * num));
            return p;
        }

    }
    /// <summary>
    /// Multiple choice: find a given percent of a number. Exactly one answer is correct, and the
    /// wrong ones differ from it by ±1 to ±3.
    /// </summary>
    class MultipleChoiceExercise : CoreGridSelector, ICounter
    {
        private BoundedList<string> recentTexts;

        public MultipleChoiceExercise() {
            category = StringTable.Text2512();
            leafName = StringTable.Text2513();
            recentTexts = new BoundedList<string>(5);
            range = new AdaptiveLevel(maximum, minimum);
        }

        public override void SetValue(int p) {
            Func<QuizContent> m;
            if (p == 0) {
                m = CreateEasyContent;
            }
            else if (p == 1) {
                m = CreateMediumContent;
            }
            else {
                m = CreateHardContent;
            }

            // Redraws until the question text differs, ignoring case, from the last five shown.
            do {
                SetModel(m());
            }
            while (recentTexts.Contains(((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(), StringComparer.OrdinalIgnoreCase));
            recentTexts.Add(((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content());
        }

        private QuizContent CreateEasyContent() {
            QuizContent p = new QuizContent();
            // Always a percent of 100, so the answer equals the percent. For example, 37% of 100 =
            // 37. The percent is from 4 to 100; starting at 4 keeps result - 3 positive.
            decimal percent = RandomUtil.GetRandom().Next(4, 101);
            int result_num = (int)(percent / 100.0m * 100);
            p.Content(ExpressionFormatter.GetInstance().FormatDecimal(percent, 100));
            p.Content().Add(new Answer(result_num.ToString(), true));

            int[] multipleArr = new int[6] { -1, 1, -2, 2, -3, 3 };
            // max is 4 or 5, so 3 or 4 wrong answers are added, taken from the offsets in order:
            // -1, +1, -2, +2.
            int max = RandomUtil.GetRandom().Next(4, 6);
            for (int i = 0, mptr = 0; (i < max - 1 && mptr < multipleArr.Length); i++, mptr++) {
                p.Content().Add(new Answer((result_num + multipleArr[mptr]).ToString(), false));
            }

            // Shuffled so that the correct answer is not always first.
            RandomUtil.Shuffle(p.Content());
            return p;
        }
        private QuizContent CreateMediumContent() {
            QuizContent newBox = new QuizContent();
            // arr and kv are parallel. 50% uses 1/2, 200% uses 2/1 and 300% uses 3/1, and both are
            // indexed by the same index.
            decimal[] arr = new decimal[] { 50, 200, 300 };
            KeyValuePair<int, int>[] kv = new KeyValuePair<int, int>[] {    //Key - numerator, Value - denominator
                new KeyValuePair<int, int>(1, 2),
                new KeyValuePair<int, int>(2, 1),
                new KeyValuePair<int, int>(3, 1),
            };
            int index = RandomUtil.GetRandom().Next(0, arr.Length);
            decimal percent = arr[index];
            KeyValuePair<int, int> div = kv[index];
            int control_length = RandomUtil.GetRandom().Next(10, 50);
            // The base number is made a multiple of the denominator so that the result is whole.
            // For 50% with control_length = 12, the question is 50% of 24 and the answer is 12.
            // For 300% it is 300% of 12, with answer 36.
            int multiple_denominator = control_length * div.Value;
            int multiple_numerator = control_length * div.Key;
            newBox.Content(ExpressionFormatter.GetInstance().FormatDecimal(percent, multiple_denominator));
            newBox.Content().Add(new Answer(multiple_numerator.ToString(), true));
            int[] multipleArr = new int[] { -1, 1, -2, 2, -3, 3 };
            int max = RandomUtil.GetRandom().Next(4, 6);
            for (int i = 0, mptr = 0; (i < max - 1 && mptr < multipleArr.Length); i++, mptr++) {
                newBox.Content().Add(new Answer((multiple_numerator + multipleArr[mptr]).ToString(), false));
            }

            RandomUtil.Shuffle(newBox.Content());
            return newBox;
        }
        private QuizContent CreateHardContent() {
            QuizContent result = new QuizContent();
            // Same method for 25%, 50% and 75%. With control_length = 5 and 3/4, the question is
            // 75% of 20 and the answer is 15. control_length starts at 2, so the smallest answer,
            // 2, stays above 0 only for ±1; larger offsets can give 0 or negative wrong answers.
            decimal[] arr = new decimal[] { 25, 50, 75 };
            KeyValuePair<int, int>[] kv = new KeyValuePair<int, int>[] {    //Key - numerator, Value - denominator
                new KeyValuePair<int, int>(1, 4),
                new KeyValuePair<int, int>(1, 2),
                new KeyValuePair<int, int>(3, 4),
            };
            int index = RandomUtil.GetRandom().Next(0, arr.Length);
            decimal percent = arr[index];
            KeyValuePair<int, int> fraction = kv[index];
            int control_length = RandomUtil.GetRandom().Next(2, 20);
            int multiple_denominator = control_length * fraction.Value;
            int multiple_numerator = control_length * fraction.Key;
            result.Content(ExpressionFormatter.GetInstance().FormatDecimal(percent, multiple_denominator));
            result.Content().Add(new Answer(multiple_numerator.ToString(), true));
            int[] multiples = new int[6] { -1, 1, -2, 2, -3, 3 };
            int length = RandomUtil.GetRandom().Next(4, 6);
            for (int i = 0, mptr = 0; (i < length - 1 && mptr < multiples.Length); i++, mptr++) {
                result.Content().Add(new Answer((multiple_numerator + multiples[mptr]).ToString(), false));
            }

            RandomUtil.Shuffle(result.Content());
            return result;
        }
    }

    /// <summary>
    /// Comparison exercise: an inequality between two numbers is shown, with the numbers from -10
    /// to -1 when easy, -20 to -1 when medium, or one negative and one positive when hard. Easier
    /// levels get longer time limits.
    /// </summary>
    class ComparisonExercise : TimedExerciseBase, ICounter
    {
        private BoundedList<string> recentTexts;
        public ComparisonExercise() {
            Category = StringTable.Text2514();
            Title4 = StringTable.Text2515();
            Pacer = new AdaptiveLevel(Stage, Tier);
            Hint = ExpressionFormatter.GetInstance().betweenStart;
            Explanation = ExpressionFormatter.GetInstance().betweenEnd;
            recentTexts = new BoundedList<string>(5);
        }
        public override void SetValue(int p) {
            Func<Placement> ptr;
            if (p == 0) {
                ptr = CreateEasyPlacement;
                ((Question)this).Model(Question.LongLimit);
            }
            else if (p == 1) {
                ptr = CreateMediumPlacement;
                ((Question)this).Model(Question.MediumLimit);
            }
            else {
                ptr = CreateHardPlacement;
                ((Question)this).Model(Question.ShortLimit);
            }

            do {
                SetModel(Model(ptr));
            }
            while (((Stopwatch<Placement>)this).Model() == null || recentTexts.Contains(((ContentItem)((Stopwatch<Placement>)this).Model()).Content(), StringComparer.OrdinalIgnoreCase));
            if (((Stopwatch<Placement>)this).Model() != null) {
                recentTexts.Add(((ContentItem)((Stopwatch<Placement>)this).Model()).Content());
            }
        }
        private Placement CreateEasyPlacement() {
            Placement box = new Placement();
            // 0 selects a "less than" statement and 1 a "greater than" statement.
            int symbol_jundge = RandomUtil.GetRandom().Next(0, 2);
            if (RandomUtil.NextBool()) {
                box.Position = Layout.Wide;
                int v1, v2;
                do {
                    v1 = RandomUtil.GetRandom().Next(-10, 0);
                    v2 = RandomUtil.GetRandom().Next(-10, 0);
                }
                while (symbol_jundge == 0 ? v1 >= v2 : (symbol_jundge == 1 && v1 <= v2));

                if (symbol_jundge == 0) {
                    box.Content(FormatLess(v1, v2));
                }
                else {
                    box.Content(FormatGreater(v1, v2));
                }
            }
            else {
                box.Position = Layout.Stacked;
                int v3, v4;
                do {
                    v3 = RandomUtil.GetRandom().Next(-10, 0);
                    v4 = RandomUtil.GetRandom().Next(-10, 0);
                }
                while (symbol_jundge == 0 ? v3 < v4 : (symbol_jundge == 1 && v3 > v4));

                if (symbol_jundge == 0) {
                    box.Content(FormatLess(v3, v4));
                }
                else {
                    box.Content(FormatGreater(v3, v4));
                }
            }

            return box;
        }
        private Placement CreateMediumPlacement() {
            Placement newBox = new Placement();
            int at = RandomUtil.GetRandom().Next(0, 2);
            if (RandomUtil.NextBool()) {
                newBox.Position = Layout.Wide;
                int v1, v2;
                do {
                    v1 = RandomUtil.GetRandom().Next(-20, 0);
                    v2 = RandomUtil.GetRandom().Next(-20, 0);
                }
                while (at == 0 ? v1 >= v2 : (at == 1 && v1 <= v2));
                if (at == 0) {
                    newBox.Content(FormatLess(v1, v2));
                }
                else {
                    newBox.Content(FormatGreater(v1, v2));
                }
            }
            else {
                newBox.Position = Layout.Stacked;
                int v3, v4;
                do {
                    v3 = RandomUtil.GetRandom().Next(-20, 0);
                    v4 = RandomUtil.GetRandom().Next(-20, 0);
                }
                while (at == 0 ? v3 < v4 : (at == 1 && v3 > v4));

                if (at == 0) {
                    newBox.Content(FormatLess(v3, v4));
                }
                else {
                    newBox.Content(FormatGreater(v3, v4));
                }
            }

            return newBox;
        }
        private Placement CreateHardPlacement() {
            Placement newBox = new Placement();
            // v1 is always negative (-20 to -1) and v2 always positive (1 to 19), so which one is
            // larger is known without checking.
            int v1 = RandomUtil.GetRandom().Next(-20, 0);
            int v2 = RandomUtil.GetRandom().Next(1, 20);
            bool symbol = RandomUtil.NextBool();
            bool layout = RandomUtil.NextBool();
            // The layout follows symbol. The separate layout flag decides only the operand order
            // and which comparison is written.
            newBox.Position = symbol ? Layout.Wide : Layout.Stacked;
            if (!layout && symbol) {
                newBox.Content(FormatLess(v1, v2));
            }
            else if (!layout && !symbol) {
                newBox.Content(FormatGreater(v1, v2));
            }
            else if (layout && symbol) {
                newBox.Content(FormatGreater(v2, v1));
            }
            else {
                newBox.Content(FormatLess(v2, v1));
            }

            return newBox;
        }
        protected string FormatGreater(int x1, int x2) {
            return string.Format(StringTable.Text1185(), x1, x2);
        }
        protected string FormatLess(int x1, int x2) {
            return string.Format(StringTable.Text1186(), x1, x2);
        }
    }
    /// <summary>
    /// Interval placement: the number line is cut into consecutive intervals, and the player sorts
    /// a number into the one that holds it.
    /// </summary>
    class IntervalExercise : CoreBasketSelector
    {
        private BoundedList<string> recentTexts;
        private int[,] bounds;
        private WeightedSelector intervalSelector;
        public IntervalExercise() {
            category = StringTable.Text2516();
            leafName = StringTable.Text2517();
            recentTexts = new BoundedList<string>(5);
            // num is 3 or 4, which gives num + 1 intervals. The first is open below and the last
            // open above, and int.MinValue and int.MaxValue mark those open ends.
            int num = RandomUtil.GetRandom().Next(3, 5);
            bounds = new int[num + 1, 2];
            int v1 = RandomUtil.GetRandom().Next(-50, -29);
            bounds[0, 0] = int.MinValue;
            bounds[0, 1] = v1;
            int v2;
            // Each inner interval starts where the previous one ends and is 7 to 9 wide. With v1 =
            // -40 and widths 8 and 7, the intervals are up to -40, -40 to -32, -32 to -25, and
            // from -25 up.
            for (int i = 1; i < num + 1; i++) {
                v2 = RandomUtil.GetRandom().Next(7, 10);
                bounds[i, 0] = bounds[i - 1, 1];
                if (i != num) {
                    bounds[i, 1] = bounds[i, 0] + v2;
                }
                else {
                    bounds[i, 1] = int.MaxValue;
                }
            }

            SetCorrectIndex(5);
            // Every row of bounds falls into one of the three cases below, so item is always
            // replaced before it is added.
            string item = StringTable.Text163();
            for (int i = 0; i < bounds.GetLength(0); i++) {
                if (bounds[i, 0] != int.MinValue && bounds[i, 1] != int.MaxValue) {
                    item = ExpressionFormatter.GetInstance().FormatSpanAlt(bounds[i, 0], bounds[i, 1]);
                }
                else if (bounds[i, 0] == int.MinValue) {
                    item = ExpressionFormatter.GetInstance().FormatSingle(bounds[i, 1]);
                }
                else if (bounds[i, 1] == int.MaxValue) {
                    item = ExpressionFormatter.GetInstance().FormatCount(bounds[i, 0]);
                }

                this.Choices().Add(new global::Core.Choice(item));
            }

            // Each choice index matches a row of bounds, which CreateAnswer relies on.
            intervalSelector = new WeightedSelector(this.Choices().Count);
        }
        public override void SetValue(int p) {
            do {
                SetModel(CreateAnswer());
            }
            while (recentTexts.Contains(((ContentItem)((Stopwatch<ChoiceAnswer>)this).Model()).Content()));
            recentTexts.Add(((ContentItem)((Stopwatch<ChoiceAnswer>)this).Model()).Content());
        }
        /// <summary>
        /// Draws a number inside the chosen interval. Lower bounds are excluded by the increment,
        /// and upper bounds by Random.Next, so a shared boundary value belongs to neither
        /// neighbour. Open ends are cut to 20 past the finite bound; with upper bound -40 the
        /// number is from -60 to -41.
        /// </summary>
        private ChoiceAnswer CreateAnswer() {
            ChoiceAnswer box = new ChoiceAnswer();
            int index = intervalSelector.Pick();
            int v1 = bounds[index, 0];
            if (v1 == int.MinValue) {
                v1 = bounds[index, 1] - 20;
            }
            else {
                v1++;
            }

            int v2 = bounds[index, 1];
            if (v2 == int.MaxValue) {
                v2 = bounds[index, 0] + 20;
            }

            box.Content(RandomUtil.GetRandom().Next(v1, v2).ToString());
            box.Index(index);
            return box;
        }
    }
}
