/*
 * Builds a clock-reading question. Each call picks one of three daytime periods, shows that
 * period's card as the action, and displays a random whole hour from the period as 12-hour text.
 * The constructor pairs each period label with one of three picked patterns, so _period, _cards
 * and the action items share the indexes 0 to 2. Each candidate hour is checked against _recently
 * through RetryWhile, and the chosen hour is then recorded there.
 */
using App.Strings;
using Core2;
using System;
using Game;
using NumberWords;
using System.Linq;
using Core;

namespace App.MathQuiz
{
    class ClockTimeWorksheet:CoreNestedSelector
    {

        struct ClockRange
        {
            public readonly int MinHour;
            public readonly int MaxHour;
            public readonly string Label;
            public ClockRange(int start,int end,string timeZone)
            {
                this.MinHour = start;
                this.MaxHour = end;
                this.Label = timeZone;

            }
        }

        ClockRange[] _period;

        Pattern[] _cards;

        WeightedSelector _answerCounter;

        /// <summary>
        /// 連続で同じ時刻が出ないようにする
        /// </summary>
        BoundedList<int> _recently;

        public ClockTimeWorksheet()
        {
            this.category = StringTable.vO();
            this.leafName = StringTable.Wf();
            this._cards = ActionPicker.PickPatterns(3);
            // The bounds are inclusive because SetValue adds one to MaxHour for Random.Next, so
            // the periods cover 6–11, 13–16 and 18–23, and 0, 12 and 24 are never drawn.
            this._period = new ClockRange[] {
                new ClockRange(6,11,StringTable.WG()), new ClockRange(13,16,StringTable.Wg()), new ClockRange(18,23,StringTable.WH())
            };


            this.Items().Add(new ActionItem(_period[0].Label, _cards[0]));
            this.Items().Add(new ActionItem(_period[1].Label, _cards[1]));
            this.Items().Add(new ActionItem(_period[2].Label, _cards[2]));

            this.SetModel(new ActionContent());

            _answerCounter = new WeightedSelector(_cards.Length);

            _recently = new BoundedList<int>(5);
        }

        public override void SetValue(int selection)
        {
            // One weighted index chooses both the card shown and the period the hour comes from.
            // The selector is therefore sized by _cards.Length, which matches the three periods.
            int random = this._answerCounter.Pick();
            ((Stopwatch<ActionContent>)this).Model().Action(this._cards[random]);

            ClockRange select = this._period[random];
            int hour = 0;

            Func<int> getElement_question = () =>
            {
                // 要素
                hour = RandomUtil.GetRandom().Next( select.MinHour , select.MaxHour+1);

                // 出力
                return hour;
            };

            Func<int, bool> isMatchAnswer = x =>
            {
                return this._recently.Contains(x);
            };
            // The generator writes each candidate into the captured hour, so after this call hour
            // holds the last candidate tried. RetryWhile's return value is not used.
            RandomUtil.RetryWhile(() => { return getElement_question(); }, x => isMatchAnswer(x), 20);
            this._recently.Add(hour);

            // 時刻表示
            ((Stopwatch<ActionContent>)this).Model().Content(this.ToClockText(hour));
        }

        /// <summary>
        /// 24時間表記を12時間表記の文章にする
        /// </summary>
        private string ToClockText(int hour)
        {
            // For example, 18 becomes 6 with the Wh suffix and 11 stays 11 with WI. Both 12 and 24
            // come out as 12 with Wh, and 0 comes out as 12 with WI, because the suffix is chosen
            // from the original hour.
            int h = hour;
            if (hour >= 12)
            {
                h -= 12;
            }
            if (hour == 24)
            {
                h = 0;
            }
            if (h == 0)
            {
                h = 12;
            }
            if (hour >= 12)
            {
                return h + StringTable.Wh();
            }
            return h + StringTable.WI();
        }

    }
}
