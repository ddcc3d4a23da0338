/*
 * Builds a sorting exercise in which the player assigns each shuffled item to one of two groups,
 * and each item is shown once. The static constructor fills Templates once per type. Each instance
 * then picks a template, copies its two group slots and its value 3 into the base class, and
 * queues the template's items in random order. Start passes the next queued item to the base as
 * its model, or null once the queue is empty. SetRotation counts every answer and each correct
 * one.
 */
using App.Strings;

using System;
using System.Collections.Generic;
using System.Linq;

using Core;
using Game;
using NumberWords;

namespace Exercises3 {
    internal class GroupedDeck : ChoiceQuizBase {
        /// <summary>
        /// Items still to show. Initialize fills this queue once and only Start drains it, because
        /// a wrong answer does not put an item back.
        /// </summary>
        private Queue<ChoiceAnswer> remaining;

        private static List<DeckTemplate> Templates;

        public GroupedDeck() {
            this.remaining = new Queue<ChoiceAnswer>();
            this.Initialize();
        }

        public override void Start() {
            if (this.remaining.Count > 0) {
                base.SetModel(this.remaining.Dequeue());
            } else {
                base.SetModel((ChoiceAnswer)null);
            }
        }

        /// <summary>
        /// Adds one to Attempts for every answer and one to Progress only when the answer is
        /// correct. The item stays dequeued either way, so ten items give exactly ten attempts.
        /// </summary>
        public override void SetRotation(bool correct) {
            var value = this.Attempts();
            this.SetAttempts(value + 1);
            if (correct) {
                value = this.Progress();
                ((CountedActivity<ChoiceAnswer>)this).SetProgress(value + 1);
            }
        }

        private void Initialize() {
            var index = StrategyFactory.Rng.Next(Templates.Count);
            var template = Templates[index];
            this.SetChoices(template.GetSlots());
            this.SetCorrectIndex(template.GetRepeatCount());
            // OrderBy evaluates the random key once per item, so the ten items come out in a
            // random order. The queue count, 10, then becomes the target count.
            foreach (var item in template.GetItems().OrderBy(s => StrategyFactory.Rng.NextDouble())) {
                this.remaining.Enqueue(item);
            }

            ((Stopwatch<ChoiceAnswer>)this).SetTargetCount(this.remaining.Count);
        }

        static GroupedDeck() {
            Choice Slot(string text) {
                var choice = new Choice();
                choice.Text(text);
                return choice;
            }

            ChoiceAnswer Item(string content, int index) {
                var item = new ChoiceAnswer();
                item.Content(content);
                item.Index(index);
                return item;
            }

            var template = new DeckTemplate();
            template.SetItems(new List<Choice> { Slot(StringTable.Text1316()), Slot(StringTable.Text1317()) });
            // Each item's index picks its group by position in the slot list above. Five items use
            // 0, the first slot, and five use 1, the second.
            template.SetItems(
                new List<ChoiceAnswer> {
                                           Item(StringTable.Text1433(), 0),
                                           Item(StringTable.Text1434(), 1),
                                           Item(StringTable.Text005(), 1),
                                           Item(StringTable.Text427(), 1),
                                           Item(StringTable.Text1435(), 0),
                                           Item(StringTable.Text1436(), 0),
                                           Item(StringTable.Text1437(), 1),
                                           Item(StringTable.Text003(), 0),
                                           Item(StringTable.Text1438(), 0),
                                           Item(StringTable.Text1439(), 1)
                                       });
            template.SetRepeatCount(3);
            var templates = new List<DeckTemplate> { template };
            Templates = templates;
        }

        private class DeckTemplate {
            private IList<Choice> slots;

            private IList<ChoiceAnswer> items;

            private int repeatCount;

            public IList<Choice> GetSlots() => this.slots;

            public void SetItems(IList<Choice> value) => this.slots = value;

            public IList<ChoiceAnswer> GetItems() => this.items;

            public void SetItems(IList<ChoiceAnswer> value) => this.items = value;

            public int GetRepeatCount() => this.repeatCount;

            public void SetRepeatCount(int value) => this.repeatCount = value;
        }
    }
}
