/*
 * Runs a placement exercise. Each instance picks one of the two static step templates at random,
 * copies its subtitle and caption onto the base question, shuffles its ten steps into a queue, and
 * sets the target count to the queue length. Start hands out the next step as the model, or null
 * once the queue is empty. SetRotation scores the current step and sends a missed one back to the
 * end of the queue, so it is asked again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core2;
using Core;

namespace Exercises3
{
	internal class ProfileStrategy : Core2.Question
	{
		/// <summary>
		/// Steps still to be shown. The queue holds references to the Placement objects in the
		/// static templates, not copies of them.
		/// </summary>
		private Queue<NumberWords.Placement> pending;
		private static List<ProfileStrategy.ProfileTemplate> templates;
		public ProfileStrategy()
		{
			this.pending = new Queue<NumberWords.Placement>();
			this.LoadTemplate();
		}
		private void LoadTemplate()
		{
			// Uses the single Random shared through StrategyFactory. With two templates, Next
			// returns 0 or 1.
			int index = StrategyFactory.Rng.Next(ProfileStrategy.templates.Count);
			ProfileStrategy.ProfileTemplate template = ProfileStrategy.templates[index];
			base.Owner = template.Title;
			base.Hint = template.Subtitle;
			base.Explanation = template.Caption;
			// Each step gets one fresh random sort key, so the order is a shuffle. The target
			// count is then fixed at the full step count, 10 for either template, and it does not
			// grow when steps are requeued.
			IEnumerable<NumberWords.Placement> enumerable = 
				from p in template.Steps
				orderby StrategyFactory.Rng.NextDouble()
				select p;
			foreach (NumberWords.Placement current in enumerable)
			{
				this.pending.Enqueue(current);
			}
			((NumberWords.Stopwatch<NumberWords.Placement>)this).SetTargetCount(this.pending.Count);
		}
		public override void Start()
		{
			// An empty queue yields a null model rather than letting Dequeue throw.
			if (this.pending.Count > 0)
			{
				base.SetModel(this.pending.Dequeue());
				return;
			}
			base.SetModel((NumberWords.Placement)null);
		}
		public override void SetRotation(bool p)
		{
			// Every call counts an attempt. A true p adds progress, and a false p puts the current
			// model back at the tail. With 10 steps and one miss, the queue serves 11 models
			// before it empties.
			int num = base.Attempts();
			base.SetAttempts(num + 1);
			if (p)
			{
				num = ((Game.CountedActivity<NumberWords.Placement>)this).Progress();
				((Game.CountedActivity<NumberWords.Placement>)this).SetProgress(num + 1);
				return;
			}
			this.pending.Enqueue(((NumberWords.Stopwatch<NumberWords.Placement>)this).Model());
		}
		/// <summary>
		/// Runs once before the first instance, so the templates exist when LoadTemplate indexes
		/// them. Both templates use the same subtitle and caption entries and differ only in their
		/// steps and layouts.
		/// </summary>
		static ProfileStrategy()
		{
			List<ProfileStrategy.ProfileTemplate> list = new List<ProfileStrategy.ProfileTemplate>();
			
			list.Add(new ProfileStrategy.ProfileTemplate
			{
				Subtitle = App.Strings.StringTable.Text1496(),
				Caption = App.Strings.StringTable.Text1497(),
				Steps = new List<NumberWords.Placement>
				{
					ProfileStrategy.CreateStep(App.Strings.StringTable.Text1498(), Layout.Wide),
					ProfileStrategy.CreateStep(App.Strings.StringTable.Text1499(), Layout.Stacked),
					ProfileStrategy.CreateStep(App.Strings.StringTable.Text1500(), Layout.Wide),
					ProfileStrategy.CreateStep(App.Strings.StringTable.Text1501(), Layout.Stacked),
					ProfileStrategy.CreateStep(App.Strings.StringTable.Text1502(), Layout.Wide),
					ProfileStrategy.CreateStep(App.Strings.StringTable.Text1503(), Layout.Stacked),
					ProfileStrategy.CreateStep(App.Strings.StringTable.Text1504(), Layout.Wide),
					ProfileStrategy.CreateStep(App.Strings.StringTable.Text1505(), Layout.Stacked),
					ProfileStrategy.CreateStep(App.Strings.StringTable.Text1506(), Layout.Wide),
					ProfileStrategy.CreateStep(App.Strings.StringTable.Text1507(), Layout.Stacked)
				}
			});
			list.Add(new ProfileStrategy.ProfileTemplate
			{
				Subtitle = App.Strings.StringTable.Text1496(),
				Caption = App.Strings.StringTable.Text1497(),
				Steps = new List<NumberWords.Placement>
				{
					ProfileStrategy.CreateStep(App.Strings.StringTable.Text1508(), Layout.Wide),
					ProfileStrategy.CreateStep(App.Strings.StringTable.Text1509(), Layout.Stacked),
					ProfileStrategy.CreateStep(App.Strings.StringTable.Text1510(), Layout.Wide),
					ProfileStrategy.CreateStep(App.Strings.StringTable.Text1511(), Layout.Stacked),
					ProfileStrategy.CreateStep(App.Strings.StringTable.Text1512(), Layout.Stacked),
					ProfileStrategy.CreateStep(App.Strings.StringTable.Text1513(), Layout.Wide),
					ProfileStrategy.CreateStep(App.Strings.StringTable.Text1514(), Layout.Stacked),
					ProfileStrategy.CreateStep(App.Strings.StringTable.Text1515(), Layout.Stacked),
					ProfileStrategy.CreateStep(App.Strings.StringTable.Text1516(), Layout.Wide),
					ProfileStrategy.CreateStep(App.Strings.StringTable.Text1517(), Layout.Wide)
				}
			});
			ProfileStrategy.templates = list;
		}
		/// <summary>
		/// Builds one step from a text and a layout. It is called only while the static templates
		/// are built.
		/// </summary>
		private static NumberWords.Placement CreateStep(string content, Layout layout)
		{
			NumberWords.Placement step = new NumberWords.Placement();
			step.Content(content);
			step.Position = layout;
			return step;
		}
		private class ProfileTemplate
		{
			public string Title { get; set; }
			public string Subtitle { get; set; }
			public string Caption { get; set; }
			public List<NumberWords.Placement> Steps { get; set; }
		}
	}
}
