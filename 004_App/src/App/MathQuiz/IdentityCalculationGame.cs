/*
 * Holds six worksheet generators, and each one fills a quiz model with one random question per
 * SetValue call. Most follow the same path: clear the options and draw operands. Next, check the
 * operands against a small BoundedList of recent picks through RetryWhile and write the question
 * through a StringTable format. Finally, pass an option count, the correct value and two bounds to
 * RandomUtil.FillIntOptions, then append a unit text to every option. ElapsedTimeWorksheet instead
 * writes two durations in mixed notation, TriangleWorksheet cycles through precomputed side
 * triples, and PriceWorksheet's third level builds decimal options itself.
 */
using App.Strings;
using Core2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Game;
using NumberWords;
using Core;
using Choice = Core.Choice;

namespace App.MathQuiz
{
    class ElapsedTimeWorksheet : TimedExerciseBase
    {
        /// <summary>
        /// am and pm are the two Layout values that SetValue compares Position against to decide
        /// which of the two durations is larger.
        /// </summary>
        const Layout am = Layout.Wide;
        const Layout pm = Layout.Stacked;


        public ElapsedTimeWorksheet()
        {
            this.Category = StringTable.vO();
            this.Title4 = StringTable.vQ();
            this.Pacer = new AdaptiveLevel(2,1);
            this.SetModel(new Placement());
            this.Hint = StringTable.LQ();
            this.Explanation = StringTable.Lq();
        }

        public override void SetValue(int selection)
        {
            ((Question)this).Model(TimedExerciseBase.Model(this.Pacer.GetLevel()));
            ((Stopwatch<Placement>)this).Model().Position = ((Question)this).Parent();

            int n1, n2;
            // With the Wide layout, n1 lies in 61–240 and n2 in 60 to n1-1, so n1 is longer.
            // Otherwise the roles swap and n2 is longer. Both values are at least 60, so each has
            // a nonzero hour part.
            if(((Stopwatch<Placement>)this).Model().Position == am)
            {
                n1 = RandomUtil.GetRandom().Next(61, 241);
                n2 = RandomUtil.GetRandom().Next(60, n1);
            }
            else
            {
                n2 = RandomUtil.GetRandom().Next(61, 241);
                n1 = RandomUtil.GetRandom().Next(60, n2);
            }

            var builder = new StringBuilder();
            // One side, chosen at random, gets hyphen true and the other hyphen false, with the vq
            // text between them. For example, n1=135 with hyphen true writes 135 and EA, while
            // n2=90 with hyphen false writes 1, vR, Text338, 30 and EA.
            if (RandomUtil.NextBool())
            {
                ToNumberText(n1, true, builder);
                builder.Append(StringTable.vq());
                ToNumberText(n2, false, builder);
            }
            else
            {
                ToNumberText(n1, false, builder);
                builder.Append(StringTable.vq());
                ToNumberText(n2, true, builder);
            }
            ((Stopwatch<Placement>)this).Model().Content(builder.ToString());

        }


        /// <summary>
        /// 数値
        /// </summary>
        private static void ToNumberText(int n,bool hyphen, StringBuilder builder)
        {
            // Splits n into whole hours and leftover minutes; 135 gives h=2 and m=15. When hyphen
            // is false and m is 0, only the hour number and vR are written. An n of 0 or less
            // writes nothing.
            int h = n / 60, m = n % 60;

            if (h > 0 && !hyphen)
            {
                builder.Append(h);
                builder.Append(StringTable.vR());
                if (m > 0)
                {
                    builder.Append(StringTable.Text338());
                    builder.Append(m);
                    builder.Append(StringTable.EA());
                }
            }
            else
            {
                // In this branch the whole value n is appended in minutes, so a whole number of
                // hours such as 120 becomes "120" plus the minute word.
                if (n > 0)
                {
                    builder.Append(n);
                    builder.Append(StringTable.EA());
                }
            }
        }
    }

    /// <summary>
    /// Asks for the area of a rectangle whose two sides are drawn from one of three RandomUtil
    /// number tables, chosen by level.
    /// </summary>
    class AreaWorksheet : CoreBalloonSelector, ICounter
    {

        /// <summary>
        /// Holds the most recent side pairs so that a new pair can be compared with them; 2 is
        /// passed as the BoundedList capacity.
        /// </summary>
        private BoundedList<RandomUtil.UnorderedPair<int, int>> count;

        public AreaWorksheet()
        {
            this.category = StringTable.vr();
            this.leafName = StringTable.vS();
            this.SetModel(new QuizContent());
            this.count = new BoundedList<RandomUtil.UnorderedPair<int, int>>(2);
            this.range = new AdaptiveLevel(this.maximum, this.minimum);

        }

        public override void SetValue(int selection)
        {
            ((Stopwatch<QuizContent>)this).Model().Content().Clear();

            // Each level picks a side table and the span for the option count. Any selection other
            // than 0, 1 or 2 throws, with the selection appended to the vs text.
            switch (selection)
            {
                case 0:
                    AddAreaProblem(RandomUtil.LowNumbers,3,4);
                    break;
                case 1:

                    AddAreaProblem(RandomUtil.MidNumbers,4,5);
                    break;
                case 2:
                    AddAreaProblem(RandomUtil.HighNumbers,4,5);
                    break;

                default:
                    throw new NotImplementedException(StringTable.vs() + selection);
            }
            
        }

        public void AddAreaProblem(int[] paperSize,int lower,int upper)
        {
            // tuple is captured by the generator below, which overwrites both sides on every
            // attempt. After RetryWhile it therefore holds the last pair tried, and that pair is
            // recorded and shown.
            RandomUtil.UnorderedPair<int, int> tuple = RandomUtil.MakeUnorderedPair(0, 0);

            Func<RandomUtil.UnorderedPair<int, int>> getElement_question = () =>
            {
                tuple.First = RandomUtil.RandomItem<int>(paperSize);
                tuple.Second = RandomUtil.RandomItem<int>(paperSize);
                return tuple;
            };

            Func<RandomUtil.UnorderedPair<int, int>, bool> isMatchAnswer = x =>
            {
                return this.count.Contains(x);
            };


            //回答を除いて問題要素をセットする
            RandomUtil.RetryWhile(() => { return getElement_question(); }, x => isMatchAnswer(x), 20);

            this.count.Add(tuple);

            ((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content
                (
                    string.Format(StringTable.Vt(), tuple.First, tuple.Second)
               );

            // 面積
            int nAnswer = tuple.First * tuple.Second;

            // n1 is the option count, either 3–4 or 4–5 depending on level. min² and max² are the
            // smallest and largest areas the table allows. For example, a table spanning 2 to 9
            // passes 4 and 81 next to a correct area such as 6×7=42.
            int n1 = RandomUtil.GetRandom().Next(lower, upper+1);
            int min = paperSize.Min();
            int max = paperSize.Max();
            int nTemp = min * min;
            int nAnswer5 = max * max;


           RandomUtil.FillIntOptions(n1,((Stopwatch<QuizContent>)this).Model().Content(),nAnswer,nTemp,nAnswer5,1,6,null,null);
        }


    }

    /// <summary>
    /// Asks for the missing side of a rectangle. The text gives the perimeter and one side, and the
    /// correct option is the other side.
    /// </summary>
    class PerimeterWorksheet : CoreBalloonSelector, ICounter
    {
        BoundedList<RandomUtil.UnorderedPair<int, int>> _recently;
        ShuffledCycle<ShapeKind> _shapeKinds;

        enum ShapeKind
        {
            Square,
            Rectangle,
        }

        public PerimeterWorksheet()
        {
            this.category = StringTable.vT();
            this.leafName = StringTable.vt();
            // maximum and minimum are set before range is built from them, and 0 to 2 match the
            // cases handled in SetValue.
            this.maximum = 2;
            this.minimum = 0;
            this.SetModel(new QuizContent());
            _recently = new BoundedList<RandomUtil.UnorderedPair<int, int>>(2);
            this.range = new AdaptiveLevel(this.maximum, this.minimum);
            _shapeKinds = new ShuffledCycle<ShapeKind>(new ShapeKind[0]);
        }

        public override void SetValue(int selection)
        {
            ((Stopwatch<QuizContent>)this).Model().Content().Clear();

            // The side ranges per level are 1–5, 5–10 and 10–30, with option counts of 3–4, 4–5
            // and 4–5.
            switch (selection)
            {
                case 0:
                    AddPerimeterProblem(1, 5,3,4);
                    break;
                case 1:
                    AddPerimeterProblem(5, 10,4,5);
                    break;
                case 2:
                    AddPerimeterProblem(10, 30,4,5);
                    break;

                default:
                    throw new NotImplementedException(StringTable.vU() + selection);
            }
         
        }

        public void AddPerimeterProblem(int min,int max,int lower,int upper)
        {
            RandomUtil.UnorderedPair<int, int> tuple = RandomUtil.MakeUnorderedPair(0, 0);

            Func<RandomUtil.UnorderedPair<int, int>> getElement_question = () =>
            {
                // The do-while redraws until the two sides differ, so the pair never has First
                // equal to Second.
                do
                {
                    tuple.First = RandomUtil.GetRandom().Next(min, max + 1);
                    tuple.Second = RandomUtil.GetRandom().Next(min, max + 1);
                } while (tuple.First == tuple.Second);

                return tuple;
            };

            Func<RandomUtil.UnorderedPair<int, int>, bool> isMatchAnswer = x =>
            {
                return this._recently.Contains(x);
            };


            //回答を除いて問題要素をセットする
            RandomUtil.RetryWhile(() => { return getElement_question(); }, x => isMatchAnswer(x),20);
            // 要素に追加
            this._recently.Add(tuple);
            ShapeKind shapeKind = this._shapeKinds.Next();

            // For sides 3 and 5 the perimeter is 2×(3+5)=16. The text shows 16 and the side 3, and
            // the correct option is 5.
            int value = 2 * (tuple.First + tuple.Second);
            if (shapeKind == ShapeKind.Square) { 
                ((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(
                    string.Format(StringTable.vu(), value, tuple.First));
            }
            else
            {
                ((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(
                    string.Format(StringTable.vV(), value, tuple.First));
            }

            // Here nAnswer is the option count, not the answer. The correct value passed is
            // tuple.Second, with the level's min and max side as the two numbers after it.
            int nAnswer = RandomUtil.GetRandom().Next(lower, upper + 1);
            int nTemp1 = tuple.Second;
            RandomUtil.FillIntOptions(nAnswer, ((Stopwatch<QuizContent>)this).Model().Content(),
                nTemp1,
                min, max, 1, 6, null, null);

            // The unit text uv is appended to each option only after FillIntOptions has filled the
            // list.
            foreach (var val in ((Stopwatch<QuizContent>)this).Model().Content())
            {
                val.Text(val.Text() + StringTable.uv());
            }
        }

    }

    /// <summary>
    /// Shows three side lengths and asks which of four perimeters they belong to. Each perimeter is
    /// a choice and owns a shuffled list of integer triples that sum to it.
    /// </summary>
    class TriangleWorksheet : CoreBasketSelector
    {

        WeightedSelector _selector;

        TriangleSet[] _triangleSets;

        public TriangleWorksheet()
        {
            this.category = StringTable.vT();
            this.leafName = StringTable.vv();
            this.SetModel(new ChoiceAnswer());
            this.SetCorrectIndex(8);

            // 問題数	
            int nQuestionCount = RandomUtil.GetRandom().Next(4, 5);
            // Next(4, 5) excludes 5, so it always returns 4. The selector and the triangle array
            // are both sized to that count.
            this._selector = new WeightedSelector(nQuestionCount);
            this._triangleSets = new TriangleSet[nQuestionCount];

            // row starts as zeros and collects the chosen perimeters. Draws are 10–19, so a zero
            // slot never matches, and the inner loop redraws until the value is new, giving four
            // distinct perimeters.
            int[] row = new int[nQuestionCount];
            for (int i = 0; i < nQuestionCount; ++i)
            {
                int n1;
                while(true)
                {
                    int n2 = RandomUtil.GetRandom().Next(10, 20);
                    
                    if (!row.Contains(n2))
                    {
                        n1 = n2;
                        break;
                    }
                }

                row[i] = n1;

                // 外周の長さセット
                this._triangleSets[i] = new TriangleSet(n1);

                // Choice i and _triangleSets[i] are added at the same index, so the index picked
                // in SetValue reads the set whose perimeter is choice i.
                this.Choices().Add(new Choice(n1.ToString()));

            }
        }

        public override void SetValue(int selection)
        {
            ((Stopwatch<ChoiceAnswer>)this).Model().Index(this._selector.Pick());

            // Index() is the index that was just picked; the triangle set is then shown as its
            // three side lengths.
            var subject = this._triangleSets[((Stopwatch<ChoiceAnswer>)this).Model().Index()];
           ((Stopwatch<ChoiceAnswer>)this).Model().Content(
               string.Join<int>(StringTable.oy(),subject.Current())
               );
            // Moves this perimeter's set to its next triple, wrapping to the first. Repeated picks
            // of the same perimeter therefore show different sides until every triple has appeared
            // once.
            subject.Advance();

        }
        /// <summary>
        /// カウンはすでに出た数を再度出ないようにする
        /// </summary>
        private class TriangleSet 
        {
            private readonly int _externalLength;

            private readonly int[][] _answerCache;

            /// <summary>
            /// 
            /// </summary>
            /// <param name="length">外周の長さ</param>
            public TriangleSet(int length)
            {
                this._externalLength = length;
                this._index = 0;
                // 解答セットアップ
                this._answerCache = SetUp(length);

                // Shuffling after SetUp makes the order of a perimeter's triples random. SetUp
                // itself yields them in ascending i, j order.
                RandomUtil.Shuffle(this._answerCache);
            }


            private int _index;

            /// <summary>
            /// 得る
            /// </summary>
            public int[] Current()
            {
                return this._answerCache[this._index];
            }

            /// <summary>
            /// インデックス加算
            /// </summary>
            public void Advance()
            {
                // Wraps modulo the triple count, so SetUp must return at least one triple. This
                // holds for perimeters 10 to 19; for example, 3, 3, 4 sums to 10.
                this._index = (this._index + 1) % this._answerCache.Length;
            }


            /// <summary>
            /// 同じ組がすでにリストの中にあるかどうか探す
            /// </summary>
            private static bool IsLookup(List<int[]> cache, int[] ansewr)
            {

                // Sorts a copy of the new triple and of each cached triple before comparing, so
                // permutations count as the same triple. For example, 5, 1, 4 is rejected when 1,
                // 4, 5 is cached. The caller's arrays are left unsorted.
                int[] temp1 = new int[3];
                int[] temp2 = new int[3];
                Array.Copy(ansewr, temp1, 3);
                Array.Sort(temp1);
                for (int i = 0; i < cache.Count; ++i)
                {
                    Array.Copy(cache[i], temp2, 3);
                    Array.Sort(temp2);
                    if (RandomUtil.ArraysEqual(temp1, temp2))
                    {   // 存在したら格納を許可しない
                        return false;
                    }
                }

                // 存在しないので格納を許可する
                return true;
            }

            /// <summary>
            /// 許可条件
            /// </summary>
            private static bool Permit(int[] array)
            {
                // All three triangle inequalities use ≥. A triple where two sides add up exactly
                // to the third therefore passes, such as 1, 4, 5 for perimeter 10.
                return (array[0] + array[1] >= array[2])
                    && (array[0] + array[2] >= array[1])
                    && !(array[1] + array[2] < array[0]);
            }

            /// <summary>
            /// 初期化セットアップ
            /// </summary>
            private static int[][] SetUp(int length)
            {
                List<int[]> cache = new List<int[]>();

                // i runs to length-2 and j to length-i-1, so the third side length-i-j is at least
                // 1. Every ordering of a triple is generated, and IsLookup keeps only the first
                // ordering found.
                for (int i = 1; i <= length-2; ++i)
                {
                    for (int j = 1; j <= length - i - 1; ++j)
                    {
                        int[] temp = { i, j, length - i - j };

                        if (Permit(temp) && IsLookup(cache, temp))
                        {   // 条件クリアした場合格納
                            cache.Add(temp);
                        }
                    }
                }

                return cache.ToArray();
            }


        }

    }
    /// <summary>
    /// 面積
    /// </summary>
    class GridAreaWorksheet : CoreGridSelector, ICounter
    {
        private BoundedList<RandomUtil.UnorderedPair<int, int>> count;

        private ShuffledCycle<ShapeKind> shapeKinds;

        enum ShapeKind
        {
            Square,
            Rectangle
        }

        public GridAreaWorksheet()
        {
            this.category = StringTable.vr();
            this.leafName = StringTable.vW();
            this.SetModel(new QuizContent());
            this.count = new BoundedList<RandomUtil.UnorderedPair<int, int>>(2);
            this.range = new AdaptiveLevel(this.maximum, this.minimum);
            this.shapeKinds = new ShuffledCycle<ShapeKind>(new ShapeKind[0]);

        }

        public override void SetValue(int selection)
        {
            ((Stopwatch<QuizContent>)this).Model().Content().Clear();

            switch (selection)
            {
                case 0:
                    // Every level passes 1 and 10 as start and cap, which FillIntOptions receives
                    // after the correct side.
                    AddAreaProblem(RandomUtil.LowNumbers, 3, 4,1,10);
                    break;
                case 1:
                    AddAreaProblem(RandomUtil.MidNumbers, 4, 5,1,10);
                    break;
                case 2:
                    AddAreaProblem(RandomUtil.HighNumbers, 4, 5,1,10);
                    break;

                default:
                    throw new NotImplementedException(StringTable.vU() + selection);
            }

        }

        public void AddAreaProblem(int[] paperSize, int lower, int upper,int start,int cap)
        {
            RandomUtil.UnorderedPair<int, int> tuple = RandomUtil.MakeUnorderedPair(0, 0);

            Func<RandomUtil.UnorderedPair<int, int>> getElement_question = () =>
            {
                tuple.First = RandomUtil.RandomItem<int>(paperSize);
                tuple.Second = RandomUtil.RandomItem<int>(paperSize);

                return tuple;
            };

            Func<RandomUtil.UnorderedPair<int, int>, bool> isMatchAnswer = x =>
            {
                return count.Contains(x);
            };


            //回答を除いて問題要素をセットする
            RandomUtil.RetryWhile(() => { return getElement_question(); }, x => isMatchAnswer(x), 20);
            // 要素に追加
            count.Add(tuple);
            ShapeKind shapeKind = this.shapeKinds.Next();
            // The text gives the area and one side, and the correct option is the other side. For
            // example, sides 4 and 6 give area 24, shown with 4, and the answer is 6. Here nothing
            // stops the two sides from being equal.
            int value = tuple.First * tuple.Second;
            if (shapeKind == ShapeKind.Square)
            {
                ((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(
                    string.Format(StringTable.vw(), value, tuple.First));
            }
            else
            {
                ((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(
                    string.Format(StringTable.vX(), value, tuple.First));
            }

            int nAnswer = RandomUtil.GetRandom().Next(lower, upper + 1); 
            int nTemp1 = tuple.Second;
            RandomUtil.FillIntOptions(nAnswer, ((Stopwatch<QuizContent>)this).Model().Content(),
                nTemp1,
                start, cap, 1, 6, null, null);

            foreach (var val in ((Stopwatch<QuizContent>)this).Model().Content())
            {
                val.Text(val.Text() + StringTable.uv());
            }
        }

    }

    class PriceWorksheet : CoreBalloonSelector, ICounter
    {
        struct PriceItem
        {
            public readonly string Article;
            public readonly string Name;
            public readonly string Unit;
            public readonly int MinPrice;
            public readonly int MaxPrice;

            /// <summary>
            /// Article is chosen from the name's first character: 'a' selects yY and anything else
            /// selects yy. An empty name throws IndexOutOfRangeException.
            /// </summary>
            public PriceItem(string x,string y,int lower,int upper)
            {
                if (x[0] == 'a')
                {
                    this.Article = StringTable.yY();
                }
                else
                {
                    this.Article = StringTable.yy();
                }
                this.Name = x;
                this.Unit = y;
                this.MinPrice = lower;
                this.MaxPrice = upper;
            }
        }


        private const int DimensionCount = 5;

        private readonly PriceItem[] Dimension;

        private readonly string[] Inception;
        public PriceWorksheet()
        {
            this.category = StringTable.vx();
            this.leafName = StringTable.vY();
            // Five items, each with an inclusive unit price range that is used both to draw a
            // price and to derive the option bounds.
            this.Dimension = new PriceItem[]{
                new PriceItem(StringTable.vy(),StringTable.vZ(),100,180),
                new PriceItem(StringTable.vz(),StringTable.WA(),100,130),
                new PriceItem(StringTable.Wa(),StringTable.WB(),140,170),
                new PriceItem(StringTable.Wb(),StringTable.WC(),70,90),
                new PriceItem(StringTable.Wc(),StringTable.WD(),90,340)
            };

            // Inception is indexed by count - 1, and counts are drawn from 2–5, so only indexes 1
            // to 4 are read.
            this.Inception = new string[] { StringTable.GN(), StringTable.Gn(), StringTable.GO(), StringTable.Go(), StringTable.GP(), StringTable.Gp() };
            this.range = new AdaptiveLevel(this.maximum, this.minimum);
            this.SetModel(new QuizContent());
        }

        public override void SetValue(int selection)
        {
            ((Stopwatch<QuizContent>)this).Model().Content().Clear();
            // Selections 0, 1 and 2 map to the three question forms. Any other value falls back to
            // SetHard instead of throwing.
            switch (selection)
            {
                case 0:
                    Execute();
                    break;

                case 1:
                    SetHard();
                    break;

                case 2:
                    SetExtreme();
                    break;

                default:
                    SetHard();
                    break;
            }

        }

        private void Execute()
        {
            var temp = RandomUtil.RandomItem(this.Dimension);
            // temp1 is the quantity (2–5) and temp2 the unit price. For a quantity of 3 of an item
            // ranged 100–180 and priced at 150, the answer is 450, and the bounds passed are 300
            // and 540.
            var temp1 = RandomUtil.GetRandom().Next(2, 6);
            var temp2 = RandomUtil.GetRandom().Next(temp.MinPrice, temp.MaxPrice + 1);

            ((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(string.Format(StringTable.Wd(), Inception[temp1 - 1], temp2, temp.Unit));

            var rowMajorOrder = temp1 * temp2;

            var nTemp = temp1 * temp.MinPrice;
            var nTemp1 = temp1 * temp.MaxPrice;
            RandomUtil.FillIntOptions(RandomUtil.GetRandom().Next(3, 5), ((Stopwatch<QuizContent>)this).Model().Content(),
                rowMajorOrder,nTemp,nTemp1, 1, 6, null, null);

            foreach (var it in ((Stopwatch<QuizContent>)this).Model().Content())
            {
                it.Text(it.Text()+StringTable.WE());
            }
        }

        private void SetHard()
        {
            var temp = RandomUtil.RandomItem(this.Dimension);
            // The second item is drawn with the first passed as the exclusion array. The first
            // item is counted once and the second temp2 times.
            var temp1= RandomUtil.RandomItemExcept(this.Dimension, new PriceItem[] { temp});

            var temp2 = RandomUtil.GetRandom().Next(2, 6);
            var temp3 = RandomUtil.GetRandom().Next(temp.MinPrice, temp.MaxPrice + 1);
            var temp4 = RandomUtil.GetRandom().Next(temp1.MinPrice, temp1.MaxPrice + 1);

            ((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(string.Format(StringTable.We(),temp.Article,temp3,temp.Name,
                Inception[temp2-1],
                temp4,temp1.Unit
                ));

            // For ranges 100–130 and 70–90, prices 120 and 80, and a quantity of 4, the total is
            // 120 + 4×80 = 440. The bounds are 100 + 4×70 = 380 and 130 + 4×90 = 490.
            var nTemp = temp3 + (temp2 * temp4);

            var nTemp1 = temp.MinPrice + (temp2 * temp1.MinPrice);
            var nTemp2 =temp.MaxPrice + (temp2 * temp1.MaxPrice);
            RandomUtil.FillIntOptions(RandomUtil.GetRandom().Next(4, 6), ((Stopwatch<QuizContent>)this).Model().Content(),
                nTemp, nTemp1, nTemp2, 1, 6, null, null);

            foreach (var value in ((Stopwatch<QuizContent>)this).Model().Content())
            {
                value.Text(value.Text()+StringTable.WE());
            }
        }

        private void SetExtreme()
        {

            var temp = RandomUtil.RandomItem(this.Dimension);
            var temp1 = RandomUtil.RandomItemExcept(this.Dimension, new PriceItem[] { temp });

            var temp2 = RandomUtil.GetRandom().Next(2, 6);
            var temp3 = RandomUtil.GetRandom().Next(temp.MinPrice, temp.MaxPrice + 1);
            var temp4 = RandomUtil.GetRandom().Next(temp1.MinPrice, temp1.MaxPrice + 1);

            ((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(string.Format(StringTable.We(), temp.Article, temp3, temp.Name,
                Inception[temp2 - 1],
                temp4, temp1.Unit
                ));

            var nTemp = temp3 + (temp2 * temp4);

            var nTemp1 = temp.MinPrice + (temp2 * temp1.MinPrice);
            var nTemp2 = temp.MaxPrice + (temp2 * temp1.MaxPrice);

            // The bounds and the correct total are divided by 1000 as decimals, so 380, 490 and
            // 440 become 0.38, 0.49 and 0.44.
            decimal nMinimum = (decimal)nTemp1/(new decimal(1e3));
            decimal nMaximum = (decimal)nTemp2 / (new decimal(1e3));

            var answerCount = RandomUtil.GetRandom().Next(4, 6);
            decimal[] answer = new decimal[answerCount];
            answer[0] = (decimal)nTemp / new decimal(1e3);
            int n = 1;
            // Each candidate shifts the correct value by ±0.01 to ±0.10. It is kept only if it
            // stays within the scaled bounds and is not already in the array. For example, 0.44 −
            // 0.03 = 0.41 is kept.
            while (n < answer.Length)
            {
                // 誤差を現状の答えに加算して問題を複雑化して
                // さらにこれにより最小最大外の数値になってはならないため、
                // 再計算を行い、該当する数値でかつ同じ数値にならないものを生成する

                var n3 = answer[0] + (
                    decimal)(RandomUtil.NextSign()* RandomUtil.GetRandom().Next(1, 11)) / (new decimal(1e2));


                if (n3 < nMinimum || n3 > nMaximum || answer.Contains(n3))
                    continue;

                answer[n] = n3;
                ++n;
            }

            // Only answer[0] is passed true as the second Answer argument. The shuffle afterwards
            // moves it to a random position.
            for (int i = 0; i < answerCount; ++i)
            {
                ((Stopwatch<QuizContent>)this).Model().Content().Add(
                    new Answer(answer[i].ToString() + StringTable.WF(), i == 0)
                    );
            }

            RandomUtil.Shuffle(((Stopwatch<QuizContent>)this).Model().Content());
        }
    }
}
