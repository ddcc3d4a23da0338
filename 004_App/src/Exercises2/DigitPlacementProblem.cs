/*
 * Builds a digit-place quiz. The constructor draws one random digit each for the ones, tens and
 * hundreds places, stores them as ranges, and adds one choice per range plus a final not-equal
 * choice. Each round, PickIndex chooses the correct choice. BuildAnswer then makes a three-digit
 * number whose digit in that place matches the range, while no other place holds its own drawn
 * digit. SetValue repeats the build until the text differs from the previous round's text. The
 * usedDigits table, filled once in the constructor, is what keeps the other choices wrong.
 */
using Core2;
using Core;
using App.Strings;
using NumberWords;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Exercises2 {
    internal class DigitPlacementProblem : Game.CoreBasketSelector {
        /// <summary>
        /// Slot numbers equal the place's power of ten: index 0 is ones, 1 is tens and 2 is
        /// hundreds in the digits arrays.
        /// </summary>
        private const int OnesSlot = 0;
        private const int TensSlot = 1;
        private const int HundredsSlot = 2;

        private List<ExpressionFormatter.IntRange> ranges = null;
        /// <summary>
        /// Maps each slot to the digit drawn for it in the constructor. Slot 3 is created, but
        /// nothing is ever added to it.
        /// </summary>
        private Dictionary<int, List<int>> usedDigits = null;
        private WeightedSelector picker = null;

        public DigitPlacementProblem() : base() {
            this.category = StringTable.wi();
            this.leafName = StringTable.HE();
            // Next(5, 6) can only return 5.
            base.SetCorrectIndex ( RandomUtil.GetRandom().Next ( 5, 6 ) );

            this.ranges = new List<ExpressionFormatter.IntRange> ( 3 );
            this.usedDigits = new Dictionary<int, List<int>> ();

            // Four slots are made so that BuildAnswer can look up positions 0 to 3 without a
            // missing key.
            for(int slot = 0; slot < 4; slot++) {
                this.usedDigits [ slot ] = new List<int> ();
            }

            int[] positions = new int[] {
            0,
            1,
            2
        };
            // Shuffling changes only the order in which places are drawn, and so the order of the
            // choices.
            RandomUtil.Shuffle<int> ( positions );

            for (int i = 0; i < positions.Length; i++) {
                ExpressionFormatter.IntRange range;
                int position = positions[i];
                if ( position != DigitPlacementProblem.HundredsSlot ) {
                    range = new ExpressionFormatter.IntRange ( RandomUtil.GetRandom ().Next ( 0, 10 ), position );
                } else {
                    // The hundreds digit is drawn from 1 to 9, so it is never zero.
                    range = new ExpressionFormatter.IntRange ( RandomUtil.GetRandom ().Next ( 1, 10 ), position );
                }
                // When an equal range is already listed, i steps back and the same position is
                // drawn again.
                if ( this.ranges.Contains ( range ) ) {
                    i--;
                } else {
                    this.ranges.Add ( range );
                    // Records the digit against its slot, so that numbers built for other choices
                    // keep it out of that slot.
                    this.usedDigits [ SlotFor ( range.high ) ].Add ( range.low );
                    this.Choices ().Add ( new Core.Choice ( ExpressionFormatter.GetInstance ().FormatRange ( range ) ) );
                }
            }

            this.Choices ().Add ( new Core.Choice ( ExpressionFormatter.GetInstance ().notEqualSymbol ) );
            // Sized one below the choice count, so the weighted picker never returns the final
            // not-equal choice.
            this.picker = new WeightedSelector ( this.Choices().Count - 1 );
        }

        /// <summary>
        /// Returns the last index, the not-equal choice, when NextDouble is at most 0.1 (about one
        /// round in ten). Otherwise it returns the weighted pick.
        /// </summary>
        private int PickIndex() {
            if (RandomUtil.GetRandom().NextDouble () <= 0.1d) {
                return this.Choices ().Count - 1;
            }

            return this.picker.Pick();
        }

        public override void SetValue(int level) {
            ChoiceAnswer previous = ((Stopwatch<ChoiceAnswer>)this).Model();

            // With no previous model, SameText returns false and the loop runs once. Otherwise it
            // rebuilds until the text differs, ignoring case.
            do {
                this.BuildAnswer();
            } while ( this.SameText ( previous, ((Stopwatch<ChoiceAnswer>)this).Model() ) );

            return;
        }

        private bool SameText(ChoiceAnswer first, ChoiceAnswer second) {
            if ( first == null || second == null ) {
                return false;
            }

            return String.Equals ( ((ContentItem)first).Content(), ((ContentItem)second).Content(), StringComparison.OrdinalIgnoreCase );
        }

        private void BuildAnswer() {
            int index = this.PickIndex();
            int number;
            // All four entries are filled, but the fourth is never part of the number. Its digit
            // is still excluded from the other places and from the compared digit. Entries start
            // at -1, so Contains never matches an unfilled entry, since drawn digits are 0 to 9.
            int[] digits = new int[4];

            for (var i = 0; i < digits.Length; i++) {
                digits[i] = -1;
            }

            if ( index != this.Choices().Count - 1 ) {
                var range = this.ranges [ index ];
                var slot = SlotFor ( range.high );
                digits [ slot ] = range.low;

                for (int position = 0; position < 4; position++) {
                    if ( position != slot ) {
                        int digit;
                        // Redraws until the digit differs from this slot's own drawn digit and
                        // from every digit already placed. Example: with ranges ones 4, tens 7,
                        // hundreds 2 and the tens range chosen, tens is 7. Ones avoids 4 and 7
                        // (say 3), and hundreds avoids 2, 7 and 3 (say 5), giving 573.
                        do {
                            if (position == DigitPlacementProblem.HundredsSlot) {
                                digit = RandomUtil.GetRandom().Next(1, 10);
                            } else {
                                digit = RandomUtil.GetRandom().Next(0, 10);
                            }
                        } while (this.usedDigits [ position ].Contains ( digit ) || digits.Contains<int> ( digit ));
                        digits [ position ] = digit;
                    }
                }

                number = digits [ 0 ] + digits [ 1 ] * 10 + digits [ 2 ] * 100;

                this.SetModel ( new ChoiceAnswer( ExpressionFormatter.GetInstance().FormatEqual ( this.ranges [ index ].low, number ), index ) );
            } else {
                // Here no slot keeps its drawn digit, so none of the range choices fits the
                // number.
                for (int position = 0; position < 4; position++) {
                    int digit;
                    do {
                        if (position == DigitPlacementProblem.HundredsSlot) {
                            digit = RandomUtil.GetRandom().Next(1, 10);
                        } else {
                            digit = RandomUtil.GetRandom().Next(0, 10);
                        }
                    } while (this.usedDigits [ position ].Contains ( digit ) || digits.Contains<int> ( digit ));
                    digits [ position ] = digit;
                }

                int other;
                // The compared digit is 1 to 9 and differs from all four drawn digits. At most
                // four of nine values are excluded, so the loop always ends.
                do { 
                    other = RandomUtil.GetRandom().Next(1, 10);
                } while (digits.Contains<int> ( other ));
            
                number = digits [ 0 ] + digits [ 1 ] * 10 + digits [ 2 ] * 100;

                this.SetModel ( new ChoiceAnswer( ExpressionFormatter.GetInstance().FormatEqual ( other, number ), index ) );
            }
        }

        /// <summary>
        /// Maps a range's high field to a slot; any value other than 0 or 1 goes to hundreds.
        /// </summary>
        private static int SlotFor(int position) {
            if (position == 0) {
                return DigitPlacementProblem.OnesSlot;
            }
            if (position == 1) {
                return DigitPlacementProblem.TensSlot;
            }
            return DigitPlacementProblem.HundredsSlot;
        }
    }
}
