/*
 * Asks the player to compare two three-digit numbers by choosing one of three answers. Each
 * answer's integer matches the PairMode order: first larger 0, equal 1, second larger 2. SetValue
 * takes the next mode from a shuffled cycle and sizes the settings from the pacer level. A
 * PairBuilder then draws numbers that fit the mode and are not in seenPairs. The pair is recorded,
 * formatted into the text and set as the model, and the mode's integer is also passed to Duration.
 */
using Core2;
using App.Strings;
using System;

namespace Exercises2 {
    internal class PairProblem : Game.ExerciseBase {

        private enum PairMode {
            FirstLarger,
            Equal,
            SecondLarger
        }

        private struct PairValues {
            public PairProblem.PairMode Mode;
            public int First;
            public int Second;
            /// <summary>
            /// Pairs compare as unordered and ignore Mode, so (500, 300) equals (300, 500); a pair
            /// already shown is avoided in either order.
            /// </summary>
            public override bool Equals(object obj) {
                PairProblem.PairValues other = (PairProblem.PairValues)obj;
                return (this.First == other.First && this.Second == other.Second) || (this.First == other.Second && this.Second == other.First);
            }
            public override int GetHashCode() {
                // A product gives the same hash for both orders, which matches the unordered
                // equality.
                return this.First * this.Second;
            }
        }

        private sealed class PairBuilder {
            public PairProblem.PairValues values;
            public PairProblem owner;

            public PairProblem.PairValues Generate() {
                switch (this.values.Mode) {
                    case PairMode.FirstLarger: {
                        // First is 101 to 999, so Second, drawn from 100 up to First minus one,
                        // always has a range and stays three-digit. Example: First 101 leaves
                        // Second only 100.
                        this.values.First = RandomUtil.GetRandom().Next(101, 1000);
                        this.values.Second = RandomUtil.GetRandom().Next(100, this.values.First);
                        break;
                    }
                    case PairMode.SecondLarger: {
                        this.values.Second = RandomUtil.GetRandom().Next(101, 1000);
                        this.values.First = RandomUtil.GetRandom().Next(100, this.values.Second);
                        break;
                    }
                    case PairMode.Equal: {
                        // Both numbers get the same draw, from 100 to 999.
                        this.values.First = this.values.Second = RandomUtil.GetRandom().Next(100, 1000);
                        break;
                    }
                    default: {
                        throw new NotSupportedException();
                    }
                }
                // Returns a copy of the struct; the field keeps the last draw for SetValue to
                // read.
                return this.values;
            }

            public bool IsSeen(PairProblem.PairValues candidate) {
                return this.owner.seenPairs.Contains(candidate);
            }
        }

        private ShuffledCycle<PairProblem.PairMode> modes = null;
        private BoundedList<PairProblem.PairValues> seenPairs = null;

        public PairProblem() : base() {
            this.Category = StringTable.wD();
            this.Title2 = StringTable.wd();
            this.Pacer = new AdaptiveLevel(2, 1);
            seenPairs = new BoundedList<PairProblem.PairValues> ( 50 );
            this.modes = new ShuffledCycle<PairProblem.PairMode>();
            ((ChoiceGroup)this).Choices().Add(new Choice(StringTable.LQ(), (int)PairMode.FirstLarger));
            ((ChoiceGroup)this).Choices().Add(new Choice(StringTable.LR(), (int)PairMode.Equal));
            ((ChoiceGroup)this).Choices().Add(new Choice(StringTable.Lq(), (int)PairMode.SecondLarger));
        }

        public override void SetValue(int level) {
            PairProblem.PairBuilder builder = new PairProblem.PairBuilder();
            builder.owner = this;

            base.SetMaximum(Game.ExerciseBase.StepCount(this.Pacer.GetLevel()));
            var settings = new NumberWords.TweenSettings();
            settings.Scale(Game.ExerciseBase.StepCount(this.Pacer.GetLevel()));
            PairProblem.PairMode mode = this.modes.Next();
            settings.Duration((int)mode);
            settings.Ease(this.Deck.Next());
            settings.Delay(this.Pool.Pick());

            // Clears the previous draw and sets the mode before RetryWhile runs Generate with
            // IsSeen and a limit of 20.
            builder.values.First = builder.values.Second = 0;
            builder.values.Mode = mode;
            RandomUtil.RetryWhile<PairProblem.PairValues>(builder.Generate, builder.IsSeen, 20);
            this.seenPairs.Add(builder.values);

            string text = String.Format(StringTable.MP(), builder.values.First, builder.values.Second);
            settings.Content(text);
            base.SetModel(settings);
        }

    }
}
