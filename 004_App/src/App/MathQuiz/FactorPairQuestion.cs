/*
 * Asks for the product behind a factor pair made of a multiple of ten and a single digit, with
 * three fixed products as the answer choices. The constructor groups every such pair by its
 * product, keeps three products that have at least three pairs and stores their pairs. SetValue
 * picks one of the three by index, draws one of its pairs that is not in the repeated list, and
 * writes that pair as the question text.
 */
using App.Strings;
using Core2;
using Game;
using NumberWords;
using System;
using System.Collections.Generic;
using System.Linq;

namespace App.MathQuiz
{
    internal class FactorPairQuestion : ExerciseBase
    {
        private int[] products;
        private Dictionary<int, FactorPair[]> pairsByProduct;
        private WeightedSelector productSelector;
        private BoundedList<FactorPair> repeated;
        public FactorPairQuestion()
        {
            this.Category = StringTable.FactorPairCategory();
            this.Title2 = StringTable.FactorPairName();
            this.productSelector = new WeightedSelector(3);
            Dictionary<int, HashSet<FactorPair>> groups = new Dictionary<int, HashSet<FactorPair>>();
            // One struct variable is reused for every pair; this works because adding a struct to
            // the HashSet stores a copy of its current fields.
            FactorPair pair;
            int[] candidates;
            for (int tens = 10; tens <= 90; tens += 10)
            {
                for (int units = 1; units <= 9; units++)
                {
                    int product = tens * units;
                    pair.Left = tens;
                    pair.Right = units;
                    HashSet<FactorPair> group;
                    if (!groups.TryGetValue(product, out group))
                    {
                        group = new HashSet<FactorPair>();
                        groups.Add(product, group);
                    }
                    group.Add(pair);
                }
            }
            // Only products reachable in three or more ways qualify, e.g. 60 comes from 10×6,
            // 20×3, 30×2 and 60×1; 40, 60 and 80 all qualify, so Take(3) always gets three
            // products.
            candidates = groups.Where(entry => entry.Value.Count >= 3).Select(entry => entry.Key).ToArray();
            RandomUtil.Shuffle(candidates);
            this.products = candidates.Take(3).ToArray();
            this.pairsByProduct = new Dictionary<int, FactorPair[]>(3);
            for (int i = 0; i < 3; i++)
            {
                int product = this.products[i];
                // Choice value i is this product's position in products, the same index SetValue
                // stores in Duration and reads back to choose the product.
                this.pairsByProduct.Add(product, groups[product].ToArray());
                ((ChoiceGroup)this).Choices().Add(new Choice(product.ToString(), i));
            }
            this.SetModel(new TweenSettings());
            this.Pacer = new AdaptiveLevel(this.Stage, this.Tier);
            this.repeated = new BoundedList<FactorPair>(2);
        }
        public override void SetValue(int level)
        {
            this.SetMaximum(ExerciseBase.Model(this.Pacer.GetLevel()));
            ((Stopwatch<TweenSettings>)this).Model().Duration(this.productSelector.Pick());
            ((Stopwatch<TweenSettings>)this).Model().Ease(this.Deck.Next());
            ((Stopwatch<TweenSettings>)this).Model().Delay(this.Pool.Pick());
            ((Stopwatch<TweenSettings>)this).Model().Scale(this.ComputeWeight(this.Pacer.GetLevel()));
            int selectedProduct = this.products[((Stopwatch<TweenSettings>)this).Model().Duration()];
            FactorPair[] pairs = this.pairsByProduct[selectedProduct];
            FactorPair current = default(FactorPair);
            // The lambda assigns current as a side effect, which is how the drawn pair reaches the
            // lines below; RetryWhile's return value is not used.
            RandomUtil.RetryWhile(() => current = RandomUtil.RandomItem(pairs), candidate => this.repeated.Contains(candidate), 20);
            this.repeated.Add(current);
            ((Stopwatch<TweenSettings>)this).Model().Content(string.Concat(current.Left, StringTable.Text330(), current.Right));
        }
        [System.Diagnostics.DebuggerDisplay("{Left}, {Right}")]
        private struct FactorPair
        {
            public int Left;
            public int Right;

            public override bool Equals(object obj)
            {
                FactorPair other = (FactorPair)obj;
                return this.Left == other.Left && this.Right == other.Right || this.Left == other.Right && this.Right == other.Left;
            }
            public override int GetHashCode()
            {
                return (17 * 31 + this.Left) * 31 + this.Right;
            }
        }
    }
}
