/*
 * Runs a multiple-choice quiz over a fixed bank of questions, each with three or four options of
 * which exactly one is marked correct. The static constructor builds the bank once. Each instance
 * takes up to 20 questions in random order into a queue and sets that count as the target. Start
 * dequeues the next question, makes it the base model and shuffles its answers, or sets a null
 * model when the queue is empty. SetRotation counts every attempt and requeues a wrongly answered
 * question, so a run ends only after each drawn question has been answered correctly once.
 */
using App.Strings;

using System;
using System.Collections.Generic;
using System.Linq;

using Core;
using NumberWords;

namespace Exercises3 {
    internal class ShuffledDeck : QuizScreenBase {
        /// <summary>
        /// Pending questions in play order. Start removes from the head, and SetRotation appends a
        /// missed question to the tail.
        /// </summary>
        private Queue<QuizContent> remaining;

        private static readonly List<QuizContent> AllQuestions;

        public ShuffledDeck() {
            this.remaining = new Queue<QuizContent>();
            this.LoadQuestions();
        }

        public override void Start() {
            if (this.remaining.Count > 0) {
                base.SetModel(this.remaining.Dequeue());
                this.ShuffleAnswers();
            } else {
                base.SetModel((QuizContent)null);
            }
        }

        /// <summary>
        /// A correct answer raises Progress and returns before the requeue. With 12 questions and
        /// two misses, the run takes 14 attempts. Each missed question is appended and shown again
        /// later, by which point Start has reshuffled its answers.
        /// </summary>
        public override void SetRotation(bool correct) {
            var value = this.Attempts();
            this.SetAttempts(value + 1);
            if (correct) {
                value = this.Progress();
                base.SetProgress(value + 1);
                return;
            }
            this.remaining.Enqueue(base.Model());
        }

        /// <summary>
        /// Walks every position i of the model's Content() list and swaps it with a position drawn
        /// from the whole list, which may be i itself; with four options, Next(4) picks 0 to 3. It
        /// writes back through the list's indexer, and Start calls it on every showing, so a
        /// question seen again after a miss is reshuffled.
        /// </summary>
        private void ShuffleAnswers() {
            int target = 0;
            for (var i = 0; i < base.Model().Content().Count; i++) {
                target = StrategyFactory.Rng.Next(base.Model().Content().Count);
                var answer = base.Model().Content()[i];
                base.Model().Content()[i] = base.Model().Content()[target];
                base.Model().Content()[target] = answer;
            }
        }

        private void LoadQuestions() {
            this.remaining.Clear();
            // The bank holds 12 questions, so Take(20) keeps all of them and only the order
            // changes. The target count then becomes 12.
            foreach (var question in AllQuestions.OrderBy(p => StrategyFactory.Rng.NextDouble()).Take(20)) {
                this.remaining.Enqueue(question);
            }

            ((Stopwatch<QuizContent>)this).SetTargetCount(this.remaining.Count);
        }

        static ShuffledDeck() {
            // Copies the params array into a new list before passing it to Answers.
            QuizContent Question(string content, params Answer[] answers) {
                var question = new QuizContent();
                ((ContentItem)question).Content(content);
                question.Answers(new List<Answer>(answers));
                return question;
            }

            Answer Option(string text, bool isCorrect) {
                var answer = new Answer();
                answer.Text(text);
                answer.IsCorrect(isCorrect);
                return answer;
            }

            var questions = new List<QuizContent> {
                                                       Question(
                                                           StringTable.Text1377(),
                                                           Option(StringTable.Text1378(), false),
                                                           Option(StringTable.Text1379(), true),
                                                           Option(StringTable.Text1380(), false),
                                                           Option(StringTable.Text1381(), false))
                                                   };
            questions.Add(
                Question(
                    StringTable.Text1382(),
                    Option(StringTable.Text1383(), false),
                    Option(StringTable.Text1384(), true),
                    Option(StringTable.Text1385(), false),
                    Option(StringTable.Text1386(), false)));
            questions.Add(
                Question(
                    StringTable.Text1387(),
                    Option(StringTable.Text1388(), true),
                    Option(StringTable.Text1389(), false),
                    Option(StringTable.Text1390(), false),
                    Option(StringTable.Text1391(), false)));
            questions.Add(
                Question(
                    StringTable.Text1392(),
                    Option(StringTable.Text1393(), false),
                    Option(StringTable.Text1394(), true),
                    Option(StringTable.Text1395(), false),
                    Option(StringTable.Text1396(), false)));
            questions.Add(
                Question(
                    StringTable.Text1397(),
                    Option(StringTable.Text1398(), false),
                    Option(StringTable.Text1399(), true),
                    Option(StringTable.Text1400(), false),
                    Option(StringTable.Text1401(), false)));
            questions.Add(
                Question(
                    StringTable.Text1402(),
                    Option(StringTable.Text1403(), false),
                    Option(StringTable.Text1404(), true),
                    Option(StringTable.Text1405(), false),
                    Option(StringTable.Text1406(), false)));
            // Here the correct option comes last, while the other questions list it first or
            // second. The shuffle in Start varies this on screen.
            questions.Add(
                Question(
                    StringTable.Text1407(),
                    Option(StringTable.Text1408(), false),
                    Option(StringTable.Text1409(), false),
                    Option(StringTable.Text1410(), false),
                    Option(StringTable.Text1411(), true)));
            questions.Add(
                Question(
                    StringTable.Text1412(),
                    Option(StringTable.Text1413(), true),
                    Option(StringTable.Text1414(), false),
                    Option(StringTable.Text1415(), false),
                    Option(StringTable.Text1416(), false)));
            // This question and the next have three options rather than four. The next one also
            // reuses Text1380, an option of the first question.
            questions.Add(
                Question(
                    StringTable.Text1417(),
                    Option(StringTable.Text1418(), true),
                    Option(StringTable.Text1419(), false),
                    Option(StringTable.Text1420(), false)));
            questions.Add(
                Question(
                    StringTable.Text1421(),
                    Option(StringTable.Text1422(), true),
                    Option(StringTable.Text1423(), false),
                    Option(StringTable.Text1380(), false)));
            questions.Add(
                Question(
                    StringTable.Text1424(),
                    Option(StringTable.Text1425(), true),
                    Option(StringTable.Text1220(), false),
                    Option(StringTable.Text1426(), false),
                    Option(StringTable.Text1427(), false)));
            questions.Add(
                Question(
                    StringTable.Text1428(),
                    Option(StringTable.Text1429(), true),
                    Option(StringTable.Text1430(), false),
                    Option(StringTable.Text1431(), false),
                    Option(StringTable.Text1432(), false)));
            AllQuestions = questions;
        }
    }
}
