/*
 * Builds questions that add or subtract 30, 100 or 60 to a multiple of ten. A WeightedSelector
 * picks the offset kind over three fixed choices whose ids 0, 1 and 2 match the kind stored
 * through Duration. Start reads the AdaptiveLevel, and SetValue calls a level builder that sets
 * the item's scale and the SetMaximum value; the first item of a run is then rescaled to 0.5. Each
 * builder retries CreateItem while the new item equals the current model.
 */
using App.Strings;
using Core2;
using Game;
using NumberWords;

namespace Quiz
{
    /// <summary>
    /// Shows moving items that add or subtract 30, 60 or 100 from a number of tens.
    /// </summary>
    internal class MixedArithmeticTask : ChoiceGroup, ICounter
    {
        #region Constants

        /// <summary>
        /// Maximum level for AdaptiveLevel; HighestLevel returns this constant.
        /// </summary>
        private const int MaxLevel = 2;
        private const int MinLevel = 1;

        #endregion


        private AdaptiveLevel level;
        private WeightedSelector selector;
        /// <summary>
        /// Built over a one-element array holding the default Pose value.
        /// </summary>
        private ShuffledCycle<Pose> poses;
        private int currentDelay;
        private bool isFirst;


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
        /// Initializes a new instance of <see cref="MixedArithmeticTask" />
        /// </summary>
        public MixedArithmeticTask()
        {
            ((Stopwatch<TweenSettings>)this).SetTargetCount(RandomUtil.DefaultSize ?? 20);
            level = new AdaptiveLevel(MaxLevel, MinLevel);
            // Ids 0, 1 and 2 are the kinds CreateItem picks and stores via Duration: 0 for 30, 1
            // for 100, 2 for 60.
            base.Choices().Add(new Core2.Choice(StringTable.MixedChoiceFirst(), 0));
            base.Choices().Add(new Core2.Choice(StringTable.MixedChoiceSecond(), 1));
            base.Choices().Add(new Core2.Choice(StringTable.MixedChoiceThird(), 2));
            selector = new WeightedSelector(3);
            SetMaximum(4f);
            poses = new ShuffledCycle<Pose>(new Pose[1]);
            AssignValue(3);
            isFirst = true;
        }


        public override void Start()
        {
            SetValue(level.GetLevel());
        }


        /// <summary>
        /// Builds a new item for the level; easier levels get a larger scale and longer value
        /// passed to SetMaximum.
        /// </summary>
        public void SetValue(int value)
        {
            if (value == 0)
            {
                SetModel(CreateEasyItem());
            }
            else if (value == 1)
            {
                SetModel(CreateMediumItem());
            }
            else
            {
                SetModel(CreateHardItem());
            }
            // Runs after the level builder, so the first item's scale of 0.5 replaces the 10, 7 or
            // 6 set there.
            if (isFirst)
            {
                ((Stopwatch<TweenSettings>)this).Model().Scale(0.5f);
                isFirst = false;
            }
            currentDelay = ((Stopwatch<TweenSettings>)this).Model().Delay();
        }


        public override void SetRotation(bool correct)
        {
            int count = Attempts();
            SetAttempts(count + 1);
            // Correct answers raise progress and the level; others only count as attempts and
            // lower the level.
            if (correct)
            {
                count = ((CountedActivity<TweenSettings>)this).Progress();
                ((CountedActivity<TweenSettings>)this).SetProgress(count + 1);
                level.RecordWin();
                return;
            }
            level.RecordLoss();
        }


        private TweenSettings CreateEasyItem()
        {
            TweenSettings item;
            do
            {
                // Repeats while the new item compares equal to the current model.
                item = CreateItem();
            } while (item == ((Stopwatch<TweenSettings>)this).Model());
            item.Scale(10f);
            SetMaximum(4f);
            return item;
        }


        private TweenSettings CreateMediumItem()
        {
            TweenSettings item;
            do
            {
                item = CreateItem();
            } while (item == ((Stopwatch<TweenSettings>)this).Model());
            item.Scale(7f);
            SetMaximum(4f);
            return item;
        }


        private TweenSettings CreateHardItem()
        {
            TweenSettings item;
            do
            {
                item = CreateItem();
            } while (item == ((Stopwatch<TweenSettings>)this).Model());
            item.Scale(6f);
            SetMaximum(3f);
            return item;
        }


        private TweenSettings CreateItem()
        {
            // Sign, kind and a starting multiple of ten are drawn once; only the start is redrawn
            // below.
            bool isAddition = RandomUtil.NextBool();
            int kind = selector.Pick();
            int offset = 0;
            int start = (int)RandomUtil.RandomNumberOfLength(2) * 10;
            if (kind == 0)
            {
                offset = 30;
            }
            else if (kind == 1)
            {
                offset = 100;
            }
            else if (kind == 2)
            {
                offset = 60;
            }
            int result = 0;
            if (isAddition)
            {
                do
                {
                    // Addition redraws the start while HasCarry reports a carry with the offset,
                    // then requires a result in 1..1000; start 40 with offset 30 gives 70.
                    while (RandomUtil.HasCarry(start, offset))
                    {
                        start = (int)RandomUtil.RandomNumberOfLength(2) * 10;
                    }
                    result = start + offset;
                } while (result <= 0 || result > 1000);
            }
            else
            {
                do
                {
                    // Subtraction redraws a start equal to the offset, which would give zero, or
                    // one for which HasLowerDigit is true; 90 - 60 gives 30.
                    while (start == offset || RandomUtil.HasLowerDigit(start, offset))
                    {
                        start = (int)RandomUtil.RandomNumberOfLength(2) * 10;
                    }
                    result = start - offset;
                } while (result <= 0 || result > 1000);
            }
            TweenSettings item = new TweenSettings();
            if (isAddition)
            {
                item.Content(FormatPlusText(start, result));
            }
            else
            {
                item.Content(FormatMinusText(start, result));
            }
            // Stores the kind, which equals the id of the matching choice.
            item.Duration(kind);
            // Delay of 0, 1 or 2.
            item.Delay(RandomUtil.GetRandom().Next(0, 3));
            item.Ease(poses.Next());
            return item;
        }


        [MethodMarker]
        protected virtual string FormatPlusText(int start, int result)
        {
            return string.Format(StringTable.MixedPlusFormat(), start, result);
        }


        [MethodMarker]
        protected virtual string FormatMinusText(int start, int result)
        {
            return string.Format(StringTable.MixedMinusFormat(), start, result);
        }

        #endregion
    }
}
