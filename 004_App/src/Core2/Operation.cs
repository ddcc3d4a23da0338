/*
 * Models a two-operand problem whose kind decides the operation. Hidden means addition and Shown
 * means subtraction, and the result is computed once in the constructor. CreateRules lists the
 * related sums and differences of two numbers, and IsSatisfied asks RandomUtil whether the sum
 * needs a carry or the difference a borrow.
 */
namespace Core2
{
    internal struct Operation
    {
        public readonly int Left;
        public readonly int Right;
        public readonly Visibility2 Kind;
        public readonly int Result;

        public Operation(int left, Visibility2 kind, int right)
        {
            Left = left;
            Right = right;
            Kind = kind;
            if (kind == Visibility2.Hidden)
            {
                Result = left + right;
                return;
            }
            Result = left - right;
        }

        /// <summary>
        /// Builds twelve operations from the two numbers. Example with 7 and 3 (sum 10, difference
        /// 4, reverse difference −4): 7+3, 3+7, 10−7, 10−3, 7−3, 7−4, 4+3, 3+4, 7−3, 7−(−4), −4+3
        /// and 3+(−4).
        /// </summary>
        public static Operation[] CreateRules(int first, int second)
        {
            var sum = first + second;
            var difference = first - second;
            var reverseDifference = second - first;
            return new Operation[]
            {
                new Operation(first, Visibility2.Hidden, second),
                new Operation(second, Visibility2.Hidden, first),
                new Operation(sum, Visibility2.Shown, first),
                new Operation(sum, Visibility2.Shown, second),
                new Operation(first, Visibility2.Shown, second),
                new Operation(first, Visibility2.Shown, difference),
                new Operation(difference, Visibility2.Hidden, second),
                new Operation(second, Visibility2.Hidden, difference),
                new Operation(first, Visibility2.Shown, second),
                new Operation(first, Visibility2.Shown, reverseDifference),
                new Operation(reverseDifference, Visibility2.Hidden, second),
                new Operation(second, Visibility2.Hidden, reverseDifference)
            };
        }

        /// <summary>
        /// Addition is satisfied when some digit column sums to 10 or more. Subtraction is
        /// satisfied when some digit of Left is smaller than the matching digit of Right. Example:
        /// 52 − 17 is satisfied because 2 &lt; 7.
        /// </summary>
        public bool IsSatisfied => Kind == Visibility2.Hidden
            ? RandomUtil.HasCarry(Left, Right)
            : RandomUtil.HasLowerDigit(Left, Right);

        public override bool Equals(object obj)
        {
            if (!(obj is Operation))
            {
                return false;
            }
            var other = (Operation) obj;
            // Result is left out because it follows from the other three fields.
            return Left == other.Left && Right == other.Right && Kind == other.Kind;
        }

        public override int GetHashCode()
        {
            var hash = 31;
            hash = 17 * hash + Left;
            hash = 17 * hash + Right;
            hash = 17 * hash + (int) Kind;
            return hash;
        }
    }
}
