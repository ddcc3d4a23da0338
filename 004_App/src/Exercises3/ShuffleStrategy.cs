/*
 * Runs a multiple-choice quiz. The constructor shuffles the ten static questions, queues up to
 * twenty of them, and sets the target count to half the queue, rounded up. Start dequeues the next
 * question as the model and reorders its answers, or sets a null model when none remain.
 * RecordAnswers takes two flags that must not both be true. It counts the attempt, then adds to
 * the primary or secondary tally or else requeues the question, and it empties the queue once
 * either tally equals Count().
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Collections;
using System.Diagnostics;

namespace Exercises3
{
	internal class ShuffleStrategy : Core2.ResultScreenBase
	{
		private Queue<NumberWords.QuizContent> pending;
		/// <summary>
		/// Built once by the static constructor and shared by every instance. Each question has
		/// four answers, with one marked true.
		/// </summary>
		private static List<NumberWords.QuizContent> questions;
		public ShuffleStrategy()
		{
			this.pending = new Queue<NumberWords.QuizContent>();
			this.FillQueue();
		}
		public override void Start()
		{
			if (this.pending.Count > 0)
			{
				base.SetModel(this.pending.Dequeue());
				// Answers are reordered every time a question is served, a requeued one included,
				// so the true answer's position can change between showings.
				this.ShuffleAnswers();
				return;
			}
			base.SetModel((NumberWords.QuizContent)null);
		}
		public override void RecordAnswers(bool p, bool q)
		{
			// The two flags are exclusive outcomes. Passing both is rejected before any counter
			// changes.
			if (p && q)
			{
				throw new InvalidOperationException(App.Strings.StringTable.Text1440());
			}
			// The attempt is counted for every accepted call, before the outcome is sorted into
			// primary, secondary or neither.
			int num = base.Attempts();
			((NumberWords.Stopwatch<NumberWords.QuizContent>)this).SetAttempts(num + 1);
			if (p)
			{
				num = base.PrimaryCount();
				base.SetPrimaryCount(num + 1);
			}
			else
			{
				if (q)
				{
					num = base.SecondaryCount();
					base.SetSecondaryCount(num + 1);
				}
				else
				{
					// Neither flag is set, so the same question goes to the tail and is served
					// again after the others.
					this.pending.Enqueue(((NumberWords.Stopwatch<NumberWords.QuizContent>)this).Model());
				}
			}
			// Once either tally reaches Count(), the remaining questions are dropped and the next
			// Start yields a null model. For example, if Count() is 5, the fifth primary answer
			// ends the run.
			if (base.PrimaryCount() == base.Count() || base.SecondaryCount() == base.Count())
			{
				this.pending.Clear();
			}
		}
		private void FillQueue()
		{
			// Each question gets one random key, so the sort shuffles the static list.
			IEnumerable<NumberWords.QuizContent> enumerable = ShuffleStrategy.questions.OrderBy((NumberWords.QuizContent p) => StrategyFactory.Rng.NextDouble());
			// Take(20) caps the queue, but only ten questions are defined, so all ten are kept.
			// The target count is then (10 + 1) / 2 = 5 by integer division; 11 questions would
			// give 6.
			IEnumerable<NumberWords.QuizContent> enumerable2 = enumerable.Take(20);
			foreach (NumberWords.QuizContent current in enumerable2)
			{
				this.pending.Enqueue(current);
			}
			((NumberWords.Stopwatch<NumberWords.QuizContent>)this).SetTargetCount((this.pending.Count + 1) / 2);
		}
		/// <summary>
		/// Walks every position i and swaps it with a randomly chosen position anywhere in the
		/// list. This changes the served question's answer list in place.
		/// </summary>
		private void ShuffleAnswers()
		{
			int num = 0;
			for (int i = 0; i < ((NumberWords.Stopwatch<NumberWords.QuizContent>)this).Model().Content().Count; i++)
			{
				num = StrategyFactory.Rng.Next(((NumberWords.Stopwatch<NumberWords.QuizContent>)this).Model().Content().Count);
				Core.Answer value = ((NumberWords.Stopwatch<NumberWords.QuizContent>)this).Model().Content()[i];
				((NumberWords.Stopwatch<NumberWords.QuizContent>)this).Model().Content()[i] = ((NumberWords.Stopwatch<NumberWords.QuizContent>)this).Model().Content()[num];
				((NumberWords.Stopwatch<NumberWords.QuizContent>)this).Model().Content()[num] = value;
			}
		}
		/// <summary>
		/// Builds the ten questions once per type. The true answer sits at different positions in
		/// different questions, and ShuffleAnswers reorders the answers anyway when a question is
		/// served.
		/// </summary>
		static ShuffleStrategy()
		{
			List<NumberWords.QuizContent> list = new List<NumberWords.QuizContent>();
			
			list.Add(ShuffleStrategy.CreateQuestion(App.Strings.StringTable.Text1441(),
				new List<Core.Answer>
				{
					new Core.Answer(App.Strings.StringTable.Text1442(), true),
					new Core.Answer(App.Strings.StringTable.Text1443(), false),
					new Core.Answer(App.Strings.StringTable.Text1390(), false),
					new Core.Answer(App.Strings.StringTable.Text1444(), false)
				}));
			list.Add(ShuffleStrategy.CreateQuestion(App.Strings.StringTable.Text1445(),
				new List<Core.Answer>
				{
					new Core.Answer(App.Strings.StringTable.Text1446(), true),
					new Core.Answer(App.Strings.StringTable.Text1447(), false),
					new Core.Answer(App.Strings.StringTable.Text1448(), false),
					new Core.Answer(App.Strings.StringTable.Text1449(), false)
				}));
			list.Add(ShuffleStrategy.CreateQuestion(App.Strings.StringTable.Text1450(),
				new List<Core.Answer>
				{
					new Core.Answer(App.Strings.StringTable.Text1451(), false),
					new Core.Answer(App.Strings.StringTable.Text1452(), false),
					new Core.Answer(App.Strings.StringTable.Text1453(), true),
					new Core.Answer(App.Strings.StringTable.Text1454(), false)
				}));
			list.Add(ShuffleStrategy.CreateQuestion(App.Strings.StringTable.Text1455(),
				new List<Core.Answer>
				{
					new Core.Answer(App.Strings.StringTable.Text1456(), false),
					new Core.Answer(App.Strings.StringTable.Text1457(), false),
					new Core.Answer(App.Strings.StringTable.Text1458(), true),
					new Core.Answer(App.Strings.StringTable.Text1459(), false)
				}));
			list.Add(ShuffleStrategy.CreateQuestion(App.Strings.StringTable.Text1460(),
				new List<Core.Answer>
				{
					new Core.Answer(App.Strings.StringTable.Text1461(), false),
					new Core.Answer(App.Strings.StringTable.Text1462(), false),
					new Core.Answer(App.Strings.StringTable.Text1463(), true),
					new Core.Answer(App.Strings.StringTable.Text1464(), false)
				}));
			list.Add(ShuffleStrategy.CreateQuestion(App.Strings.StringTable.Text1465(),
				new List<Core.Answer>
				{
					new Core.Answer(App.Strings.StringTable.Text1466(), false),
					new Core.Answer(App.Strings.StringTable.Text1467(), false),
					new Core.Answer(App.Strings.StringTable.Text1468(), true),
					new Core.Answer(App.Strings.StringTable.Text1469(), false)
				}));
			list.Add(ShuffleStrategy.CreateQuestion(App.Strings.StringTable.Text1470(),
				new List<Core.Answer>
				{
					new Core.Answer(App.Strings.StringTable.Text1471(), false),
					new Core.Answer(App.Strings.StringTable.Text1472(), false),
					new Core.Answer(App.Strings.StringTable.Text1473(), true),
					new Core.Answer(App.Strings.StringTable.Text1474(), false)
				}));
			list.Add(ShuffleStrategy.CreateQuestion(App.Strings.StringTable.Text1475(),
				new List<Core.Answer>
				{
					new Core.Answer(App.Strings.StringTable.Text1476(), true),
					new Core.Answer(App.Strings.StringTable.Text1477(), false),
					new Core.Answer(App.Strings.StringTable.Text1478(), false),
					new Core.Answer(App.Strings.StringTable.Text1479(), false)
				}));
			list.Add(ShuffleStrategy.CreateQuestion(App.Strings.StringTable.Text1480(),
				new List<Core.Answer>
				{
					new Core.Answer(App.Strings.StringTable.Text1481(), false),
					new Core.Answer(App.Strings.StringTable.Text1482(), true),
					new Core.Answer(App.Strings.StringTable.Text1483(), false),
					new Core.Answer(App.Strings.StringTable.Text1484(), false)
				}));
			list.Add(ShuffleStrategy.CreateQuestion(App.Strings.StringTable.Text1485(),
				new List<Core.Answer>
				{
					new Core.Answer(App.Strings.StringTable.Text1486(), false),
					new Core.Answer(App.Strings.StringTable.Text1487(), true),
					new Core.Answer(App.Strings.StringTable.Text1488(), false),
					new Core.Answer(App.Strings.StringTable.Text1489(), false)
				}));
			ShuffleStrategy.questions = list;
		}
		/// <summary>
		/// Sets the question text through its ContentItem base and attaches the given answer list.
		/// </summary>
		private static NumberWords.QuizContent CreateQuestion(string content, IList<Core.Answer> answers)
		{
			NumberWords.QuizContent question = new NumberWords.QuizContent();
			((Core.ContentItem)question).Content(content);
			question.Answers(answers);
			return question;
		}
	}
}
