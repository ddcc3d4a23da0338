/*
 * Produces fill-in-the-blank addition and subtraction questions within 100. SetValue picks one of
 * three forms by index. Each form takes the next blank position and operation, asks
 * BuildExpression for a text until it is not among recent ones, and then fills answer options
 * around the hidden number. BuildExpression draws operands under the form's limits and carry rule,
 * SetNumberByOrder puts the blank marker in the chosen slot and reports the hidden value, and
 * StringBuilderByOrder formats the three slots with the operator. The strs array is shared by
 * these steps and rewritten on every attempt.
 */
using System;
using NumberWords;
using Game;

namespace Exercises2 
{
    
    /// <summary>
    ///     Phép tính 2 số trong phạm vi 100
    /// </summary>
    internal class MissingOperandSheet: CoreBalloonSelector, Core2.ICounter
    {
        #region fields and constructors
        
        Core2.BoundedList<string> mRepeatErrors = new Core2.BoundedList<string>(10);
        Core2.ShuffledCycle<OperationKind> mIndex = new Core2.ShuffledCycle<OperationKind>(new OperationKind[0]);
        Core2.ShuffledCycle<MissingPosition> mRightAnswer = new Core2.ShuffledCycle<MissingPosition>(new MissingPosition[0]);

        public MissingOperandSheet()
        {
            category = App.Strings.StringTable.Text2319();
            leafName = App.Strings.StringTable.Text2330();
            range = new Core2.AdaptiveLevel(maximum, minimum);
        }

        #endregion

        #region override
        public override void SetValue(int index)
        {
            // The default label sits on case 1, so any index other than 0 or 2 gets SecondForm.
            switch (index)
            {
                case 0:
                    SetModel(FirstForm());
                    break;
                default:
                case 1:
                    SetModel(SecondForm());
                    break;
                case 2:
                    SetModel(ThirdForm());
                    break;
            }
        }

        NumberWords.QuizContent FirstForm()
        {
            var result = new QuizContent();
            var dtRightAnswer = mRightAnswer.Next();
            var dtIndex = mIndex.Next();
            var num = 0;
            var strs = new string[] { string.Empty, string.Empty, string.Empty };
            Core2.RandomUtil.RetryWhile(() => {
                // In this form left is drawn from 10 below 100 and right from 1 below 10. The
                // result may not exceed 100, and pairs flagged by the carry or borrow check are
                // rejected.
                result.Content(BuildExpression(dtRightAnswer, dtIndex, 10, 100, 1, 10, 100, false, strs,
                    out num));
                return ((Core.ContentItem)result).Content();
            }, s => { return mRepeatErrors.Contains(s); }, 20);
            mRepeatErrors.Add(((Core.ContentItem)result).Content());
            // num is the value SetNumberByOrder hid, and it is passed as the correct option.
            Core2.RandomUtil.FillIntOptions(Core2.RandomUtil.GetRandom().Next(3, 5), result.Content(), num, 1, 100, 1, 6, null, null);
            return result;
        }

        NumberWords.QuizContent SecondForm()
        {
            var result = new QuizContent();
            var dtRightAnswer = mRightAnswer.Next();
            var dtIndex = mIndex.Next();
            var num = 0;
            var strs = new string[] { string.Empty, string.Empty, string.Empty };
            Core2.RandomUtil.RetryWhile(() => {
                // With end = -1, right shares left's upper bound for addition and stays below left
                // for subtraction, so both operands start at 10. The carry rule is the same as in
                // FirstForm.
                result.Content(BuildExpression(dtRightAnswer, dtIndex, 10, 100, 10, -1, 100, false, strs,
                    out num));
                return ((Core.ContentItem)result).Content();
            }, s => { return mRepeatErrors.Contains(s); }, 20);
            mRepeatErrors.Add(((Core.ContentItem)result).Content());
            Core2.RandomUtil.FillIntOptions(Core2.RandomUtil.GetRandom().Next(4,6), result.Content(), num, 1, 100, 1, 6, null, null);
            return result;
        }

        NumberWords.QuizContent ThirdForm()
        {
            var result = new QuizContent();
            var dtRightAnswer = mRightAnswer.Next();
            var dtIndex = mIndex.Next();
            var num = 0;
            var strs = new string[] { string.Empty, string.Empty, string.Empty };
            Core2.RandomUtil.RetryWhile(() => {
                // This form differs from SecondForm only in passing true for hundredMinusTheRest,
                // which keeps only pairs that HasCarry or HasLowerDigit flags.
                result.Content(BuildExpression(dtRightAnswer, dtIndex, 10, 100, 10, -1, 100, true, strs,
                    out num));
                return ((Core.ContentItem)result).Content();
            }, s => { return mRepeatErrors.Contains(s); }, 20);
            mRepeatErrors.Add(((Core.ContentItem)result).Content());
            Core2.RandomUtil.FillIntOptions(Core2.RandomUtil.GetRandom().Next(4, 6), result.Content(), num, 1, 100, 1, 6, null, null);
            return result;
        }

        enum OperationKind : int
        {
            Addition = 0,
            Subtraction = 1
        }

        enum MissingPosition : int
        {
            BlankFirst = 0,
            BlankSecond = 1,
            BlankResult = 2
        }

        /// <summary>
        /// Draws operands until the result fits: an addition sum must not exceed lessThan, and a
        /// subtraction result must not be negative. With hundredMinusTheRest false, pairs flagged
        /// by HasCarry (addition) or HasLowerDigit (subtraction) are rejected; with true, only
        /// flagged pairs are kept. For example, 34 + 25 = 59 passes the size check, and whether it
        /// is kept then depends only on HasCarry and the flag.
        /// </summary>
        string BuildExpression(MissingPosition rightAnswer, OperationKind index, int from, int to, int begin, int end, int lessThan, bool hundredMinusTheRest, string[] strs, out int szFalseResult)
        {
            int left, right, num;
            if (index == OperationKind.Addition)
            {
                do
                {
                    left = Core2.RandomUtil.GetRandom().Next(from, to);
                    // end == -1 means right has no separate upper bound and uses to instead.
                    if (end == -1)
                        right = Core2.RandomUtil.GetRandom().Next(begin, to);
                    else
                        right = Core2.RandomUtil.GetRandom().Next(begin, end);
                    num = left + right;
                } while (num > lessThan || //number too big
                    (!hundredMinusTheRest && (Core2.RandomUtil.HasCarry(left, right)))
                    || (hundredMinusTheRest && !Core2.RandomUtil.HasCarry(left, right)));
            }
            else
            {
                do
                {
                    left = Core2.RandomUtil.GetRandom().Next(from, to);
                    // Drawing right below left keeps left - right positive whenever end is -1.
                    if (end == -1)
                        right = Core2.RandomUtil.GetRandom().Next(begin, left);
                    else
                        right = Core2.RandomUtil.GetRandom().Next(begin, end);
                    num = left - right;
                } while (num < 0 ||
                    (!hundredMinusTheRest && (Core2.RandomUtil.HasLowerDigit(left, right)))
                    || (hundredMinusTheRest && !Core2.RandomUtil.HasLowerDigit(left, right)));
            }
            // Uses left, right and num from the last accepted draw; szFalseResult receives
            // whichever of them SetNumberByOrder hides.
            SetNumberByOrder(left, right, num, rightAnswer, strs, out szFalseResult);
            return StringBuilderByOrder(strs, index);
        }

        static string StringBuilderByOrder(string[] strs, OperationKind index)
        {
            // Only Addition gets '+'; any other value gets '-'.
            var m = index == OperationKind.Addition ? '+' : '-';
            return string.Format(App.Strings.StringTable.Text2105(), 
                strs[0], //left
                m,
                strs[1], //right
                strs[2]); //result
        }

        /// <summary>
        /// Writes all three entries of strs on every call, so values from an earlier attempt never
        /// remain. For example, left 34, right 25 and num 59 with BlankSecond give "34", the
        /// Text332 marker and "59", with szFalseResult set to 25.
        /// </summary>
        void SetNumberByOrder(int left, int right, int num, MissingPosition rightAnswer, string[] strs, out int szFalseResult)
        {
            switch (rightAnswer) 
            {
                case MissingPosition.BlankFirst:
                    szFalseResult = left;
                    strs[0] = App.Strings.StringTable.Text332();
                    strs[1] = right.ToString();
                    strs[2] = num.ToString();
                    break;
                case MissingPosition.BlankSecond:
                    szFalseResult = right;
                    strs[0] = left.ToString();
                    strs[1] = App.Strings.StringTable.Text332();
                    strs[2] = num.ToString(); 
                    break;
                case MissingPosition.BlankResult:
                    szFalseResult = num;
                    strs[0] = left.ToString(); 
                    strs[1] = right.ToString(); 
                    strs[2] = App.Strings.StringTable.Text332(); 
                    break;
                default:
                    throw new NotSupportedException();
            }
        }

        #endregion

    }
}
