/*
 * Builds multiple-choice questions on adding two fractions at one of three levels held by an
 * adaptive level: shared denominators, two unit fractions, or two different denominators. Each
 * generator retries until the question text is not among five recent texts, then adds the correct
 * answer and distractors and shuffles them. The last two levels share AddSumAnswers, which reduces
 * the sum and perturbs it to make distractors. RecordAnswers counts attempts and results, raises
 * the level on either flag and lowers it when both are false.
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
    internal class DecompositionLesson : ResultScreenBase, ICounter
    {
        private readonly AdaptiveLevel level;
        /// <summary>
        /// Texts of recent questions, capacity 5, checked by every generator to avoid repeats.
        /// </summary>
        private readonly BoundedList<string> recentItems;
        [System.Runtime.CompilerServices.SpecialName]
        public int HighestLevel()
        {
            return 2;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public int InitialLevel()
        {
            return 0;
        }
        public DecompositionLesson()
        {
            ((Stopwatch<QuizContent>)this).SetTargetCount(10);
            this.level = new AdaptiveLevel(this.HighestLevel(), this.InitialLevel());
            this.recentItems = new BoundedList<string>(5);
        }
        public override void Start()
        {
            this.SetValue(this.level.GetLevel());
        }
        public void SetValue(int value)
        {
            // Level 0 gives same-denominator sums, 1 gives unit-fraction sums, and any higher
            // value gives different-denominator sums.
            if (value == 0)
            {
                this.SetModel(this.CreateSameDenominatorSum());
                return;
            }
            if (value == 1)
            {
                this.SetModel(this.CreateUnitFractionSum());
                return;
            }
            this.SetModel(this.CreateDifferentDenominatorSum());
        }
        public override void RecordAnswers(bool first, bool second)
        {
            int count = this.Attempts();
            ((Stopwatch<QuizContent>)this).SetAttempts(count + 1);
            // Either flag is a win, with the primary flag checked first; only both false records a
            // loss.
            if (first)
            {
                count = this.PrimaryCount();
                this.SetPrimaryCount(count + 1);
                this.level.RecordWin();
                return;
            }
            if (second)
            {
                count = base.SecondaryCount();
                this.SetSecondaryCount(count + 1);
                this.level.RecordWin();
                return;
            }
            this.level.RecordLoss();
        }
        private QuizContent CreateSameDenominatorSum()
        {
            Fraction first = default(Fraction);
            QuizContent content = new QuizContent();
            Fraction second;
            Fraction sum;
            do
            {
                // Builds the sum first and then splits it. The denominator is 4 to 9, the sum
                // numerator 3 to d, the first numerator below the sum and the second gets the
                // rest, so both parts are positive and the sum is at most 1, e.g. d = 6, sum 5 and
                // parts 2 and 3 give 2/6 + 3/6 = 5/6.
                first.Denominator = RandomUtil.GetRandom().Next(4, 10);
                second.Denominator = first.Denominator;
                sum.Denominator = first.Denominator;
                sum.Numerator = RandomUtil.GetRandom().Next(3, first.Denominator + 1);
                first.Numerator = RandomUtil.GetRandom().Next(1, sum.Numerator);
                second.Numerator = sum.Numerator - first.Numerator;
                content.Content(this.FormatPair(first, second));
            }
            while (this.recentItems.Contains(((ContentItem)content).Content()));
            this.recentItems.Add(((ContentItem)content).Content());
            // The correct answer keeps the shared denominator and is not reduced.
            content.Content().Add(this.CreateAnswer(sum, true));
            Fraction wrong;
            wrong.Denominator = sum.Denominator;
            // Starting at 0 makes the first pass's previous value 0, which no accepted numerator
            // can match.
            wrong.Numerator = 0;
            for (int i = 0; i < 3; i++)
            {
                int previous;
                do
                {
                    previous = wrong.Numerator;
                    // Each wrong numerator is the sum numerator plus NextSign() times 1 to 4,
                    // redrawn if it is not positive or equals the value from the previous pass;
                    // only that one earlier value is compared.
                    wrong.Numerator = sum.Numerator + RandomUtil.NextSign() * RandomUtil.GetRandom().Next(1, 5);
                }
                while (wrong.Numerator <= 0 || previous == wrong.Numerator);
                content.Content().Add(this.CreateAnswer(wrong, false));
            }
            // The fourth distractor keeps the correct numerator and moves only the denominator by
            // NextSign().
            wrong = sum;
            wrong.Denominator += RandomUtil.NextSign();
            content.Content().Add(this.CreateAnswer(wrong, false));
            // The correct answer was added first; shuffling moves it to a random position.
            RandomUtil.Shuffle<Answer>(content.Content());
            return content;
        }
        private QuizContent CreateUnitFractionSum()
        {
            QuizContent content = new QuizContent();
            Fraction first;
            Fraction second;
            second.Numerator = (first.Numerator = 1);
            do
            {
                // Two unit fractions with different denominators from 2 to 9, such as 1/3 + 1/4.
                first.Denominator = RandomUtil.GetRandom().Next(2, 10);
                do
                {
                    second.Denominator = RandomUtil.GetRandom().Next(2, 10);
                }
                while (second.Denominator == first.Denominator);
                content.Content(this.FormatPair(first, second));
            }
            while (this.recentItems.Contains(((ContentItem)content).Content()));
            this.recentItems.Add(((ContentItem)content).Content());
            this.AddSumAnswers(content, ref first, ref second);
            return content;
        }
        private QuizContent CreateDifferentDenominatorSum()
        {
            QuizContent content = new QuizContent();
            Fraction first = default(Fraction);
            Fraction second = default(Fraction);
            do
            {
                // Distinct denominators from 4 to 9 and numerators from 2 to d-1, so each addend
                // is a proper fraction with a numerator of at least 2, e.g. 3/5 + 5/8.
                first.Denominator = RandomUtil.GetRandom().Next(4, 10);
                do
                {
                    second.Denominator = RandomUtil.GetRandom().Next(4, 10);
                }
                while (second.Denominator == first.Denominator);
                first.Numerator = RandomUtil.GetRandom().Next(2, first.Denominator);
                second.Numerator = RandomUtil.GetRandom().Next(2, second.Denominator);
                content.Content(this.FormatPair(first, second));
            }
            while (this.recentItems.Contains(((ContentItem)content).Content()));
            this.recentItems.Add(((ContentItem)content).Content());
            this.AddSumAnswers(content, ref first, ref second);
            return content;
        }
        private void AddSumAnswers(QuizContent content, ref Fraction first, ref Fraction second)
        {
            // The correct option is the reduced form of the sum from Fraction's + operator, and
            // the distractors are built around that reduced value.
            Fraction sum = first + second;
            Fraction reduced = sum.Reduce();
            content.Content().Add(this.CreateAnswer(reduced, true));
            Fraction wrong = reduced;
            Answer candidate = new Answer();
            candidate.IsCorrect(false);
            // Three or four distractors, so five or six options in all.
            int count = RandomUtil.GetRandom().Next(3, 5);
            for (int i = 0; i < count; i++)
            {
                // A candidate is rejected if either part is not positive, if it equals the correct
                // value by cross-multiplication (2/4 against 1/2: 2×2 = 1×4), or if its text
                // already appears among the options.
                do
                {
                    // change is 1, 2 or 3: bit 1 moves the numerator by 1 to 3, bit 2 moves the
                    // denominator by 1 to 2, and 3 moves both. wrong is not reset between passes,
                    // so a part moved earlier keeps that value when a later pass moves only the
                    // other part.
                    int change = RandomUtil.GetRandom().Next(1, 4);
                    if ((change & 1) == 1)
                    {
                        wrong.Numerator = reduced.Numerator + RandomUtil.NextSign() * RandomUtil.GetRandom().Next(1, 4);
                    }
                    if ((change & 2) == 2)
                    {
                        wrong.Denominator = reduced.Denominator + RandomUtil.NextSign() * RandomUtil.GetRandom().Next(1, 3);
                    }
                    candidate = this.CreateAnswer(wrong, false);
                }
                while (wrong.Numerator <= 0 || wrong.Denominator <= 0 || wrong.Numerator * reduced.Denominator == reduced.Numerator * wrong.Denominator || content.Content().Any((Answer answer) => answer.Text() == candidate.Text()));
                content.Content().Add(candidate);
            }
            RandomUtil.Shuffle<Answer>(content.Content());
        }
        private Answer CreateAnswer(Fraction value, bool isCorrect)
        {
            return new Answer(string.Format(StringTable.FractionFormat(), value.Numerator, value.Denominator), isCorrect);
        }
        protected virtual string FormatPair(Fraction first, Fraction second)
        {
            return string.Format(StringTable.FractionSumFormat(), new object[]
            {
                first.Numerator,
                first.Denominator,
                second.Numerator,
                second.Denominator
            });
        }
    }
}
