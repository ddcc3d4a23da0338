/*
 * Runs a choice-group exercise built from a single static template. The constructor adds the
 * template's two choice slots to the base, passes Priority and Scale to AssignValue and
 * SetMaximum, and queues the ten tween settings in random order with the target count set to ten.
 * Start serves the queued settings one at a time as the model, then null. SetRotation counts
 * attempts and successes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core2;
using Core;
using Choice = Core2.Choice;

namespace Exercises3
{
	internal class SequenceStrategy : Core2.ChoiceGroup
	{
		private Queue<NumberWords.TweenSettings> pending;
		private static List<SequenceStrategy.SequenceTemplate> templates;
		public SequenceStrategy()
		{
			this.pending = new Queue<NumberWords.TweenSettings>();
			this.LoadTemplate();
		}
		public override void Start()
		{
			if (this.pending.Count > 0)
			{
				base.SetModel(this.pending.Dequeue());
				return;
			}
			base.SetModel((NumberWords.TweenSettings)null);
		}
		public override void SetRotation(bool p)
		{
			// Unlike ProfileStrategy, a false p does not requeue the model. The queue therefore
			// empties after ten Start calls, whatever the answers were.
			int num = base.Attempts();
			base.SetAttempts(num + 1);
			if (p)
			{
				num = ((Game.CountedActivity<NumberWords.TweenSettings>)this).Progress();
				((Game.CountedActivity<NumberWords.TweenSettings>)this).SetProgress(num + 1);
			}
		}
		private void LoadTemplate()
		{
			// Only one template exists, so Next(1) always returns 0. A template added to the
			// static list becomes eligible for selection with no other change.
			int index = StrategyFactory.Rng.Next(SequenceStrategy.templates.Count);
			SequenceStrategy.SequenceTemplate template = SequenceStrategy.templates[index];
			foreach (Choice slot in template.Slots)
			{
				base.Choices().Add(slot);
			}
			base.AssignValue(template.Priority);
			base.SetMaximum(template.Scale);
			// A random key per action shuffles the order. The target count then equals the number
			// of actions, ten.
			foreach (NumberWords.TweenSettings current in template.Actions.OrderBy((NumberWords.TweenSettings p) => StrategyFactory.Rng.NextDouble()))
			{
				this.pending.Enqueue(current);
			}
			((NumberWords.Stopwatch<NumberWords.TweenSettings>)this).SetTargetCount(this.pending.Count);
		}
		/// <summary>
		/// Builds the one template once per type, before first use. Each action passes its text,
		/// two integers, a scale and a Pose in CreateAction's argument order.
		/// </summary>
		static SequenceStrategy()
		{
			List<SequenceStrategy.SequenceTemplate> list = new List<SequenceStrategy.SequenceTemplate>();
			list.Add(new SequenceStrategy.SequenceTemplate
			{
				Slots = new List<Choice>
				{
					SequenceStrategy.CreateSlot(App.Strings.StringTable.Text1490(), 0),
					SequenceStrategy.CreateSlot(App.Strings.StringTable.Text1491(), 1)
				},
				Actions = new List<NumberWords.TweenSettings>
				{
					SequenceStrategy.CreateAction(App.Strings.StringTable.Text1433(), 1, 0, 0.5f, Pose.Sitting),
					SequenceStrategy.CreateAction(App.Strings.StringTable.Text1492(), 0, 1, 3f, Pose.Crouching),
					SequenceStrategy.CreateAction(App.Strings.StringTable.Text005(), 1, 1, 3f, Pose.Lying),
					SequenceStrategy.CreateAction(App.Strings.StringTable.Text427(), 1, 2, 3f, Pose.Sitting),
					SequenceStrategy.CreateAction(App.Strings.StringTable.Text1435(), 1, 0, 3f, Pose.Lying),
					SequenceStrategy.CreateAction(App.Strings.StringTable.Text1493(), 0, 2, 3f, Pose.Crouching),
					SequenceStrategy.CreateAction(App.Strings.StringTable.Text1494(), 0, 1, 3f, Pose.Lying),
					SequenceStrategy.CreateAction(App.Strings.StringTable.Text003(), 1, 2, 3f, Pose.Sitting),
					SequenceStrategy.CreateAction(App.Strings.StringTable.Text1495(), 0, 1, 3f, Pose.Crouching),
					SequenceStrategy.CreateAction(App.Strings.StringTable.Text1439(), 1, 0, 3f, Pose.Lying)
				},
				Priority = 3,
				Scale = 2f
			});
			SequenceStrategy.templates = list;
		}
		private static Choice CreateSlot(string text, int index)
		{
			Choice choice = new Choice();
			choice.Text = text;
			choice.Index = index;
			return choice;
		}
		/// <summary>
		/// Sets the five values through their methods in the order given. The cast reaches Content
		/// through the ContentItem type.
		/// </summary>
		private static NumberWords.TweenSettings CreateAction(string content, int duration, int delay, float scale, Pose ease)
		{
			NumberWords.TweenSettings action = new NumberWords.TweenSettings();
			((ContentItem)action).Content(content);
			action.Duration(duration);
			action.Delay(delay);
			action.Scale(scale);
			action.Ease(ease);
			return action;
		}
		private class SequenceTemplate
		{
			public IList<Choice> Slots { get; set; }
			public IList<NumberWords.TweenSettings> Actions { get; set; }
			public int Priority { get; set; }
			public float Scale { get; set; }
		}
	}
}
