/*
 * Builds comparison statements in which an addition or subtraction with operands below 20 is set
 * against a third number. The relation shown is either the true one or a deliberately different
 * one. SetValue chooses three things by adaptive level: the Question limit passed to Model, a
 * minimum gap between the operands, and whether to favour a teen minus a number of at least 10. It
 * then regenerates through ComparisonBuilder while the prompt is among the last five. SetRotation
 * defers to the base and then reports a win or loss to the level.
 */
using Core;
using Core2;
using App.Strings;
using NumberWords;
using System;
using System.Linq;

namespace Exercises3
{
    internal class CompareLevel : Question, ICounter
    {
        /// <summary>
        /// The relation of the operation's result to the third number; Equal arises when they
        /// match.
        /// </summary>
        protected enum ComparisonRelation
        {
            Less,
            Equal,
            Greater
        }


        /// <summary>
        /// Layout used when the stated relation is the true one; StackedLayout marks a statement
        /// whose relation was swapped for another.
        /// </summary>
        private const Layout WideLayout = Layout.Wide;
        private const Layout StackedLayout = Layout.Stacked;

        private AdaptiveLevel level;
        /// <summary>
        /// The last five prompt texts; IsFresh checks new prompts against it.
        /// </summary>
        private BoundedList<string> recent;
        [System.Runtime.CompilerServices.SpecialName]
        public int HighestLevel()
        {
            return 2;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public int InitialLevel()
        {
            return 1;
        }
        public CompareLevel()
        {
            ((Stopwatch<Placement>)this).SetTargetCount(16);
            recent = new BoundedList<string>(5);
            level = new AdaptiveLevel(HighestLevel(), InitialLevel());
            // Hint and Explanation come from virtual methods, so a subclass can replace the texts.
            Hint = Parent();
            Explanation = RightLabel();
        }
        public override void Start()
        {
            SetValue(level.GetLevel());
        }
        public void SetValue(int i)
        {
            ComparisonBuilder builder = new ComparisonBuilder();
            builder.Owner = this;
            builder.Reversed = false;

            // Level 0 has no operand gap requirement. Levels 1 and 2 require the operands to
            // differ by at least 4. Level 2 also sets Reversed, which steers most subtractions to
            // a teen minus a number of at least 10.
            if (i == 0)
            {
                Model(Question.LongLimit);
                builder.Kind = 0;
            }
            else if (i == 1)
            {
                Model(Question.MediumLimit); 
                builder.Kind = 4;
            }
            else
            {
                Model(Question.ShortLimit);
                builder.Kind = 4;
                builder.Reversed = true;
            }

            // The builder's generator and IsFresh are handed to RetryWhile with 20 as its limit;
            // IsFresh is true for a null result or a repeated prompt.
            SetModel(RandomUtil.RetryWhile(new Func<Placement>(builder.NextComparison), new Func<Placement, bool>(builder.IsFresh), 20));
            // The accepted prompt is stored afterwards, so later rounds can reject it.
            recent.Add(((ContentItem)((Stopwatch<Placement>)this).Model()).Content());
        }

        public override void SetRotation(bool correct)
        {
            base.SetRotation(correct);
            if (correct)
            {
                level.RecordWin();
                return;
            }
            level.RecordLoss();
        }

        /// <summary>
        /// p is the minimum absolute difference between the two operands. p2 enables the
        /// teen-minus-ten case, used for about 80% of subtractions when set.
        /// </summary>
        private Placement CreateComparison(int p, bool p2)
        {
            
            int num, num2, num3, num4;
            bool flag;
            bool flag2 = RandomUtil.NextBool();
            do
            {
                flag = RandomUtil.NextBool();
                if (flag || !p2 || RandomUtil.GetRandom().NextDouble() > 0.8)
                {
                    num = RandomUtil.GetRandom().Next(1, 20);
                    num2 = RandomUtil.GetRandom().Next(1, 20);
                }
                else
                {
                    // Here num is 11 to 19 and num2 is 10 up to num minus 1, so the result is 1 to
                    // 9; for example, 16 minus 12 gives 4.
                    num = RandomUtil.GetRandom().Next(11, 20);
                    num2 = RandomUtil.GetRandom().Next(10, num);
                }
                num3 = RandomUtil.GetRandom().Next(1, 20);
                if (flag)
                {
                    num4 = num + num2;
                }
                else
                {
                    num4 = num - num2;
                }
            }
            while (num4 < 0 || num4 > 20 || num3 == num || num3 == num2 || Math.Abs(num - num2) < p);
            ComparisonRelation relation;

            // Example: 12 minus 5 gives 7, and against a third number of 9 the relation is Less.
            if (num4 > num3)
            {
                relation = ComparisonRelation.Greater;
            }
            else if (num4 < num3)
            {
                relation = ComparisonRelation.Less;
            }
            else
            {
                relation = ComparisonRelation.Equal;
            }
               

            ComparisonRelation relation2;
            // When flag2 is false, RandomEnumValue is redrawn until it differs from the true
            // relation, so the statement shown is false.
            if (flag2)
            {
                relation2 = relation;
            }
            else
            {
                do
                {
                    relation2 = RandomUtil.RandomEnumValue<ComparisonRelation>();
                }
                while (relation2 == relation);
            }

            Placement placement = new Placement();
            placement.Content(this.FormatComparison(num, flag, num2, relation2, num3));
            placement.Position = flag2 ? WideLayout : StackedLayout;
            return placement;
        }

        [MethodMarker]
        protected virtual string Parent()
        {
            return StringTable.CompareHint();
        }

        [MethodMarker]
        protected virtual string RightLabel()
        {
            return StringTable.CompareExplanation();
        }

        [MethodMarker]
        protected virtual string FormatComparison(int p, bool p2,
                      int p3, ComparisonRelation p4,
                      int p5)
        {
            string text;
            switch (p4)
            {
                case ComparisonRelation.Greater:
                    text = StringTable.GreaterLabel();
                    break;
                case ComparisonRelation.Less:
                    text = StringTable.LessLabel();
                    break;
                case ComparisonRelation.Equal:
                    text = StringTable.EqualLabel();
                    break;
                default:
                    // Unreachable for the three declared relations.
                    throw new NotImplementedException();
            }
            // Arguments in order: first operand, operator text (Text329 for addition, Text048 for
            // subtraction), second operand, relation label, third number.
            return string.Format(StringTable.ComparisonFormat(), new object[]
            {
                p,
                p2 ? StringTable.Text329() : StringTable.Text048(),
                p3,
                text,
                p5
            });
        }
        
        /// <summary>
        /// Carries the level settings chosen in SetValue so that its methods can serve as the
        /// generator and check delegates for RetryWhile.
        /// </summary>
        sealed class ComparisonBuilder
        {
            public CompareLevel Owner;
            public int Kind;
            public bool Reversed;
            public Func<Placement> cachedGenerator;
         
            internal Placement NextComparison()
            {
                // The inner delegate is created once and cached, so repeated retries pass the same
                // Func to the owner's Model overload.
                return this.Owner.Model(this.cachedGenerator ?? (this.cachedGenerator = new Func<Placement>(this.NextWithKind)));
            }
  
            internal Placement NextWithKind()
            {
                return this.Owner.CreateComparison(this.Kind, this.Reversed);
            }

            internal bool IsFresh(Placement p)
            {
                // Returns true for a null placement or one whose content is already in the owner's
                // recent list.
                return p == null || this.Owner.recent.Contains(((ContentItem)p).Content());
            }
        }
    }
}
