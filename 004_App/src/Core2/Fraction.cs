/*
 * Represents a fraction as a mutable pair of ints, with arithmetic, comparison, equality and
 * formatting. Arithmetic never reduces: addition and subtraction cross-multiply unequal
 * denominators, and multiplying by an int scales only the numerator. Equality, hashing and
 * IEquatable all compare reduced forms, so 2/4 equals 1/2 and both hash alike. The ordering
 * operators use the sign of the difference's numerator, and CompareTo compares decimal quotients.
 * ToString takes a code made of the letters N, R and G plus an optional number format, and can
 * reduce the fraction or print it as a mixed number.
 */
using System;
using System.Diagnostics;
using System.Linq;
using App.Strings;

namespace Core2
{
    [DebuggerDisplay("{Numerator}/{Denominator}")]
    public struct Fraction : IComparable<Fraction>, IEquatable<Fraction>, IFormattable
    {
        public static readonly Fraction One = new Fraction(1, 1);

        public int Numerator;
        public int Denominator;

        public Fraction(int numerator, int denominator)
        {
            Numerator = numerator;
            Denominator = denominator;
        }

        /// <summary>
        /// Uses trial division by every divisor from 2 up to the denominator, dividing out each
        /// common factor as often as it fits. Example: 6/8 becomes 3/4 at divisor 2, and divisors 3
        /// and 4 no longer divide both parts.
        /// </summary>
        public Fraction Reduce()
        {
            if (Denominator == 1)
            {
                return this;
            }
            var result = this;
            for (var divisor = 2; divisor <= Denominator; divisor++)
            {
                while (result.Numerator % divisor == 0 && result.Denominator % divisor == 0)
                {
                    result.Numerator /= divisor;
                    result.Denominator /= divisor;
                }
            }
            return result;
        }

        public Fraction Scale(int factor)
        {
            return new Fraction(Numerator * factor, Denominator * factor);
        }

        /// <summary>
        /// Rounds the numerator and denominator separately with Math.Round's default
        /// midpoint-to-even rule. Example: 3/4 scaled by 1.5 gives 4.5, which rounds to 4, and 6,
        /// so the result is 4/6.
        /// </summary>
        public Fraction Scale(decimal factor)
        {
            Fraction result;
            result.Numerator = (int) Math.Round(Numerator * factor);
            result.Denominator = (int) Math.Round(Denominator * factor);
            return result;
        }

        /// <summary>
        /// Adds a whole number by scaling it to the denominator. Example: 1/3 + 2 = (1 + 3·2)/3 =
        /// 7/3.
        /// </summary>
        public static Fraction operator +(Fraction value, int other)
        {
            return new Fraction(value.Numerator + (value.Denominator * other), value.Denominator);
        }

        /// <summary>
        /// Equal denominators just add numerators; otherwise both parts are cross-multiplied
        /// without reducing. Example: 1/4 + 1/6 = (6 + 4)/24 = 10/24.
        /// </summary>
        public static Fraction operator +(Fraction value, Fraction other)
        {
            Fraction result;
            if (value.Denominator != other.Denominator)
            {
                result.Denominator = value.Denominator * other.Denominator;
                result.Numerator = (value.Numerator * other.Denominator) + (other.Numerator * value.Denominator);
            }
            else
            {
                result.Denominator = value.Denominator;
                result.Numerator = value.Numerator + other.Numerator;
            }
            return result;
        }

        public static Fraction operator -(Fraction value, Fraction other)
        {
            Fraction result;
            if (value.Denominator != other.Denominator)
            {
                result.Denominator = value.Denominator * other.Denominator;
                result.Numerator = (value.Numerator * other.Denominator) - (other.Numerator * value.Denominator);
            }
            else
            {
                result.Denominator = value.Denominator;
                result.Numerator = value.Numerator - other.Numerator;
            }
            return result;
        }

        /// <summary>
        /// Only the numerator is multiplied, so 2·(3/5) = 6/5. FillFractionOptions uses this with a
        /// sign of ±1 to negate a step.
        /// </summary>
        public static Fraction operator *(Fraction value, int other)
        {
            var result = value;
            result.Numerator *= other;
            return result;
        }

        public static Fraction operator *(int multiplier, Fraction other)
        {
            var result = other;
            result.Numerator *= multiplier;
            return result;
        }

        public static bool operator <(Fraction value, Fraction other)
        {
            // Decided by the sign of the difference's numerator. Example: for 1/2 < 2/3 the
            // difference is (3 − 4)/6, which is negative, so the result is true.
            return (value - other).Numerator < 0;
        }

        public static bool operator <=(Fraction value, Fraction other)
        {
            return (value - other).Numerator <= 0;
        }

        public static bool operator >(Fraction value, Fraction other)
        {
            return (value - other).Numerator > 0;
        }

        public static bool operator >=(Fraction value, Fraction other)
        {
            return (value - other).Numerator >= 0;
        }

        /// <summary>
        /// Reduces both sides first, so 2/4 == 1/2 is true even though the stored fields differ.
        /// </summary>
        public static bool operator ==(Fraction value, Fraction other)
        {
            var reduced = value.Reduce();
            var reducedOther = other.Reduce();
            return reduced.Numerator == reducedOther.Numerator && reduced.Denominator == reducedOther.Denominator;
        }

        public static bool operator !=(Fraction value, Fraction other)
        {
            var reduced = value.Reduce();
            var reducedOther = other.Reduce();
            return reduced.Numerator != reducedOther.Numerator || reduced.Denominator != reducedOther.Denominator;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is Fraction))
            {
                return false;
            }
            var other = (Fraction) obj;
            var reduced = Reduce();
            var reducedOther = other.Reduce();
            return reduced.Numerator == reducedOther.Numerator && reduced.Denominator == reducedOther.Denominator;
        }

        /// <summary>
        /// Hashes the reduced form so fractions that compare equal also hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            var reduced = Reduce();
            var hash = unchecked(17 * 31);
            hash = (hash + reduced.Numerator) * 31 + reduced.Denominator;
            return hash;
        }

        int IComparable<Fraction>.CompareTo(Fraction other)
        {
            // Compares by decimal value rather than through the subtraction the operators use.
            decimal value = Numerator / (decimal) Denominator;
            decimal otherValue = other.Numerator / (decimal) other.Denominator;
            return Math.Sign(value - otherValue);
        }

        bool IEquatable<Fraction>.Equals(Fraction other)
        {
            var reduced = Reduce();
            var reducedOther = other.Reduce();
            return reduced.Numerator == reducedOther.Numerator && reduced.Denominator == reducedOther.Denominator;
        }

        public override string ToString()
        {
            return ToString(StringTable.DefaultFractionFormat,
                System.Globalization.CultureInfo.CurrentCulture);
        }

        public string Format(string format)
        {
            return ToString(format, System.Globalization.CultureInfo.CurrentCulture);
        }

        public string Format(IFormatProvider provider)
        {
            return ToString(StringTable.DefaultFractionFormat, provider);
        }

        /// <summary>
        /// A null or empty format falls back to the default format, and a null provider falls back
        /// to the current culture. The first space-separated token is the fraction code and the
        /// optional second token is an int number format. More than two tokens, or any code letter
        /// other than N, R or G, throws FormatException.
        /// </summary>
        public string ToString(string format, IFormatProvider provider)
        {
            if (string.IsNullOrEmpty(format))
            {
                format = StringTable.DefaultFractionFormat;
            }
            if (provider == null)
            {
                provider = System.Globalization.CultureInfo.CurrentCulture;
            }
            var formats = format.Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries);
            if (formats.Length > 2)
            {
                throw new FormatException(StringTable.InvalidFractionFormat);
            }
            if (formats[0].Any(delegate (char character)
            {
                switch (character)
                {
                    case 'N':
                    case 'R':
                        return false;
                }
                return character != 'G';
            }))
            {
                throw new FormatException(StringTable.InvalidFractionFormatChar + formats[0]);
            }
            var numerator = Numerator;
            var denominator = Denominator;
            // Reduction is applied before the mixed-number logic, so later steps see the reduced
            // parts.
            var reduce = formats[0].Contains(StringTable.ReduceFormatChar);
            if (reduce)
            {
                var reduced = Reduce();
                numerator = reduced.Numerator;
                denominator = reduced.Denominator;
            }
            var mixed = formats[0].Contains(StringTable.MixedFormatChar);
            var numberFormat = formats.Length == 2
                ? formats[1]
                : StringTable.NumberFormat;
            // The proper-fraction test uses the stored fields, not the possibly reduced copies.
            if (!mixed || Numerator < Denominator)
            {
                return StringTable.FractionPrefix + numerator.ToString(numberFormat) +
                       StringTable.FractionSeparator +
                       denominator.ToString(numberFormat) + StringTable.FractionSuffix;
            }
            // Mixed form example: 7/2 gives whole 3 and numerator 7 % 2 = 1, so it prints 3
            // followed by 1/2 in the configured prefix, separator and suffix. 6/3 leaves numerator
            // 0 and prints only 2.
            var whole = numerator / denominator;
            if (mixed)
            {
                numerator %= denominator;
            }
            if (reduce)
            {
                var rest = new Fraction(numerator % denominator, denominator).Reduce();
                numerator = rest.Numerator;
                denominator = rest.Denominator;
            }
            if (numerator != 0)
            {
                return whole.ToString(numberFormat) +
                       StringTable.FractionPrefix +
                       numerator.ToString(numberFormat) + StringTable.FractionSeparator +
                       denominator.ToString(numberFormat) +
                       StringTable.FractionSuffix;
            }
            return whole.ToString(numberFormat);
        }
    }
}
