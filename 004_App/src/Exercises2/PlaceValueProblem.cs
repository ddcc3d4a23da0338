/*
 * Shows an addition with one place left blank and asks which of five place values fills it. The
 * constructor draws the five values once and adds them as choices. Each round, the weighted picker
 * chooses one, and its index becomes the answer index. EquationBuilder then builds a sum around
 * that value. Texts already in the recorded list are redrawn through RetryWhile, and
 * FormatEquation writes the total on its own line above the sum.
 */
using Core2;
using App.Strings;
using NumberWords;
using System;
using System.Linq;
using System.Text;

namespace Exercises2 {
    internal class PlaceValueProblem : Game.CoreBasketSelector {
        private int[] placeValues = null;
        private WeightedSelector picker = null;
        private BoundedList<string> recorded = null;

        public PlaceValueProblem() : base() {
            this.category = StringTable.wH();
            this.leafName = StringTable.wh();

            // Counts how many of the five values fall in each place, from ones to hundreds.
            int[] perPlace = new int[3];
            this.placeValues = new int[5];
            picker = new WeightedSelector(this.placeValues.Length);

            // The whole set is redrawn while any place holds exactly one value. So the values fall
            // either all in one place, or three in one place and two in another. Example: 30, 70,
            // 90, 400, 800 gives counts 0, 3, 2 and is kept.
            do {
                for (int i = 0; i < this.placeValues.Length; i++) {
                    this.placeValues[i] = 0;
                }
                for (int i = 0; i < perPlace.Length; i++) {
                    perPlace[i] = 0;
                }

                for (int i = 0; i < this.placeValues.Length; i++) {
                    int place;
                    int value;
                    do {
                        place = RandomUtil.GetRandom().Next(0, 3);
                        // A digit from 1 to 9 times 1, 10 or 100, redrawn while it repeats an
                        // earlier value, so all five are distinct.
                        value = RandomUtil.GetRandom().Next(1, 10) * (int)Math.Pow ( 10.0, place );
                    } while (this.placeValues.Contains ( value ));

                    this.placeValues[i] = value;
                    perPlace[place]++;
                }
            } while (perPlace.Any<int>(( int count ) => count == 1));

            foreach (int value in this.placeValues) {
                this.Choices().Add ( new Core.Choice ( value.ToString() ) );
            }

            this.SetCorrectIndex ( 7 );
            recorded = new BoundedList<string> ( this.Count () );
        }

        public override void SetValue(int level) {
            PlaceValueProblem.EquationBuilder builder = new PlaceValueProblem.EquationBuilder();
            builder.owner = this;

            builder.answer = new ChoiceAnswer();
            builder.answer.Index ( this.picker.Pick() );

            builder.placeValue = this.placeValues[builder.answer.Index()];

            // One less than the length ToDigits returns: 0 for a ones value, 1 for tens and 2 for
            // hundreds. Generate leaves that place blank.
            builder.variant = RandomUtil.ToDigits ( (long)builder.placeValue ).Length - 1;
            RandomUtil.RetryWhile<string> ( builder.Generate, builder.IsRecorded, 20 );
            // Records the final text, which is the last one Generate produced.
            this.recorded.Add ( ((Core.ContentItem)builder.answer).Content() );

            base.SetModel ( builder.answer );
        }

        /// <summary>
        /// A part of -1 marks the blank place. StringTable.lG() is written for a blank hundreds or
        /// tens, and '▢' for a blank ones. A tens value of 0 is left out entirely, while a ones
        /// value of 0 is written.
        /// </summary>
        private string FormatEquation(int total, int hundreds, int tens, int ones) {
            StringBuilder stringBuilder = new StringBuilder();
            int indent = 3;
            if (hundreds > 0) {
                stringBuilder.Append(hundreds).Append('+');
                // The indent is 5 when a hundreds number leads the sum, otherwise 3.
                indent = 5;
            } else {
                if (hundreds == -1) {
                    stringBuilder.Append(StringTable.lG());
                }
            }
            if (tens > 0) {
                stringBuilder.Append(tens).Append('+');
            } else {
                if (tens == -1) {
                    stringBuilder.Append(StringTable.lG());
                }
            }
            if (ones >= 0) {
                stringBuilder.Append(ones);
            } else {
                if (ones == -1) {
                    stringBuilder.Append('▢');
                }
            }
            string value = total + "=";

            // The inserts put indent spaces, then the total and '=', then a line break before the
            // sum. Example: total 347 with 300, 40 and a blank ones gives five spaces, "347=", a
            // break, then "300+40+▢".
            stringBuilder.Insert ( 0, new string ( ' ', indent ) );
            stringBuilder.Insert ( indent, value );
            stringBuilder.Insert ( indent + value.Length, '\n' );

            return stringBuilder.ToString();
        }

        private sealed class EquationBuilder {
            public int variant;
            public int placeValue;
            public ChoiceAnswer answer;
            public PlaceValueProblem owner;

            public string Generate() {
                // Variant 0 blanks ones: hundreds (100 to 900) and tens (0 to 90) are added to the
                // place value. Example: 7, 300 and 40 give 347.
                if ( this.variant == 0 ) {
                    int hundreds = RandomUtil.GetRandom().Next ( 1, 10 ) * 100;
                    int tens = RandomUtil.GetRandom().Next ( 0, 10 ) * 10;
                    int total = hundreds + tens + this.placeValue;
                    this.answer.Content ( this.owner.FormatEquation ( total, hundreds, tens, -1 ) );
                } else if ( this.variant == 1 ) {
                    int hundreds = RandomUtil.GetRandom().Next ( 1, 10 ) * 100;
                    int ones = RandomUtil.GetRandom().Next ( 0, 10 );
                    int total = hundreds + this.placeValue + ones;
                    this.answer.Content ( this.owner.FormatEquation ( total, hundreds, -1, ones ) );
                } else {
                    int tens = RandomUtil.GetRandom().Next ( 0, 10 ) * 10;
                    int ones = RandomUtil.GetRandom().Next ( 0, 10 );
                    int total = this.placeValue + tens + ones;
                    this.answer.Content ( this.owner.FormatEquation ( total, -1, tens, ones ) );
                }

                return ((Core.ContentItem)this.answer).Content();
            }

            public bool IsRecorded(string text) {
                return this.owner.recorded.Contains ( text );
            }
        }
    }
}
