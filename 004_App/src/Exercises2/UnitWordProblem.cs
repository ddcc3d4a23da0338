/*
 * Compares two three-digit numbers written as hundreds, tens and ones, with three action items in
 * ProblemMode order. BuildProblem takes the next mode from a shuffled cycle and attaches the
 * action pattern at that mode's index. It then draws numbers that fit the mode and joins their
 * texts with a separator line. SetValue always builds the ordered form.
 */
using Core2;
using NumberWords;
using System;
using App.Strings;

namespace Exercises2 {
    internal class UnitWordProblem : Game.CoreNestedSelector {
        private enum ProblemMode {
            FirstLarger,
            Equal,
            SecondLarger
        }

        private ShuffledCycle<UnitWordProblem.ProblemMode> modes = null;
        private Pattern[] actions = null;
        private BoundedList<string> recent = null;

        public UnitWordProblem() : base() {
            this.category = StringTable.wD();
            this.leafName = StringTable.wF();
            // Three patterns indexed by ProblemMode (first larger 0, equal 1, second larger 2).
            // The items below are added in the same order, so changing either order breaks the
            // link between a mode and its item.
            this.actions = ActionPicker.PickPatterns(3);
            base.Items().Add(new ActionItem(StringTable.LQ(), actions[0]) );
            base.Items().Add(new ActionItem(StringTable.LR(), actions[1]) );
            base.Items().Add(new ActionItem(StringTable.Lq(), actions[2]) );
            recent = new BoundedList<string> ( 10 );
            modes = new ShuffledCycle<UnitWordProblem.ProblemMode>();
        }

        public override void SetValue(int level) {
            base.SetModel(this.BuildOrdered());
        }

        private ActionContent BuildProblem(bool ordered) {
            var content = new ActionContent();

            UnitWordProblem.ProblemMode mode = this.modes.Next();

            // The content's action is the pattern of the item that matches the numbers drawn
            // below.
            content.Action(this.actions[(int)mode]);

            int first, second;
            switch (mode) {
                case ProblemMode.FirstLarger: {
                    // The larger number is 101 to 999, so the smaller one, drawn from 100 up to
                    // just below it, is always three-digit.
                    first = RandomUtil.GetRandom().Next(101, 1000);
                    second = RandomUtil.GetRandom().Next(100, first);
                    break;
                }
                case ProblemMode.Equal: {
                    first = second = RandomUtil.GetRandom().Next(100, 1000);
                    break;
                }
                case ProblemMode.SecondLarger: {
                    second = RandomUtil.GetRandom().Next(101, 1000);
                    first = RandomUtil.GetRandom().Next(100, second);
                    break;
                }
                default: {
                    throw new NotSupportedException();
                }
            }
            string firstText = this.FormatUnits(first, ordered);
            string secondText = this.FormatUnits(second, ordered);

            // Puts the second number on a new line, after 22 spaces and a prefix string.
            string separator = "\n" + new string(' ', 22) + StringTable.wf();
            content.Content(firstText + separator + secondText);

            return content;
        }

        private string FormatUnits(int number, bool ordered) {
            int hundreds = number / 100;
            int tens = number % 100 / 10;
            int ones = number % 10;

            string[] parts = new string[3];
            parts[0] = hundreds + StringTable.GM();
            parts[1] = tens + StringTable.PB();
            // For a tens or ones count of 1, TrimEnd removes every trailing 's' from that part.
            // Example: 215 trims the tens part.
            if (tens == 1) {
                parts[1] = parts[1].TrimEnd ( new char[] {
                    's'
                } );
            }
            parts[2] = ones + StringTable.Pa();
            if (ones == 1) {
                parts[2] = parts[2].TrimEnd ( new char[] {
                    's'
                } );
            }

            // When not ordered, the three parts are shuffled before they are joined.
            if (!ordered) {
                RandomUtil.Shuffle ( parts );
            }

            return string.Join(StringTable.Gk(), parts);
        }

        private ActionContent BuildOrdered() {
            return this.BuildProblem(true);
        }

        private ActionContent BuildShuffled() {
            return this.BuildProblem(false);
        }
    }
}
