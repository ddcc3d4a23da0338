/*
 * Builds place-value questions: the prompt names a number's hundreds, tens and units, and the
 * player picks the number from three to five options. The AdaptiveLevel read in Start selects the
 * builder. Level 0 uses a round number ending in zero, with wrong answers made by moving one digit
 * to another place. Level 1 lists the parts in order, with wrong answers from permuted digits, and
 * level 2 also shuffles the parts in the prompt. RecordAnswers raises the level for correct or
 * retried answers and lowers it otherwise.
 */
using System;
using System.Collections.Generic;
using App.Strings;
using Core;
using Core2;
using NumberWords;

namespace Quiz
{
    /// <summary>
    /// Describes a number by its hundreds, tens and units; the player picks the number.
    /// </summary>
    internal class PlaceValueTask : ResultScreenBase, ICounter
    {
        #region Constants

        private const int MaxLevel = 2;
        private const int MinLevel = 0;

        #endregion


        private AdaptiveLevel level;


        #region Properties

        public int HighestLevel()
        {
            return MaxLevel;
        }

        public int InitialLevel()
        {
            return MinLevel;
        }

        #endregion


        #region Methods

        /// <summary>
        /// Initializes a new instance of <see cref="PlaceValueTask" />
        /// </summary>
        public PlaceValueTask()
        {
            level = new AdaptiveLevel(MaxLevel, MinLevel);
            ((Stopwatch<QuizContent>)this).SetTargetCount(10);
        }


        public override void Start()
        {
            SetValue(level.GetLevel());
        }


        public void SetValue(int value)
        {
            // Values other than 0 and 1 use the shuffled builder.
            if (value == 0)
            {
                base.SetModel(CreateRoundQuestion());
                return;
            }
            if (value == 1)
            {
                base.SetModel(CreateOrderedQuestion());
                return;
            }
            base.SetModel(CreateShuffledQuestion());
        }


        /// <summary>
        /// Correct answers go to the primary count and retried ones to the secondary count, and
        /// both raise the level; an answer that is neither only lowers it. Attempts rise in every
        /// case.
        /// </summary>
        public override void RecordAnswers(bool correct, bool retried)
        {
            int count = Attempts();
            ((Stopwatch<QuizContent>)this).SetAttempts(count + 1);
            if (correct)
            {
                count = PrimaryCount();
                base.SetPrimaryCount(count + 1);
                level.RecordWin();
                return;
            }
            if (retried)
            {
                count = base.SecondaryCount();
                SetSecondaryCount(count + 1);
                level.RecordWin();
                return;
            }
            level.RecordLoss();
        }


        private QuizContent CreateRoundQuestion()
        {
            // Slots are in place order with hundreds first: 0 hundreds, 1 tens, 2 units;
            // FillAnswers reads them in this order.
            PlaceDigit[] digits = new PlaceDigit[3];
            // Units fixed at 0 give a round number such as 470; Reassign wrong answers also always
            // end in zero.
            digits[2] = new PlaceDigit(0, DigitKind.Units);
            digits[1] = new PlaceDigit(RandomUtil.GetRandom().Next(0, 10), DigitKind.Tens);
            // Hundreds draw 1 to 9, so the answer always has three digits.
            digits[0] = new PlaceDigit(RandomUtil.GetRandom().Next(1, 10), DigitKind.Hundreds);
            QuizContent content = new QuizContent();
            ((ContentItem)content).Content(BuildPrompt(digits, false));
            // Three to five options.
            FillAnswers(content, RandomUtil.GetRandom().Next(3, 6), digits, ReplaceMode.Reassign);
            return content;
        }


        private QuizContent CreateOrderedQuestion()
        {
            PlaceDigit[] digits = new PlaceDigit[3];
            digits[2] = new PlaceDigit(RandomUtil.GetRandom().Next(0, 10), DigitKind.Units);
            digits[1] = new PlaceDigit(RandomUtil.GetRandom().Next(0, 10), DigitKind.Tens);
            digits[0] = new PlaceDigit(RandomUtil.GetRandom().Next(1, 10), DigitKind.Hundreds);
            QuizContent content = new QuizContent();
            ((ContentItem)content).Content(BuildPrompt(digits, false));
            // Four or five options.
            FillAnswers(content, RandomUtil.GetRandom().Next(4, 6), digits, ReplaceMode.Keep);
            return content;
        }


        private QuizContent CreateShuffledQuestion()
        {
            PlaceDigit[] digits = new PlaceDigit[3];
            digits[2] = new PlaceDigit(RandomUtil.GetRandom().Next(0, 10), DigitKind.Units);
            digits[1] = new PlaceDigit(RandomUtil.GetRandom().Next(0, 10), DigitKind.Tens);
            digits[0] = new PlaceDigit(RandomUtil.GetRandom().Next(1, 10), DigitKind.Hundreds);
            QuizContent content = new QuizContent();
            ((ContentItem)content).Content(BuildPrompt(digits, true));
            // Parts appear in random order in the prompt; options are fixed at five.
            FillAnswers(content, 5, digits, ReplaceMode.Keep);
            return content;
        }


        /// <summary>
        /// Puts the correct answer at a random index and fills every other slot with a wrong value
        /// not yet in used. The list starts with the answer, so no option repeats it.
        /// </summary>
        private void FillAnswers(QuizContent content, int count, PlaceDigit[] digits, ReplaceMode mode)
        {
            content.Content().Clear();
            int answer = Sum(digits);
            int correctIndex = RandomUtil.GetRandom().Next(0, count);
            List<int> used = new List<int>(count);
            used.Add(answer);
            for (int i = 0; i < count; i++)
            {
                if (i != correctIndex)
                {
                    int wrong = 0;
                    do
                    {
                        if (mode == ReplaceMode.Keep)
                        {
                            // Keep mode permutes the three digits and reads the new slots as
                            // hundreds, tens and units.
                            PlaceDigit[] shuffled = RandomUtil.ShuffledCopy<PlaceDigit>(digits);
                            int units = shuffled[2].digitValue;
                            int tens = shuffled[1].digitValue;
                            int hundreds = shuffled[0].digitValue;
                            // If exactly two digits are equal, one is redrawn to differ from both
                            // others; if all three are equal, all are redrawn. The candidate then
                            // has three distinct digits, and repeated-digit numbers are not
                            // limited to a few permutations. For 355, the permutation 553 has tens
                            // equal to hundreds and redraws tens to any digit but 3 and 5.
                            if (units == tens && hundreds != units || units == hundreds && hundreds != tens)
                            {
                                do
                                {
                                    units = RandomUtil.GetRandom().Next(0, 10);
                                } while (units == tens || units == hundreds);
                            }
                            else if (tens == hundreds && units != tens)
                            {
                                do
                                {
                                    tens = RandomUtil.GetRandom().Next(0, 10);
                                } while (tens == units || tens == hundreds);
                            }
                            else if (units == hundreds && hundreds == tens)
                            {
                                do
                                {
                                    units = RandomUtil.GetRandom().Next(0, 10);
                                    tens = RandomUtil.GetRandom().Next(0, 10);
                                    // Hundreds redraws 1 to 9 here, while the other digits take 0
                                    // to 9.
                                    hundreds = RandomUtil.GetRandom().Next(1, 10);
                                } while (units == tens || units == hundreds || tens == hundreds);
                            }
                            wrong = units + tens * 10 + hundreds * 100;
                        }
                        else
                        {
                            // Reassign mode takes the hundreds digit (place 0) or the tens digit
                            // (place 1) and sets it as tens or hundreds, with a random other digit
                            // and units 0. For 470: place 1, variant 0 and a drawn 2 give 70 + 200
                            // = 270; place 0, variant 1 and a drawn 3 give 400 + 30 = 430.
                            int place = RandomUtil.GetRandom().Next(0, 2);
                            int variant = RandomUtil.GetRandom().Next(0, 2);
                            int digit = digits[place].digitValue;
                            if (variant == 0)
                            {
                                wrong = Math.Max(0, Math.Min(9, digit)) * 10 + RandomUtil.GetRandom().Next(1, 10) * 100;
                            }
                            else
                            {
                                // Max(1, ...) lifts a zero tens digit to 1 when it moves into
                                // hundreds.
                                wrong = Math.Max(1, Math.Min(9, digit)) * 100 + RandomUtil.GetRandom().Next(0, 10) * 10;
                            }
                        }
                    } while (used.Contains(wrong));
                    // Recording the value keeps later wrong answers distinct from it.
                    used.Add(wrong);
                    content.Content().Add(new Answer(wrong.ToString(), false));
                }
                else
                {
                    content.Content().Add(new Answer(answer.ToString(), true));
                }
            }
        }


        /// <summary>
        /// Adds the place values: 4 hundreds, 7 tens and 0 units sum to 470.
        /// </summary>
        private int Sum(PlaceDigit[] digits)
        {
            int total = 0;
            foreach (PlaceDigit digit in digits)
            {
                total += digit.placeValue;
            }
            return total;
        }


        private string BuildPrompt(PlaceDigit[] digits, bool shuffle)
        {
            PlaceDigit[] ordered;
            if (shuffle)
            {
                // Shuffles a copy, so the caller's array keeps the place order that FillAnswers
                // reads.
                ordered = new PlaceDigit[digits.Length];
                Array.Copy(digits, ordered, digits.Length);
                RandomUtil.Shuffle<PlaceDigit>(ordered);
            }
            else
            {
                ordered = digits;
            }
            return FormatPlaceText(ordered[0], ordered[1], ordered[2]);
        }


        [MethodMarker]
        protected virtual string FormatPlaceText(PlaceDigit first, PlaceDigit second, PlaceDigit third)
        {
            return string.Format(StringTable.PlaceValueFormat(), first, second, third);
        }

        #endregion


        #region Nested types

        /// <summary>
        /// One digit with its place; placeValue is computed once from the kind, so 7 tens gives 70.
        /// </summary>
        protected struct PlaceDigit
        {
            private const string UnitsText = " units";
            private const string TensText = " tens";
            private const string HundredsText = " hundreds";

            public readonly int digitValue;
            public readonly DigitKind digitKind;
            public readonly int placeValue;

            public PlaceDigit(int value, DigitKind kind)
            {
                digitValue = value;
                digitKind = kind;
                if (kind == DigitKind.Units)
                {
                    placeValue = value;
                    return;
                }
                if (kind == DigitKind.Tens)
                {
                    placeValue = value * 10;
                    return;
                }
                placeValue = value * 100;
            }

            /// <summary>
            /// Text used by FormatPlaceText: the digit followed by the StringTable suffix for its
            /// place.
            /// </summary>
            public override string ToString()
            {
                if (digitKind == DigitKind.Units)
                {
                    return digitValue + StringTable.UnitsSuffix();
                }
                if (digitKind == DigitKind.Tens)
                {
                    return digitValue + StringTable.TensSuffix();
                }
                return digitValue + StringTable.HundredsSuffix();
            }
        }


        /// <summary>
        /// Keep permutes digits for wrong answers; Reassign moves one digit to another place on a
        /// round number.
        /// </summary>
        private enum ReplaceMode
        {
            Keep = 0,
            Reassign = 1,
        }


        protected enum DigitKind
        {
            Units = 0,
            Tens = 1,
            Hundreds = 2,
        }

        #endregion
    }
}
