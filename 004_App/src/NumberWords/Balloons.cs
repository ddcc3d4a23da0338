/*
 * Rotators that serve content items from a loaded Configuration. ListRotator serves Exited
 * configurations with choices, SequentialRotator serves Active ones without bounds, and
 * RangeRotator serves Active ones with bounds. Each keeps a position in a group's item list and
 * steps through it on every Start, wrapping at the end. The level-driven rotators ask
 * AdaptiveLevel for a group id and restart at the first item whenever the group changes. Answer
 * outcomes raise the attempt and progress counters and, when bounds are on, feed wins and losses
 * back to the level.
 */
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using Core;
using Core2;
using NumberWords;
using Choice = Core.Choice;

namespace NumberWords
{
    abstract class RotationBase : QuizScreenBase
    {
        protected readonly Configuration configuration;
        protected int index;

        public RotationBase(Configuration configuration)
        {
            Assert.AssertNotNull(configuration, StringTable.Text423());
            // Only Active configurations are accepted. The target count is effectively unlimited,
            // and index starts at -1 so the first increment gives item 0.
            Assert.AssertEqual<Phase>(configuration.Descriptor.Kind, Phase.Active, StringTable.Text448());

            this.configuration = configuration;
            ((Stopwatch<QuizContent>)this).SetTargetCount(int.MaxValue);
            index = -1;
        }
    }

    class ListRotator : ChoiceQuizBase, ICounter
    {
        private readonly Configuration configuration;
        private readonly int maxLevel;
        private readonly int startLevel;
        private readonly AdaptiveLevel level;
        private int index;
        private int lastGroup;

        public int HighestLevel()
        {
            return maxLevel;
        }

        public int InitialLevel()
        {
            return startLevel;
        }

        public ListRotator(Configuration configuration)
        {
            Assert.AssertNotNull(configuration, StringTable.Text641());
            Assert.AssertTrue(configuration.Descriptor.Kind == Phase.Exited, StringTable.Text382());
            // The payload must be the choice list that ReadChoices produced. It is used as the
            // choices for every item.
            Assert.AssertTrue(configuration.Descriptor.Payload is IList<Choice>, StringTable.Text642());

            ((Stopwatch<ChoiceAnswer>)this).SetTargetCount(int.MaxValue);
            SetCorrectIndex(5);
            SetChoices((IList<Choice>)configuration.Descriptor.Payload);

            this.configuration = configuration;
            index = -1;
            lastGroup = -1;

            if (configuration.Descriptor.Bounds.Enabled)
            {
                // Levels are shifted to start at 0: minimum 2, maximum 6 and current 3 give
                // maxLevel 4 and startLevel 1. Without bounds, both stay 0 and level stays null.
                maxLevel = configuration.Descriptor.Bounds.Maximum - configuration.Descriptor.Bounds.Minimum;
                startLevel = configuration.Descriptor.Bounds.Current - configuration.Descriptor.Bounds.Minimum;
                level = new AdaptiveLevel(maxLevel, startLevel);
            }

            // Every group's items are shuffled once, in place in the configuration's own lists, so
            // the order is random but then fixed.
            for (int i = 0; i < configuration.Groups.Count; i++)
            {
                RandomUtil.Shuffle<ContentItem>(configuration.Groups[i].Items);
            }
        }

        public override void Start()
        {
            if (configuration.Descriptor.Bounds.Enabled)
            {
                SetValue(level.GetLevel());
                return;
            }

            SetValue(startLevel);
        }

        public override void SetRotation(bool advance)
        {
            int steps = Attempts();
            SetAttempts(steps + 1);

            if (advance)
            {
                steps = base.Progress();
                ((Game.CountedActivity<ChoiceAnswer>)this).SetProgress(steps + 1);
            }

            if (configuration.Descriptor.Bounds.Enabled)
            {
                if (advance)
                {
                    level.RecordWin();
                    return;
                }

                level.RecordLoss();
            }
        }

        public void SetValue(int value)
        {
            // SingleOrDefault relies on the unique ids that Load enforces. An unknown id leaves
            // the current model unchanged.
            Group group = configuration.Groups.Where(g => g.GroupId == value).SingleOrDefault();

            if (group != null)
            {
                // Trace: starting at index -1, SetValue(2) gives item 0 and a second SetValue(2)
                // gives item 1. After the last item it wraps to 0, and switching to another group
                // always restarts at 0.
                index++;
                if (lastGroup != value || index >= group.Items.Count)
                {
                    index = 0;
                }

                lastGroup = value;
                SetModel((ChoiceAnswer)group.Items[index]);
            }
        }
    }
}

namespace Game
{
    class SequentialRotator : RotationBase
    {
        public SequentialRotator(Configuration configuration) : base(configuration)
        {
            // This rotator requires bounds to be off.
            Assert.AssertFalse(this.configuration.Descriptor.Bounds.Enabled, StringTable.Text1560());
        }

        public override void Start()
        {
            // Only the first group is used. Its items are shown in order, looping back to the
            // first after the last, and each item's answers are reshuffled every time it is shown.
            Group group = configuration.Groups[0];

            index++;
            if (index >= group.Items.Count)
            {
                index = 0;
            }

            QuizContent content = (QuizContent)group.Items[index];
            RandomUtil.Shuffle<Answer>(content.Content());
            SetModel(content);
        }

        /// <summary>
        /// No level is kept, so only the counters change.
        /// </summary>
        public override void SetRotation(bool advance)
        {
            int steps = Attempts();
            SetAttempts(steps + 1);

            if (advance)
            {
                steps = Progress();
                SetProgress(steps + 1);
            }
        }
    }

    class RangeRotator : RotationBase, ICounter
    {
        private readonly AdaptiveLevel level;
        private int lastTarget;

        public RangeRotator(Configuration configuration) : base(configuration)
        {
            Assert.AssertTrue(configuration.Descriptor.Bounds.Enabled, StringTable.Text382());

            // The bounds are not shifted by Minimum: levels go up to Bounds.Maximum, start at
            // Bounds.Current, and are used directly as the group id.
            level = new AdaptiveLevel(configuration.Descriptor.Bounds.Maximum, configuration.Descriptor.Bounds.Current);
            lastTarget = -1;
        }

        public int HighestLevel()
        {
            return configuration.Descriptor.Bounds.Maximum;
        }

        public int InitialLevel()
        {
            return configuration.Descriptor.Bounds.Current;
        }

        public override void Start()
        {
            SetValue(level.GetLevel());
        }

        public override void SetRotation(bool advance)
        {
            int steps = Attempts();
            SetAttempts(steps + 1);

            if (advance)
            {
                steps = base.Progress();
                SetProgress(steps + 1);
                level.RecordWin();
                return;
            }

            level.RecordLoss();
        }

        public void SetValue(int value)
        {
            Group group = configuration.Groups.Where(g => g.GroupId == value).SingleOrDefault();

            if (group != null)
            {
                index++;
                if (lastTarget != value || index >= group.Items.Count)
                {
                    index = 0;
                }

                lastTarget = value;

                QuizContent content = (QuizContent)group.Items[index];
                // Answers are reshuffled each time an item is shown, so the correct answer moves.
                RandomUtil.Shuffle<Answer>(content.Content());
                SetModel(content);
            }
        }
    }
}
