/*
 * Generates random questions for a set of fraction, decimal and four-digit-number exercises. Each
 * exercise class sets its labels, answer choices and fixed tables in its constructor. Each call to
 * SetValue then draws new operands and writes the question text into the model, together with the
 * correct choice index or a list of answer options. A WeightedSelector or ShuffledCycle decides
 * which answer or variant is correct. A builder (a nested class or a private method) produces
 * operands that match that answer, and a BoundedList of recent items is passed in or checked so
 * that recent questions are not repeated. The two puzzle panels only set their labels.
 */
namespace Exercises {
    /// <summary>
    /// Shows two fractions made from a sorted table of unit fractions and a table of multipliers.
    /// The ValueMode picked for each question decides how the two operands relate to each other.
    /// Its integer is stored through Duration, beside three choices with values 0, 1 and 2.
    /// </summary>
    internal class PairProductExercise : Game.ExerciseBase {
        /// <summary>
        /// Sorted in the constructor, so a higher index means later in Fraction's own ordering; the
        /// descending and ascending builders depend on that.
        /// </summary>
        private readonly Core2.Fraction[] unitFractions;
        private readonly int[] multipliers;
        /// <summary>
        /// Recent pairs handed to GenerateUnique so that a pair is not handed out again soon;
        /// created with size 10.
        /// </summary>
        private Core2.BoundedList<Core2.RandomUtil.UnorderedPair<Core2.Fraction, Core2.Fraction>> recentPairs;
        /// <summary>
        /// Cycle of modes; each question takes one value, which both chooses the builder and is
        /// written to the model.
        /// </summary>
        private Core2.ShuffledCycle<PairProductExercise.ValueMode> modes;
        public PairProductExercise() {
            Category = App.Strings.StringTable.Text2087();
            Title2 = App.Strings.StringTable.Text2088();
            recentPairs = new Core2.BoundedList<Core2.RandomUtil.UnorderedPair<Core2.Fraction, Core2.Fraction>>(10);
            unitFractions = new Core2.Fraction[]{new Core2.Fraction(1, 2), new Core2.Fraction(1, 3), new Core2.Fraction(1, 4), new Core2.Fraction(1, 5)};
            // This must run before any builder is called, because the builders treat index order
            // as value order.
            System.Array.Sort<Core2.Fraction>(unitFractions);
            multipliers = new int[]{1, 2, 3, 10};
            modes = new Core2.ShuffledCycle<PairProductExercise.ValueMode>(new PairProductExercise.ValueMode[0]);
            this.SetModel(new NumberWords.TweenSettings());
            Pacer = new Core2.AdaptiveLevel(Stage, Tier);
            ((Core2.ChoiceGroup)this).Choices().Add(new Core2.Choice(App.Strings.StringTable.Text1176(), 0));
            ((Core2.ChoiceGroup)this).Choices().Add(new Core2.Choice(App.Strings.StringTable.Text1178(), 1));
            ((Core2.ChoiceGroup)this).Choices().Add(new Core2.Choice(App.Strings.StringTable.Text1177(), 2));
        }
        /// <summary>
        /// The level argument is not read here: both the maximum and the weight come from
        /// Pacer.GetLevel(). The selector captures this exercise and the mode so that
        /// GenerateUnique can call a parameterless generator.
        /// </summary>
        public override void SetValue(int level) {
            PairProductExercise.ValueSelector selector = new PairProductExercise.ValueSelector();
            selector.Owner = this;
            // One mode is drawn per question; the same value picks the builder in Select and
            // becomes Duration below (Random 0, Fixed 1, Swapped 2).
            selector.Mode = modes.Next();
            this.SetMaximum(global::Game.ExerciseBase.Model(Pacer.GetLevel()));
            ((NumberWords.Stopwatch<NumberWords.TweenSettings>)this).Model().Delay(Pool.Pick());
            ((NumberWords.Stopwatch<NumberWords.TweenSettings>)this).Model().Scale(this.ComputeWeight(Pacer.GetLevel()));
            ((NumberWords.Stopwatch<NumberWords.TweenSettings>)this).Model().Ease(Deck.Next());
            ((NumberWords.Stopwatch<NumberWords.TweenSettings>)this).Model().Duration((int)selector.Mode);
            // GenerateUnique gets the recent list, selector.Select as the generator and 20 as its
            // retry argument; FormatPair then renders the pair it returns.
            Core2.RandomUtil.UnorderedPair<Core2.Fraction, Core2.Fraction> pair = global::Core2.RandomUtil.GenerateUnique<Core2.RandomUtil.UnorderedPair<Core2.Fraction, Core2.Fraction>>(recentPairs, new System.Func<Core2.RandomUtil.UnorderedPair<Core2.Fraction, Core2.Fraction>>(selector.Select), 20);
            ((NumberWords.Stopwatch<NumberWords.TweenSettings>)this).Model().Content(global::Core2.ExpressionFormatter.GetInstance().FormatPair(pair.First, pair.Second));
        }
        /// <summary>
        /// Draws largerIndex from 1 to Length-1 (taking Next's upper bound as exclusive, as in
        /// System.Random), so smallerIndex, drawn from 0 to largerIndex-1, is always a strictly
        /// lower valid index. With four entries, largerIndex 3 allows smallerIndex 0, 1 or 2. The
        /// higher-index fraction goes first, and each side is scaled by its own multiplier; the two
        /// multipliers may be equal.
        /// </summary>
        private Core2.RandomUtil.UnorderedPair<Core2.Fraction, Core2.Fraction> BuildDescendingPair() {
            int largerIndex = global::Core2.RandomUtil.GetRandom().Next(1, unitFractions.Length);
            int smallerIndex = global::Core2.RandomUtil.GetRandom().Next(0, largerIndex);
            int firstMultiplier = global::Core2.RandomUtil.RandomItem<int>(multipliers);
            int secondMultiplier = global::Core2.RandomUtil.RandomItem<int>(multipliers);
            Core2.RandomUtil.UnorderedPair<Core2.Fraction, Core2.Fraction> pair;
            pair.First = unitFractions[largerIndex].Scale(firstMultiplier);
            pair.Second = unitFractions[smallerIndex].Scale(secondMultiplier);
            return pair;
        }
        /// <summary>
        /// Both operands start from the same unit fraction; RandomItemExcept makes the second
        /// multiplier differ from the first. For example, 1/3 with multipliers 2 and 10 gives two
        /// operands on the same base with different multipliers.
        /// </summary>
        private Core2.RandomUtil.UnorderedPair<Core2.Fraction, Core2.Fraction> BuildSameBasePair() {
            Core2.RandomUtil.UnorderedPair<Core2.Fraction, Core2.Fraction> pair;
            // Both fields get the same base before scaling, so the only difference between the
            // operands is the multiplier.
            pair.First = pair.Second = global::Core2.RandomUtil.RandomItem<Core2.Fraction>(unitFractions);
            int firstMultiplier = global::Core2.RandomUtil.RandomItem<int>(multipliers);
            int secondMultiplier = global::Core2.RandomUtil.RandomItemExcept<int>(multipliers, new int[]{firstMultiplier});
            pair.First = pair.First.Scale(firstMultiplier);
            pair.Second = pair.Second.Scale(secondMultiplier);
            return pair;
        }
        /// <summary>
        /// Makes the same draws as BuildDescendingPair but puts the lower-index fraction first, so
        /// the order of the operands is reversed.
        /// </summary>
        private Core2.RandomUtil.UnorderedPair<Core2.Fraction, Core2.Fraction> BuildAscendingPair() {
            int largerIndex = global::Core2.RandomUtil.GetRandom().Next(1, unitFractions.Length);
            int smallerIndex = global::Core2.RandomUtil.GetRandom().Next(0, largerIndex);
            int firstMultiplier = global::Core2.RandomUtil.RandomItem<int>(multipliers);
            int secondMultiplier = global::Core2.RandomUtil.RandomItem<int>(multipliers);
            Core2.RandomUtil.UnorderedPair<Core2.Fraction, Core2.Fraction> pair;
            pair.First = unitFractions[smallerIndex].Scale(firstMultiplier);
            pair.Second = unitFractions[largerIndex].Scale(secondMultiplier);
            return pair;
        }
        /// <summary>
        /// Carries the mode and the owning exercise into a Func for GenerateUnique; each call to
        /// Select builds a new pair with the same mode.
        /// </summary>
        private sealed class ValueSelector {
            public PairProductExercise.ValueMode Mode;
            public PairProductExercise Owner;
            public ValueSelector() {
            }
            internal Core2.RandomUtil.UnorderedPair<Core2.Fraction, Core2.Fraction> Select() {
                // Fixed uses the same-base builder and Swapped the ascending one; Random, and any
                // value not listed, falls through to the descending builder.
                switch (Mode) {
                case PairProductExercise.ValueMode.Fixed:
                    return Owner.BuildSameBasePair();
                case PairProductExercise.ValueMode.Swapped:
                    return Owner.BuildAscendingPair();
                case PairProductExercise.ValueMode.Random:
                default:
                    return Owner.BuildDescendingPair();
                }
            }
        }
        /// <summary>
        /// These integer values are cast into the model's Duration and cover the same 0 to 2 as the
        /// choice values added in the constructor.
        /// </summary>
        private enum ValueMode : int {
            Random = 0,
            Fixed = 1,
            Swapped = 2,
        }
    }
}
namespace Exercises {
    /// <summary>
    /// Asks how a fraction over 10 or 100 compares with a decimal. The mode picked for each
    /// question (0, 1 or 2) decides whether the fraction is larger, both are equal, or the decimal
    /// is larger. The mode is stored as Duration, matching the three choice values.
    /// </summary>
    internal class DecimalChoiceExercise : Game.ExerciseBase {
        /// <summary>
        /// Sized to the number of choices (three), so Pick returns a mode from 0 to 2.
        /// </summary>
        private Core2.WeightedSelector modeSelector;
        /// <summary>
        /// Texts of recent questions; BuildQuestion redraws until its text is not in this list.
        /// Created with size 10.
        /// </summary>
        private Core2.BoundedList<string> recentTexts;
        public DecimalChoiceExercise() {
            Category = App.Strings.StringTable.Text2089();
            Title2 = App.Strings.StringTable.Text2090();
            Pacer = new Core2.AdaptiveLevel(2, 1);
            Deck = new Core2.ShuffledCycle<Core2.Pose>(new Core2.Pose[1]);
            recentTexts = new Core2.BoundedList<string>(10);
            ((Core2.ChoiceGroup)this).Choices().Add(new Core2.Choice(App.Strings.StringTable.Text1176(), 0));
            ((Core2.ChoiceGroup)this).Choices().Add(new Core2.Choice(App.Strings.StringTable.Text1178(), 1));
            ((Core2.ChoiceGroup)this).Choices().Add(new Core2.Choice(App.Strings.StringTable.Text1177(), 2));
            // Must follow the Add calls, because it reads the choice count.
            modeSelector = new Core2.WeightedSelector(((Core2.ChoiceGroup)this).Choices().Count);
        }
        /// <summary>
        /// SetModel runs first so that SetMaximum and Scale apply to the freshly built question
        /// rather than the previous one.
        /// </summary>
        public override void SetValue(int level) {
            this.SetModel(this.BuildQuestion());
            this.SetMaximum(global::Game.ExerciseBase.Model(level));
            ((NumberWords.Stopwatch<NumberWords.TweenSettings>)this).Model().Scale(this.ComputeWeight(level));
        }
        private NumberWords.TweenSettings BuildQuestion() {
            NumberWords.TweenSettings question = new NumberWords.TweenSettings();
            question.Delay(Pool.Pick());
            // The mode drawn here is read back through Duration() inside the loop to decide which
            // value is derived from which.
            question.Duration(modeSelector.Pick());
            question.Ease(Deck.Next());
            Core2.Fraction fraction = default;
            // Draws a scale and values until the formatted text is not among the recent texts; the
            // loop has no attempt limit.
            do {
                decimal number;
                DecimalScale scale = global::Core2.RandomUtil.RandomEnumValue<DecimalScale>();
                // Mode 2 draws the decimal first and then a fraction below it. In tenths, the
                // decimal is 0.2 to 0.9; 0.6 gives a numerator from 1 to 5, for example 3/10
                // against 0.6.
                if (question.Duration() == 2) {
                    number = RandomDecimal(scale, default(System.Nullable<Core2.Fraction>));
                    fraction = RandomFraction(scale, new System.Nullable<decimal>(number));
                } else if (question.Duration() == 0) {
                    // Mode 0 draws the fraction first and then a smaller decimal. In tenths, 7/10
                    // passes numerator 7 as the bound, giving a decimal from 0.1 to 0.6.
                    fraction = RandomFraction(scale, default(System.Nullable<decimal>));
                    number = RandomDecimal(scale, new System.Nullable<Core2.Fraction>(fraction));
                } else {
                    // In the equal mode, both values use the same numerator and denominator, for
                    // example 37/100 and 0.37.
                    fraction.Denominator = scale == DecimalScale.Tenths ? 10 : 100;
                    fraction.Numerator = global::Core2.RandomUtil.GetRandom().Next(1, fraction.Denominator);
                    number = (decimal)fraction.Numerator / (decimal)fraction.Denominator;
                }
                question.Content(this.FormatText(fraction, number));
            } while (recentTexts.Contains(((Core.ContentItem)question).Content()));
            // Recorded only after the text is accepted, so the recent list holds only questions
            // that were actually shown.
            recentTexts.Add(((Core.ContentItem)question).Content());
            return question;
        }
        /// <summary>
        /// Without a limit, draws from 2 to divisor-1 and divides by divisor. With a limit, draws
        /// from 1 to limit's numerator minus 1, so the result is below the limit when the limit
        /// uses the same scale, which the caller guarantees by passing one scale to both helpers.
        /// </summary>
        private static decimal RandomDecimal(DecimalScale scale, System.Nullable<Core2.Fraction> limit) {
            int divisor = scale == DecimalScale.Tenths ? 10 : 100;
            int minimum, maximum;
            if (limit.HasValue) {
                minimum = 1;
                maximum = limit.Value.Numerator;
            } else {
                minimum = 2;
                maximum = divisor;
            }
            return (decimal)global::Core2.RandomUtil.GetRandom().Next(minimum, maximum) / (decimal)divisor;
        }
        /// <summary>
        /// Mirrors RandomDecimal. The decimal limit is turned into a count of tenths or hundredths
        /// by multiplying and truncating to int, and the numerator is drawn below that count.
        /// </summary>
        private static Core2.Fraction RandomFraction(DecimalScale scale, System.Nullable<decimal> limit) {
            Core2.Fraction fraction = default;
            fraction.Denominator = scale == DecimalScale.Tenths ? 10 : 100;
            int minimum, maximum;
            if (limit.HasValue) {
                minimum = 1;
                // For example, hundredths with limit 0.45 give a maximum of 45, so the numerator
                // is 1 to 44.
                maximum = (scale == DecimalScale.Tenths ? (int)(limit.Value * new decimal(10)) : (int)(limit.Value * new decimal(100)));
            } else {
                minimum = 2;
                maximum = fraction.Denominator;
            }
            fraction.Numerator = global::Core2.RandomUtil.GetRandom().Next(minimum, maximum);
            return fraction;
        }
        /// <summary>
        /// Placeholders 0 to 3 of Text2091 receive the numerator, the denominator, the blank symbol
        /// and the decimal, in that order.
        /// </summary>
        protected string FormatText(Core2.Fraction fraction, decimal number) {
            return string.Format(App.Strings.StringTable.Text2091(), new object[]{fraction.Numerator, fraction.Denominator, global::Core2.ExpressionFormatter.GetInstance().blankSymbol, number});
        }
        /// <summary>
        /// One scale is drawn per attempt, so the fraction's denominator and the decimal's
        /// precision always agree.
        /// </summary>
        private enum DecimalScale : int {
            Tenths = 0,
            Hundredths = 1,
        }
    }
}
namespace Exercises {
    /// <summary>
    /// Asks which list of fractions adds up to a target fraction. The correct answer is a random
    /// split of the target. Each distractor is a mutated copy of that split, rejected if it still
    /// adds up to the target or repeats an earlier option. The level sets the range of denominators
    /// and the number of options.
    /// </summary>
    internal class SequenceSplitExercise : Game.CoreGridSelector, Core2.ICounter {
        public SequenceSplitExercise() {
            category = App.Strings.StringTable.Text2092();
            leafName = App.Strings.StringTable.Text2093();
            range = new Core2.AdaptiveLevel(maximum, minimum);
            this.SetModel(new NumberWords.QuizContent());
        }
        /// <summary>
        /// Level 0 gives easy and level 2 gives hard; 1 and any other value give medium.
        /// </summary>
        public override void SetValue(int level) {
            switch (level) {
            case 0:
                this.BuildEasy();
                return;
            case 1:
            default:
                this.BuildMedium();
                return;
            case 2:
                this.BuildHard();
                return;
            }
        }
        /// <summary>
        /// Denominator 3 to 10 and numerator 2 to denominator-1, so the target is always below 1
        /// and Split can give each of at least two parts one unit; three options.
        /// </summary>
        private void BuildEasy() {
            Core2.Fraction target = default;
            target.Denominator = global::Core2.RandomUtil.GetRandom().Next(3, 11);
            target.Numerator = global::Core2.RandomUtil.GetRandom().Next(2, target.Denominator);
            ((Core.ContentItem)((NumberWords.Stopwatch<NumberWords.QuizContent>)this).Model()).Content(string.Format(App.Strings.StringTable.Text2094(), (object)target));
            this.BuildAnswers(3, target);
        }
        /// <summary>
        /// Denominator 5 to 20 and numerator 4 to denominator-1; four options.
        /// </summary>
        private void BuildMedium() {
            Core2.Fraction target = default;
            target.Denominator = global::Core2.RandomUtil.GetRandom().Next(5, 21);
            target.Numerator = global::Core2.RandomUtil.GetRandom().Next(4, target.Denominator);
            ((Core.ContentItem)((NumberWords.Stopwatch<NumberWords.QuizContent>)this).Model()).Content(string.Format(App.Strings.StringTable.Text2094(), (object)target));
            this.BuildAnswers(4, target);
        }
        /// <summary>
        /// Denominator 10 to 100 and numerator 9 to denominator-1; five options.
        /// </summary>
        private void BuildHard() {
            Core2.Fraction target = default;
            target.Denominator = global::Core2.RandomUtil.GetRandom().Next(10, 101);
            target.Numerator = global::Core2.RandomUtil.GetRandom().Next(9, target.Denominator);
            ((Core.ContentItem)((NumberWords.Stopwatch<NumberWords.QuizContent>)this).Model()).Content(string.Format(App.Strings.StringTable.Text2094(), (object)target));
            this.BuildAnswers(5, target);
        }
        /// <summary>
        /// Clears the answer list, adds the correct split, and then loops until count-1 distractors
        /// are accepted. The loop has no attempt limit: a rejected candidate just triggers another
        /// draw. The final shuffle keeps the correct answer from always appearing first.
        /// </summary>
        private void BuildAnswers(int count, Core2.Fraction target) {
            ((NumberWords.Stopwatch<NumberWords.QuizContent>)this).Model().Content().Clear();
            Core2.Fraction[][] options = new Core2.Fraction[count][];
            options[0] = this.Split(target);
            ((NumberWords.Stopwatch<NumberWords.QuizContent>)this).Model().Content().Add(CreateAnswer(true, options[0]));
            int index = 1;
            while (index < count) {
                // Each candidate mutates the correct split, not the previous candidate, so
                // distractors differ from the answer by one edit.
                Core2.Fraction[] candidate = this.Mutate(target, options[0]);
                // A candidate equal in value to the target would be a second correct answer;
                // IsDuplicate checks only options[0] to options[index-1], the slots filled so far.
                if (SumsTo(target, candidate) || IsDuplicate(index, options, candidate)) {
                    continue;
                }
                options[index] = candidate;
                ((NumberWords.Stopwatch<NumberWords.QuizContent>)this).Model().Content().Add(CreateAnswer(false, candidate));
                index++;
            }
            global::Core2.RandomUtil.Shuffle<Core.Answer>(((NumberWords.Stopwatch<NumberWords.QuizContent>)this).Model().Content());
        }
        /// <summary>
        /// Returns true if any of the first count options has the same parts as the candidate.
        /// </summary>
        private static bool IsDuplicate(int count, Core2.Fraction[][] options, Core2.Fraction[] candidate) {
            for (int i = 0; i < count; i++) {
                if (SameParts(options[i], candidate)) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Compares the two arrays as multisets, removing each part of first from a copy of second.
        /// For example, {1/7, 2/7} matches {2/7, 1/7}, but {1/7, 1/7} does not match {1/7, 2/7}.
        /// Order is ignored because Mutate shuffles.
        /// </summary>
        private static bool SameParts(Core2.Fraction[] first, Core2.Fraction[] second) {
            if (first.Length != second.Length) {
                return false;
            }
            System.Collections.Generic.List<Core2.Fraction> rest = new System.Collections.Generic.List<Core2.Fraction>((System.Collections.Generic.IEnumerable<Core2.Fraction>)second);
            foreach (Core2.Fraction part in first) {
                if (!rest.Remove(part)) {
                    return false;
                }
            }
            return rest.Count == 0;
        }
        /// <summary>
        /// Adds the parts starting from 0/1 and compares with Fraction's ==, so the result depends
        /// on how that operator treats unreduced values.
        /// </summary>
        private static bool SumsTo(Core2.Fraction target, Core2.Fraction[] parts) {
            Core2.Fraction sum;
            sum.Numerator = 0;
            sum.Denominator = 1;
            foreach (Core2.Fraction part in parts) {
                sum += part;
            }
            return sum == target;
        }
        /// <summary>
        /// Applies one random edit to a copy of the parts, then shuffles the copy; the array passed
        /// in is not changed.
        /// </summary>
        private Core2.Fraction[] Mutate(Core2.Fraction target, Core2.Fraction[] parts) {
            // RemovePart is allowed only when there are at least three parts, so a mutated split
            // keeps at least two.
            SequenceOp operation = parts.Length >= 3 ? global::Core2.RandomUtil.RandomEnumValue<SequenceOp>() : global::Core2.RandomUtil.RandomEnumValueExcept<SequenceOp>(new SequenceOp[]{SequenceOp.RemovePart});
            System.Collections.Generic.List<Core2.Fraction> result = new System.Collections.Generic.List<Core2.Fraction>((System.Collections.Generic.IEnumerable<Core2.Fraction>)parts);
            switch (operation) {
            case SequenceOp.AppendPart:
                // Appends one unit of the target's denominator; for a target of 5/7, this adds
                // 1/7.
                result.Add(new Core2.Fraction(1, target.Denominator));
                break;
            case SequenceOp.RemovePart:
                int removeIndex = global::Core2.RandomUtil.GetRandom().Next(0, result.Count);
                result.RemoveAt(removeIndex);
                break;
            case SequenceOp.IncrementNumerator:
                int numeratorIndex = global::Core2.RandomUtil.GetRandom().Next(0, result.Count);
                Core2.Fraction numeratorPart = result[numeratorIndex];
                // A numerator of 1 is always raised to 2 so that it cannot drop to 0; any other
                // numerator moves up or down by 1.
                if (numeratorPart.Numerator == 1) {
                    numeratorPart.Numerator++;
                } else {
                    numeratorPart.Numerator += global::Core2.RandomUtil.NextSign();
                }
                result[numeratorIndex] = numeratorPart;
                break;
            case SequenceOp.IncrementDenominator:
                int denominatorIndex = global::Core2.RandomUtil.GetRandom().Next(0, result.Count);
                Core2.Fraction denominatorPart = result[denominatorIndex];
                // A denominator of 1 is always raised to 2 so that it cannot become 0; any other
                // denominator moves by 1 either way.
                if (denominatorPart.Denominator == 1) {
                    denominatorPart.Denominator++;
                } else {
                    denominatorPart.Denominator += global::Core2.RandomUtil.NextSign();
                }
                result[denominatorIndex] = denominatorPart;
                break;
            }
            global::Core2.RandomUtil.Shuffle<Core2.Fraction>((System.Collections.Generic.IList<Core2.Fraction>)result);
            return result.ToArray();
        }
        /// <summary>
        /// Joins the parts with Text758 between neighbours and none after the last one; isCorrect
        /// marks the answer.
        /// </summary>
        private static Core.Answer CreateAnswer(bool isCorrect, Core2.Fraction[] parts) {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            for (int i = 0; i < parts.Length; i++) {
                builder.Append((object)parts[i]);
                if (i != parts.Length - 1) {
                    builder.Append(App.Strings.StringTable.Text758());
                }
            }
            return new Core.Answer(builder.ToString(), isCorrect);
        }
        /// <summary>
        /// Picks 2 parts when the numerator is 2, and 2 or 3 parts otherwise. Each part keeps the
        /// target's denominator. Every part except the last leaves at least one unit for each later
        /// part, and the last part takes what remains. For example, 5/7 with three parts: Next(1,3)
        /// gives 2, leaving 3; Next(1,2) gives 1, leaving 2; the last part is 2, giving 2/7, 1/7,
        /// 2/7.
        /// </summary>
        private Core2.Fraction[] Split(Core2.Fraction target) {
            int count = global::Core2.RandomUtil.GetRandom().Next(2, System.Math.Min(target.Numerator + 1, 4));
            int remaining = target.Numerator;
            Core2.Fraction[] parts = new Core2.Fraction[count];
            for (int i = 0; i < count; i++) {
                Core2.Fraction part = target;
                if (i != count - 1) {
                    part.Numerator = global::Core2.RandomUtil.GetRandom().Next(1, remaining - (count - (i + 1)));
                } else {
                    part.Numerator = remaining;
                }
                remaining -= part.Numerator;
                parts[i] = part;
            }
            return parts;
        }
        /// <summary>
        /// RandomEnumValue draws from all four operations; Mutate leaves out RemovePart when there
        /// are fewer than three parts.
        /// </summary>
        private enum SequenceOp : int {
            AppendPart = 0,
            RemovePart = 1,
            IncrementNumerator = 2,
            IncrementDenominator = 3,
        }
    }
}
namespace Exercises {
    /// <summary>
    /// Shows two fractions and offers two action items. For action 0 the two fractions are scalings
    /// of one reduced fraction. For action 1 (wrongActionIndex), one term of the second fraction is
    /// shifted by 1.
    /// </summary>
    internal class ComparisonExercise : Game.CoreNestedSelector {
        private static readonly int[] Multipliers = new int[]{1, 2, 5};
        private readonly int wrongActionIndex;
        private readonly Core2.Pattern[] actions;
        /// <summary>
        /// Picks which action is correct for each question, 0 or 1.
        /// </summary>
        private readonly Core2.WeightedSelector actionSelector;
        public ComparisonExercise() {
            category = App.Strings.StringTable.Text2095();
            leafName = App.Strings.StringTable.Text2096();
            actions = global::Core2.ActionPicker.PickPatterns(2);
            this.Items().Add(new Core2.ActionItem(App.Strings.StringTable.Text685(), actions[0]));
            this.Items().Add(new Core2.ActionItem(App.Strings.StringTable.Text2097(), actions[1]));
            // Index 1 is the second item added above, the one labelled Text2097.
            wrongActionIndex = 1;
            this.SetModel(new NumberWords.ActionContent());
            actionSelector = new Core2.WeightedSelector(actions.Length);
        }
        public override void SetValue(int level) {
            // The correct action is chosen before the operands, which are then built to fit it.
            int actionIndex = actionSelector.Pick();
            ((NumberWords.Stopwatch<NumberWords.ActionContent>)this).Model().Action(actions[actionIndex]);
            Core2.Fraction first = default;
            do {
                // Denominator 2 to 9 and numerator 1 to denominator-1.
                first.Denominator = global::Core2.RandomUtil.GetRandom().Next(2, 10);
                first.Numerator = global::Core2.RandomUtil.GetRandom().Next(1, first.Denominator);
            } while (first.Numerator % first.Denominator == 0);
            // The reduced form is scaled by two different multipliers from {1, 2, 5}; with 2 and
            // 5, the two fractions are the same value written over two different denominators.
            Core2.Fraction reduced = first.Reduce();
            int firstMultiplier = global::Core2.RandomUtil.RandomItem<int>(Multipliers);
            first = reduced.Scale(firstMultiplier);
            int secondMultiplier = global::Core2.RandomUtil.RandomItemExcept<int>(Multipliers, new int[]{firstMultiplier});
            Core2.Fraction second = reduced.Scale(secondMultiplier);
            // For the wrong action, the second fraction's denominator or numerator moves by 1 in a
            // random direction.
            if (actionIndex == wrongActionIndex) {
                if (global::Core2.RandomUtil.NextBool()) {
                    second.Denominator += global::Core2.RandomUtil.NextSign();
                } else {
                    second.Numerator += global::Core2.RandomUtil.NextSign();
                }
            }
            // A random swap, so the unchanged fraction is not always on the left.
            if (global::Core2.RandomUtil.NextBool()) {
                global::Core2.RandomUtil.Swap<Core2.Fraction>(ref first, ref second);
            }
            ((NumberWords.Stopwatch<NumberWords.ActionContent>)this).Model().Content(string.Format(App.Strings.StringTable.Text1196(), new object[]{first.Numerator, first.Denominator, second.Numerator, second.Denominator}));
        }
    }
}
namespace Exercises {
    /// <summary>
    /// Shows two fractions, each a proper fraction with denominator 5 to 10 plus a whole number
    /// from 1 to 5, in a timed exercise. The layout chosen for the question decides whether both
    /// terms are the same value or the second has its numerator shifted.
    /// </summary>
    internal class TwoTermExercise : Game.TimedExerciseBase {
        private Core2.BoundedList<Core2.RandomUtil.Pair<Core2.Fraction, Core2.Fraction>> recentPairs;
        public TwoTermExercise() {
            Category = App.Strings.StringTable.Text2098();
            Title4 = App.Strings.StringTable.Text2099();
            Pacer = new Core2.AdaptiveLevel(Stage, Tier);
            this.Hint = App.Strings.StringTable.Text2070();
            this.Explanation = App.Strings.StringTable.Text2071();
            this.SetModel(new NumberWords.Placement());
            // Recent pairs for GenerateUnique; created with size 20.
            recentPairs = new Core2.BoundedList<Core2.RandomUtil.Pair<Core2.Fraction, Core2.Fraction>>(20);
        }
        /// <summary>
        /// The position comes from Parent() after the level model is set; Wide uses the equal-pair
        /// builder and any other layout uses the offset builder.
        /// </summary>
        public override void SetValue(int level) {
            ((Core2.Question)this).Model(global::Game.TimedExerciseBase.Model(level));
            ((NumberWords.Stopwatch<NumberWords.Placement>)this).Model().Position = ((Core2.Question)this).Parent();
            Core2.RandomUtil.Pair<Core2.Fraction, Core2.Fraction> pair;
            if (((NumberWords.Stopwatch<NumberWords.Placement>)this).Model().Position == global::Core2.Layout.Wide) {
                pair = global::Core2.RandomUtil.GenerateUnique<Core2.RandomUtil.Pair<Core2.Fraction, Core2.Fraction>>(recentPairs, new System.Func<Core2.RandomUtil.Pair<Core2.Fraction, Core2.Fraction>>(CreateSimplePair), 20);
            } else {
                pair = global::Core2.RandomUtil.GenerateUnique<Core2.RandomUtil.Pair<Core2.Fraction, Core2.Fraction>>(recentPairs, new System.Func<Core2.RandomUtil.Pair<Core2.Fraction, Core2.Fraction>>(CreateOffsetPair), 20);
            }
            ((NumberWords.Stopwatch<NumberWords.Placement>)this).Model().Content(string.Format(App.Strings.StringTable.Text2100(), (object)pair.First, (object)pair.Second));
        }
        /// <summary>
        /// Draws one mixed value and returns it on both sides of the pair.
        /// </summary>
        private static Core2.RandomUtil.Pair<Core2.Fraction, Core2.Fraction> CreateSimplePair() {
            Core2.Fraction value = default;
            value.Denominator = global::Core2.RandomUtil.GetRandom().Next(5, 11);
            value.Numerator = global::Core2.RandomUtil.GetRandom().Next(1, value.Denominator);
            value += global::Core2.RandomUtil.GetRandom().Next(1, 6);
            return global::Core2.RandomUtil.MakePair<Core2.Fraction, Core2.Fraction>(value, value);
        }
        /// <summary>
        /// Copies the value and moves only the numerator by 1, 2 or 3 in a random direction,
        /// keeping the denominator; if the numerator is 23, the offset numerator is 20 to 22 or 24
        /// to 26.
        /// </summary>
        private static Core2.RandomUtil.Pair<Core2.Fraction, Core2.Fraction> CreateOffsetPair() {
            Core2.Fraction value = default;
            value.Denominator = global::Core2.RandomUtil.GetRandom().Next(5, 11);
            value.Numerator = global::Core2.RandomUtil.GetRandom().Next(1, value.Denominator);
            value += global::Core2.RandomUtil.GetRandom().Next(1, 6);
            Core2.Fraction offset = value;
            offset.Numerator = value.Numerator + global::Core2.RandomUtil.NextSign() * global::Core2.RandomUtil.GetRandom().Next(1, 4);
            return global::Core2.RandomUtil.MakePair<Core2.Fraction, Core2.Fraction>(value, offset);
        }
    }
}
namespace Exercises {
    /// <summary>
    /// Offers 4 or 5 distinct baseline fractions as choices. Each question combines two fractions
    /// that share the baseline's denominator, using the operator chosen by the side, so that the
    /// expression works out to the baseline. The baseline's index is stored as the model's Index.
    /// </summary>
    internal class DistinctPairExercise : Game.CoreBasketSelector {
        /// <summary>
        /// Parallel to the choices: entry i is the value that choice i stands for.
        /// </summary>
        private Core2.Fraction[] baselines;
        private Core2.WeightedSelector baselineSelector;
        /// <summary>
        /// Cycle deciding whether each question uses the numerator split or the numerator
        /// difference.
        /// </summary>
        private Core2.ShuffledCycle<DistinctPairExercise.SideChoice> sides;
        /// <summary>
        /// Recent pairs for GenerateUnique; created with size 20.
        /// </summary>
        private Core2.BoundedList<Core2.RandomUtil.Pair<Core2.Fraction, Core2.Fraction>> recentPairs;
        public DistinctPairExercise() {
            Core2.Fraction baseline = default;
            category = App.Strings.StringTable.Text2081();
            leafName = App.Strings.StringTable.Text2101();
            // Four or five baselines, one choice each.
            int count = global::Core2.RandomUtil.GetRandom().Next(4, 6);
            baselines = new Core2.Fraction[count];
            baselineSelector = new Core2.WeightedSelector(count);
            recentPairs = new Core2.BoundedList<Core2.RandomUtil.Pair<Core2.Fraction, Core2.Fraction>>(20);
            sides = new Core2.ShuffledCycle<DistinctPairExercise.SideChoice>(new DistinctPairExercise.SideChoice[0]);
            for (int i = 0; i < count; i++) {
                // Redraws until the value is not already in the array; slots not yet filled still
                // hold default Fractions.
                do {
                    baseline.Denominator = global::Core2.RandomUtil.GetRandom().Next(2, 6);
                    baseline.Numerator = global::Core2.RandomUtil.GetRandom().Next(1, baseline.Denominator);
                    // A proper fraction with denominator 2 to 5, to which a whole number from 1 to
                    // 3 is added.
                    baseline += global::Core2.RandomUtil.GetRandom().Next(1, 4);
                } while (System.Linq.Enumerable.Contains<Core2.Fraction>((System.Collections.Generic.IEnumerable<Core2.Fraction>)baselines, baseline));
                baselines[i] = baseline;
                this.Choices().Add(new Core.Choice(baseline.Format(App.Strings.StringTable.Text2084())));
            }
            this.SetModel(new NumberWords.ChoiceAnswer());
        }
        public override void SetValue(int level) {
            PairBuilder builder = new PairBuilder();
            ((NumberWords.Stopwatch<NumberWords.ChoiceAnswer>)this).Model().Index(baselineSelector.Pick());
            builder.Side = sides.Next();
            builder.Baseline = baselines[((NumberWords.Stopwatch<NumberWords.ChoiceAnswer>)this).Model().Index()];
            Core2.RandomUtil.Pair<Core2.Fraction, Core2.Fraction> pair = global::Core2.RandomUtil.GenerateUnique<Core2.RandomUtil.Pair<Core2.Fraction, Core2.Fraction>>(recentPairs, new System.Func<Core2.RandomUtil.Pair<Core2.Fraction, Core2.Fraction>>(builder.BuildPair), 20);
            // The operator text is chosen from the same Side the builder uses, so the text and the
            // numbers agree.
            string operatorText = builder.Side == SideChoice.LeftFirst ? App.Strings.StringTable.Text758() : App.Strings.StringTable.Text2034();
            ((NumberWords.Stopwatch<NumberWords.ChoiceAnswer>)this).Model().Content(string.Format(App.Strings.StringTable.Text2102(), (object)pair.First, (object)operatorText, (object)pair.Second));
        }
        private enum SideChoice : int {
            LeftFirst = 0,
            RightFirst = 1,
        }
        private sealed class PairBuilder {
            public Core2.Fraction Baseline;
            public DistinctPairExercise.SideChoice Side;
            public PairBuilder() {
            }
            /// <summary>
            /// Both denominators equal the baseline's. LeftFirst draws First's numerator from 2 to
            /// Baseline.Numerator-1 and gives the rest to Second, so the numerators add up to
            /// Baseline.Numerator. Otherwise Second's numerator is 1 to denominator-1 and First's
            /// is that plus Baseline.Numerator. For a baseline of 7 over 3, LeftFirst might give
            /// 4/3 and 3/3, the other side 2/3 and 9/3.
            /// </summary>
            internal Core2.RandomUtil.Pair<Core2.Fraction, Core2.Fraction> BuildPair() {
                Core2.RandomUtil.Pair<Core2.Fraction, Core2.Fraction> pair = default;
                pair.First.Denominator = (pair.Second.Denominator = Baseline.Denominator);
                if (Side == SideChoice.LeftFirst) {
                    pair.First.Numerator = global::Core2.RandomUtil.GetRandom().Next(2, Baseline.Numerator);
                    pair.Second.Numerator = Baseline.Numerator - pair.First.Numerator;
                } else {
                    pair.Second.Numerator = global::Core2.RandomUtil.GetRandom().Next(1, Baseline.Denominator);
                    pair.First.Numerator = pair.Second.Numerator + Baseline.Numerator;
                }
                return pair;
            }
        }
    }
}
namespace Exercises {
    /// <summary>
    /// Shows a fraction times a hidden factor equal to a product; the three factors are the
    /// choices, and the index of the correct one is stored as Duration.
    /// </summary>
    internal class MultipleTableExercise : Game.ExerciseBase {
        private readonly Core2.Fraction[] fractions;
        private readonly Core2.WeightedSelector factorSelector;
        private readonly int[] factors;
        private readonly Core2.WeightedSelector fractionSelector;
        public MultipleTableExercise() {
            Category = App.Strings.StringTable.Text2103();
            Title2 = App.Strings.StringTable.Text2104();
            Pacer = new Core2.AdaptiveLevel(Stage, Tier);
            // Six fixed fractions; fractionSelector picks one for each question.
            fractions = new Core2.Fraction[]{new Core2.Fraction(1, 3), new Core2.Fraction(1, 2), new Core2.Fraction(3, 4), new Core2.Fraction(1, 5), new Core2.Fraction(2, 3), new Core2.Fraction(1, 10)};
            fractionSelector = new Core2.WeightedSelector(fractions.Length);
            factors = new int[3];
            factorSelector = new Core2.WeightedSelector(factors.Length);
            // Draws three distinct factors from 2 to 9; choice i carries value i, the factor's
            // index in factors.
            for (int i = 0; i < factors.Length; i++) {
                int factor;
                do {
                    factor = global::Core2.RandomUtil.GetRandom().Next(2, 10);
                } while (System.Linq.Enumerable.Contains<int>((System.Collections.Generic.IEnumerable<int>)factors, factor));
                factors[i] = factor;
                ((Core2.ChoiceGroup)this).Choices().Add(new Core2.Choice(factor.ToString(), i));
            }
            this.SetModel(new NumberWords.TweenSettings());
        }
        /// <summary>
        /// Duration is written before it is read back on the factor line, so the factor shown in
        /// the product matches the stored answer index.
        /// </summary>
        public override void SetValue(int level) {
            this.SetMaximum(global::Game.ExerciseBase.Model(level));
            ((NumberWords.Stopwatch<NumberWords.TweenSettings>)this).Model().Duration(factorSelector.Pick());
            ((NumberWords.Stopwatch<NumberWords.TweenSettings>)this).Model().Ease(Deck.Next());
            ((NumberWords.Stopwatch<NumberWords.TweenSettings>)this).Model().Delay(Pool.Pick());
            ((NumberWords.Stopwatch<NumberWords.TweenSettings>)this).Model().Scale(this.ComputeWeight(level));
            int factor = factors[((NumberWords.Stopwatch<NumberWords.TweenSettings>)this).Model().Duration()];
            Core2.Fraction fraction = fractions[fractionSelector.Pick()];
            // The content lists the fraction, the times symbol, the blank symbol and the product,
            // so the factor itself does not appear in the text.
            Core2.Fraction product = fraction * factor;
            ((NumberWords.Stopwatch<NumberWords.TweenSettings>)this).Model().Content(string.Format(App.Strings.StringTable.Text2105(), new object[]{fraction, global::Core2.ExpressionFormatter.GetInstance().timesSymbol, global::Core2.ExpressionFormatter.GetInstance().blankSymbol, product}));
        }
    }
}
namespace Exercises {
    /// <summary>
    /// Asks for the difference of two mixed numbers and fills a list of fraction options with
    /// FillFractionOptions. Level 0 uses one shared denominator, level 1 adds separate whole parts,
    /// and level 2 uses different denominators.
    /// </summary>
    internal class SumDifferenceExercise : Game.CoreGridSelector, Core2.ICounter {
        public SumDifferenceExercise() {
            category = App.Strings.StringTable.Text2081();
            leafName = App.Strings.StringTable.Text2106();
            range = new Core2.AdaptiveLevel(maximum, minimum);
            this.SetModel(new NumberWords.QuizContent());
        }
        /// <summary>
        /// Level 0 gives easy and level 2 gives hard; 1 and any other value give medium.
        /// </summary>
        public override void SetValue(int level) {
            switch (level) {
            case 0:
                this.BuildEasy();
                return;
            case 1:
            default:
                this.BuildMedium();
                return;
            case 2:
                this.BuildHard();
                return;
            }
        }
        /// <summary>
        /// The minuend is a proper fraction with denominator 2 to 5 plus a whole number from 1 to
        /// 5. The subtrahend keeps the minuend's denominator, and its numerator is redrawn from 1
        /// to denominator-1. Three or four options are filled.
        /// </summary>
        private void BuildEasy() {
            Core2.Fraction minuend = default;
            minuend.Denominator = global::Core2.RandomUtil.GetRandom().Next(2, 6);
            minuend.Numerator = global::Core2.RandomUtil.GetRandom().Next(1, minuend.Denominator);
            minuend += global::Core2.RandomUtil.GetRandom().Next(1, 6);
            Core2.Fraction subtrahend = minuend;
            subtrahend.Numerator = global::Core2.RandomUtil.GetRandom().Next(1, minuend.Denominator);
            ((Core.ContentItem)((NumberWords.Stopwatch<NumberWords.QuizContent>)this).Model()).Content(string.Format(App.Strings.StringTable.Text2107(), (object)minuend, (object)global::Core2.ExpressionFormatter.GetInstance().minusSymbol, (object)subtrahend));
            Core2.Fraction difference = minuend - subtrahend;
            global::Core2.RandomUtil.FillFractionOptions(global::Core2.RandomUtil.GetRandom().Next(3, 5), ((NumberWords.Stopwatch<NumberWords.QuizContent>)this).Model().Content(), difference, App.Strings.StringTable.Text2084());
        }
        /// <summary>
        /// The fractional parts share a denominator of 2 to 5. The minuend's whole is 2 to 5, and
        /// the subtrahend's whole is 1 up to the minuend's whole, so the subtrahend's whole is
        /// never the larger.
        /// </summary>
        private void BuildMedium() {
            Core2.Fraction minuend = default;
            minuend.Denominator = global::Core2.RandomUtil.GetRandom().Next(2, 6);
            minuend.Numerator = global::Core2.RandomUtil.GetRandom().Next(1, minuend.Denominator);
            int minuendWhole = global::Core2.RandomUtil.GetRandom().Next(2, 6);
            int subtrahendWhole = global::Core2.RandomUtil.GetRandom().Next(1, minuendWhole + 1);
            Core2.Fraction subtrahend = minuend;
            // If the wholes differ, any subtrahend numerator keeps the difference positive. If
            // they are equal, the numerator is kept below the minuend's.
            if (minuendWhole != subtrahendWhole) {
                subtrahend.Numerator = global::Core2.RandomUtil.GetRandom().Next(1, subtrahend.Denominator);
            } else if (minuend.Numerator > 1) {
                subtrahend.Numerator = global::Core2.RandomUtil.GetRandom().Next(1, minuend.Numerator);
            } else {
                // Equal wholes with a minuend numerator of 1 leave no smaller positive numerator,
                // so the subtrahend's fraction becomes 0; with 3 1/4 and whole 3, the difference
                // is 1/4.
                subtrahend.Numerator = 0;
            }
            minuend += minuendWhole;
            subtrahend += subtrahendWhole;
            ((Core.ContentItem)((NumberWords.Stopwatch<NumberWords.QuizContent>)this).Model()).Content(string.Format(App.Strings.StringTable.Text2108(), (object)minuend, (object)global::Core2.ExpressionFormatter.GetInstance().minusSymbol, (object)subtrahend));
            Core2.Fraction difference = minuend - subtrahend;
            global::Core2.RandomUtil.FillFractionOptions(global::Core2.RandomUtil.GetRandom().Next(4, 6), ((NumberWords.Stopwatch<NumberWords.QuizContent>)this).Model().Content(), difference, App.Strings.StringTable.Text2084());
        }
        /// <summary>
        /// Both operands are mixed numbers with denominators 2 to 5 and wholes 1 to 5; the
        /// subtrahend is redrawn until its denominator differs from the minuend's and the values
        /// are not equal.
        /// </summary>
        private void BuildHard() {
            Core2.Fraction minuend = default;
            minuend.Denominator = global::Core2.RandomUtil.GetRandom().Next(2, 6);
            minuend.Numerator = global::Core2.RandomUtil.GetRandom().Next(1, minuend.Denominator);
            minuend += global::Core2.RandomUtil.GetRandom().Next(1, 6);
            Core2.Fraction subtrahend = default;
            while (true) {
                subtrahend.Denominator = global::Core2.RandomUtil.GetRandom().Next(2, 6);
                if (subtrahend.Denominator != minuend.Denominator) {
                    subtrahend.Numerator = global::Core2.RandomUtil.GetRandom().Next(1, subtrahend.Denominator);
                    subtrahend += global::Core2.RandomUtil.GetRandom().Next(1, 6);
                    if (!(subtrahend == minuend)) {
                        break;
                    }
                }
            }
            // The swap puts the larger value first, so the difference is positive; the values
            // cannot be equal after the loop.
            if (subtrahend > minuend) {
                global::Core2.RandomUtil.Swap<Core2.Fraction>(ref subtrahend, ref minuend);
            }
            ((Core.ContentItem)((NumberWords.Stopwatch<NumberWords.QuizContent>)this).Model()).Content(string.Format(App.Strings.StringTable.Text2108(), (object)minuend, (object)global::Core2.ExpressionFormatter.GetInstance().minusSymbol, (object)subtrahend));
            Core2.Fraction difference = minuend - subtrahend;
            global::Core2.RandomUtil.FillFractionOptions(global::Core2.RandomUtil.GetRandom().Next(4, 6), ((NumberWords.Stopwatch<NumberWords.QuizContent>)this).Model().Content(), difference, App.Strings.StringTable.Text2084());
        }
    }
}
namespace Exercises {
    /// <summary>
    /// Keeps three anchors over 100 as choices. Each question pairs a tenths value with a
    /// hundredths value built from the picked anchor, and the anchor's index is stored as Duration.
    /// </summary>
    internal class ComplementExercise2 : Game.ExerciseBase {
        private Core2.Fraction[] anchors;
        private Core2.WeightedSelector anchorSelector;
        private Core2.BoundedList<Core2.RandomUtil.Pair<Core2.Fraction, Core2.Fraction>> recentPairs;
        public ComplementExercise2() {
            Category = App.Strings.StringTable.Text2079();
            Title2 = App.Strings.StringTable.Text2109();
            anchors = new Core2.Fraction[3];
            anchorSelector = new Core2.WeightedSelector(anchors.Length);
            recentPairs = new Core2.BoundedList<Core2.RandomUtil.Pair<Core2.Fraction, Core2.Fraction>>(20);
            // Each anchor is 1 to 99 hundredths plus a whole number from 1 to 3, redrawn while its
            // numerator is a multiple of 10 or already taken.
            for (int i = 0; i < anchors.Length; i++) {
                Core2.Fraction anchor;
                anchor.Denominator = 100;
                do {
                    anchor.Numerator = global::Core2.RandomUtil.GetRandom().Next(1, 100);
                    anchor += global::Core2.RandomUtil.GetRandom().Next(1, 4);
                } while (anchor.Numerator % 10 == 0 || System.Linq.Enumerable.Contains<Core2.Fraction>((System.Collections.Generic.IEnumerable<Core2.Fraction>)anchors, anchor));
                anchors[i] = anchor;
                ((Core2.ChoiceGroup)this).Choices().Add(new Core2.Choice(anchor.Format(App.Strings.StringTable.Text365()), i));
            }
            this.SetModel(new NumberWords.TweenSettings());
        }
        /// <summary>
        /// Duration is set from anchorSelector before it is read back to pick the anchor, so the
        /// stored index and the builder's anchor match.
        /// </summary>
        public override void SetValue(int level) {
            ComplementBuilder builder = new ComplementBuilder();
            this.SetMaximum(global::Game.ExerciseBase.Model(level));
            ((NumberWords.Stopwatch<NumberWords.TweenSettings>)this).Model().Ease(Deck.Next());
            ((NumberWords.Stopwatch<NumberWords.TweenSettings>)this).Model().Delay(Pool.Pick());
            ((NumberWords.Stopwatch<NumberWords.TweenSettings>)this).Model().Scale(this.ComputeWeight(level));
            ((NumberWords.Stopwatch<NumberWords.TweenSettings>)this).Model().Duration(anchorSelector.Pick());
            builder.Anchor = anchors[((NumberWords.Stopwatch<NumberWords.TweenSettings>)this).Model().Duration()];
            // Pairs go through GenerateUnique with the recent list (size 20) and the builder's
            // BuildComplement.
            Core2.RandomUtil.Pair<Core2.Fraction, Core2.Fraction> pair = global::Core2.RandomUtil.GenerateUnique<Core2.RandomUtil.Pair<Core2.Fraction, Core2.Fraction>>(recentPairs, new System.Func<Core2.RandomUtil.Pair<Core2.Fraction, Core2.Fraction>>(builder.BuildComplement), 20);
            ((NumberWords.Stopwatch<NumberWords.TweenSettings>)this).Model().Content(string.Format(App.Strings.StringTable.Text2110(), (object)pair.First, (object)pair.Second));
        }
        private sealed class ComplementBuilder {
            public Core2.Fraction Anchor;
            public ComplementBuilder() {
            }
            /// <summary>
            /// Draws hundredths from 10 to 89, then raises it so that its last digit and
            /// Anchor.Numerator's last digit add up to a multiple of 10. The sum with Anchor is
            /// then cut to tenths by dividing its numerator by 10 and setting the denominator to
            /// 10. The pair returned is (tenths, hundredths).
            /// </summary>
            internal Core2.RandomUtil.Pair<Core2.Fraction, Core2.Fraction> BuildComplement() {
                Core2.Fraction tenths, hundredths;
                hundredths.Denominator = 100;
                hundredths.Numerator = global::Core2.RandomUtil.GetRandom().Next(10, 90);
                // For example, an anchor numerator ending in 3 and a draw of 45 give (3+5)%10 = 8,
                // so 2 is added, making 47. If the digits already add up to 10, 10 is added rather
                // than 0.
                hundredths.Numerator += 10 - (Anchor.Numerator % 10 + hundredths.Numerator % 10) % 10;
                tenths = hundredths + Anchor;
                tenths.Numerator /= 10;
                tenths.Denominator = 10;
                return global::Core2.RandomUtil.MakePair<Core2.Fraction, Core2.Fraction>(tenths, hundredths);
            }
        }
    }
}
namespace Puzzles {
    /// <summary>
    /// Inherits all behaviour from DifferencePuzzle; only the category and the leaf name are set
    /// here.
    /// </summary>
    internal class LegacyResultPanel : Exercises2.DifferencePuzzle {
        public LegacyResultPanel() {
            category = App.Strings.StringTable.Text2111();
            leafName = App.Strings.StringTable.Text2578();
        }
    }
}
namespace Puzzles {
    /// <summary>
    /// Inherits all behaviour from ModeChoicePuzzle; only the category and the title are set here.
    /// </summary>
    internal class ResultPanel : Exercises2.ModeChoicePuzzle {
        public ResultPanel() {
            Category = App.Strings.StringTable.Text2111();
            Title2 = App.Strings.StringTable.Text2579();
        }
    }
}
namespace Exercises {
    /// <summary>
    /// Offers 4 or 5 distinct targets from 2000 to 8999 as choices. Each question shows two
    /// four-digit-range numbers joined by plus or minus whose result is the picked target. The
    /// target's index is stored as the model's Index.
    /// </summary>
    internal class LargeNumberPairExercise : Game.CoreBasketSelector {
        private int[] targets;
        private Core2.WeightedSelector targetSelector;
        private Core2.ShuffledCycle<LargeNumberPairExercise.SearchSide> directions;
        private Core2.BoundedList<Core2.RandomUtil.UnorderedPair<int, int>> usedPairs;
        public LargeNumberPairExercise() {
            category = App.Strings.StringTable.Text2111();
            leafName = App.Strings.StringTable.Text2112();
            // The target count also sizes targetSelector, so every choice index can be picked.
            int count = global::Core2.RandomUtil.GetRandom().Next(4, 6);
            targets = new int[count];
            targetSelector = new Core2.WeightedSelector(count);
            directions = new Core2.ShuffledCycle<LargeNumberPairExercise.SearchSide>(new LargeNumberPairExercise.SearchSide[0]);
            for (int i = 0; i < count; i++) {
                int target;
                do {
                    // Redrawn until distinct; slots not yet filled still hold 0, which is outside
                    // the drawn range.
                    target = global::Core2.RandomUtil.GetRandom().Next(2000, 9000);
                } while (System.Linq.Enumerable.Contains<int>((System.Collections.Generic.IEnumerable<int>)targets, target));
                targets[i] = target;
                this.Choices().Add(new Core.Choice(global::Core2.RandomUtil.FormatDigits(target)));
            }
            // Pairs already shown; created with size 100 and consulted through PairSearch.IsKnown.
            usedPairs = new Core2.BoundedList<Core2.RandomUtil.UnorderedPair<int, int>>(100);
            this.SetModel(new NumberWords.ChoiceAnswer());
        }
        public override void SetValue(int level) {
            PairSearch search = new PairSearch();
            search.Owner = this;
            ((NumberWords.Stopwatch<NumberWords.ChoiceAnswer>)this).Model().Index(targetSelector.Pick());
            search.Direction = directions.Next();
            search.Target = targets[((NumberWords.Stopwatch<NumberWords.ChoiceAnswer>)this).Model().Index()];
            search.Pair = global::Core2.RandomUtil.MakeUnorderedPair<int, int>(0, 0);
            // FindPair writes its result into search.Pair as well as returning it. The value
            // RetryWhile returns is ignored, so the following Add and the content read the last
            // pair stored in the field.
            global::Core2.RandomUtil.RetryWhile<Core2.RandomUtil.UnorderedPair<int, int>>(new System.Func<Core2.RandomUtil.UnorderedPair<int, int>>(search.FindPair), new System.Func<Core2.RandomUtil.UnorderedPair<int, int>, bool>(search.IsKnown), 20);
            usedPairs.Add(search.Pair);
            // Below pairs add up to the target and use the plus symbol; Above pairs subtract to it
            // and use the minus symbol.
            if (search.Direction == SearchSide.Below) {
                ((NumberWords.Stopwatch<NumberWords.ChoiceAnswer>)this).Model().Content(string.Format(App.Strings.StringTable.Text2113(), (object)global::Core2.RandomUtil.FormatDigits(search.Pair.First), (object)global::Core2.RandomUtil.FormatDigits(search.Pair.Second), (object)global::Core2.ExpressionFormatter.GetInstance().plusSymbol));
                return;
            }
            ((NumberWords.Stopwatch<NumberWords.ChoiceAnswer>)this).Model().Content(string.Format(App.Strings.StringTable.Text2113(), (object)global::Core2.RandomUtil.FormatDigits(search.Pair.First), (object)global::Core2.RandomUtil.FormatDigits(search.Pair.Second), (object)global::Core2.ExpressionFormatter.GetInstance().minusSymbol));
        }
        private enum SearchSide : int {
            Below = 0,
            Above = 1,
        }
        /// <summary>
        /// Holds one question's target and direction for the RetryWhile delegates; Owner gives
        /// IsKnown access to usedPairs.
        /// </summary>
        private sealed class PairSearch {
            public LargeNumberPairExercise.SearchSide Direction;
            public Core2.RandomUtil.UnorderedPair<int, int> Pair;
            public int Target;
            public LargeNumberPairExercise Owner;
            public PairSearch() {
            }
            /// <summary>
            /// Below: First is 1000 to Target-1001 and Second is Target-First, redrawn while
            /// HasCarry reports true. With target 4500, First 2300 gives Second 2200. Above: First
            /// is from min(Target+1000, 9000) to 9999 and Second is First-Target, redrawn while
            /// HasLowerDigit reports true.
            /// </summary>
            internal Core2.RandomUtil.UnorderedPair<int, int> FindPair() {
                if (Direction == SearchSide.Below) {
                    do {
                        Pair.First = global::Core2.RandomUtil.GetRandom().Next(1000, Target - 1000);
                        Pair.Second = Target - Pair.First;
                    } while (global::Core2.RandomUtil.HasCarry(Pair.First, Pair.Second));
                } else {
                    do {
                        // The cap at 9000 keeps the range non-empty for high targets. Target 8500
                        // gives First from 9000 to 9999 and Second from 500 to 1499, while target
                        // 4500 gives First from 5500, for example 7800 and 3300.
                        Pair.First = global::Core2.RandomUtil.GetRandom().Next(System.Math.Min(Target + 1000, 9000), 10000);
                        Pair.Second = Pair.First - Target;
                    } while (global::Core2.RandomUtil.HasLowerDigit(Pair.First, Pair.Second));
                }
                return Pair;
            }
            /// <summary>
            /// True if the pair is already in the owner's used list, which tells RetryWhile to draw
            /// again.
            /// </summary>
            internal bool IsKnown(Core2.RandomUtil.UnorderedPair<int, int> pair) {
                return Owner.usedPairs.Contains(pair);
            }
        }
    }
}
