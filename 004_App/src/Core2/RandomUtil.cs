/*
 * Shared helpers for building exercises, with every random choice drawn from one static Random.
 * They cover shuffling, random picks, numbers of a given digit length and arithmetic sequences.
 * The Fill*Options methods build answer lists holding one correct value plus distinct random
 * alternatives, and the retry helpers repeat a generator a bounded number of times. Digit helpers
 * split numbers into digits and back, read or replace the digit at a 1-based position counted from
 * the units, and test additions for carries and subtractions for borrows. Pair, UnorderedPair and
 * Triple give small value types with structural equality.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using App.Strings;
using Core;
using NumberWords;

namespace Core2
{
    public static class RandomUtil
    {
        public static readonly int[] LowNumbers;
        public static readonly int[] HighNumbers;
        public static readonly int[] MidNumbers;
        public static int? DefaultSize;
        public static readonly char[] Placeholders;
        public static readonly char[] DiceFaces;
        public static readonly char[] Symbols;
        /// <summary>
        /// The only Random instance, returned by GetRandom and used by every helper here.
        /// </summary>
        private static Random random;

        static RandomUtil()
        {
            DefaultSize = 10;
            random = new Random();
            Placeholders = new[] {'?', '▢', '_'};
            DiceFaces = new[] {'⚀', '⚁', '⚂', '⚃', '⚄', '⚅'};
            Symbols = new[] {'☀', '☁', '☂', '◆', '★', '☎', '☕', '☘', '☺', '☼'};
            LowNumbers = new[] {1, 2, 10};
            MidNumbers = new[] {3, 4, 5};
            HighNumbers = new[] {6, 7, 8, 9};
        }

        public static Pair<T1, T2> MakePair<T1, T2>(T1 first, T2 second)
        {
            Pair<T1, T2> pair;
            pair.First = first;
            pair.Second = second;
            return pair;
        }

        public static UnorderedPair<T1, T2> MakeUnorderedPair<T1, T2>(T1 first, T2 second)
        {
            UnorderedPair<T1, T2> pair;
            pair.First = first;
            pair.Second = second;
            return pair;
        }

        public static Triple<T1, T2, T3> MakeTriple<T1, T2, T3>(T1 first, T2 second, T3 third)
        {
            Triple<T1, T2, T3> triple;
            triple.First = first;
            triple.Second = second;
            triple.Third = third;
            return triple;
        }

        public static Random GetRandom()
        {
            return random;
        }

        /// <summary>
        /// Shuffles a copy and leaves the input array unchanged.
        /// </summary>
        public static T[] ShuffledCopy<T>(T[] items)
        {
            var result = new T[items.Length];
            Array.Copy(items, result, items.Length);
            Shuffle(result);
            return result;
        }

        /// <summary>
        /// Fisher–Yates shuffle. The post-decrement picks an index below the current count and then
        /// swaps it with the last unshuffled slot. For three items, one of positions 0..2 is
        /// swapped into 2, then one of 0..1 into 1.
        /// </summary>
        public static void Shuffle<T>(T[] items)
        {
            var count = items.Length;
            while (count > 1)
            {
                var index = random.Next(count--);
                var swap = items[count];
                items[count] = items[index];
                items[index] = swap;
            }
        }

        public static void Shuffle<T>(IList<T> items)
        {
            var count = items.Count;
            while (count > 1)
            {
                var index = random.Next(count--);
                var swap = items[count];
                items[count] = items[index];
                items[index] = swap;
            }
        }

        /// <summary>
        /// Each swap picks two distinct positions, first from 1..Length−1 and second below it.
        /// Later swaps may undo earlier ones. swapCount must lie between 0 and Length, or
        /// ArgumentOutOfRangeException is thrown.
        /// </summary>
        public static void SwapRandomPairs(int[] items, int swapCount)
        {
            if (swapCount < 0 || swapCount > items.Length)
            {
                throw new ArgumentOutOfRangeException(StringTable.InvalidSwapCount);
            }
            int first;
            int second;
            int temp;
            for (var i = 0; i < swapCount; i++)
            {
                first = GetRandom().Next(1, items.Length);
                second = GetRandom().Next(0, first);
                temp = items[first];
                items[first] = items[second];
                items[second] = temp;
            }
        }

        public static bool NextBool()
        {
            return random.Next(0, 2) == 0;
        }

        /// <summary>
        /// Returns 1 only when the double is strictly above 0.5, otherwise −1.
        /// </summary>
        public static int NextSign()
        {
            return random.NextDouble() > 0.5 ? 1 : -1;
        }

        public static T RandomEnumValue<T>()
        {
            var values = (T[]) Enum.GetValues(typeof(T));
            var index = random.Next(0, values.Length);
            return values[index];
        }

        public static T RandomEnumValueExcept<T>(params T[] excludedValues)
        {
            return RandomItemExcept((T[]) Enum.GetValues(typeof(T)), excludedValues);
        }

        /// <summary>
        /// The count is drawn from countMin..countMax inclusive. The start is bounded so every term
        /// stays inside min..max, and Random's exclusive upper bound keeps terms below max.
        /// Example: min 1, max 20, count 4, difference 3 ascending gives a start in 1..10 and a
        /// last term of at most 19. Random.Next throws if the computed lower bound exceeds the
        /// upper.
        /// </summary>
        public static int[] RandomSequence(int min, int max, int countMin, int countMax,
            int difference, bool ascending)
        {
            var count = random.Next(countMin, countMax + 1);
            var result = new int[count];
            int start;
            if (ascending)
            {
                start = random.Next(min, max - difference * (count - 1));
                for (var i = 0; i < count; i++)
                {
                    result[i] = start + i * difference;
                }
            }
            else
            {
                start = random.Next(min + difference * (count - 1), max);
                for (var i = 0; i < count; i++)
                {
                    result[i] = start - i * difference;
                }
            }
            return result;
        }

        /// <summary>
        /// Example: {2, 4, 6} with hiddenIndex 1 gives "2, .., 6". An index outside the array hides
        /// nothing.
        /// </summary>
        public static string SequenceToString(int[] items, int hiddenIndex, string placeholder = "..",
            string separator = ", ")
        {
            var builder = new StringBuilder();
            for (var i = 0; i < items.Length; i++)
            {
                if (i != 0)
                {
                    builder.Append(separator);
                }
                if (i != hiddenIndex)
                {
                    builder.Append(items[i]);
                }
                else
                {
                    builder.Append(placeholder);
                }
            }
            return builder.ToString();
        }

        public static string SequenceToString(int[] items, int[] hiddenIndexes, string placeholder = "..",
            string separator = ", ")
        {
            var builder = new StringBuilder();
            for (var i = 0; i < items.Length; i++)
            {
                if (i != 0)
                {
                    builder.Append(separator);
                }
                if (Array.IndexOf(hiddenIndexes, i) == -1)
                {
                    builder.Append(items[i]);
                }
                else
                {
                    builder.Append(placeholder);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Clears the content and places the correct answer at a random index among
        /// minCount..maxCount options. Because correct starts in the used list, no distractor can
        /// repeat it or another distractor. The generator must be able to produce enough distinct
        /// values, or the do-while never ends.
        /// </summary>
        public static void FillOptions(QuizContent content, int minCount, int maxCount, int correct,
            Func<int, int> generator)
        {
            content.Content().Clear();
            var count = GetRandom().Next(minCount, maxCount + 1);
            var correctIndex = GetRandom().Next(0, count);
            var used = new List<int>(count);
            used.Add(correct);
            for (var i = 0; i < count; i++)
            {
                if (i != correctIndex)
                {
                    int value;
                    do
                    {
                        value = generator(i);
                    } while (used.Contains(value));
                    used.Add(value);
                    content.Content().Add(new Answer(value.ToString(), false));
                }
                else
                {
                    content.Content().Add(new Answer(correct.ToString(), true));
                }
            }
        }

        /// <summary>
        /// Compares digits units-first only over the shorter number's length and does not carry
        /// between columns. Example: 15 and 7 gives 5 + 7 = 12, so the result is true. 90 and 20
        /// gives 0 + 0, then 9 + 2 = 11, so the result is true.
        /// </summary>
        public static bool HasCarry(int first, int second)
        {
            var firstDigits = ToDigitsReversed(first);
            var secondDigits = ToDigitsReversed(second);
            var length = Math.Min(firstDigits.Length, secondDigits.Length);
            for (var i = 0; i < length; i++)
            {
                if (firstDigits[i] + secondDigits[i] >= 10)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool HasLowerDigit(int first, int second)
        {
            var firstDigits = ToDigitsReversed(first);
            var secondDigits = ToDigitsReversed(second);
            var length = Math.Min(firstDigits.Length, secondDigits.Length);
            for (var i = 0; i < length; i++)
            {
                if (firstDigits[i] < secondDigits[i])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The do-while makes 0 yield {0}, and Math.Abs drops the sign, so −123 yields {3, 2, 1}.
        /// </summary>
        public static int[] ToDigitsReversed(long number)
        {
            var rest = number;
            var digits = new List<int>();
            do
            {
                digits.Add((int) Math.Abs(rest % 10L));
                rest /= 10L;
            } while (rest != 0L);
            return digits.ToArray();
        }

        /// <summary>
        /// Same digits in reading order: 123 gives {1, 2, 3}.
        /// </summary>
        public static int[] ToDigits(long number)
        {
            var rest = number;
            var digits = new List<int>();
            do
            {
                digits.Insert(0, (int) Math.Abs(rest % 10L));
                rest /= 10L;
            } while (rest != 0L);
            return digits.ToArray();
        }

        public static bool ArraysEqual<T>(T[] first, T[] second)
        {
            return ArraysEqual(first, second, EqualityComparer<T>.Default);
        }

        /// <summary>
        /// Two null arrays count as equal, and exactly one null does not.
        /// </summary>
        public static bool ArraysEqual<T>(T[] first, T[] second, IEqualityComparer<T> comparer)
        {
            if (first == null && second != null || first != null && second == null)
            {
                return false;
            }
            if (first == null && second == null)
            {
                return true;
            }
            if (first.Length != second.Length)
            {
                return false;
            }
            for (var i = 0; i < first.Length; i++)
            {
                if (!comparer.Equals(first[i], second[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Keeps the given digits at the front and fills the remaining positions with random digits
        /// 0–9. When the length already matches, the same array instance is returned.
        /// </summary>
        public static int[] PadWithRandomDigits(int[] digits, int length)
        {
            if (length < digits.Length)
            {
                throw new ArgumentOutOfRangeException(StringTable.InvalidDigitCount);
            }
            if (length == digits.Length)
            {
                return digits;
            }
            var result = new int[length];
            Array.Copy(digits, 0, result, 0, digits.Length);
            for (var i = digits.Length; i < length; i++)
            {
                result[i] = random.Next(0, 10);
            }
            return result;
        }

        /// <summary>
        /// Reads the digits most significant first: {1, 2, 3} gives 123.
        /// </summary>
        public static int FromDigits(int[] digits)
        {
            var factor = 1;
            var result = 0;
            for (var i = digits.Length - 1; i >= 0; i--)
            {
                result += factor * digits[i];
                factor *= 10;
            }
            return result;
        }

        /// <summary>
        /// Unlike ToDigits, zero has no digits here and returns 0.
        /// </summary>
        public static int CountDigits(long number)
        {
            var count = 0;
            var rest = number;
            while (rest != 0L)
            {
                rest /= 10L;
                count++;
            }
            return count;
        }

        /// <summary>
        /// Produces a 1–9 leading digit followed only by zeros, with between minLength and
        /// maxLength digits. Example: 3 · 10² = 300.
        /// </summary>
        public static long RandomNumberOfLengthRange(int minLength, int maxLength)
        {
            return GetRandom().Next(1, 10) * (int) Math.Pow(10d, GetRandom().Next(minLength - 1, maxLength));
        }

        public static long RandomLeadingDigitNumber(int length)
        {
            return GetRandom().Next(1, 10) * (int) Math.Pow(10d, length - 1);
        }

        /// <summary>
        /// Uniform over numbers with exactly that many digits: length 2 gives 10..99, and length 1
        /// gives 1..9.
        /// </summary>
        public static long RandomNumberOfLength(int length)
        {
            return GetRandom().Next((int) Math.Pow(10d, length - 1), (int) Math.Pow(10d, length));
        }

        public static long RandomNumberOfLengthFrom(params int[] digits)
        {
            var index = random.Next(0, digits.Length);
            return RandomNumberOfLength(digits[index]);
        }

        public static T RandomItem<T>(T[] items)
        {
            var index = random.Next(0, items.Length);
            return items[index];
        }

        /// <summary>
        /// Draws until the item is not in excluding, so at least one item must remain allowed or
        /// the loop never ends.
        /// </summary>
        public static T RandomItemExcept<T>(T[] items, params T[] excluding)
        {
            int index;
            T item;
            do
            {
                index = random.Next(0, items.Length);
                item = items[index];
            } while (Array.IndexOf(excluding, item) != -1);
            return item;
        }

        public static string FormatDigits(int number)
        {
            return number.ToString(StringTable.NumberFormat);
        }

        public static string FormatDigits(long number)
        {
            return number.ToString(StringTable.NumberFormat);
        }

        /// <summary>
        /// Position 1 is the units digit. Example: 4725 at position 2 uses factor 10, and 472 % 10
        /// gives 2. Throws when the position exceeds the number's length.
        /// </summary>
        public static int DigitAt(int number, int position)
        {
            if (position <= 0)
            {
                throw new ArgumentOutOfRangeException(StringTable.InvalidDigitPosition);
            }
            var factor = (int) Math.Pow(10d, position - 1);
            if (factor > number)
            {
                throw new ArgumentOutOfRangeException(StringTable.DigitPositionTooLarge);
            }
            return number / factor % 10;
        }

        /// <summary>
        /// Swaps one digit by subtracting its place value and adding the new one. Example: 4725,
        /// position 3, digit 9: factor 100, current digit 7, 4725 − 700 + 900 = 4925.
        /// </summary>
        public static int ReplaceDigit(int number, int position, int digit)
        {
            if (digit < 0 || digit > 9)
            {
                throw new ArgumentOutOfRangeException(StringTable.InvalidDigitValue);
            }
            if (position <= 0)
            {
                throw new ArgumentOutOfRangeException(StringTable.InvalidDigitPosition);
            }
            var factor = (int) Math.Pow(10d, position - 1);
            if (factor > number)
            {
                throw new ArgumentOutOfRangeException(StringTable.DigitPositionTooLarge);
            }
            var current = number / factor % 10;
            return number - current * factor + digit * factor;
        }

        /// <summary>
        /// Same arithmetic as the int overload, with long factors.
        /// </summary>
        public static long ReplaceDigit(long number, int position, int digit)
        {
            var factor = (long) Math.Pow(10d, position - 1);
            var current = number / factor % 10L;
            return number - current * factor + digit * factor;
        }

        public static int DigitAt(long number, int position)
        {
            var factor = (long) Math.Pow(10d, position - 1);
            return (int) (number / factor % 10L);
        }

        /// <summary>
        /// Index 0 always holds the correct value. Other values are correct ± scale(k), with k from
        /// min up to max − 1. Candidates outside minValue..maxValue or already present are redrawn.
        /// Answers are appended, marked correct only for index 0, and then the whole list is
        /// shuffled. Example with defaults and correct 10: alternatives come from 5..9 and 11..15.
        /// </summary>
        public static void FillIntOptions(int count, IList<Answer> answers, int correct,
            int minValue = 0, int maxValue = int.MaxValue, int min = 1, int max = 6,
            Func<int, string> toText = null, Func<int, int> scale = null)
        {
            if (toText == null)
            {
                toText = delegate (int value)
                {
                    return value.ToString();
                };
            }
            if (scale == null)
            {
                scale = delegate (int value)
                {
                    return value;
                };
            }
            var values = new int[count];
            values[0] = correct;
            var filled = 1;
            while (filled < values.Length)
            {
                var candidate = correct + scale(NextSign() *
                                                random.Next(min, max));
                if (candidate < minValue || candidate > maxValue || values.Contains(candidate))
                {
                    continue;
                }
                values[filled] = candidate;
                filled++;
            }
            for (var i = 0; i < count; i++)
            {
                answers.Add(new Answer(toText(values[i]), i == 0));
            }
            Shuffle(answers);
        }

        /// <summary>
        /// Long version of FillIntOptions with the same drawing and marking rules.
        /// </summary>
        public static void FillLongOptions(int count, IList<Answer> answers, long correct,
            long minValue = 0L, long maxValue = long.MaxValue, int min = 1, int max = 6,
            Func<long, string> toText = null, Func<long, long> scale = null)
        {
            if (toText == null)
            {
                toText = value => value.ToString();
            }
            if (scale == null)
            {
                scale = value => value;
            }
            var values = new long[count];
            values[0] = correct;
            var filled = 1;
            while (filled < values.Length)
            {
                var candidate = correct + scale(NextSign() *
                                                random.Next(min, max));
                if (candidate < minValue || candidate > maxValue || values.Contains(candidate))
                {
                    continue;
                }
                values[filled] = candidate;
                filled++;
            }
            for (var i = 0; i < count; i++)
            {
                answers.Add(new Answer(toText(values[i]), i == 0));
            }
            Shuffle(answers);
        }

        public static string Capitalize(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }
            if (input.Length == 1)
            {
                return input.ToUpper();
            }
            // Only the first character is upper-cased and the rest is kept as given.
            return char.ToUpper(input[0]) + input.Substring(1);
        }

        /// <summary>
        /// Returns alternative when value equals current, otherwise current. Called with the same
        /// pair each time, it moves the value back and forth between them.
        /// </summary>
        public static T Alternate<T>(T value, T current, T alternative)
        {
            if (Equals(value, current))
            {
                return alternative;
            }
            return current;
        }

        public static T RandomChoice<T>(params T[] choices)
        {
            var index = random.Next(0, choices.Length);
            return choices[index];
        }

        /// <summary>
        /// After the call, first holds the larger of the two values.
        /// </summary>
        public static void SwapIfGreater(ref int first, ref int second)
        {
            if (second > first)
            {
                Swap(ref first, ref second);
            }
        }

        public static void SortDescending(int[] numbers)
        {
            // The comparer returns y − x, so {3, 9, 1} sorts to {9, 3, 1}.
            Array.Sort(numbers, delegate (int x, int y)
            {
                return y - x;
            });
        }

        public struct Pair<T1, T2>
        {
            public T1 First;
            public T2 Second;

            public override bool Equals(object obj)
            {
                if (!(obj is Pair<T1, T2>))
                {
                    return false;
                }
                var other = (Pair<T1, T2>) obj;
                return Equals(First, other.First) && Equals(Second, other.Second);
            }

            /// <summary>
            /// Default fields hash as 0, so GetHashCode is never called on a null reference.
            /// </summary>
            public override int GetHashCode()
            {
                return (unchecked(17 * 31) +
                        (Equals(default(T1), First) ? 0 : First.GetHashCode())) * 31 +
                       (Equals(default(T2), Second) ? 0 : Second.GetHashCode());
            }
        }

        public struct UnorderedPair<T1, T2>
        {
            public T1 First;
            public T2 Second;

            /// <summary>
            /// Equal in either order, so (a, b) equals (b, a).
            /// </summary>
            public override bool Equals(object obj)
            {
                if (!(obj is UnorderedPair<T1, T2>))
                {
                    return false;
                }
                var other = (UnorderedPair<T1, T2>) obj;
                return Equals(First, other.First) && Equals(Second, other.Second) ||
                       Equals(First, other.Second) && Equals(Second, other.First);
            }

            public override int GetHashCode()
            {
                var firstHash = Equals(default(T1), First) ? 0 : First.GetHashCode();
                var secondHash = Equals(default(T2), Second) ? 0 : Second.GetHashCode();
                // Multiplying the shifted hashes gives the same value when the two hashes are
                // exchanged, which keeps hashing consistent with the order-free Equals.
                return (firstHash + 1) * (secondHash + 1);
            }
        }

        public struct Triple<T1, T2, T3>
        {
            public T1 First;
            public T2 Second;
            public T3 Third;

            public override bool Equals(object obj)
            {
                if (!(obj is Triple<T1, T2, T3>))
                {
                    return false;
                }
                var other = (Triple<T1, T2, T3>) obj;
                return Equals(First, other.First) && Equals(Second, other.Second) &&
                       Equals(Third, other.Third);
            }

            public override int GetHashCode()
            {
                return ((unchecked(17 * 31) + (Equals(default(T1), First) ? 0 : First.GetHashCode())) * 31 +
                        (Equals(default(T2), Second) ? 0 : Second.GetHashCode())) * 31 +
                       (Equals(default(T3), Third) ? 0 : Third.GetHashCode());
            }
        }

        public enum ArithmeticOperation
        {
            Add3 = 0,
            Subtract = 1,
            Multiply = 2,
            Divide = 3
        }

        /// <summary>
        /// Each operand is replaced by its one-digit neighbours from Permute, every pairing is
        /// combined with the chosen operation, and the results are shuffled. Example: 23 and 5 with
        /// Add3 give neighbours {33, 13, 24, 22} and {6, 4}, which produce 8 sums. Any operation
        /// other than the first three divides.
        /// </summary>
        public static long[] CombineAll(long first, long second, ArithmeticOperation operation)
        {
            var firstValues = Permute(first, false);
            var secondValues = Permute(second, false);
            Func<long, long, long> combine;
            if (operation == ArithmeticOperation.Add3)
            {
                combine = delegate (long x, long y)
                {
                    return x + y;
                };
            }
            else if (operation == ArithmeticOperation.Subtract)
            {
                combine = delegate (long x, long y)
                {
                    return x - y;
                };
            }
            else if (operation == ArithmeticOperation.Multiply)
            {
                combine = delegate (long x, long y)
                {
                    return x * y;
                };
            }
            else
            {
                combine = delegate (long x, long y)
                {
                    return x / y;
                };
            }
            var result = new long[firstValues.Length * secondValues.Length];
            var index = 0;
            foreach (var x in firstValues)
            {
                foreach (var y in secondValues)
                {
                    result[index++] = combine(x, y);
                }
            }
            Shuffle(result);
            return result;
        }

        /// <summary>
        /// Changes each nonzero digit by +1 and by −1 within 0..9, and never lowers the leading
        /// digit below 1. The digit is restored after each change, so only one digit differs from
        /// the input. Example: 23 gives 33, 13, 24 and 22. With swapDigits, pairs of unequal
        /// nonzero digits are also exchanged.
        /// </summary>
        private static long[] Permute(long number, bool swapDigits)
        {
            var digits = ToDigits(number);
            var result = new List<long>(digits.Length * 2);
            for (var i = 0; i < digits.Length; i++)
            {
                if (digits[i] == 0)
                {
                    continue;
                }
                var digit = digits[i];
                if (digit + 1 < 10)
                {
                    digits[i] = digit + 1;
                    result.Add(FromDigits(digits));
                }
                var minDigit = i != 0 ? 0 : 1;
                if (digit - 1 >= minDigit)
                {
                    digits[i] = digit - 1;
                    result.Add(FromDigits(digits));
                }
                digits[i] = digit;
            }
            if (swapDigits)
            {
                for (var i = 0; i < digits.Length - 1; i++)
                {
                    for (var j = i; j < digits.Length; j++)
                    {
                        if (digits[i] == 0 || digits[j] == 0 || digits[i] == digits[j])
                        {
                            continue;
                        }
                        var firstDigit = digits[i];
                        var secondDigit = digits[j];
                        digits[i] = secondDigit;
                        digits[j] = firstDigit;
                        result.Add(FromDigits(digits));
                        digits[i] = firstDigit;
                        digits[j] = secondDigit;
                    }
                }
            }
            return result.ToArray();
        }

        public static void Swap<T>(ref T first, ref T second)
        {
            var temp = first;
            first = second;
            second = temp;
        }

        public static bool IsWithin(float value, float target, float tolerance)
        {
            // Open interval: with target 5 and tolerance 0.5, 4.6 passes but 4.5 does not.
            return target - tolerance < value && value < target + tolerance;
        }

        public static T RandomElement<T>(this IEnumerable<T> items)
        {
            return RandomItem(items.ToArray());
        }

        /// <summary>
        /// Trial division that records each divisor as often as it divides the remainder. Example:
        /// 12 has limit 6 and yields {2, 2, 3}.
        /// </summary>
        public static int[] PrimeFactors(int number)
        {
            var factors = new List<int>();
            var limit = (int) Math.Ceiling(number / 2d);
            var rest = number;
            var divisor = 2;
            while (number > 1 && divisor <= limit)
            {
                while (rest % divisor == 0)
                {
                    factors.Add(divisor);
                    rest = rest / divisor;
                }
                divisor++;
            }
            return factors.ToArray();
        }

        /// <summary>
        /// Makes at most maxRetries attempts and returns the last value even if it was never
        /// accepted.
        /// </summary>
        public static T RetryUntil<T>(this Func<T> generator, Func<T, bool> accept, int maxRetries = 20)
        {
            T value;
            var tries = 0;
            do
            {
                value = generator.Invoke();
                tries++;
            } while (tries < maxRetries && !accept.Invoke(value));
            return value;
        }

        /// <summary>
        /// The returned value is added to used even when every retry repeated an existing one.
        /// </summary>
        public static T GenerateUnique<T>(BoundedList<T> used, Func<T> generator,
            int maxRetries = 20)
        {
            T value;
            var tries = 0;
            do
            {
                value = generator.Invoke();
                tries++;
            } while (tries < maxRetries && used.Contains(value));
            used.Add(value);
            return value;
        }

        public static T RetryWhile<T>(this Func<T> generator, Func<T, bool> reject,
            int maxRetries = 20)
        {
            T value;
            var tries = 0;
            do
            {
                value = generator.Invoke();
                tries++;
            } while (tries < maxRetries && reject.Invoke(value));
            return value;
        }

        /// <summary>
        /// Clears the answers and adds the correct one first. Alternatives are correct ±
        /// k/denominator with k in 1..5; the shared denominator makes addition just adjust the
        /// numerator. Values with a numerator below 1, or equal after reduction to one already
        /// chosen, are redrawn. Example: 3/8 can yield 1/8..2/8 and 4/8..8/8.
        /// </summary>
        public static void FillFractionOptions(int count, IList<Answer> answers, Fraction correct,
            string format)
        {
            answers.Clear();
            var values = new Fraction[count];
            values[0] = correct;
            answers.Add(new Answer(correct.Format(format), true));
            var filled = 1;
            while (filled < count)
            {
                var candidate = correct + (NextSign() *
                                           new Fraction(GetRandom().Next(1, 6), correct.Denominator));
                if (candidate.Numerator < 1 || values.Contains(candidate))
                {
                    continue;
                }
                values[filled] = candidate;
                answers.Add(new Answer(candidate.Format(format), false));
                filled++;
            }
            Shuffle(answers);
        }
    }
}
