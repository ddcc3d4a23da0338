/*
 * Builds number-sequence questions in which one term is hidden and the player picks it from
 * shuffled options. Start passes the difficulty level to SetValue, which calls one of three
 * generators directly, without a retry helper. Each generator redraws until its sequence differs
 * from the last one it produced, which is kept in its own slot of previousSequences. It then
 * renders the sequence with a gap and calls AddOptions. SetRotation counts attempts, adds progress
 * only on a correct answer and reports the outcome to difficulty.
 */
using System;

namespace Exercises3
{
    internal class MultiDigitPuzzle : Core.QuizScreenBase, Core2.ICounter
    {
        /// <summary>
        /// Upper bound for distractor values in AddOptions.
        /// </summary>
        private const int MaxValue = 100;
        private Core2.AdaptiveLevel difficulty;
        /// <summary>
        /// Holds the last sequence of each generator: slot 0 for easy, 1 for medium and 2 for hard.
        /// The slots start out null.
        /// </summary>
        private int[][] previousSequences;
        public MultiDigitPuzzle()
        {
            ((NumberWords.Stopwatch<NumberWords.QuizContent>)this).SetTargetCount(10);
            // Same start level and Maximum as the HighestLevel and InitialLevel properties.
            this.difficulty = new Core2.AdaptiveLevel(2, 1);
            this.previousSequences = new int[3][];
        }
        public int HighestLevel()
        {
            return 2;
        }
        public int InitialLevel()
        {
            return 1;
        }
        public override void Start()
        {
            this.SetValue(this.difficulty.GetLevel());
        }
        public void SetValue(int mode)
        {
            if (mode == 0)
            {
                this.SetModel(this.CreateEasyQuestion());
                return;
            }
            if (mode == 1)
            {
                this.SetModel(this.CreateMediumQuestion());
                return;
            }
            this.SetModel(this.CreateHardQuestion());
        }
        public override void SetRotation(bool correct)
        {
            int count = this.Attempts();
            this.SetAttempts(count + 1);
            if (correct)
            {
                count = base.Progress();
                this.SetProgress(count + 1);
                this.difficulty.RecordWin();
                return;
            }
            this.difficulty.RecordLoss();
        }
        private NumberWords.QuizContent CreateEasyQuestion()
        {
            NumberWords.QuizContent content = new NumberWords.QuizContent();
            int[] quotients;
            do
            {
                // The arguments never change, so only the equality check with the previous easy
                // sequence keeps consecutive easy questions apart.
                quotients = Core2.RandomUtil.RandomSequence(10, 99, 4, 6, 1, true);
            }
            while (Core2.RandomUtil.ArraysEqual<int>(this.previousSequences[0], quotients));
            this.previousSequences[0] = quotients;
            // Next(0, Length) can pick any index, so the gap can be the first or the last term.
            int gapIndex = Core2.RandomUtil.GetRandom().Next(0, quotients.Length);
            ((Core.ContentItem)content).Content(Core2.RandomUtil.SequenceToString(quotients, gapIndex, App.Strings.StringTable.SequenceGapText(), App.Strings.StringTable.SequenceSeparator()));
            // Used as the answer count for AddOptions: Next(3, 5) gives 3 or 4 answers.
            int level = Core2.RandomUtil.GetRandom().Next(3, 5);
            this.AddOptions(content, level, new int[]{
                quotients[gapIndex]
            });
            return content;
        }
        private NumberWords.QuizContent CreateMediumQuestion()
        {
            NumberWords.QuizContent content = new NumberWords.QuizContent();
            int level;
            bool ascending;
            int step;
            int[] quotients;
            do
            {
                // level (3 to 5) is the answer count, step is 2 or 3 and the direction is random.
                // All three are redrawn together with the sequence on a repeat.
                level = Core2.RandomUtil.GetRandom().Next(3, 6);
                ascending = Core2.RandomUtil.NextBool();
                step = Core2.RandomUtil.GetRandom().Next(2, 4);
                quotients = Core2.RandomUtil.RandomSequence(10, 99, 5, 7, step, ascending);
            }
            while (Core2.RandomUtil.ArraysEqual<int>(this.previousSequences[1], quotients));
            this.previousSequences[1] = quotients;
            int gapIndex = Core2.RandomUtil.GetRandom().Next(0, quotients.Length);
            ((Core.ContentItem)content).Content(Core2.RandomUtil.SequenceToString(quotients, gapIndex, App.Strings.StringTable.SequenceGapText(), App.Strings.StringTable.SequenceSeparator()));
            this.AddOptions(content, level, new int[]{
                quotients[gapIndex]
            });
            return content;
        }
        private NumberWords.QuizContent CreateHardQuestion()
        {
            NumberWords.QuizContent content = new NumberWords.QuizContent();
            int level;
            bool ascending;
            int[] quotients;
            do
            {
                // Here level (4 to 9) goes to RandomSequence in the position the medium generator
                // uses for step, while the answer count is fixed at 5.
                level = Core2.RandomUtil.GetRandom().Next(4, 10);
                ascending = Core2.RandomUtil.NextBool();
                quotients = Core2.RandomUtil.RandomSequence(10, 99, 5, 7, level, ascending);
            }
            while (Core2.RandomUtil.ArraysEqual<int>(this.previousSequences[2], quotients));
            this.previousSequences[2] = quotients;
            int gapIndex = Core2.RandomUtil.GetRandom().Next(0, quotients.Length);
            ((Core.ContentItem)content).Content(Core2.RandomUtil.SequenceToString(quotients, gapIndex, App.Strings.StringTable.SequenceGapText(), App.Strings.StringTable.SequenceSeparator()));
            this.AddOptions(content, 5, new int[]{
                quotients[gapIndex]
            });
            return content;
        }
        /// <summary>
        /// count must be at least correctNumbers.Length, since the correct numbers are copied into
        /// the first slots. The remaining slots get distinct distractors from 5 below to 4 above a
        /// randomly chosen correct number, kept within 0 to MaxValue by redrawing. For a gap value
        /// of 47 and count 3, the options could be 47, 44 and 50 before shuffling.
        /// </summary>
        private void AddOptions(NumberWords.QuizContent content, int count, params int[] correctNumbers)
        {
            content.Content().Clear();
            int[] options = new int[count];
            for (int i = 0; i < correctNumbers.Length; i++)
            {
                options[i] = correctNumbers[i];
            }
            for (int j = correctNumbers.Length; j < count; j++)
            {
                int baseNumber = Core2.RandomUtil.RandomItem<int>(correctNumbers);
                int offset;
                int candidate;
                do
                {
                    offset = Core2.RandomUtil.GetRandom().Next(-5, 5);
                    candidate = baseNumber + offset;
                }
                while (candidate < 0 || candidate > MaxValue || Array.IndexOf<int>(options, candidate, 0, j) != -1);
                options[j] = candidate;
            }
            // Shuffling moves the correct answer away from its fixed first slot.
            Core2.RandomUtil.Shuffle<int>(options);
            for (int k = 0; k < options.Length; k++)
            {
                int option = options[k];
                // An answer is marked correct when its value appears in correctNumbers.
                content.Content().Add(new Core.Answer(option.ToString(), !(Array.IndexOf<int>(correctNumbers, option) == -1)));
            }
        }
    }
}
