/*
 * Runs a two-way sorting exercise in which the player files each shuffled item under one of two
 * actions. Initialize picks a template, hands its two action slots to the base class, queues its
 * items randomly and sets the target to half the items rounded up. Start shows the next queued
 * item, or null when none remain. RecordAnswers counts the attempt, then either credits the
 * primary or secondary count or sends an unanswered item back to the end of the queue. Once either
 * count reaches Count(), the queue is emptied, so the following Start ends the run.
 */
using App.Strings;

using System;
using System.Collections.Generic;
using System.Linq;

using Core2;
using Game;
using NumberWords;

namespace Exercises3 {
    internal class PairedDeck : ActionPicker {
        private Queue<ActionContent> remaining;

        /// <summary>
        /// Built once by the static constructor and shared by all instances. It holds a single
        /// template, so every deck is built from it.
        /// </summary>
        private static List<PairedTemplate> Templates;

        public PairedDeck() {
            this.Initialize();
        }

        /// <summary>
        /// The target is (count + 1) / 2 in integer arithmetic, which is half the items rounded up.
        /// The ten items here give 11 / 2 = 5, and nine items would also give 5.
        /// </summary>
        private void Initialize() {
            this.remaining = new Queue<ActionContent>();
            var index = StrategyFactory.Rng.Next(Templates.Count);
            var template = Templates[index];
            this.SetItems(template.GetPairSlots());
            foreach (var item in template.GetPairItems().OrderBy(s => StrategyFactory.Rng.NextDouble())) {
                this.remaining.Enqueue(item);
            }

            ((Stopwatch<ActionContent>)this).SetTargetCount((this.remaining.Count + 1) / 2);
        }

        public override void Start() {
            if (this.remaining.Count > 0) {
                base.SetModel(this.remaining.Dequeue());
            } else {
                base.SetModel((ActionContent)null);
            }
        }

        /// <summary>
        /// Both flags true is rejected with an exception before any count changes. If neither flag
        /// is set, the current model goes back to the end of the queue to be shown again. With
        /// first or second set, it is not requeued.
        /// </summary>
        public override void RecordAnswers(bool first, bool second) {
            if (first & second) {
                throw new InvalidOperationException(StringTable.Text1440());
            }

            var value = this.Attempts();
            ((Stopwatch<ActionContent>)this).SetAttempts(value + 1);
            if (first) {
                value = ((TimedActivity<ActionContent>)this).PrimaryCount();
                ((TimedActivity<ActionContent>)this).SetPrimaryCount(value + 1);
            } else if (second) {
                value = this.SecondaryCount();
                this.SetSecondaryCount(value + 1);
            } else {
                this.remaining.Enqueue(((Stopwatch<ActionContent>)this).Model());
            }

            // Clearing here cuts the run short: the next Start finds the queue empty and sets a
            // null model even if items were left.
            if (((TimedActivity<ActionContent>)this).PrimaryCount() == this.Count() || this.SecondaryCount() == this.Count()) {
                this.remaining.Clear();
            }
        }

        static PairedDeck() {
            ActionItem Slot(Pattern action, string text) {
                var slot = new ActionItem();
                slot.Action(action);
                slot.Text(text);
                return slot;
            }

            ActionContent Item(string content, Pattern action) {
                var item = new ActionContent();
                item.Content(content);
                item.Action(action);
                return item;
            }

            var template = new PairedTemplate();
            template.SetPairItems(
                new List<ActionItem> {
                                         Slot(Pattern.Second, StringTable.Text1316()),
                                         Slot(Pattern.Third, StringTable.Text1317())
                                     });
            // These are the same ten strings as in the grouped deck, split five to Pattern.Second
            // and five to Pattern.Third, matching the two slots.
            template.SetPairItems(
                new List<ActionContent> {
                                            Item(StringTable.Text1433(), Pattern.Second),
                                            Item(StringTable.Text1436(), Pattern.Second),
                                            Item(StringTable.Text1434(), Pattern.Third),
                                            Item(StringTable.Text1435(), Pattern.Second),
                                            Item(StringTable.Text005(), Pattern.Third),
                                            Item(StringTable.Text427(), Pattern.Third),
                                            Item(StringTable.Text1437(), Pattern.Third),
                                            Item(StringTable.Text003(), Pattern.Second),
                                            Item(StringTable.Text1439(), Pattern.Third),
                                            Item(StringTable.Text1438(), Pattern.Second)
                                        });
            var templates = new List<PairedTemplate> { template };
            Templates = templates;
        }

        private class PairedTemplate {
            private IList<ActionItem> slots;

            private IList<ActionContent> items;

            public IList<ActionItem> GetPairSlots() => this.slots;

            public void SetPairItems(IList<ActionItem> value) => this.slots = value;

            public IList<ActionContent> GetPairItems() => this.items;

            public void SetPairItems(IList<ActionContent> value) => this.items = value;
        }
    }
}
