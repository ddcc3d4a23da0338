/*
 * Spells a non-negative long as words by splitting it into three-digit groups: the digits from
 * 10^9 up, then millions, thousands and units. Format finds each group with locator and uses roler
 * to decide whether a separator follows. It writes the count through FormatNumberScales and adds
 * the scale word after the count, or before it for the top group. The word tables are filled from
 * StringTable when an instance is built and are only read after that.
 */
using System;
using System.Text;
using Core2;
using App.Strings;

namespace Exercises3
{
	class RussianNumberWords : INumericLabel
	{
		#region Word tables

		private const int ScaleForm = 0;
		private const int ThousandForm = 1;
		private const int UnitForm = 2;


		/// <summary>
		/// Digit words indexed [form, digit], where the three rows differ only at digits 1 and 2.
		/// Format passes form 0 for the two upper groups, 1 for thousands and 2 for units, and
		/// reads row 2 directly for inputs 0 and 1.
		/// </summary>
		private readonly string[,] unitForms = new string[, ]{
			{
				StringTable.Text851(),
				StringTable.Text1353(),
				StringTable.Text853(),
				StringTable.Text854(),
				StringTable.Text855(),
				StringTable.Text856(),
				StringTable.Text857(),
				StringTable.Text865(),
				StringTable.Text866(),
				StringTable.Text860()
			}, {
				StringTable.Text851(),
				StringTable.Text970(),
				StringTable.Text862(),
				StringTable.Text854(),
				StringTable.Text855(),
				StringTable.Text856(),
				StringTable.Text857(),
				StringTable.Text865(),
				StringTable.Text866(),
				StringTable.Text860()
			}, {
				StringTable.Text851(),
				StringTable.Text971(),
				StringTable.Text862(),
				StringTable.Text854(),
				StringTable.Text855(),
				StringTable.Text856(),
				StringTable.Text857(),
				StringTable.Text865(),
				StringTable.Text866(),
				StringTable.Text860()
			}
		};


		/// <summary>
		/// Words for 0 to 20, indexed by value. FormatNumberScales uses this table for any
		/// two-digit remainder from 1 to 20, whatever form is requested, so form only changes the
		/// last digit of 21 to 99.
		/// </summary>
		private readonly string[] smallNumbers = new string[]{
			StringTable.Text851(),
			StringTable.Text971(),
			StringTable.Text862(),
			StringTable.Text854(),
			StringTable.Text855(),
			StringTable.Text856(),
			StringTable.Text857(),
			StringTable.Text865(),
			StringTable.Text866(),
			StringTable.Text860(),
			StringTable.Text868(),
			StringTable.Text1354(),
			StringTable.Text1355(),
			StringTable.Text1356(),
			StringTable.Text1357(),
			StringTable.Text1358(),
			StringTable.Text1359(),
			StringTable.Text1360(),
			StringTable.Text1361(),
			StringTable.Text1362(),
			StringTable.Text1363()
		};


		/// <summary>
		/// Indexed by the tens digit. Index 0 is never read, because tens are used only when the
		/// two-digit remainder is above 20.
		/// </summary>
		private readonly string[] tens = new string[]{
			StringTable.Text163(),
			StringTable.Text868(),
			StringTable.Text1363(),
			StringTable.Text879(),
			StringTable.Text1364(),
			StringTable.Text1365(),
			StringTable.Text1366(),
			StringTable.Text1367(),
			StringTable.Text1368(),
			StringTable.Text1369()
		};


		private readonly string[] hundreds = new string[]{
			StringTable.Text163(),
			StringTable.Text886(),
			StringTable.Text1370(),
			StringTable.Text888(),
			StringTable.Text1371(),
			StringTable.Text1372(),
			StringTable.Text1373(),
			StringTable.Text1374(),
			StringTable.Text1375(),
			StringTable.Text1376()
		};

		#endregion

		[global::System.Runtime.CompilerServices.SpecialName]
		public int Number() {
			return 12;
		}


		public string Format(long number)
		{
			StringBuilder builder = new StringBuilder();
			// Inputs above 10^12 throw, with the message built from Number(). The comparison is
			// made in double.
			if (number > Math.Pow(10, Number())) {
				throw new ArgumentOutOfRangeException(String.Format(StringTable.Text643(), Number()));
			}

			// locator returns the group between p and q; with p = 10^3, q = 10^6 and number
			// 2,005,013 it gives 5013 / 1000 = 5. roler returns the digits below p within that
			// window, here 13, and a nonzero result means a separator is written.
			Func<long, long, int> locator = (p, q) => (int)((number % q) / p);
			Func<long, long, long> roler = (p, q) => (number % q) % p;

			long dividend = (long)Math.Pow(10, 12);
			long divisor = (long)Math.Pow(10, 9);

			int actual;

			if (number >= divisor) {
				actual = locator(divisor, dividend);

				// A group of 1 gets a fixed word instead of a spelled count, in every scale.
				if (actual > 1) {
					builder.Append(StringTable.Text844());
					FormatNumberScales(builder, actual, 0);
				} else
					builder.Append(StringTable.Text845());

				// The separator is written only when lower digits follow.
				if (roler(divisor, dividend) != 0)
					builder.Append(StringTable.Text338());
			}

			dividend = (long)Math.Pow(10, 9);
			divisor = (long)Math.Pow(10, 6);

			// A zero million group is skipped entirely, so 7,000,000,050 writes nothing for
			// millions.
			if (number >= divisor && locator(divisor, dividend) != 0) {
				actual = locator(divisor, dividend);

				if (actual > 1) {
					FormatNumberScales(builder, actual, 0);
					builder.Append(StringTable.Text846());
				} else
					builder.Append(StringTable.Text1350());

				if (roler(divisor, dividend) != 0)
					builder.Append(StringTable.Text338());
			}

			dividend = (long)Math.Pow(10, 6);
			divisor = (long)Math.Pow(10, 3);

			if (number >= divisor && locator(divisor, dividend) != 0) {
				actual = locator(divisor, dividend);

				if (actual > 1) {
					FormatNumberScales(builder, actual, 1);
					builder.Append(StringTable.Text1351());
				} else
					builder.Append(StringTable.Text1352());

				if (roler(divisor, dividend) != 0)
					builder.Append(StringTable.Text338());
			}

			dividend = (long)Math.Pow(10, 3);
			divisor = (long)Math.Pow(10, 0);

			// A zero units group under higher digits, as in 1,000, writes nothing here. Inputs 0
			// and 1 take the direct row-2 lookup. A negative input also lands on that lookup and
			// throws IndexOutOfRangeException.
			if (number > divisor) {
				FormatNumberScales(builder, locator(divisor, dividend), 2);
			} else if (number <= 9L || number >= 0L) {
				builder.Append(unitForms[2, number]);
			}

			return builder.ToString();
		}


		/// <summary>
		/// Writes one group of 0 to 999: the hundreds word, then a separator if anything follows,
		/// then either tens[decade], Text850 and unitForms[form, unit], or smallNumbers for 1 to
		/// 20. A group of 0 writes nothing. For example, 342 with form 1 gives hundreds[3], a
		/// separator, tens[4], Text850 and unitForms[1, 2].
		/// </summary>
		private void FormatNumberScales(StringBuilder builder, global::System.Int32 group, global::System.Int32 form)
		{
			int hundredsBasedRemainder = group / 100;
			global::System.Int32 twoDigitsRemainder = group - hundredsBasedRemainder * 100;

			int decade = twoDigitsRemainder / 10;
			int inUnits = twoDigitsRemainder % 10;

			if (group >= 100) {
				builder.Append(hundreds[hundredsBasedRemainder]);

				if (0 != group % 100) {
					builder.Append(StringTable.Text338());
				}
			}

			if (twoDigitsRemainder > 20) {
				builder.Append(tens[decade]);

				if (0 != twoDigitsRemainder % 10) {
					builder.Append(StringTable.Text850());
					builder.Append(unitForms[form, inUnits]);
				}
			} else if (0 != twoDigitsRemainder) {
				builder.Append(smallNumbers[twoDigitsRemainder]);
			}
		}
	}
}
