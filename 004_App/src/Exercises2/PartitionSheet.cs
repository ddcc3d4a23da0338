/*
 * Builds addition questions with two, three or four terms whose total is at most 100, and offers
 * numeric options around that total. SetValue sends index 0 to two terms, 2 to four terms and
 * anything else to three. Each method draws the total first and splits it downward, so the total
 * passed as the correct option is always the sum of the shown terms.
 */
using NumberWords;
using Game;

namespace Exercises2 
{
    /// <summary>
    ///     Phép tính 2, 3, 4 số trong phạm vi 100
    /// </summary>
    internal class PartitionSheet: CoreGridSelector, Core2.ICounter
    {
        #region fields and constructors

        public PartitionSheet()
        {
            category = App.Strings.StringTable.Text2338();
            leafName = App.Strings.StringTable.Text2339();
            range = new Core2.AdaptiveLevel(maximum, minimum);
        }
        #endregion

        #region override
        public override void SetValue(int index)
        {
            switch (index)
            {
                case 0:
                    SetModel(TwoTerms());
                    break;
                default:
                case 1:
                    SetModel(ThreeTerms());
                    break;
                case 2:
                    SetModel(FourTerms());
                    break;
            }
        }

        NumberWords.QuizContent TwoTerms()
        {
            var result = new QuizContent();

            // n is drawn so that both n and m = num - n stay at least 11; for example, 60 can
            // split into 25 and 35.
            var num = Core2.RandomUtil.GetRandom().Next(22, 101);
                
            var n = 
                Core2.RandomUtil.GetRandom().Next(11, num - 11);
            var m = num - n;
            result.Content(string.Format(App.Strings.StringTable.Text2245(), n, m, Core2.ExpressionFormatter.GetInstance().plusSymbol));
            Core2.RandomUtil.FillIntOptions(Core2.RandomUtil.GetRandom().Next(3, 5), result.Content(), num, 20, 100, 1, 6, null, null);
            return result;
        }

        NumberWords.QuizContent ThreeTerms()
        {
            var result = new QuizContent();

            var num = Core2.RandomUtil.GetRandom().Next(33, 101);
    
            // first is drawn below num - 10, so second is at least 11, and first is then split
            // into _21 and _20 the same way. Example: 60 gives first 35 and second 25, and 35
            // splits into 15 and 20, shown as 15, 20 and 25.
            var first = Core2.RandomUtil.GetRandom().Next(22, num - 10);
            var second = num - first;

            var _21 = Core2.RandomUtil.GetRandom().Next(11, first - 10);
            var _20 = first - _21;
            result.Content(string.Format(App.Strings.StringTable.Text2340(),
                _21,
                _20,
                second, 
                Core2.ExpressionFormatter.GetInstance().plusSymbol));
            Core2.RandomUtil.FillIntOptions(Core2.RandomUtil.GetRandom().Next(4, 6), result.Content(), num, 20, 100, 1, 6, null, null);
            return result;
        }

        NumberWords.QuizContent FourTerms()
        {
            var result = new QuizContent();

            var num = Core2.RandomUtil.GetRandom().Next(44, 101);
            // Follows the ThreeTerms scheme, but second is split as well, giving four shown terms
            // that sum to num.
            var first = Core2.RandomUtil.GetRandom().Next(22, num - 20);
            var second = num - first;

            var _21 = Core2.RandomUtil.GetRandom().Next(11, first - 10);
            var _20 = first - _21;

            var _31 = Core2.RandomUtil.GetRandom().Next(11, second - 10);
            var _30 = second - _31;
            result.Content(string.Format(App.Strings.StringTable.Text2341(), 
                _21, _20, 
                _31, _30,
                Core2.ExpressionFormatter.GetInstance().plusSymbol));

            Core2.RandomUtil.FillIntOptions(Core2.RandomUtil.GetRandom().Next(4, 6), result.Content(), num, 20, 100, 1, 6, null, null);
            return result;
        }
        #endregion

    }
}
