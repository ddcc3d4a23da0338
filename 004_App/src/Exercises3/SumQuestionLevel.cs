/*
 * Multiple-choice sums and differences within 10 at three adaptive tiers: near doubles, any two
 * numbers from 1 to 10, and the same draws worded with the mixed formats. SetValue retries the
 * level's generator through RandomUtil.RetryWhile with WasUsed, then records the prompt among the
 * last five. Each generator fills a small draw object whose Draw method supplies distractors to
 * RandomUtil.FillOptions, so the draw's fields must be set before FillOptions runs.
 */
using Core;
using Core2;
using App.Strings;
using NumberWords;
using System;

namespace Exercises3
{
	internal class SumQuestionLevel : QuizScreenBase, ICounter
	{
		private AdaptiveLevel level;

		private BoundedList<string> recent;

		[System.Runtime.CompilerServices.SpecialName]
		public int HighestLevel()
		{
			return 2;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public int InitialLevel()
		{
			return 1;
		}

		public SumQuestionLevel()
		{
			((Stopwatch<QuizContent>)this).SetTargetCount(10);
			this.recent = new BoundedList<string>(5);
			this.level = new AdaptiveLevel(HighestLevel(), InitialLevel());
        }

        public override void Start()
        {
            SetValue(level.GetLevel());
        }
        public void SetValue(int i)
        {
            Func<QuizContent> func;
            if (i == 0)
            {
                // Level 0 uses near doubles, level 1 simple draws, and any higher level the mixed
                // wording.
                func = new Func<QuizContent>(CreateNearDouble);
            }
            else if (i == 1)
            {
                func = new Func<QuizContent>(CreateSimple);
            }
            else
            {
                func = new Func<QuizContent>(CreateMixed);
            }

            // WasUsed marks prompts seen in the last five rounds; 20 is the limit passed to
            // RetryWhile.
            this.SetModel(RandomUtil.RetryWhile(func, WasUsed, 20));
            this.recent.Add(((ContentItem)base.Model()).Content());
        }

        public override void SetRotation(bool correct)
        {
            int num = Attempts();
            SetAttempts(num + 1);
            // Every answer counts as an attempt; only a correct one raises progress and counts as
            // a win.
            if (correct)
            {
                num = base.Progress();
                SetProgress(num + 1);
                level.RecordWin();
                return;
            }
            level.RecordLoss();
        }

        QuizContent CreateNearDouble()
        {
            SumDraw draw = new SumDraw();
            draw.IsSum = RandomUtil.NextBool();
            if (draw.IsSum)
            {
                do
                {
                    // The operands are equal or differ by one; for example, Second 4 gives First 4
                    // or 5, so the total is 8 or 9.
                    if (RandomUtil.NextBool())
                    {
                        draw.Second = RandomUtil.GetRandom().Next(1, 11);
                        draw.First = draw.Second + RandomUtil.GetRandom().Next(0, 2);
                    }
                    else
                    {
                        draw.First = RandomUtil.GetRandom().Next(1, 11);
                        draw.Second = draw.First + RandomUtil.GetRandom().Next(0, 2);
                    }
                    draw.Total = draw.First + draw.Second;
                }
                while (draw.Total > 10 || draw.First >= 10 || draw.Second >= 10);
            }
            else
            {
                do
                {
                    draw.Second = RandomUtil.GetRandom().Next(1, 11);
                    // First equals Second or is one more, so the difference is 0 or 1, with First
                    // kept below 10.
                    draw.First = draw.Second + RandomUtil.GetRandom().Next(0, 2);
                    draw.Total = draw.First - draw.Second;
                }
                while (draw.Total < 0 || draw.First >= 10);
            }
            QuizContent content = new QuizContent();
            if (draw.IsSum)
            {
                content.Content(this.FormatSumText(draw.First, draw.Second));
            }
            else
            {
                content.Content(this.FormatDifferenceText(draw.First, draw.Second));
            }
            // Draw supplies the wrong options, avoiding the total and both operands.
            RandomUtil.FillOptions(content, 3, 5, draw.Total, new Func<int, int>(draw.Draw));
            return content;
        }

        [MethodMarker]
        protected virtual string FormatSumText(int p, int q)
        {
            return string.Format(StringTable.SumTextFormat(), p, q);
        }

        [MethodMarker]
        protected virtual string FormatDifferenceText(int p, int q)
        {
            return string.Format(StringTable.DifferenceTextFormat(), p, q);
        }

        QuizContent CreateSimple()
        {
            DifferenceDraw draw = new DifferenceDraw();
            draw.IsSum = RandomUtil.NextBool();
            if (draw.IsSum)
            {
                do
                {
                    draw.First = RandomUtil.GetRandom().Next(1, 11);
                    draw.Second = RandomUtil.GetRandom().Next(1, 11);
                    draw.Total = draw.First + draw.Second;
                }
                while (draw.Total > 10);
            }
            else
            {
                do
                {
                    draw.First = RandomUtil.GetRandom().Next(1, 11);
                    draw.Second = RandomUtil.GetRandom().Next(1, 11);
                    draw.Total = draw.First - draw.Second;
                }
                while (draw.Total < 0);
            }
            QuizContent content = new QuizContent();
            if (draw.IsSum)
            {
                content.Content(this.FormatSumText(draw.First, draw.Second));
            }
            else
            {
                content.Content(this.FormatDifferenceText(draw.First, draw.Second));
            }
            RandomUtil.FillOptions(content, 3, 5, draw.Total, new Func<int, int>(draw.Draw));
            return content;
        }

        QuizContent CreateMixed()
        {
            MixedDraw draw = new MixedDraw();
            draw.IsSum = RandomUtil.NextBool();
            if (draw.IsSum)
            {
                do
                {
                    draw.First = RandomUtil.GetRandom().Next(1, 11);
                    draw.Second = RandomUtil.GetRandom().Next(1, 11);
                    draw.Total = draw.First + draw.Second;
                }
                while (draw.Total > 10);
            }
            else
            {
                do
                {
                    draw.First = RandomUtil.GetRandom().Next(1, 11);
                    draw.Second = RandomUtil.GetRandom().Next(1, 11);
                    draw.Total = draw.First - draw.Second;
                }
                while (draw.Total < 0);
            }
            QuizContent content = new QuizContent();
            if (draw.IsSum)
            {
                // Same draw as CreateSimple, worded through the mixed format methods.
                content.Content(this.FormatMixedText(draw.First, draw.Second));
            }
            else
            {
                content.Content(this.FormatMixedAltText(draw.First, draw.Second));
            }
            RandomUtil.FillOptions(content, 3, 5, draw.Total, new Func<int, int>(draw.Draw));
            return content;
        }

        [MethodMarker]
        protected virtual string FormatMixedText(int p, int q)
        {
            return string.Format(StringTable.MixedTextFormat(), p, q);
        }

        [MethodMarker]
        protected virtual string FormatMixedAltText(int p, int q)
        {
            return string.Format(StringTable.MixedAltTextFormat(), p, q);
        }

        private bool WasUsed(QuizContent p)
        {
            return this.recent.Contains(((ContentItem)p).Content());
        }

        /// <summary>
        /// Holds the round's numbers so Draw can keep distractors away from them.
        /// </summary>
        sealed class SumDraw
        {
            public int Total;

            public int First;
            public int Second;
            public bool IsSum;

            internal int Draw(int p)
            {
                int num;
                do
                {
                    // Draws from 0 to 10, rejecting the total, both operands, and 0 for sums. For
                    // 4 + 5 = 9 the pool is 1, 2, 3, 6, 7, 8 and 10.
                    num = RandomUtil.GetRandom().Next(0, 11);
                }
                while (num == this.Total || num == this.First || num == this.Second || (this.IsSum && num == 0));
                return num;
            }
        }
        /// <summary>
        /// Same fields and distractor rule as SumDraw, used by CreateSimple.
        /// </summary>
        sealed class DifferenceDraw
        {
            public int Total;
            public int First;
            public int Second;
            public bool IsSum;

            internal int Draw(int p)
            {
                int num;
                do
                {
                    num = RandomUtil.GetRandom().Next(0, 11);
                }
                while (num == this.Total || num == this.First || num == this.Second || (this.IsSum && num == 0));
                return num;
            }
        }
        /// <summary>
        /// Same fields and distractor rule as SumDraw, used by CreateMixed.
        /// </summary>
        sealed class MixedDraw
        {
            public int Total;
            public int First;
            public int Second;
            public bool IsSum;

            internal int Draw(int p)
            {
                int num;
                do
                {
                    num = RandomUtil.GetRandom().Next(0, 11);
                }
                while (num == this.Total || num == this.First || num == this.Second || (this.IsSum && num == 0));
                return num;
            }
        }
	}
}
