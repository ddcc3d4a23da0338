/*
 * Asks missing-number questions whose answer is one of three fixed targets, which are offered as
 * the puzzle's choices. The constructor shuffles 10 to 50, keeps the first three as targets and
 * adds one choice per target, whose value is its index. CreateQuestion picks a target index with
 * selector and stores it through Duration, so that index identifies the right choice. It also sets
 * Ease from poses and a Delay that differs from the previous one. SetValue stores a non-repeating
 * question and, from the second question on, adjusts Scale and SetMaximum by level. SetRotation
 * counts attempts and progress and reports the outcome to difficulty.
 */
using Core;
using Core2;
using Game;
using NumberWords;
using System;
using System.Collections.Generic;
using Choice = Core2.Choice;

namespace Exercises3
{
    internal class SequenceChoicePuzzle : ChoiceGroup, ICounter
    {
        private AdaptiveLevel difficulty;
        private WeightedSelector selector;
        private List<string> recentQuestions;
        private int[] targets;
        private bool isFirst;
        private ShuffledCycle<Pose> poses;
        private int lastDelay;
        public SequenceChoicePuzzle()
        {
            // The target count falls back to 20 when DefaultSize has no value.
            int? defaultSize = RandomUtil.DefaultSize;
            ((Stopwatch<TweenSettings>)this).SetTargetCount(defaultSize ?? 20);
            this.AssignValue(3);
            this.difficulty = new AdaptiveLevel(this.HighestLevel(), this.InitialLevel());
            // This is a plain List rather than a BoundedList, and 5 is only its initial capacity,
            // so the text of every question asked accumulates here.
            this.recentQuestions = new List<string>(5);
            this.SetMaximum(4f);
            int[] array = new int[]
            {
                10,
                20,
                30,
                40,
                50
            };
            // Shuffling and then copying the first three gives three distinct multiples of ten,
            // e.g. 40, 10 and 30.
            RandomUtil.Shuffle<int>(array);
            this.targets = new int[3];
            Array.Copy(array, this.targets, this.targets.Length);
            // The cycle is built from a single Pose left at its default value.
            this.poses = new ShuffledCycle<Pose>(new Pose[1]);
            // Next(0, Value) never returns -1, so the first delay is never redrawn.
            this.lastDelay = -1;
            for (int i = 0; i < this.targets.Length; i++)
            {
                // The choice value is the index into targets, the same index CreateQuestion stores
                // with Duration.
                base.Choices().Add(new Choice(this.targets[i].ToString(), i));
            }
            this.isFirst = true;
            // Holds one weight per choice, so Pick returns an index into targets.
            this.selector = new WeightedSelector(base.Choices().Count);
        }
        public int HighestLevel()
        {
            return 2;
        }
        public int InitialLevel()
        {
            return 1;
        }
        public override void Start()
        {
            this.SetValue(this.difficulty.GetLevel());
        }
        public void SetValue(int mode)
        {
            ((Stopwatch<TweenSettings>)this).SetModel(RandomUtil.RetryWhile<TweenSettings>(new Func<TweenSettings>(this.CreateQuestion), new Func<TweenSettings, bool>(this.IsRecent), 20));
            this.recentQuestions.Add(((ContentItem)((Stopwatch<TweenSettings>)this).Model()).Content());
            // Remembered so that the next CreateQuestion draws a different delay.
            this.lastDelay = ((Stopwatch<TweenSettings>)this).Model().Delay();
            if (!this.isFirst)
            {
                // Scale and SetMaximum value depend on the level, but only from the second question on.
                // The first question always uses scale 0.5.
                if (mode == 0)
                {
                    ((Stopwatch<TweenSettings>)this).Model().Scale(10f);
                    this.SetMaximum(4f);
                    return;
                }
                if (mode == 1)
                {
                    ((Stopwatch<TweenSettings>)this).Model().Scale(7f);
                    this.SetMaximum(4f);
                    return;
                }
                ((Stopwatch<TweenSettings>)this).Model().Scale(6f);
                this.SetMaximum(3f);
                return;
            }
            else
            {
                ((Stopwatch<TweenSettings>)this).Model().Scale(0.5f);
                this.isFirst = false;
            }
        }
        public override void SetRotation(bool correct)
        {
            int count = this.Attempts();
            this.SetAttempts(count + 1);
            if (correct)
            {
                count = ((CountedActivity<TweenSettings>)this).Progress();
                ((CountedActivity<TweenSettings>)this).SetProgress(count + 1);
                this.difficulty.RecordWin();
                return;
            }
            this.difficulty.RecordLoss();
        }
        private TweenSettings CreateQuestion()
        {
            TweenSettings settings = new TweenSettings();
            settings.Ease(this.poses.Next());
            do
            {
                // The delay is drawn from 0 to Value - 1 and redrawn while it equals lastDelay.
                // After the first question this needs a Value of at least 2, since with a Value of
                // 1 every draw is 0.
                settings.Delay(RandomUtil.GetRandom().Next(0, base.Value));
            }
            while (settings.Delay() == this.lastDelay);
            settings.Duration(this.selector.Pick());
            // target is the number the player must find; the text shows only the other two
            // numbers.
            int target = this.targets[settings.Duration()];
            if (RandomUtil.NextBool())
            {
                int addend;
                int sum;
                do
                {
                    // The addend runs from 1 to 100, the sum must be 11 to 100 and HasCarry must
                    // not flag the pair. For example, target 30 and addend 25 put 25 and 55 in the
                    // text, and the answer is 30.
                    addend = RandomUtil.GetRandom().Next(1, 101);
                    sum = target + addend;
                }
                while (sum <= 10 || sum > 100 || RandomUtil.HasCarry(addend, target));
                // Both wordings get the same two numbers; only the format string differs.
                if (RandomUtil.NextBool())
                {
                    ((ContentItem)settings).Content(this.FormatSumText(addend, sum));
                }
                else
                {
                    ((ContentItem)settings).Content(this.FormatProductText(addend, sum));
                }
            }
            else
            {
                int minuend;
                int difference;
                do
                {
                    // The minuend runs from 1 to 100 and must exceed the target by more than 10,
                    // and HasLowerDigit must not flag the pair. For example, target 20 and minuend
                    // 54 give a difference of 34, and the answer is 20.
                    minuend = RandomUtil.GetRandom().Next(1, 101);
                    difference = minuend - target;
                }
                while (difference <= 10 || RandomUtil.HasLowerDigit(minuend, target));
                ((ContentItem)settings).Content(this.FormatDifferenceText(minuend, difference));
            }
            return settings;
        }
        [MethodMarker]
        protected virtual string FormatSumText(int addend, int sum)
        {
            return string.Format((App.Strings.StringTable.MissingAddendFormat()), addend, sum);
        }
        [MethodMarker]
        protected virtual string FormatProductText(int addend, int sum)
        {
            return string.Format((App.Strings.StringTable.MissingAugendFormat()), addend, sum);
        }
        [MethodMarker]
        protected virtual string FormatDifferenceText(int minuend, int difference)
        {
            return string.Format((App.Strings.StringTable.MissingSubtrahendFormat()), minuend, difference);
        }
        private bool IsRecent(TweenSettings question)
        {
            return this.recentQuestions.Contains(((ContentItem)question).Content());
        }
    }
}
