/*
 * Timed two-choice exercise on addition and subtraction facts. Each round shows one operation, and
 * the two choices, labelled Text329 and Text048, carry the values 0 and 2. SetValue calls an easy,
 * medium or hard generator according to the adaptive level. Each of these wraps CreateOperation
 * with its own ranges and then sets the scale and SetMaximum. CreateOperation filters candidates
 * from Operation.CreateRules and stores the matching choice value in Duration. lastPosition, read
 * back from the model's Delay, keeps consecutive rounds at different positions.
 */
using Core;
using Core2;
using App.Strings;
using NumberWords;
using Game;
using System;
using System.Linq;

namespace Exercises3
{
	internal class MentalMathLevel : ChoiceGroup, ICounter
	{
		/// <summary>
		/// These durations equal the two Choice values added in the constructor, so Duration names
		/// the right choice for the operation's kind.
		/// </summary>
		private const int DefaultKindDuration = 0;

		private const int OtherKindDuration = 2;

		private WeightedSelector sideSelector;

		private AdaptiveLevel level;

		private ShuffledCycle<Pose> poses;

		private int lastPosition;

		private bool isFirst;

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

		public MentalMathLevel()
		{
			((Stopwatch<TweenSettings>)this).SetTargetCount(RandomUtil.DefaultSize ?? 20);
			this.level = new AdaptiveLevel(2, 1);
			this.sideSelector = new WeightedSelector(2);
			base.Choices().Add(new Core2.Choice(StringTable.Text329(), 0));
			base.Choices().Add(new Core2.Choice(StringTable.Text048(), 2));
			this.poses = new ShuffledCycle<Pose>(new Pose[1]);
			base.AssignValue(3);
			base.SetMaximum(4f);
			this.isFirst = true;
		}

		public override void Start()
		{
			this.SetValue(this.level.GetLevel());
		}

		public void SetValue(int i)
		{
			if (i == 0)
			{
				this.SetModel(this.CreateEasy());
			}
			else
			{
                if (i == 1)
				{
					this.SetModel(this.CreateMedium());
				}
				else
				{
					this.SetModel(this.CreateHard());
				}
			}
			// The first round shown is drawn at half scale, overriding the generator's scale.
			if (this.isFirst)
			{
				((Stopwatch<TweenSettings>)this).Model().Scale(0.5f);
				this.isFirst = false;
			}
			// Remembered so the next CreateOperation picks a different position.
			this.lastPosition = ((Stopwatch<TweenSettings>)this).Model().Delay();
		}

		public override void SetRotation(bool correct)
		{
			int num = Attempts();
			base.SetAttempts(num + 1);
			if (correct)
			{
				num = ((CountedActivity<TweenSettings>)this).Progress();
				((CountedActivity<TweenSettings>)this).SetProgress(num + 1);
				this.level.RecordWin();
				return;
			}
			this.level.RecordLoss();
		}

		private TweenSettings CreateEasy()
		{
            TweenSettings result;
			// Redraws while the new settings compare equal to the current model.
			do
			{
				result = this.CreateOperation(1, 9, 10, false, 0);
			}
            while (result == ((Stopwatch<TweenSettings>)this).Model());
			result.Scale(10f);
			base.SetMaximum(4f);
            return result;
		}

		private TweenSettings CreateMedium()
		{
            TweenSettings result;
			do
			{
                result = this.CreateOperation(1, 19, 20, false, 0);
			}
            while (result == ((Stopwatch<TweenSettings>)this).Model());
			result.Scale(7f);
			base.SetMaximum(4f);
            return result;
		}

		private TweenSettings CreateHard()
		{
            TweenSettings result;
			do
			{
                // The hard tier requires IsSatisfied to be true and an operand gap of at least 5,
                // and it shortens SetMaximum to 3.
                result = this.CreateOperation(1, 19, 20, true, 5);
			}
            while (result == ((Stopwatch<TweenSettings>)this).Model());
			result.Scale(6f);
			base.SetMaximum(3f);
            return result;
		}

        private TweenSettings CreateOperation(int min, int max, int maxSum, bool requiredParity, int minGap = 0)
		{
            int num;
            do
            {
                // Picks a position from 0 to 2 other than the last one; lastPosition starts at 0,
                // so the first round uses 1 or 2.
                num = RandomUtil.GetRandom().Next(0, 3);
            } 
            while (num == this.lastPosition);

            Pose pose = this.poses.Next();
            // A selector pick of 0 gives the default Visibility2, any other pick gives Shown; the
            // filter keeps only this kind, so the choice decides which answer is correct.
            Visibility2 side = (this.sideSelector.Pick() == 0) ? default(Visibility2) : Visibility2.Shown;
            int num2;
            int num3;
            Operation[] source;
            // Draws operand pairs until the filter leaves at least one operation.
            while (true)
            {
                num2 = RandomUtil.GetRandom().Next(min, max + 1);
                num3 = RandomUtil.GetRandom().Next(min, max + 1);
                if (num2 + num3 <= maxSum || Math.Abs(num2 - num3) <= maxSum)
                {
                    // Keeps distinct operations whose IsSatisfied matches requiredParity, whose
                    // result and operands fall within the tested bounds, whose kind equals the
                    // chosen side, and whose operand sizes differ by at least minGap.
                    source = Operation.CreateRules(num2, num3).Distinct<Operation>().Where<Operation>((operation) =>
                        requiredParity == operation.IsSatisfied
                        && operation.Result >= min && operation.Result <= maxSum
                        && operation.Left >= min && operation.Left <= max
                        && operation.Right >= min && operation.Result <= max
                        && operation.Kind == side
                        && !(Math.Abs(Math.Abs(operation.Left) - Math.Abs(operation.Right)) < minGap)).ToArray<Operation>();
                    if (source.Length != 0)
                    {
                        break;
                    }
                }
            }
            int num4 = RandomUtil.GetRandom().Next(0, source.Length);
            Operation obj = source[num4];
            TweenSettings settings = new TweenSettings();
			settings.Content(this.Model(obj));

            settings.Duration(obj.Kind == default(Visibility2) ? DefaultKindDuration : OtherKindDuration);

			settings.Ease(pose);
			settings.Delay(num);
			// The callers replace this scale with the tier's own value.
			settings.Scale(4f);
			return settings;
		}

		[MethodMarker]
		protected virtual string Model(Operation p5)
		{
			return string.Format(StringTable.OperationFormat(), p5.Left, p5.Right, p5.Result);
		}

		[MethodMarker]
		protected virtual string FormatSecond(Operation p5)
		{
			// Same format string as Model, with Result passed first.
			return string.Format(StringTable.OperationFormat(), p5.Result, p5.Left, p5.Right);
		}
	}
}
