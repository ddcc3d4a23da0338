using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using App.Strings;

namespace NumberWords
{
	/// <summary>
	/// Supplies the exercise captions for this language. The connective words are set in the
	/// constructor, and the number speller is set as rootNode.
	/// </summary>
	internal class TurkishWordFormatter : Core2.ExpressionFormatter
	{
        public TurkishWordFormatter() { betweenStart = StringTable.Text745(); betweenEnd = StringTable.Text746(); rangeLow = StringTable.Text747(); rangeHigh = StringTable.Text748(); notEqualSymbol = StringTable.Text749(); andWord = StringTable.Text750(); orWord = StringTable.Text751(); notWord = StringTable.Text752(); existsWord = StringTable.Text753(); rootNode = new TurkishNumberSpeller(); }
        /// <summary>
        /// The format arguments are passed in reverse order: second is {0} and first is {1}.
        /// PairIntegerFormatter uses the same template and the same order.
        /// </summary>
        public override string FormatIndexed(int first, int second) { return string.Format(StringTable.Text754(), second, first); }
        public override string FormatSpanAlt(int first, int second) { return string.Format(StringTable.Text755(), first, second); }
        public override string FormatPair(Core2.Fraction first, Core2.Fraction second) { return string.Format(StringTable.Text756()); }
        public override string FormatRange(IntRange range) { return range.ToString(); }
        /// <summary>
        /// The second value is passed through FormatDigits before formatting, and the first is used
        /// as is. StringFormatterWithArgs builds the same text.
        /// </summary>
        public override string FormatEqual(int first, int second) { return string.Format(StringTable.Text757(), first, Core2.RandomUtil.FormatDigits(second)); }
        /// <summary>
        /// Each range here encodes one place digit, not an interval. high chooses the prefix (0, 1
        /// or 2) and low is the digit appended after it. Any other high throws. Text758 separates
        /// the three parts, with none after the last.
        /// </summary>
        public override string FormatRanges(IntRange first, IntRange second, IntRange third) { Func<StringBuilder, IntRange, StringBuilder> appendPrefixed = (builder, range) => { switch (range.high) { case 0: builder.Append(StringTable.Text1564()).Append(range.low); break; case 1: builder.Append(StringTable.Text1565()).Append(range.low); break; case 2: builder.Append(StringTable.Text1566()).Append(range.low); break; default: throw new ArgumentOutOfRangeException("range"); } return builder; }; var text = new StringBuilder(); appendPrefixed(text, first).Append(StringTable.Text758()); appendPrefixed(text, second).Append(StringTable.Text758()); appendPrefixed(text, third); return text.ToString(); }
        public override string FormatAtMost(int first, int second) { return string.Format(StringTable.Text759(), first, second); }
        public override string FormatLessThan(int first, int second) { return string.Format(StringTable.Text760(), first, second); }
        public override string FormatInRange(int first, int second, int third) { return string.Format(StringTable.Text761(), first, second, third); }
        public override string FormatGreaterThan(int first, int second) { return string.Format(StringTable.Text762(), first, second); }
        public override string FormatOutOfRange(int first, int second, int third) { return string.Format(StringTable.Text763(), first, second, third); }
        public override string FormatAtLeast(int first, int second) { return string.Format(StringTable.Text764(), first, second); }
        /// <summary>
        /// unit must be 0 to 6 and maps to Text765 through Text771. OrdinalSuffixFormatter maps the
        /// same strings from 1 to 7, because its table starts with Text163.
        /// </summary>
        public override string FormatSpan(int amount, int unit) { string unitName; switch (unit) { case 0: unitName = StringTable.Text765(); break; case 1: unitName = StringTable.Text766(); break; case 2: unitName = StringTable.Text767(); break; case 3: unitName = StringTable.Text768(); break; case 4: unitName = StringTable.Text769(); break; case 5: unitName = StringTable.Text770(); break; case 6: unitName = StringTable.Text771(); break; default: throw new ArgumentOutOfRangeException("unit"); } return string.Format(StringTable.Text772(), amount, unitName); }
        public override string FormatSingle(int value) { return string.Format(StringTable.Text773(), value); }
        public override string FormatCount(int value) { return string.Format(StringTable.Text774(), value); }
        public override string FormatDecimalRange(decimal first, decimal second, decimal third) { return string.Format(StringTable.Text775(), first, second, third); }
        /// <summary>
        /// The arguments are reversed here too: second is {0}. PairDecimalFormatter uses the same
        /// template in the same order.
        /// </summary>
        public override string FormatDecimal(decimal first, decimal second) { return string.Format(StringTable.Text776(), second, first); }
        public override string FormatNotEqual(int first, int second) { return string.Format(StringTable.Text777(), first, second); }
        /// <summary>
        /// The value is turned into its digit string first, so the template receives text rather
        /// than a long.
        /// </summary>
        public override string FormatLong(long value) { string digits = Core2.RandomUtil.FormatDigits(value); return string.Format(StringTable.Text778(), digits); }
        public override string FormatText(string text) { return string.Format(StringTable.Text779(), text); }
    }
#if ALTERNATIVE_CATALOGUES // names classes that exist nowhere; see README
    /// <summary>
    /// Builds the list of grades the current licence unlocks, once, at construction. Each grade is
    /// added only if its key string appears in the stored licence text.
    /// </summary>
    internal class CultureBundleRegistry : Core2.IGameCategoryProvider
    {
        private readonly Grade[] categories;
        public CultureBundleRegistry()
        {
            // With no current licence the list is empty, so no grade is added and GetCategories
            // returns a zero-length array. GetCurrentLicense is called twice, once for the null
            // test and once to read the text.
            string[] licensed = Audio.LicenseStore.GetCurrentLicense() != null ? Audio.LicenseStore.GetCurrentLicense().ReadStoredLicenseText() : new string[0];
            // There are at most five grades. The capacity matches the number of checks below.
            var grades = new List<Grade>(5);
            // Grade order in the result follows the order of these checks, not the order of the
            // licence text. Every item is constructed here, eagerly, even if it is never shown.
            if (licensed.Contains(StringTable.Text780())) grades.Add(new Grade(StringTable.Text781(), new MasterTheme[] { new MasterTheme(StringTable.Text722(), StringTable.Text719(), new IDescribedItem[] { new App.Screens2.PatternSet(), new App.Screens2.TimerSet(), new App.Screens2.IconSet(), new App.Screens2.LayoutSet(), new App.Screens2.StyleSet(), new App.Screens2.ThemeSet(), new App.Screens2.SoundSet(), new Puzzles.AdditionProblem(), new Bindings.CatalogEntry(), new App.Screens2.ShapeSet(), new App.Screens2.ColorSet(), new App.Screens2.TextSet(), }), new MasterTheme(StringTable.Text782(), StringTable.Text783(), new IDescribedItem[] { new Puzzles.EquationPuzzle(), new Puzzles.SetPuzzle(), new Puzzles.SequencePuzzle(), new Puzzles.MixedEquationPuzzle(), new Puzzles.FractionComparisonPuzzle(), new Puzzles.ArithmeticQuiz(), }), }));
            if (licensed.Contains(StringTable.Text784())) grades.Add(new Grade(StringTable.Text785(), new MasterTheme[] { new MasterTheme(StringTable.Text725(), StringTable.Text719(), new IDescribedItem[] { new Bindings.LmmBinder(), new Bindings.LmlBinder(), new Bindings.LmMBinder(), new Bindings.LmNBinder(), new Bindings.LmnBinder(), }), new MasterTheme(StringTable.Text786(), StringTable.Text727(), new IDescribedItem[] { new Bindings.ToolbarTextBinder(), new Bindings.LnBinder(), new Bindings.BannerTextBinder(), new Bindings.GridTextBinder(), new Bindings.CaptionTextBinder(), new Bindings.ListTextBinder(), new Bindings.LPBinder(), new Bindings.LoBinder(), new Bindings.LOBinder(), }), new MasterTheme(StringTable.Text787(), StringTable.Text783(), new IDescribedItem[] { new Puzzles.NumberSetPuzzle(), new Puzzles.DigitPuzzle(), new Puzzles.ComparisonPuzzle(), new Puzzles.PairSumPuzzle(), }), }));
            if (licensed.Contains(StringTable.Text788())) grades.Add(new Grade(StringTable.Text789(), new MasterTheme[] { new MasterTheme(StringTable.Text730(), StringTable.Text719(), new IDescribedItem[] { new Bindings.WarningTextBinder(), new Bindings.NoticeTextBinder(), new Bindings.PromptTextBinder(), }), new MasterTheme(StringTable.Text731(), StringTable.Text727(), new IDescribedItem[] { new Bindings.DialogTextBinder(), new Bindings.MessageTextBinder(), new App.Screens.ButtonTextResources(), }), new MasterTheme(StringTable.Text790(), StringTable.Text783(), new IDescribedItem[] { new App.Screens2.UserPreferences(), new App.Screens2.NotificationSettings(), new Puzzles.SeriesQuestion(), }), }));
            if (licensed.Contains(StringTable.Text791())) grades.Add(new Grade(StringTable.Text792(), new MasterTheme[] { new MasterTheme(StringTable.Text737(), StringTable.Text719(), new IDescribedItem[] { new Bindings.HelpTextBinder(), new Bindings.MenuTextBinder(), new Bindings.StatusTextBinder(), }), new MasterTheme(StringTable.Text738(), StringTable.Text727(), new IDescribedItem[] { new App.MathQuiz.ProductQuestion(), new App.Quizzes.TimesTableQuestion(), new Puzzles.ProductComparisonQuestion(), }), new MasterTheme(StringTable.Text793(), StringTable.Text783(), new IDescribedItem[] { new App.Quizzes.RandomOrderQuestion(), new App.Quizzes.NearbyValueQuestion(), new App.MathQuiz.ComparisonQuestion(), }), }));
            if (licensed.Contains(StringTable.Text794())) grades.Add(new Grade(StringTable.Text795(), new MasterTheme[] { new MasterTheme(StringTable.Text796(), StringTable.Text797(), new IDescribedItem[] { new App.Quizzes.NumberSequenceQuestion(), new App.Quizzes.IntervalExercise(), new App.Quizzes.ComparisonExercise(), }), new MasterTheme(StringTable.Text798(), StringTable.Text799(), new IDescribedItem[] { new App.Quizzes.PercentFractionExercise(), new App.Quizzes.MultipleChoiceExercise(), new App.Quizzes.PercentageExercise(), }), }));
            // Copies into a fixed array so the result's length equals the number of unlocked
            // grades.
            categories = new Grade[grades.Count];
            grades.CopyTo(categories);
        }
        /// <summary>
        /// Every call returns the same array instance, so a caller that changes an element changes
        /// it for all callers.
        /// </summary>
        public Grade[] GetCategories() { return categories; }
    }
#endif
    /// <summary>
    /// Spells a non-negative number of up to twelve digits in words. It works in groups of three
    /// (billions, millions, thousands, units), and each group goes through AppendHundreds.
    /// </summary>
    internal class TurkishNumberSpeller : Core2.INumericLabel
    {
        /// <summary>
        /// Indexed by a digit from 0 to 9. Both Format and AppendHundreds rely on exactly ten
        /// entries.
        /// </summary>
        private readonly string[] ones = new[] { StringTable.Text804(), StringTable.Text805(), StringTable.Text806(), StringTable.Text807(), StringTable.Text808(), StringTable.Text809(), StringTable.Text810(), StringTable.Text811(), StringTable.Text812(), StringTable.Text813() };
        /// <summary>
        /// Indexed by the tens digit. Entry 0 is only reached when rest &gt;= 10, so it is never
        /// read by AppendHundreds.
        /// </summary>
        private readonly string[] tens = new[] { StringTable.Text163(), StringTable.Text814(), StringTable.Text815(), StringTable.Text816(), StringTable.Text817(), StringTable.Text818(), StringTable.Text819(), StringTable.Text820(), StringTable.Text821(), StringTable.Text822() };
        /// <summary>
        /// This is the largest decimal exponent Format accepts. Format compares against
        /// 10^Number().
        /// </summary>
        public int Number() { return 12; }
        public string Format(long value)
        {
            var sb = new StringBuilder();
            // Value is checked against 10^Number() = 10^12. The comparison is strict, so 10^12
            // itself passes the check, and negative values are not rejected here.
            if (value > (long)Math.Pow(10, Number())) throw new ArgumentOutOfRangeException(string.Format(StringTable.Text643(), Number()));
            // This takes one three-digit group: (value % modulo) / divisor. For 2,345,678 with
            // divisor 10^3 and modulo 10^6 it gives 345. The result always fits an int because it
            // is below 1000.
            Func<long, long, int> chunk = (divisor, modulo) => (int)((value % modulo) / divisor);
            // Math.Pow returns a double. Powers of ten up to 10^12 are exact in a double, so the
            // cast to long loses nothing.
            long upper = (long)Math.Pow(10, 12), lower = (long)Math.Pow(10, 9);
            // Each group is written only when value reaches that group's lower bound and the
            // group itself is not zero. The billions group is the one at 10^9 up to 10^12.
            if (value >= lower && chunk(lower, upper) != 0) { AppendHundreds(sb, chunk(lower, upper)); sb.Append(' ').Append(StringTable.Text800()).Append(' '); sb.Append(' '); }
            // The bounds are reassigned before each group, so the chunk lambda always reads the
            // current pair. The groups must run from highest to lowest, because they append to sb
            // in reading order.
            upper = (long)Math.Pow(10, 9); lower = (long)Math.Pow(10, 6);
            if (value >= lower && chunk(lower, upper) != 0) { AppendHundreds(sb, chunk(lower, upper)); sb.Append(' ').Append(StringTable.Text801()).Append(' '); sb.Append(' '); }
            upper = (long)Math.Pow(10, 6); lower = (long)Math.Pow(10, 3);
            // The thousands group is followed by one space. Billions and millions each get two.
            if (value >= lower && chunk(lower, upper) != 0) { AppendHundreds(sb, chunk(lower, upper)); sb.Append(' ').Append(StringTable.Text802()).Append(' '); }
            // Worked example for 2,500: the thousands group gives chunk = 2, which writes ones[2],
            // the thousands word, and a space. The units group then gives chunk = 500.
            upper = (long)Math.Pow(10, 3); lower = (long)Math.Pow(10, 0);
            // Values of 0 and 1 are not greater than the lower bound of 1, so they fall through to
            // ones[value]. A negative value matches neither branch and produces an empty string.
            if (value > lower) AppendHundreds(sb, chunk(lower, upper));
            else if (value <= 9 && value >= 0) sb.Append(ones[value]);
            return sb.ToString();
        }
        /// <summary>
        /// Spells 0 to 999 from the ones and tens tables. The digit word is written before the
        /// hundred word only when hundreds &gt; 1, so 100 reads as the hundred word alone. Example:
        /// 345 gives ones[3], the hundred word, tens[4], ones[5]. When rest &lt; 10,
        /// ones[onesDigit] is appended only when it is not zero, so 300 ends with the hundred word.
        /// </summary>
        private void AppendHundreds(StringBuilder sb, int number) { int hundreds = number / 100, rest = number - hundreds * 100, tensDigit = rest / 10, onesDigit = rest % 10; if (number >= 100) { if (hundreds > 1) { sb.Append(ones[hundreds]); sb.Append(' '); } sb.Append(StringTable.Text803()); sb.Append(' '); } if (rest >= 10) { sb.Append(tens[tensDigit]); if (onesDigit != 0) { sb.Append(' '); sb.Append(ones[onesDigit]); } } else if (onesDigit != 0) { sb.Append(ones[onesDigit]); } }
    }
}

namespace Game
{
    internal class TripleDecimalFormatter : Quiz.CoinProblemGenerator { protected override string FormatProblem(decimal first, decimal second, int count) { return string.Format(StringTable.Text775(), first, second, count); } }
    internal class PairDecimalFormatter : Quiz.PercentageQuiz { protected override string FormatValues(decimal first, decimal second) { return string.Format(StringTable.Text776(), second, first); } }
    internal class PairIntegerFormatter : Quiz.FractionQuiz { protected override string FormatFraction(int first, int second) { return string.Format(StringTable.Text754(), second, first); } }
    /// <summary>
    /// Each factory maps exactly three phases to a variant, and any other phase throws
    /// LookupException. A new variant instance is created on every call.
    /// </summary>
    internal class DecimalCaseResolver : Quiz.ProblemFactory { public DecimalCaseResolver() { name = StringTable.Text1567(); } public override Core.ITimedItem Resolve(Core.Phase phase) { switch (phase) { case Core.Phase.Paused: return new PairDecimalFormatter(); case Core.Phase.Resumed: return new PairIntegerFormatter(); case Core.Phase.Completed: return new TripleDecimalFormatter(); default: throw new Core2.LookupException(phase); } } }
    internal class IntegerCaseFormatter : Quiz.IntervalQuiz { protected override string FormatBetween(int first, int second) { return string.Format(StringTable.Text755(), first, second); } protected override string FormatBelow(int value) { return string.Format(StringTable.Text773(), value); } protected override string FormatAbove(int value) { return string.Format(StringTable.Text774(), value); } }
    internal class NullaryFormatterFirst : Quiz.OrderingQuiz { protected override string AscendingPrompt() { return StringTable.Text752(); } protected override string DescendingPrompt() { return StringTable.Text753(); } }
    internal class NullaryFormatterSecond : Quiz.ComparisonQuiz { protected override string Parent() { return StringTable.Text745(); } protected override string ReversePrompt() { return StringTable.Text746(); } }
    internal class NullaryCaseResolver : Quiz.QuizFactory { public NullaryCaseResolver() { name = StringTable.Text1568(); } public override Core.ITimedItem Resolve(Core.Phase phase) { switch (phase) { case Core.Phase.Paused: return new NullaryFormatterFirst(); case Core.Phase.Exited: return new IntegerCaseFormatter(); case Core.Phase.Failed: return new NullaryFormatterSecond(); default: throw new Core2.LookupException(phase); } } }
    internal class EmptyFormatterOne : Quiz.PlaceValueLesson { }
    internal class NullaryFormatterThird : Quiz.SeriesLesson { protected override string PrimaryLabel() { return StringTable.Text745(); } protected override string SecondaryLabel() { return StringTable.Text746(); } }
    internal class EmptyFormatterTwo : Quiz.ProductGridLesson { }
    internal class EmptyCaseResolver : Quiz.MeasurementLessonFactory { public EmptyCaseResolver() { name = StringTable.Text1569(); } public override Core.ITimedItem Resolve(Core.Phase phase) { switch (phase) { case Core.Phase.Active: return new EmptyFormatterOne(); case Core.Phase.Paused: return new EmptyFormatterTwo(); case Core.Phase.Completed: return new NullaryFormatterThird(); default: throw new Core2.LookupException(phase); } } }
    internal class EmptyFormatterThree : Quiz.ThousandsLesson { }
    internal class EmptyFormatterFour : Quiz.MultiplicationTrial { }
    internal class EmptyFormatterFive : Quiz.ComparisonTrial { }
    internal class EmptyCaseResolverTwo : Quiz.ScaleLessonFactory { public EmptyCaseResolverTwo() { name = StringTable.Text1570(); } public override Core.ITimedItem Resolve(Core.Phase phase) { switch (phase) { case Core.Phase.Active: return new EmptyFormatterThree(); case Core.Phase.Paused: return new EmptyFormatterFour(); case Core.Phase.Resumed: return new EmptyFormatterFive(); default: throw new Core2.LookupException(phase); } } }
    internal class OrdinalSuffixFormatter : Quiz.OrderingTrial
    {
        /// <summary>
        /// Index 0 holds Text163. Units 1 to 7 map to Text765 through Text771, and any index
        /// outside 0 to 7 throws IndexOutOfRangeException.
        /// </summary>
        private static string[] unitNames = new[] { StringTable.Text163(), StringTable.Text765(), StringTable.Text766(), StringTable.Text767(), StringTable.Text768(), StringTable.Text769(), StringTable.Text770(), StringTable.Text771() };
        /// <summary>
        /// The content is cast to Core.ContentItem. If the given content is not one, an
        /// InvalidCastException is thrown.
        /// </summary>
        protected override void SetAnswerText(NumberWords.QuizContent content, int amount, int unit) { ((Core.ContentItem)content).Content(string.Format(StringTable.Text772(), amount, unitNames[unit])); }
    }
    internal class NullaryFormatterFourth : Quiz.RoundingTrial
    {
        protected override string GetFirstLabel() { return StringTable.Text745(); }
        protected override string GetSecondLabel() { return StringTable.Text746(); }
    }
    internal class Int64Formatter : Quiz.CountingTrial { protected override string FormatValue(long value) { string digits = Core2.RandomUtil.FormatDigits(value); return string.Format(StringTable.Text778(), digits); } }

}
namespace NumberFormsExtended
{
    internal class OrdinalCaseResolver : Quiz.TrialFactory { public OrdinalCaseResolver() { name = StringTable.Text1571(); } public override Core.ITimedItem Resolve(Core.Phase phase) { switch (phase) { case Core.Phase.Active: return new Game.OrdinalSuffixFormatter(); case Core.Phase.Paused: return new Game.Int64Formatter(); case Core.Phase.Completed: return new Game.NullaryFormatterFourth(); default: throw new Core2.LookupException(phase); } } }
    internal class NullaryFormatterFifth : Quiz.DivisibilityTrial { protected override string GetFirstLabel() { return StringTable.Text745(); } protected override string GetSecondLabel() { return StringTable.Text746(); } }
    internal class EmptyFormatterSix : Quiz.ProductTrial { }
    internal class NullaryFormatterSixth : Quiz.ScaleTrial { protected override string GetFirstLabel() { return StringTable.Text745(); } protected override string GetSecondLabel() { return StringTable.Text746(); } }
    internal class EmptyCaseResolverThree : Quiz.ReversedTrialFactory { public EmptyCaseResolverThree() { name = StringTable.Text1572(); } public override Core.ITimedItem Resolve(Core.Phase phase) { switch (phase) { case Core.Phase.Resumed: return new EmptyFormatterSix(); case Core.Phase.Failed: return new NullaryFormatterSixth(); case Core.Phase.Completed: return new NullaryFormatterFifth(); default: throw new Core2.LookupException(phase); } } }
    internal class PairFormatterA : Quiz.AdditionTask { protected override string FormatSumText(int first, int second) { return string.Format(StringTable.Text762(), first, second); } protected override string FormatDifferenceText(int first, int second) { return string.Format(StringTable.Text760(), first, second); } }
    internal class EmptyFormatterSeven : Quiz.MixedArithmeticTask { }
    internal class NullaryFormatterSeventh : Quiz.LargeNumberTask { protected override string Parent() { return StringTable.Text745(); } protected override string GetHint() { return StringTable.Text746(); } }
    internal class EmptyCaseResolverFour : Quiz.ShuffledTrialFactory { public EmptyCaseResolverFour() { name = StringTable.Text1573(); } public override Core.ITimedItem Resolve(Core.Phase phase) { switch (phase) { case Core.Phase.Failed: return new NullaryFormatterSeventh(); case Core.Phase.Paused: return new PairFormatterA(); case Core.Phase.Resumed: return new EmptyFormatterSeven(); default: throw new Core2.LookupException(phase); } } }
    internal class EmptyFormatterEight : Quiz.SequenceTask { }
    internal class StringFormatterWithArgs : Quiz.DigitCardTask { protected override string FormatPrompt() { return StringTable.Text749(); } protected override string FormatAnswerText(int first, int second) { return string.Format(StringTable.Text757(), first, Core2.RandomUtil.FormatDigits(second)); } protected override string FormatCard(DigitCard card) { return card.ToString(); } }
    internal class TripleCaseFormatter : Quiz.PlaceValueTask
    {
        protected override string FormatPlaceText(PlaceDigit first, PlaceDigit second, PlaceDigit third) { return string.Format(StringTable.Text1228(), FormatPlace(first), FormatPlace(second), FormatPlace(third)); }
        /// <summary>
        /// digitKind chooses the prefix, and the digit value is appended to it. This is the same
        /// prefix scheme as FormatRanges. Any other kind throws.
        /// </summary>
        private string FormatPlace(PlaceDigit digit) { switch (digit.digitKind) { case DigitKind.Units: return StringTable.Text1564() + digit.digitValue; case DigitKind.Tens: return StringTable.Text1565() + digit.digitValue; case DigitKind.Hundreds: return StringTable.Text1566() + digit.digitValue; default: throw new ArgumentOutOfRangeException("digit"); } }
    }
    internal class TripleCaseResolver : Quiz.TaskFactory { public TripleCaseResolver() { name = StringTable.Text1574(); } public override Core.ITimedItem Resolve(Core.Phase phase) { switch (phase) { case Core.Phase.Paused: return new TripleCaseFormatter(); case Core.Phase.Exited: return new StringFormatterWithArgs(); case Core.Phase.Active: return new EmptyFormatterEight(); default: throw new Core2.LookupException(phase); } } }
    internal class EmptyFormatterNine : Quiz.FactorPairTask { }
    internal class EmptyFormatterTen : Quiz.MultiplyChoiceQuiz { }
    internal class NullaryFormatterEighth : Quiz.ProductQuiz { protected override string GetIntro() { return StringTable.Text745(); } protected override string GetOutro() { return StringTable.Text746(); } }
    internal class EmptyCaseResolverFive : Quiz.SessionFactory { public EmptyCaseResolverFive() { name = StringTable.Text1575(); } public override Core.ITimedItem Resolve(Core.Phase phase) { switch (phase) { case Core.Phase.Failed: return new NullaryFormatterEighth(); case Core.Phase.Exited: return new EmptyFormatterNine(); case Core.Phase.Completed: return new EmptyFormatterTen(); default: throw new Core2.LookupException(phase); } } }
    internal class EmptyFormatterEleven : Quiz.DivisionQuiz { }
    internal class PairFormatterB : Quiz.MixedChoiceQuiz { protected override string FormatQuestion(int first, int second) { return string.Format(StringTable.Text759(), first, second); } }
    internal class NullaryFormatterNinth : Exercises3.ProductQuizWithHints { protected override string GetIntro() { return StringTable.Text745(); } protected override string GetOutro() { return StringTable.Text746(); } }
    internal class EmptyCaseResolverSix : Quiz.ModeFactory { public EmptyCaseResolverSix() { name = StringTable.Text1576(); } public override Core.ITimedItem Resolve(Core.Phase phase) { switch (phase) { case Core.Phase.Failed: return new NullaryFormatterNinth(); case Core.Phase.Paused: return new PairFormatterB(); case Core.Phase.Active: return new EmptyFormatterEleven(); default: throw new Core2.LookupException(phase); } } }
    internal class EmptyFormatterTwelve : Exercises3.TripleSumQuiz { }
    internal class EmptyFormatterThirteen : Exercises3.ThreeNumberQuiz { }
    internal class EmptyFormatterFourteen : Exercises3.SumPuzzle { }
    internal class EmptyCaseResolverSeven : Exercises3.ExerciseFactory { public EmptyCaseResolverSeven() { name = StringTable.Text1577(); } public override Core.ITimedItem Resolve(Core.Phase phase) { switch (phase) { case Core.Phase.Completed: return new EmptyFormatterThirteen(); case Core.Phase.Resumed: return new EmptyFormatterFourteen(); case Core.Phase.Exited: return new EmptyFormatterTwelve(); default: throw new Core2.LookupException(phase); } } }
    internal class PairFormatterC : Exercises3.TimesTablePuzzle { protected override string FormatProductText(int first, int second) { return string.Format(StringTable.Text764(), first, second); } protected override string FormatQuotientText(int first, int second) { return string.Format(StringTable.Text759(), first, second); } }
    internal class NullaryFormatterTenth : Exercises3.TimesTableHintPuzzle { protected override string FormatPrompt() { return StringTable.Text745(); } protected override string FormatHintText() { return StringTable.Text746(); } }
    internal class PairFormatterD : Exercises3.TimesTableChoicePuzzle { protected override string FormatProductText(int first, int second) { return string.Format(StringTable.Text764(), first, second); } protected override string FormatQuotientText(int first, int second) { return string.Format(StringTable.Text759(), first, second); } }
    internal class EmptyCaseResolverEight : Exercises3.PuzzleFactory { public EmptyCaseResolverEight() { name = StringTable.Text1578(); } public override Core.ITimedItem Resolve(Core.Phase phase) { switch (phase) { case Core.Phase.Paused: return new PairFormatterD(); case Core.Phase.Active: return new PairFormatterC(); case Core.Phase.Completed: return new NullaryFormatterTenth(); default: throw new Core2.LookupException(phase); } } }
    internal class PairFormatterE : Exercises3.AdditionSubtractionPuzzle { protected override string FormatSumText(int first, int second) { return string.Format(StringTable.Text762(), first, second); } protected override string FormatDifferenceText(int first, int second) { return string.Format(StringTable.Text760(), first, second); } }
    internal class EmptyFormatterFifteen : Exercises3.SequenceChoicePuzzle { }
    internal class EmptyFormatterSixteen : Exercises3.MixedOperationPuzzle { }
    internal class EmptyCaseResolverNine : Exercises3.ArithmeticPuzzleFactory { public EmptyCaseResolverNine() { name = StringTable.Text1579(); } public override Core.ITimedItem Resolve(Core.Phase phase) { switch (phase) { case Core.Phase.Resumed: return new EmptyFormatterFifteen(); case Core.Phase.Paused: return new PairFormatterE(); case Core.Phase.Failed: return new EmptyFormatterSixteen(); default: throw new Core2.LookupException(phase); } } }
    internal class EmptyFormatterSeventeen : Exercises3.MultiDigitPuzzle { }
    /// <summary>
    /// Decomposition exercises spell their numbers with TurkishNumberSpeller, so they share its
    /// twelve-digit limit.
    /// </summary>
    internal class SpellerFormatter : Exercises3.DecompositionExercise { protected override Core2.INumericLabel CreateNumberFormatter() { return new NumberWords.TurkishNumberSpeller(); } protected override string FormatNumber(string text) { return string.Format(StringTable.Text779(), text); } }
    internal class NullaryFormatterEleventh : Exercises3.CompareNumbersExercise { protected override string CreatePromptText() { return StringTable.Text745(); } protected override string CreateHintText() { return StringTable.Text746(); } }
    internal class EmptyCaseResolverTen : Exercises3.GroupedPuzzleFactory { public EmptyCaseResolverTen() { name = StringTable.Text1580(); } public override Core.ITimedItem Resolve(Core.Phase phase) { switch (phase) { case Core.Phase.Active: return new EmptyFormatterSeventeen(); case Core.Phase.Resumed: return new NullaryFormatterEleventh(); case Core.Phase.Paused: return new SpellerFormatter(); default: throw new Core2.LookupException(phase); } } }
    internal class PairFormatterF : Exercises3.SplitSumExercise { protected override string FormatTwoParts(int first, int second) { return string.Format(StringTable.Text762(), first, second); } protected override string FormatThreeParts(int first, int second, int third) { return string.Format(StringTable.Text763(), first, second, third); } }
    internal class EmptyFormatterEighteen : Exercises3.QuadSplitExercise { }
    internal class NullaryFormatterTwelfth : Exercises3.PairSumExercise { protected override string Parent() { return StringTable.Text747(); } protected override string SecondPromptText() { return StringTable.Text748(); } }
    internal class EmptyCaseResolverEleven : Exercises3.ExerciseFactory2 { public EmptyCaseResolverEleven() { name = StringTable.Text1581(); } public override Core.ITimedItem Resolve(Core.Phase phase) { switch (phase) { case Core.Phase.Active: return new PairFormatterF(); case Core.Phase.Completed: return new EmptyFormatterEighteen(); case Core.Phase.Failed: return new NullaryFormatterTwelfth(); default: throw new Core2.LookupException(phase); } } }
    internal class EmptyFormatterNineteen : Exercises3.DifferenceTableExercise { }
    internal class EmptyFormatterTwenty : Exercises3.TimedDifferenceExercise { }
    internal class EmptyFormatterTwentyOne : Exercises3.PairComparisonExercise { }
    internal class EmptyCaseResolverTwelve : Exercises3.AdvancedExerciseFactory { public EmptyCaseResolverTwelve() { name = StringTable.Text1582(); } public override Core.ITimedItem Resolve(Core.Phase phase) { switch (phase) { case Core.Phase.Failed: return new EmptyFormatterTwentyOne(); case Core.Phase.Exited: return new EmptyFormatterNineteen(); case Core.Phase.Resumed: return new EmptyFormatterTwenty(); default: throw new Core2.LookupException(phase); } } }
    internal class EmptyFormatterTwentyTwo : Exercises3.PairSumLevel { }
    internal class PairFormatterG : Exercises3.PairPickLevel { protected override string FormatPrompt(int first, int second) { return string.Format(StringTable.Text762(), first, second); } }
    internal class EmptyFormatterTwentyThree : Exercises3.ChoicePickLevel { }
    internal class EmptyCaseResolverThirteen : Exercises3.LevelFactory { public EmptyCaseResolverThirteen() { name = StringTable.Text1583(); } public override Core.ITimedItem Resolve(Core.Phase phase) { switch (phase) { case Core.Phase.Exited: return new EmptyFormatterTwentyTwo(); case Core.Phase.Resumed: return new EmptyFormatterTwentyThree(); case Core.Phase.Paused: return new PairFormatterG(); default: throw new Core2.LookupException(phase); } } }
    internal class QuadFormatter : Exercises3.EquationLevel { protected override string FormatSum(int first, int second) { return string.Format(StringTable.Text762(), first, second); } protected override string FormatDifference(int first, int second) { return string.Format(StringTable.Text760(), first, second); } protected override string FormatSumChain(int first, int second, int third) { return string.Format(StringTable.Text761(), first, second, third); } protected override string FormatDifferenceChain(int first, int second, int third) { return string.Format(StringTable.Text763(), first, second, third); } }
    internal class EmptyFormatterTwentyFour : Exercises3.MentalMathLevel { }
    internal class NullaryFormatterThirteenth : Exercises3.CompareLevel { protected override string Parent() { return StringTable.Text745(); } protected override string RightLabel() { return StringTable.Text746(); } }
}
namespace NumberFormsAlternate
{
    /// <summary>
    /// This factory, EmptyCaseResolverFifteen and EmptyCaseResolverSixteen all set the same name,
    /// Text1584.
    /// </summary>
    internal class EmptyCaseResolverFourteen : Exercises3.DifficultyFactory { public EmptyCaseResolverFourteen() { name = StringTable.Text1584(); } public override Core.ITimedItem Resolve(Core.Phase phase) { switch (phase) { case Core.Phase.Resumed: return new NumberFormsExtended.EmptyFormatterTwentyFour(); case Core.Phase.Paused: return new NumberFormsExtended.QuadFormatter(); case Core.Phase.Failed: return new NumberFormsExtended.NullaryFormatterThirteenth(); default: throw new Core2.LookupException(phase); } } }
    internal class EmptyFormatterA : Exercises3.SumQuestionLevel { }
    internal class EmptyFormatterB : Exercises3.MultiplicationTableQuiz { }
    internal class NullaryFormatterFourteenth : Exercises3.SumPairQuiz
    {
        protected override string FirstOperandLabel() { return StringTable.Text745(); }
        protected override string SecondOperandLabel() { return StringTable.Text746(); }
    }
    /// <summary>
    /// Exited is handled after the switch, with the same result as a case label. Every phase not
    /// matched still throws LookupException.
    /// </summary>
    internal class EmptyCaseResolverFifteen : Exercises3.BasicQuizFactory { public EmptyCaseResolverFifteen() { name = StringTable.Text1584(); } public override Core.ITimedItem Resolve(Core.Phase phase) { switch (phase) { case Core.Phase.Active: return new EmptyFormatterA(); case Core.Phase.Completed: return new NullaryFormatterFourteenth(); } if (phase == Core.Phase.Exited) return new EmptyFormatterB(); throw new Core2.LookupException(phase); } }
    internal class EmptyFormatterC : Exercises3.SequenceQuiz { }
    internal class EmptyFormatterD : Exercises3.OperationTripleQuiz { }
    internal class PairIntFormatterA : Exercises3.SplitNumberQuiz { protected override string FormatSplit(int first, int second) { return string.Format(StringTable.Text777(), first, second); } }
    internal class EmptyCaseResolverSixteen : Exercises3.ExtendedQuizFactory { public EmptyCaseResolverSixteen() { name = StringTable.Text1584(); } public override Core.ITimedItem Resolve(Core.Phase phase) { switch (phase) { case Core.Phase.Active: return new EmptyFormatterC(); case Core.Phase.Paused: return new PairIntFormatterA(); case Core.Phase.Completed: return new EmptyFormatterD(); default: throw new Core2.LookupException(phase); } } }
}
namespace NumberWords
{
    /// <summary>
    /// Spells numbers of up to three digits. Unlike TurkishNumberSpeller, it appends no spaces, so
    /// the words are joined directly.
    /// </summary>
    internal class TurkishSmallNumberSpeller : Core2.INumericLabel
    {
        /// <summary>
        /// This table has eleven entries, 0 to 10. Its last string is the same as tens[1].
        /// </summary>
        private readonly string[] digits = new[] { StringTable.Text825(), StringTable.Text826(), StringTable.Text827(), StringTable.Text828(), StringTable.Text829(), StringTable.Text830(), StringTable.Text831(), StringTable.Text832(), StringTable.Text833(), StringTable.Text834(), StringTable.Text835() };
        private readonly string[] tens = new[] { StringTable.Text163(), StringTable.Text835(), StringTable.Text836(), StringTable.Text837(), StringTable.Text838(), StringTable.Text839(), StringTable.Text840(), StringTable.Text841(), StringTable.Text842(), StringTable.Text843() };
        /// <summary>
        /// Format accepts values up to 10^3. The check is strict, so 1000 itself passes.
        /// </summary>
        public int Number() { return 3; }
        /// <summary>
        /// Same grouping as TurkishNumberSpeller, but with the units group only. Values of 0 and 1
        /// go to digits[value], and negative values give an empty string.
        /// </summary>
        public string Format(long value) { var sb = new StringBuilder(); if (value > (long)Math.Pow(10, Number())) throw new ArgumentOutOfRangeException(string.Format(StringTable.Text643(), Number())); Func<long, long, int> chunk = (divisor, modulo) => (int)((value % modulo) / divisor); long upper = (long)Math.Pow(10, 3), lower = (long)Math.Pow(10, 0); if (value > lower) AppendHundreds(sb, chunk(lower, upper)); else if (value <= 9 && value >= 0) sb.Append(digits[value]); return sb.ToString(); }
        /// <summary>
        /// A ones digit of 1 is written with its own string instead of digits[1], and a ones digit
        /// of 0 writes nothing. Example: 215 gives digits[2], the hundred word, tens[1], digits[5].
        /// 100 writes only the hundred word, because the digit word needs hundreds &gt; 1.
        /// </summary>
        private void AppendHundreds(StringBuilder sb, int number) { int hundreds = number / 100, rest = number - hundreds * 100, tensDigit = rest / 10, onesDigit = rest % 10; if (hundreds > 1) sb.Append(digits[hundreds]); if (hundreds > 0) sb.Append(StringTable.Text823()); if (tensDigit > 0) sb.Append(tens[tensDigit]); if (onesDigit != 1 && onesDigit != 0) sb.Append(digits[onesDigit]); if (onesDigit == 1) sb.Append(StringTable.Text824()); }
    }
}
namespace NumberFormsAlternate
{
    /// <summary>
    /// Same roles as TripleDecimalFormatter, but with separate templates.
    /// </summary>
    internal class AltTripleDecimalFormatter : Quiz.CoinProblemGenerator { protected override string FormatProblem(decimal first, decimal second, int count) { return string.Format(StringTable.Text1585(), first, second, count); } }
    /// <summary>
    /// The arguments are in natural order here (first is {0}), unlike PairDecimalFormatter.
    /// </summary>
    internal class AltPairDecimalFormatter : Quiz.PercentageQuiz { protected override string FormatValues(decimal first, decimal second) { return string.Format(StringTable.Text1586(), first, second); } }
    /// <summary>
    /// Natural argument order, unlike PairIntegerFormatter.
    /// </summary>
    internal class AltPairIntegerFormatter : Quiz.FractionQuiz { protected override string FormatFraction(int first, int second) { return string.Format(StringTable.Text1587(), first, second); } }
    internal class AltDecimalCaseResolver : Quiz.ProblemFactory { public AltDecimalCaseResolver() { name = StringTable.Text1588(); } public override Core.ITimedItem Resolve(Core.Phase phase) { switch (phase) { case Core.Phase.Paused: return new AltPairDecimalFormatter(); case Core.Phase.Resumed: return new AltPairIntegerFormatter(); case Core.Phase.Completed: return new AltTripleDecimalFormatter(); default: throw new Core2.LookupException(phase); } } }
}
