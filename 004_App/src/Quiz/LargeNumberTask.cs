/*
 * Shows a three-digit addition or subtraction whose displayed result is either true or shifted by
 * one offset, and the player judges it. Start maps the AdaptiveLevel value to a limit passed to
 * Model. SetValue then takes a placement from RetryWhile, which uses CreateFresh and IsRepeated,
 * and stores its text in recentTexts for later checks. SetRotation defers to the base class before
 * moving the level.
 */
using System;
using App.Strings;
using Core;
using Core2;
using NumberWords;

namespace Quiz
{
    /// <summary>
    /// Asks whether an addition or subtraction of three-digit numbers shows the right result.
    /// </summary>
    internal class LargeNumberTask : Question, ICounter
    {
        /// <summary>
        /// Shifts that turn a result into a wrong version; each is checked against the result so
        /// every shifted value stays in 1..1000.
        /// </summary>
        private static int[] Offsets = new int[] { 100, -100, 1, -1, 10, -10 };

        private AdaptiveLevel level;
        private BoundedList<string> recentTexts;


        #region Properties

        public int HighestLevel()
        {
            return 2;
        }

        public int InitialLevel()
        {
            return 1;
        }

        #endregion


        #region Methods

        /// <summary>
        /// Initializes a new instance of <see cref="LargeNumberTask" />
        /// </summary>
        public LargeNumberTask()
        {
            ((Stopwatch<Placement>)this).SetTargetCount(16);
            // Questions start at level 1 of 0 to 2.
            level = new AdaptiveLevel(HighestLevel(), InitialLevel());
            recentTexts = new BoundedList<string>(5);
            // Title and hint come from virtual methods, so a subclass's overrides apply here.
            Hint = Parent();
            Explanation = GetHint();
        }


        public override void Start()
        {
            SetValue(level.GetLevel());
        }


        public void SetValue(int value)
        {
            // Level 0 passes LongLimit, 1 MediumLimit, anything else ShortLimit.
            if (value == 0)
            {
                Model(Question.LongLimit);
            }
            else if (value == 1)
            {
                Model(Question.MediumLimit);
            }
            else
            {
                Model(Question.ShortLimit);
            }
            base.SetModel(RandomUtil.RetryWhile<Placement>(CreateFresh, IsRepeated, 20));
            // Stores the chosen text so IsRepeated can reject it on later draws.
            recentTexts.Add(((ContentItem)((Stopwatch<Placement>)this).Model()).Content());
        }


        public override void SetRotation(bool correct)
        {
            base.SetRotation(correct);
            if (correct)
            {
                level.RecordWin();
                return;
            }
            level.RecordLoss();
        }


        private Placement CreatePlacement()
        {
            Placement placement = new Placement();
            bool isAddition = RandomUtil.NextBool();
            int first, second, result;
            string sign = StringTable.Text163();
            int[] offsets = RandomUtil.ShuffledCopy<int>(Offsets);
            if (isAddition)
            {
                bool valid;
                do
                {
                    // Both operands are 100 to 999. A sum over 1000, a carry reported by HasCarry,
                    // or any offset pushing the result outside 1..1000 forces a redraw. The +100
                    // offset rejects sums above 900; 420 + 350 = 770 passes with shifted values
                    // 670 to 870.
                    first = RandomUtil.GetRandom().Next(100, 1000);
                    second = RandomUtil.GetRandom().Next(100, 1000);
                    result = first + second;
                    valid = result <= 1000 && !RandomUtil.HasCarry(first, second);
                    if (valid)
                    {
                        foreach (int offset in offsets)
                        {
                            if (result + offset <= 0 || result + offset > 1000)
                            {
                                valid = false;
                                break;
                            }
                        }
                    }
                } while (!valid);
                sign = StringTable.Text329();
            }
            else
            {
                bool valid;
                do
                {
                    first = RandomUtil.GetRandom().Next(101, 1000);
                    // Second is drawn below first, so the difference is at least 1; the -100
                    // offset then needs a difference above 100: 560 - 230 = 330 passes, 300 - 250
                    // = 50 fails.
                    second = RandomUtil.GetRandom().Next(100, first);
                    result = first - second;
                    valid = result > 0 && !RandomUtil.HasLowerDigit(first, second);
                    if (valid)
                    {
                        foreach (int offset in offsets)
                        {
                            if (result + offset <= 0 || result + offset > 1000)
                            {
                                valid = false;
                                break;
                            }
                        }
                    }
                } while (!valid);
                sign = StringTable.Text048();
            }
            // Half the time the Wide layout shows the true result; otherwise the Stacked layout
            // shows the result plus one nonzero offset, so that text is always wrong.
            if (RandomUtil.NextBool())
            {
                placement.Position = Layout.Wide;
                placement.Content(FormatOptionText(first, sign, second, result));
            }
            else
            {
                placement.Position = Layout.Stacked;
                int index = RandomUtil.GetRandom().Next(0, offsets.Length);
                placement.Content(FormatOptionText(first, sign, second, result + offsets[index]));
            }
            return placement;
        }


        [MethodMarker]
        protected virtual string Parent()
        {
            return StringTable.LargeNumberTitle();
        }


        [MethodMarker]
        protected virtual string GetHint()
        {
            return StringTable.LargeNumberHint();
        }


        [MethodMarker]
        protected virtual string FormatOptionText(int first, string sign, int second, int result)
        {
            // PadLeft(3) right-aligns results shorter than three characters: 70 becomes " 70".
            return string.Format(StringTable.LargeNumberFormat(), first, sign, second, result.ToString().PadLeft(3));
        }


        private Placement CreateFresh()
        {
            return Model(new Func<Placement>(CreatePlacement));
        }


        private bool IsRepeated(Placement placement)
        {
            // A null placement counts as repeated, as does one whose text is in recentTexts.
            return placement == null || recentTexts.Contains(((ContentItem)placement).Content());
        }

        #endregion
    }
}
