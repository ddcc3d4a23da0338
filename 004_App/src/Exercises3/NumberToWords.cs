/*
 * Spells a long as words by cutting it into three-digit groups from billions down to units and
 * appending string-table words for each group. Format walks the groups from the highest. It hands
 * group values above 1 to AppendGroup, which spells 1 to 999 from the Ones and Tens tables, while
 * in the billions, millions and thousands groups a value of 1 takes a fixed form. After the
 * billions and millions groups, Text338 is appended whenever lower digits remain.
 */
using System;
using System.Linq;
using System.Text;
using App.Strings;
using Core2;

namespace Exercises3
{
	internal class NumberToWords : INumericLabel
	{
		const int MaxDigits  = 12;	

		/// <summary>
		/// Twenty-one entries indexed 0 to 20; AppendGroup reads digits and remainders 1 to 19 from
		/// it, and Format reads entry 0 for zero.
		/// </summary>
		static readonly string[] Ones =
		{
			StringTable.MV(), StringTable.MU(), StringTable.Mv(), StringTable.MW(), StringTable.Ja(), StringTable.Mw(), StringTable.MX(), StringTable.Mx(), StringTable.Jc(), StringTable.MY(), StringTable.My(),
			StringTable.JE(), StringTable.MZ(), StringTable.Mz(), StringTable.mA(), StringTable.ma(), StringTable.mB(), StringTable.mb(), StringTable.mC(), StringTable.mc(), StringTable.mD()
		};
		/// <summary>
		/// Indexed by the tens digit 2 to 9 in AppendGroup; the last entry comes from the same
		/// call, MT, that AppendGroup appends after hundreds.
		/// </summary>
		static readonly string[] Tens = {
			StringTable.Text163(), StringTable.My(), StringTable.mD(), StringTable.md(), StringTable.mE(), StringTable.me(), StringTable.mF(), StringTable.mf(), StringTable.mG(), StringTable.mg(), StringTable.MT()
		};

		/// <summary>
		/// Math.Min(14, 12) gives 12, the digit limit used by the range check and its message.
		/// </summary>
		public int Number() { return Math.Min(14, MaxDigits); }				

		public string Format(long n)
		{ 
			// Values up to and including 10^12 pass. Negative values pass too, and since no branch
			// below fires for them they come back as an empty string.
			if(n > Math.Pow(10.0, (double)this.Number())) {  
				throw new ArgumentOutOfRangeException(String.Format(StringTable.Gj(), this.Number()));								// Out of scope 
			}
			var result = new StringBuilder();
			// Picks one digit group; e.g. for n = 2,345,678, extract(10^6, 10^9) is 2,
			// extract(10^3, 10^6) is 345 and extract(1, 10^3) is 678.
			Func<long, long, int> extract = (lower, upper) => (int)((n%upper)/lower);

			int value;
			var upperQuantity = (long)Math.Pow(10, 12);
			var lowerQuantity = (long)Math.Pow(10, 9);

			if(n >= lowerQuantity) {
				value = extract(lowerQuantity, upperQuantity);
				// Group values of 0 or 1 take the fixed single form instead
				// of AppendGroup.
				if(value > 1) {
					result.Append(StringTable.Mq());
					this.AppendGroup(result, value);
				}
				else { result.Append(StringTable.MR()); }
				if(n%lowerQuantity != 0) { result.Append(StringTable.Text338()); }
			} 

			upperQuantity = (long)Math.Pow(10, 9);
			lowerQuantity = (long)Math.Pow(10, 6);			
			// The second test skips an empty millions group, so 5,000,123,000 writes nothing for
			// its millions.
			if(n >= lowerQuantity && extract(lowerQuantity, upperQuantity) > 0) {
				value = extract(lowerQuantity, upperQuantity);
				if(value > 1) {	
					this.AppendGroup(result, value);
					result.Append(StringTable.Mr());
				}
				else { result.Append(StringTable.MS()); }
				if(n%lowerQuantity != 0) { result.Append(StringTable.Text338()); }
			} 

			upperQuantity = (long)Math.Pow(10, 6);
			lowerQuantity = (long)Math.Pow(10, 3);
			// A thousands group of 1 writes only Ms; e.g. 1,200 gives Ms followed by the spelling
			// of 200.
			if(n >= lowerQuantity && extract(lowerQuantity, upperQuantity) > 0) {
				value = extract(lowerQuantity, upperQuantity);
				if(value > 1) {	
					this.AppendGroup(result, value);
				}
				result.Append(StringTable.Ms());
			} 

			upperQuantity = (long)Math.Pow(10, 3);
			lowerQuantity = 1;
			// e.g. 2,345,678 ends with AppendGroup(678), and n of 0 falls to Ones[0] because no
			// other branch writes anything for it.
			if(n >= lowerQuantity) { this.AppendGroup(result, extract(lowerQuantity, upperQuantity)); }
			else if(n == 0) {result.Append(NumberToWords.Ones[n]);}

		    return result.ToString();
		}

	    
		/// <summary>
		/// Writes hundreds, then units before tens; e.g. 345 gives Ones[3], MT, Ones[5], Mt,
		/// Tens[4]. For 100 only MT is written, because a hundreds digit of 1 is not spelled. For
		/// 21 the output is Mu, Mt, Tens[2], for 30 only Tens[3], and for 7 or 15 the single Ones
		/// entry.
		/// </summary>
		private void AppendGroup(StringBuilder b, int n)
		{
			if (n == 0) return;

			var regularHundrets = n / 100;
			var reminder        = n - regularHundrets*100;
			var firstDigit      = reminder/10;
			var lastDigit       = reminder%10;

			if(n >= 100) {                                                      // More than 100
				if(regularHundrets > 1) {
					b.Append(NumberToWords.Ones[regularHundrets]);
				}
				b.Append(StringTable.MT());
			}

			if(reminder >= 20) {                                                // 20 to 99
				if(lastDigit > 1) {                                             // 22 to 99
					b.Append(NumberToWords.Ones[lastDigit]);
					b.Append(StringTable.Mt());
				} else if(lastDigit == 1) {                                     // 21, 31, 41, ...
					if(n > 100 && reminder == 1) { b.Append(StringTable.MU()); }
					else { b.Append(StringTable.Mu()); }
					b.Append(StringTable.Mt());
				} 
				b.Append(Tens[firstDigit]);
			} else if (reminder < 20 && reminder > 0) {                         // 1 to 19
				b.Append(NumberToWords.Ones[reminder]);
			}
		}
	}
}
