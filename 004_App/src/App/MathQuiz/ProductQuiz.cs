/*
 * Builds division-with-remainder items from four distinct numbers between 1 and 6, which become
 * the choices. One of them is picked as the remainder, and GenerateProduct finds a dividend and
 * divisor that leave it. The picked position is stored as the model's Index. The shown text is the
 * dividend, the divide symbol and the divisor.
 */
using System;
using System.Linq;
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace App.MathQuiz
{
	class ProductQuiz : CoreBasketSelector, ICounter
	{
		private readonly int[] SMALL_MULTIPLES;
		private WeightedSelector MultipleSelector;
		private BoundedList<RandomUtil.Pair<int, int>> SuccessN1N2;

		public ProductQuiz()
		{
			category = StringTable.DivisionCategory();
			leafName = StringTable.ProductQuizTitle();
			range = new AdaptiveLevel(maximum, minimum);

			int CountMultipleNumber = 4;
			this.SMALL_MULTIPLES = RandomUtil.ShuffledCopy<int>(new int[]{ 1, 2, 3, 4, 5, 6 }).Take(CountMultipleNumber).ToArray();

			MultipleSelector = new WeightedSelector(CountMultipleNumber);

			foreach(int item in this.SMALL_MULTIPLES)
			{
				this.Choices().Add(new Core.Choice(item.ToString()));
			}
			SuccessN1N2 = new BoundedList<RandomUtil.Pair<int, int>>(10);
			this.SetModel(new ChoiceAnswer());
		}

		public override void SetValue(int index)
		{
			ProductQuiz.RangeState state = new ProductQuiz.RangeState();
			((Stopwatch<ChoiceAnswer>)this).Model().Index(MultipleSelector.Pick());

			// Index 1 and any unlisted index use 100..1000.
			switch(index)
			{
				case 0:
					state.Minimum = 10;
					state.Maximum = 100;
					break;
				case 1:
				default:
					state.Minimum = 100;
					state.Maximum = 1000;
					break;
				case 2:
					state.Minimum = 1000;
					state.Maximum = 10000;
					break;
			}
			state.Fixed = SMALL_MULTIPLES[((Stopwatch<ChoiceAnswer>)this).Model().Index()];
			RandomUtil.Pair<int, int> r = RandomUtil.GenerateUnique<RandomUtil.Pair<int, int>>(SuccessN1N2, new Func<RandomUtil.Pair<int, int>>(state.Generate), 20);

			// 結果を表示する
			string msg = RandomUtil.FormatDigits(r.First) + ExpressionFormatter.GetInstance().divideSymbol + r.Second;
			((Stopwatch<ChoiceAnswer>)this).Model().Content(msg);
		}

		/// <summary>
		/// <para>Creates a dividend and a divisor that leave the given remainder.</para>
		/// <para>The dividend lies between min and max, both included.</para>
		/// </summary>
		/// <param name="min">min</param>
		/// <param name="max">max</param>
		/// <param name="dd">remainder</param>
		public static RandomUtil.Pair<int, int> GenerateProduct(int min, int max, int dd)
		{
			int tmp2;// divisor
			int tmp1;
			// Each try scales a base from min to max - 1 by a divisor from dd + 1 to 9 and adds
			// dd. The remainder is then dd, because the divisor is larger than it. Tries outside
			// min..max are discarded. Example: min 10, max 100, dd 3, base 12 and divisor 7 give
			// 87, which is 7 * 12 + 3.
			do
			{
				tmp1 = RandomUtil.GetRandom().Next(min, max);
				tmp2 = RandomUtil.GetRandom().Next(dd + 1, 10);
				tmp1 *= tmp2;
				tmp1 += dd;
			} while(tmp1 < min || tmp1 > max);

			RandomUtil.Pair<int, int> Tuple = RandomUtil.MakePair<int, int>(tmp1, tmp2);
			return Tuple;
		}

		private sealed class RangeState
		{
			public int Minimum;
			public int Maximum;
			public int Fixed;

			public RandomUtil.Pair<int, int> Generate()
			{
				return ProductQuiz.GenerateProduct(this.Minimum, this.Maximum, this.Fixed);
			}
		}
	}
}
