using System;
using System.Text;
using Core2;
using App.Strings;

namespace Exercises3
{
	/// <summary>
	/// Fills the shared formatter's words and symbols from the string table and spells numbers with
	/// RussianNumberWords.
	/// </summary>
	class NumberSpeller : ExpressionFormatter
	{
		public NumberSpeller()
			: base()
		{
			betweenStart = StringTable.Text1314();
			betweenEnd = StringTable.Text1315();
			rangeLow = StringTable.Text1316();
			rangeHigh = StringTable.Text1317();
			notEqualSymbol = StringTable.Text1318();
			andWord = StringTable.Text1319();
			orWord = StringTable.Text1320();
			timesSymbol = StringTable.Text1321();
			divideSymbol = StringTable.Text901();
			notWord = StringTable.Text1322();
			existsWord = StringTable.Text1323();
			rootNode = new RussianNumberWords();
		}


		public override string FormatIndexed(int first, int second)
		{
			return string.Format(StringTable.Text1324(), first, second);
		}


		public override string FormatSpanAlt(int first, int second)
		{
			return string.Format(StringTable.Text1325(), first, second);
		}


		public override string FormatPair(Fraction first, Fraction second)
		{
			return string.Format(StringTable.Text1326(), first, second);
		}


		/// <summary>
		/// The suffix depends only on range.high; high 0 and 1 have their own strings and every
		/// other value shares a third.
		/// </summary>
		public override string FormatRange(IntRange range)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append(range.low);
			if (range.high == 0)
			{
				builder.Append(StringTable.Text1327());
			}
			else if (range.high == 1)
			{
				builder.Append(StringTable.Text1328());
			}
			else
			{
				builder.Append(StringTable.Text1329());
			}
			return builder.ToString();
		}


		public override string FormatEqual(int first, int second)
		{
			return second.ToString();
		}


		/// <summary>
		/// Each range allows only high 0, 1 or 2, and any other value throws; the three parts are
		/// joined by the base class's less-than symbol.
		/// </summary>
		public override string FormatRanges(IntRange first, IntRange second, IntRange third)
		{
			Action<StringBuilder, IntRange> appendRange = (StringBuilder target, IntRange range) => { switch (range.high) {
				case 0:
					target.Append(range.low).Append(StringTable.Text1519());

					break;

				case 1:
					target.Append(range.low).Append(StringTable.Text1518());

					break;

				case 2:
					target.Append(range.low).Append(StringTable.Text1964());

					break;

				default:
					throw new NotImplementedException();
			} };




			StringBuilder builder = new StringBuilder();
			appendRange(builder, first);

			builder.Append(' ').Append(plusSymbol).Append(' ');
			appendRange(builder, second);

			builder.Append(' ').Append(plusSymbol).Append(' ');
			appendRange(builder, third);


			return builder.ToString();
		}


		public override string FormatAtMost(int first, int second)
		{
			return string.Format(StringTable.Text1330(), first, second);
		}


		public override string FormatLessThan(int first, int second)
		{
			return string.Format(StringTable.Text1331(), first, second);
		}


		public override string FormatInRange(int first, int second, int third)
		{
			return string.Format(StringTable.Text1332(), first, second, third);
		}


		public override string FormatGreaterThan(int first, int second)
		{
			return string.Format(StringTable.Text1333(), first, second);
		}


		public override string FormatOutOfRange(int first, int second, int third)
		{
			return string.Format(StringTable.Text1334(), first, second, third);
		}


		public override string FormatAtLeast(int first, int second)
		{
			return string.Format(StringTable.Text1335(), first, second);
		}


		/// <summary>
		/// x picks one of six labels, 0 to 5, and any other value throws; the label fills {0} and b
		/// fills {1}.
		/// </summary>
		public override string FormatSpan(int b, int x)
		{
			string label;
			switch (x)
			{
				case 0:
					label = StringTable.Text1336();
					break;

				case 1:
					label = StringTable.Text1337();
					break;

				case 2:
					label = StringTable.Text1338();
					break;

				case 3:
					label = StringTable.Text1339();
					break;

				case 4:
					label = StringTable.Text1340();
					break;

				case 5:
					label = StringTable.Text1341();
					break;

				default:
					throw new NotImplementedException();
			}
			return (string.Format(StringTable.Text1342(), label, b));
		}


		public override string FormatSingle(int value)
		{
			return string.Format(StringTable.Text1343(), value);
		}


		public override string FormatCount(int value)
		{
			return string.Format(StringTable.Text1344(), value);
		}


		/// <summary>
		/// The base class's equal symbol sits between the second and third values as placeholder
		/// {2}.
		/// </summary>
		public override string FormatDecimalRange(decimal first, decimal second, decimal third)
		{
			return string.Format(StringTable.Text1345(), first, second, blankSymbol, third);
		}


		public override string FormatDecimal(decimal first, decimal second)
		{
			return string.Format(StringTable.Text1346(), first, second);
		}


		public override string FormatNotEqual(int first, int second)
		{
			// Built by concatenation, so the two table strings must carry their own spacing.
			return StringTable.Text1347() + first + StringTable.Text712() + second;
		}


		public override string FormatLong(long value)
		{
			string digits = RandomUtil.FormatDigits(value);
			return string.Format(StringTable.Text1348(), digits);
		}


		public override string FormatText(string text)
		{
			return string.Format(StringTable.Text1349(), text);
		}
	}
}



namespace Localization2
{
#if ALTERNATIVE_CATALOGUES // derives from Quiz.CategoryCatalog; see README
	class NumeralBase : Quiz.CategoryCatalog
	{
	}
#endif
}
