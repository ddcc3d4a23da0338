/*
 * Asks whether two fractions are equivalent, using pairs that are either an exact scaling of one
 * another or a scaling with the numerator or denominator moved by one. The adaptive level (0 to 2,
 * starting at 1) chooses one of Question's LongLimit, MediumLimit or ShortLimit values before each
 * item is built. Items are rebuilt until the model is non-null and its text, compared ignoring
 * case, is not among five recent ones. SetRotation passes the result to the base and moves the
 * level.
 */
using Core;
using Core2;
using NumberWords;
using System;
using System.Linq;
using Game;
using App.Strings;
namespace Quiz
{
    internal class FactorLesson : Question, ICounter
    {
        private const Layout EquivalentLayout = Layout.Wide;
        private const Layout ChangedLayout = Layout.Stacked;
        private readonly BoundedList<string> recentItems;
        private readonly AdaptiveLevel level;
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
        public FactorLesson()
        {
            ((Stopwatch<Placement>)this).SetTargetCount(16);
            this.level = new AdaptiveLevel(this.HighestLevel(), this.InitialLevel());
            this.Hint = StringTable.RatioHint();
            this.Explanation = StringTable.RatioExplanation();
            this.recentItems = new BoundedList<string>(5);
        }
        public override void Start()
        {
            this.SetValue(this.level.GetLevel());
        }
        public void SetValue(int value)
        {
            // Level 0 uses LongLimit, 1 uses MediumLimit and any higher level uses ShortLimit, all
            // set before the item is built.
            if (value == 0)
            {
                this.Model(Question.LongLimit);
            }
            else
            {
                if (value == 1)
                {
                    this.Model(Question.MediumLimit);
                }
                else
                {
                    this.Model(Question.ShortLimit);
                }
            }
            do
            {
                this.SetModel(this.Model(new Func<Placement>(this.CreatePlacement)));
            }
            while (((Stopwatch<Placement>)this).Model() == null || this.recentItems.Contains(((ContentItem)((Stopwatch<Placement>)this).Model()).Content(), StringComparer.OrdinalIgnoreCase));
            this.recentItems.Add(((ContentItem)((Stopwatch<Placement>)this).Model()).Content());
        }
        /// <summary>
        /// The base handles the result first; true raises the adaptive level and false lowers it.
        /// </summary>
        public override void SetRotation(bool flag)
        {
            base.SetRotation(flag);
            if (flag)
            {
                this.level.RecordWin();
                return;
            }
            this.level.RecordLoss();
        }
        private Placement CreatePlacement()
        {
            Placement placement = new Placement();
            int denominator;
            int numerator;
            do
            {
                // Denominator from 2 to 19 and numerator from 1 to d-1, giving a proper fraction
                // such as 5/12.
                denominator = RandomUtil.GetRandom().Next(2, 20);
                numerator = RandomUtil.GetRandom().Next(1, denominator);
            }
            while (numerator % denominator == 0);
            // Scale factor from 2 to 9, used by every branch below.
            int factor = RandomUtil.GetRandom().Next(2, 10);
            Fraction first = new Fraction(numerator, denominator);
            Fraction second = Fraction.One;
            // A coin flip chooses between an exact scaling, laid out Wide, and a changed scaling,
            // laid out Stacked.
            if (RandomUtil.NextBool())
            {
                second = first.Scale(factor);
                placement.Position = Layout.Wide;
            }
            else
            {
                // change is 0 or 1, so one branch below always runs and the Fraction.One
                // placeholder is always replaced; 0 moves the scaled denominator by ±1 and 1 moves
                // the scaled numerator.
                int change = RandomUtil.GetRandom().Next(0, 2);
                if (change == 0)
                {
                    int offset = RandomUtil.RandomItem<int>(new[]
                    {
                        -1,
                        1
                    });
                    second = first.Scale(factor);
                    second.Denominator += offset;
                }
                else
                {
                    if (change == 1)
                    {
                        int offset = RandomUtil.RandomItem<int>(new[]
                        {
                            -1,
                            1
                        });
                        second = first.Scale(factor);
                        second.Numerator += offset;
                    }
                }
                placement.Position = Layout.Stacked;
            }
            // A second coin flip swaps the sides, so the scaled fraction can appear on either
            // side.
            if (RandomUtil.NextBool())
            {
                Fraction swap = first;
                first = second;
                second = swap;
            }
            // RatioFormat receives first numerator, first denominator, second numerator and second
            // denominator, in that order.
            placement.Content(string.Format(StringTable.RatioFormat(), new object[]
            {
                first.Numerator,
                first.Denominator,
                second.Numerator,
                second.Denominator
            }));
            return placement;
        }
    }
}
