/*
 * Runs a card-matching quiz. The constructor deals three cards with distinct place kinds in random
 * order and adds one choice per card plus a final prompt choice. It also records each card's digit
 * under its place in usedDigits. NextQuestion builds a number that holds a chosen card's digit in
 * that card's place, with the card's index as the answer, or one that avoids every card digit in
 * its place, with the prompt choice as the answer. Start repeats generation until the shown text
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace Quiz
{
    /// <summary>
    /// Shows digit cards for ones, tens and hundreds; the player matches a number to the card it contains.
    /// </summary>
    internal class DigitCardTask : ChoiceQuizBase
    {
        #region Constants

        /// <summary>
        /// Place indices used by ToIndex and as positions in the digits arrays; they equal the
        /// CardKind values.
        /// </summary>
        private const int HundredsIndex = 2;
        private const int TensIndex = 1;
        private const int OnesIndex = 0;

        #endregion


        private List<DigitCard> cards;
        /// <summary>
        /// Maps place index 0 to 3 to the card digit dealt for that place; NextQuestion avoids
        /// these digits when filling places.
        /// </summary>
        private Dictionary<int, List<int>> usedDigits;
        /// <summary>
        /// Picks among the card choices only; PickCardIndex reaches the prompt choice separately.
        /// </summary>
        private WeightedSelector selector;


        #region Methods

        /// <summary>
        /// Initializes a new instance of <see cref="DigitCardTask" />
        /// </summary>
        public DigitCardTask()
        {
            ((Stopwatch<ChoiceAnswer>)this).SetTargetCount(20);
            // Next(5, 6) always returns 5.
            base.SetCorrectIndex(RandomUtil.GetRandom().Next(5, 6));
            cards = new List<DigitCard>(3);
            usedDigits = new Dictionary<int, List<int>>();
            // Four lists are made because NextQuestion fills four digit slots, though only three
            // card kinds exist.
            for (int place = 0; place < 4; place++)
            {
                usedDigits[place] = new List<int>();
            }
            CardKind[] kinds = new CardKind[] { CardKind.Ones, CardKind.Tens, CardKind.Hundreds };
            RandomUtil.Shuffle<CardKind>(kinds);
            for (int i = 0; i < kinds.Length; i++)
            {
                DigitCard card;
                do
                {
                    CardKind kind = kinds[i];
                    if (kind != CardKind.Hundreds)
                    {
                        card = new DigitCard(RandomUtil.GetRandom().Next(0, 10), kind);
                    }
                    else
                    {
                        // Hundreds cards draw 1 to 9 so that place never gets a leading zero;
                        // other cards draw 0 to 9.
                        card = new DigitCard(RandomUtil.GetRandom().Next(1, 10), kind);
                    }
                } while (cards.Contains(card));
                cards.Add(card);
                usedDigits[ToIndex(card.kind)].Add(card.digit);
                Choices().Add(new Core.Choice(FormatCard(card)));
            }
            // The prompt choice is always last, which PickCardIndex and NextQuestion use to tell
            // it apart from the cards.
            Choices().Add(new Core.Choice(FormatPrompt()));
            // Count - 1 keeps the prompt choice out of the weighted pick.
            selector = new WeightedSelector(Choices().Count - 1);
        }


        private int PickCardIndex()
        {
            // About nine draws in ten pick a card; otherwise the last index, the prompt choice, is
            // returned.
            if (RandomUtil.GetRandom().NextDouble() > 0.1)
            {
                return selector.Pick();
            }
            return Choices().Count - 1;
        }


        public override void Start()
        {
            ChoiceAnswer previous = base.Model();
            // Regenerates until the text differs, ignoring case, from the previous model; with no
            // previous model IsSameText returns false, so one pass is made.
            do
            {
                NextQuestion();
            } while (IsSameText(previous, base.Model()));
        }


        private bool IsSameText(ChoiceAnswer first, ChoiceAnswer second)
        {
            if (first == null || second == null)
            {
                return false;
            }
            return string.Equals(((ContentItem)first).Content(), ((ContentItem)second).Content(), StringComparison.OrdinalIgnoreCase);
        }


        private void NextQuestion()
        {
            int index = PickCardIndex();
            ChoiceAnswer answer;
            // Slots start at -1, which no drawn digit equals, so digits.Contains only matches
            // filled slots.
            int[] digits = new int[4];
            int number;
            for (int i = 0; i < digits.Length; i++)
            {
                digits[i] = -1;
            }
            if (index != Choices().Count - 1)
            {
                DigitCard card = cards[index];
                int cardPlace = ToIndex(card.kind);
                // The card digit goes into its own place; other places take digits neither used by
                // a card at that place nor already in the number, so all four slots differ.
                digits[cardPlace] = card.digit;
                for (int place = 0; place < 4; place++)
                {
                    if (place != cardPlace)
                    {
                        int digit;
                        do
                        {
                            // Place 2 is hundreds and draws 1 to 9 to avoid a leading zero.
                            if (place == 2)
                            {
                                digit = RandomUtil.GetRandom().Next(1, 10);
                            }
                            else
                            {
                                digit = RandomUtil.GetRandom().Next(0, 10);
                            }
                        } while (usedDigits[place].Contains(digit) || digits.Contains(digit));
                        digits[place] = digit;
                    }
                }
                // Only slots 0 to 2 form the number: a tens card with digit 4 and drawn 7 for ones
                // and 3 for hundreds gives 7 + 40 + 300 = 347.
                number = digits[0] + digits[1] * 10 + digits[2] * 100;
                answer = new ChoiceAnswer(FormatAnswerText(cards[index].digit, number), index);
            }
            else
            {
                // Prompt case: every place avoids its card's digit, so no card matches the number
                // and the answer is the prompt choice's index.
                for (int place = 0; place < 4; place++)
                {
                    int digit;
                    do
                    {
                        if (place == 2)
                        {
                            digit = RandomUtil.GetRandom().Next(1, 10);
                        }
                        else
                        {
                            digit = RandomUtil.GetRandom().Next(0, 10);
                        }
                    } while (usedDigits[place].Contains(digit) || digits.Contains(digit));
                    digits[place] = digit;
                }
                // The digit shown with the number is one from 1 to 9 that occurs in none of the
                // four slots.
                int missingDigit;
                do
                {
                    missingDigit = RandomUtil.GetRandom().Next(1, 10);
                } while (digits.Contains(missingDigit));
                number = digits[0] + digits[1] * 10 + digits[2] * 100;
                answer = new ChoiceAnswer(FormatAnswerText(missingDigit, number), index);
            }
            SetModel(answer);
        }


        /// <summary>
        /// Every answer counts as an attempt; only correct ones advance progress.
        /// </summary>
        public override void SetRotation(bool correct)
        {
            int count = Attempts();
            SetAttempts(count + 1);
            if (correct)
            {
                count = Progress();
                ((CountedActivity<ChoiceAnswer>)this).SetProgress(count + 1);
            }
        }


        private static int ToIndex(CardKind kind)
        {
            if (kind == CardKind.Ones)
            {
                return OnesIndex;
            }
            if (kind == CardKind.Tens)
            {
                return TensIndex;
            }
            return HundredsIndex;
        }


        [MethodMarker]
        protected virtual string FormatCard(DigitCard card)
        {
            switch (card.kind)
            {
                case CardKind.Ones:
                    return StringTable.OnesCardText();
                case CardKind.Tens:
                    return StringTable.TensCardText();
                case CardKind.Hundreds:
                    return StringTable.HundredsCardText();
                default:
                    // Unknown kinds fall back to the card's place value as text.
                    return card.ToString();
            }
        }


        [MethodMarker]
        protected virtual string FormatPrompt()
        {
            return StringTable.DigitCardPrompt();
        }


        [MethodMarker]
        protected virtual string FormatAnswerText(int digit, int number)
        {
            return string.Format(StringTable.DigitAnswerFormat(), digit, RandomUtil.FormatDigits(number));
        }

        #endregion


        #region Nested types

        protected struct DigitCard
        {
            public readonly int digit;
            public readonly CardKind kind;

            public DigitCard(int digit, CardKind kind)
            {
                this.digit = digit;
                this.kind = kind;
            }

            /// <summary>
            /// Digit times its place weight: 4 on a Tens card is 40.
            /// </summary>
            public int ToPlaceValue()
            {
                if (kind == CardKind.Ones)
                {
                    return digit;
                }
                if (kind == CardKind.Tens)
                {
                    return digit * 10;
                }
                return digit * 100;
            }

            /// <summary>
            /// Cards are equal only when digit and kind both match, which is what the constructor's
            /// cards.Contains check compares.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (!(obj is DigitCard))
                {
                    return false;
                }
                DigitCard other = (DigitCard)obj;
                return digit == other.digit && kind == other.kind;
            }

            /// <summary>
            /// Digit 4 with Tens gives (31 * 17 + 4) * 17 + 1 = 9028.
            /// </summary>
            public override int GetHashCode()
            {
                int hash = 31;
                hash = 17 * hash + digit;
                hash = 17 * hash + (int)kind;
                return hash;
            }

            public override string ToString()
            {
                return ToPlaceValue().ToString();
            }
        }


        protected enum CardKind
        {
            Ones = 0,
            Tens = 1,
            Hundreds = 2,
        }

        #endregion
    }
}
