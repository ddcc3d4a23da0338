/*
 * Generates minute-arithmetic questions at three levels and turns every numeric option into
 * hour-and-minute text. Each level draws two durations and writes the question into the model on
 * every attempt, using that question text as the key checked against minTimes. It then records the
 * text and passes an option count, the correct minutes and two bounds to FillIntOptions.
 * SetTimeTexts runs last because it parses each option back as an integer before rewriting it with
 * ToText.
 */
using Core2;
using Game;
using App.Strings;
using System;
using System.Linq;
using System.Text;
using NumberWords;
using Core;

namespace App.MathQuiz
{
    class TimeWorksheet : CoreGridSelector, ICounter
    {
        private BoundedList<string> minTimes;

        public TimeWorksheet()
        {
            this.category = StringTable.vO();
            this.leafName = StringTable.vo();

            this.SetModel(new QuizContent());

            // Recent questions are stored as full question strings, with 50 passed as the
            // BoundedList capacity.
            this.minTimes = new BoundedList<string>(50);
            this.range = new AdaptiveLevel(this.maximum, this.minimum);
        }

        public override void SetValue(int selection)
        {
            ((Stopwatch<QuizContent>)this).Model().Content().Clear();

            // Selection 0 gives a sum under an hour, 1 a difference, and 2 the multi-hour form.
            // Any other value falls back to SetMiddleQuestion.
            switch (selection)
            {
                case 0:
                    this.SetHardQuestion();
                    break;

                case 1:
                    this.SetMiddleQuestion();
                    break;

                case 2:
                    this.SetEasyQuestion();
                    break;

                default:
                    this.SetMiddleQuestion();
                    break;
            }
            
        }
        /// <summary>
        /// 難問セット
        /// </summary>
        private void SetHardQuestion()
        {
            int time1 = 0;

            // 要素、問題
            Func<string> getElement_question = () =>
            {
                // time2 runs from 1 to time1-1, so both shown parts are positive and their sum,
                // time1 (2–59), is the answer. For example, time1 45 and time2 20 show 20 and 25.
                time1 = RandomUtil.GetRandom().Next(2, 60);
                var time2 = RandomUtil.GetRandom().Next(1, time1);
                var time3 = time1 - time2;
                ((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content
                    (string.Format(StringTable.yX(), time2, time3));
                // 問題文章をセットした
                return ((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content();
            };


            // 回答チェック
            Func<string, bool> isMatchAnswer = x =>
            {
                return this.minTimes.Contains(x);
            };

            // The question text is both the written content and the duplicate key. Whatever
            // attempt ran last therefore stays in the model and is what gets recorded.
            RandomUtil.RetryWhile<string>(() =>{ return getElement_question();}, (x) => isMatchAnswer(x), 20);

            this.minTimes.Add(((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content());

            // 解答数
            int nAnswer = RandomUtil.GetRandom().Next(3, 5);

            // 選択肢セット
            RandomUtil.FillIntOptions(nAnswer, ((Stopwatch<QuizContent>)this).Model().Content(), time1, 1, 59, 1, 6, null, null);

            this.SetTimeTexts();
        }

        /// <summary>
        /// 中問セット
        /// </summary>
        private void SetMiddleQuestion()
        {
            int time3 = 0;

            // 要素、問題
            Func<string> getElement_question = () =>
            {
                // The text shows time1 and time2, and the answer is their difference, from 1 to
                // 119. For example, 90 and 35 give 55.
                var time1 = RandomUtil.GetRandom().Next(20, 121);
                var time2 = RandomUtil.GetRandom().Next(1, time1);
                time3 = time1 - time2;
                ((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content
                    (string.Format(StringTable.yx(), time1, time2));
                // 問題文章をセットした
                return ((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content();
            };


            // 回答チェック
            Func<string, bool> isMatchAnswer = x =>
            {
                return this.minTimes.Contains(x);
            };

            RandomUtil.RetryWhile<string>(() => { return getElement_question(); }, (x) => isMatchAnswer(x), 20);

            this.minTimes.Add(((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content());

            // 解答数
            int nAnswer = RandomUtil.GetRandom().Next(4, 6);

            // 選択肢セット
            RandomUtil.FillIntOptions(nAnswer, ((Stopwatch<QuizContent>)this).Model().Content(), time3, 1, 120, 1, 6, null, null);

            this.SetTimeTexts();
        }

        /// <summary>
        /// 簡単問セット
        /// </summary>
        private void SetEasyQuestion()
        {
            int answer = 0;

            // 要素、問題
            Func<string> getElement_question = () =>
            {
                // One branch asks for a sum: answer (120–240) is split into time1 of at least 60
                // and a remainder of at least 1, for example 150 as 100 and 50. The other branch
                // asks for the difference of time1 (120–240) and time2 (60 to time1-1). Both
                // operands are written through ToText.
                if (RandomUtil.NextBool())
                {
                    answer = RandomUtil.GetRandom().Next(120, 241);
                    var time1 = RandomUtil.GetRandom().Next(60, answer);
                    var time2 = answer - time1;
                    setQuestionSentence(StringTable.lw(), time1, time2);
                }
                else
                {
                    var time1 = RandomUtil.GetRandom().Next(120, 241);
                    var time2 = RandomUtil.GetRandom().Next(60, time1);
                    answer = time1 - time2;
                    setQuestionSentence(StringTable.Me(), time1, time2);
                }

                // 問題文章をセットした
                return ((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content();
            };


            // 回答チェック
            Func<string, bool> isMatchAnswer = x =>
            {
                return this.minTimes.Contains(x);
            };

            RandomUtil.RetryWhile<string>(() => { return getElement_question(); }, (x) => isMatchAnswer(x), 20);

            this.minTimes.Add(((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content());

            // 解答数
            int nAnswer = RandomUtil.GetRandom().Next(4, 6);

            // 選択肢セット
            RandomUtil.FillIntOptions(nAnswer, ((Stopwatch<QuizContent>)this).Model().Content(), answer, 1, 240, 1, 6, null, null);

            this.SetTimeTexts();
        }

        /// <summary>
        /// 選択肢の数値を時間表記にする
        /// </summary>
        private void SetTimeTexts()
        {
            // Requires every option text to be a plain integer, so this must run after
            // FillIntOptions and before anything else is appended to the options.
            for (int i = 0; i < ((Stopwatch<QuizContent>)this).Model().Content().Count; i++)
            {
                int minutes = int.Parse(((Stopwatch<QuizContent>)this).Model().Content()[i].Text());
                ((Stopwatch<QuizContent>)this).Model().Content()[i].Text(ToText(minutes));
            }
        }

        /// <summary>
        /// 問題文章をセット
        /// </summary>
        /// <param name="time1"></param>
        /// <param name="time2"></param>
        private void setQuestionSentence(string format, int time1, int time2)
        {
            ((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content
                (string.Format(format,
                    ToText(time1),
                    ToText(time2)
                    )
                );
        }

        /// <summary>
        /// 数値をJ時L分表記を文章にする
        /// </summary>
        private static string ToText(int n)
        {
            // For example, 135 gives 2, vP, Text338, 15 and vp; 120 gives only 2 and vP; 45 gives
            // 45 and vp.
            if (n >= 60)
            {
                int h = n / 60, m = n % 60;
                var builder = new StringBuilder();
                builder.Append(h);
                builder.Append(StringTable.vP());
                if (m > 0)
                {
                    builder.Append(StringTable.Text338());
                    builder.Append(m);
                    builder.Append(StringTable.vp());
                }

                return builder.ToString();
            }

            return n + StringTable.vp();
        }

    }
}
