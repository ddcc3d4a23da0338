/*
 * Four abstract bases for leaf games in the theme tree. Each is built on a different screen base
 * class and reports its own Phase. All four follow one pattern: subclasses fill leafName,
 * category, the optional AdaptiveLevel range and the level limits, and implement SetValue to load
 * content for a level. Start passes the range's current level, or 0 without a range, to SetValue.
 * The answer-recording override counts attempts and successes and reports a win or loss to the
 * range. Clone keeps the parent link, so a copy stays under the same theme until it is given a new
 * parent.
 */
using Core;
using Core2;
using NumberWords;

namespace Game
{
    [System.Diagnostics.DebuggerDisplay("CoreBalloons {name}")]
    abstract class CoreBalloonSelector : QuizScreenBase, IDescribedItem, ITimedItem, INode
    {
        /// <summary>
        /// Set by subclasses. It is returned by Label and joined with category to form the INode
        /// name.
        /// </summary>
        protected string leafName;
        protected string category;
        /// <summary>
        /// Optional. When it is null, Start always asks for level 0 and answers do not change any
        /// level.
        /// </summary>
        protected AdaptiveLevel range;
        protected int minimum;
        protected int maximum;
        private INode parent;

        public abstract void SetValue(int value);

        /// <summary>
        /// HighestLevel returns the maximum and InitialLevel returns the minimum, as in every selector
        /// here and in the rotators.
        /// </summary>
        public int HighestLevel()
        {
            return maximum;
        }

        public int InitialLevel()
        {
            return minimum;
        }

        /// <summary>
        /// Balloon selectors report Active, the same kind that Configuration pairs with QuizContent
        /// items.
        /// </summary>
        public Phase Descriptor()
        {
            return Phase.Active;
        }

        public INode Parent()
        {
            return parent;
        }

        public void SetParent(INode parent)
        {
            this.parent = parent;
        }

        public string Caption()
        {
            return category;
        }

        public string Label()
        {
            return leafName;
        }

        public virtual string Title()
        {
            return category;
        }

        /// <summary>
        /// The node name joins category and leafName with a dot, for example "Add" and "Tens" give
        /// "Add.Tens".
        /// </summary>
        string INode.Name()
        {
            return category + '.' + leafName;
        }

        /// <summary>
        /// These are leaf nodes, so they have no children.
        /// </summary>
        INode[] INode.Children()
        {
            return EmptyArrayCache<INode>.Items;
        }

        /// <summary>
        /// The target count is 10, and levels run from 1 to 2 unless a subclass changes them.
        /// </summary>
        public CoreBalloonSelector()
        {
            ((Stopwatch<QuizContent>)this).SetTargetCount(10);
            minimum = 1;
            maximum = 2;
        }

        public override void Start()
        {
            SetValue(range != null ? range.GetLevel() : 0);
        }

        /// <summary>
        /// The copy gets the same parent as the original; MasterTheme.Clone then points it at the
        /// new theme.
        /// </summary>
        public override ITimedItem Clone()
        {
            CoreBalloonSelector copy = (CoreBalloonSelector)base.Clone();
            copy.SetParent(Parent());
            return copy;
        }

        /// <summary>
        /// Every answer adds an attempt. An advancing answer also adds progress and records a win
        /// on the range, and any other answer records a loss. Without a range, only the counters
        /// change.
        /// </summary>
        public override void SetRotation(bool advance)
        {
            int steps = Attempts();
            SetAttempts(steps + 1);

            if (advance)
            {
                steps = base.Progress();
                SetProgress(steps + 1);

                if (range != null)
                {
                    range.RecordWin();
                    return;
                }
            }
            else if (range != null)
            {
                range.RecordLoss();
            }
        }
    }

    [System.Diagnostics.DebuggerDisplay("CoreBaskets {name}")]
    abstract class CoreBasketSelector : ChoiceQuizBase, IDescribedItem, ITimedItem, INode
    {
        protected string leafName;
        protected string category;
        protected AdaptiveLevel range;
        protected int minimum;
        protected int maximum;
        private INode parent;

        public abstract void SetValue(int value);

        public int HighestLevel()
        {
            return maximum;
        }

        public int InitialLevel()
        {
            return minimum;
        }

        public Phase Descriptor()
        {
            // Basket selectors report Exited, the kind that Configuration pairs with ChoiceAnswer
            // items.
            return Phase.Exited;
        }

        public INode Parent()
        {
            return parent;
        }

        public void SetParent(INode parent)
        {
            this.parent = parent;
        }

        public string Caption()
        {
            return category;
        }

        public string Label()
        {
            return leafName;
        }

        public virtual string Title()
        {
            return category;
        }

        string INode.Name()
        {
            return category + '.' + leafName;
        }

        INode[] INode.Children()
        {
            return EmptyArrayCache<INode>.Items;
        }

        /// <summary>
        /// The target count is 20, levels run from 1 to 2, and the correct index is set to 7 at
        /// construction.
        /// </summary>
        public CoreBasketSelector()
        {
            ((Stopwatch<ChoiceAnswer>)this).SetTargetCount(20);
            minimum = 1;
            maximum = 2;
            SetCorrectIndex(7);
        }

        public override void Start()
        {
            SetValue(range != null ? range.GetLevel() : 0);
        }

        public override ITimedItem Clone()
        {
            CoreBasketSelector copy = (CoreBasketSelector)base.Clone();
            copy.SetParent(Parent());
            return copy;
        }

        public override void SetRotation(bool advance)
        {
            int steps = Attempts();
            SetAttempts(steps + 1);

            if (advance)
            {
                // The same counting as the balloon selector: an attempt every time, progress and a
                // win on advance, a loss otherwise.
                steps = base.Progress();
                ((CountedActivity<ChoiceAnswer>)this).SetProgress(steps + 1);

                if (range != null)
                {
                    range.RecordWin();
                    return;
                }
            }
            else if (range != null)
            {
                range.RecordLoss();
            }
        }
    }

    abstract class CoreNestedSelector : ActionPicker, IDescribedItem, ITimedItem, INode
    {
        protected string leafName;
        protected string category;
        protected AdaptiveLevel range;
        protected int minimum;
        protected int maximum;
        private INode parent;

        public abstract void SetValue(int value);

        public int HighestLevel()
        {
            return maximum;
        }

        public int InitialLevel()
        {
            return minimum;
        }

        public Phase Descriptor()
        {
            // Nested selectors report Completed, a kind for which a configuration carries no
            // payload.
            return Phase.Completed;
        }

        public INode Parent()
        {
            return parent;
        }

        public void SetParent(INode parent)
        {
            this.parent = parent;
        }

        public string Caption()
        {
            return category;
        }

        public string Label()
        {
            return leafName;
        }

        public virtual string Title()
        {
            return category;
        }

        string INode.Name()
        {
            return category + '.' + leafName;
        }

        INode[] INode.Children()
        {
            return EmptyArrayCache<INode>.Items;
        }

        /// <summary>
        /// The target count comes from RandomUtil.DefaultSize when it has a value and is 20
        /// otherwise. Levels run from 0 to 2.
        /// </summary>
        public CoreNestedSelector()
        {
            ((Stopwatch<ActionContent>)this).SetTargetCount(RandomUtil.DefaultSize ?? 20);
            minimum = 0;
            maximum = 2;
        }

        public override void Start()
        {
            SetValue(range != null ? range.GetLevel() : 0);
        }

        public override ITimedItem Clone()
        {
            CoreNestedSelector copy = (CoreNestedSelector)base.Clone();
            copy.SetParent(Parent());
            return copy;
        }

        /// <summary>
        /// Each call adds one attempt, and first and second are counted separately, so both can
        /// count in one call. Any success is a win for the range: (true, false) and (false, true)
        /// both record a win, and only (false, false) records a loss.
        /// </summary>
        public override void RecordAnswers(bool first, bool second)
        {
            int steps = Attempts();
            ((Stopwatch<ActionContent>)this).SetAttempts(steps + 1);

            if (first)
            {
                steps = ((TimedActivity<ActionContent>)this).PrimaryCount();
                ((TimedActivity<ActionContent>)this).SetPrimaryCount(steps + 1);
            }

            if (second)
            {
                steps = base.SecondaryCount();
                SetSecondaryCount(steps + 1);
            }

            if (range != null)
            {
                if (first || second)
                {
                    range.RecordWin();
                    return;
                }

                range.RecordLoss();
            }
        }
    }

    abstract class CoreGridSelector : ResultScreenBase, IDescribedItem, ITimedItem, INode
    {
        protected string leafName;
        protected string category;
        protected AdaptiveLevel range;
        protected int minimum;
        protected int maximum;
        private INode parent;

        public abstract void SetValue(int value);

        public int HighestLevel()
        {
            return maximum;
        }

        public int InitialLevel()
        {
            return minimum;
        }

        /// <summary>
        /// Grid selectors report Paused, a kind for which Configuration.ReadPayload has no case.
        /// </summary>
        public Phase Descriptor()
        {
            return Phase.Paused;
        }

        public INode Parent()
        {
            return parent;
        }

        public void SetParent(INode parent)
        {
            this.parent = parent;
        }

        public string Caption()
        {
            return category;
        }

        public string Label()
        {
            return leafName;
        }

        public virtual string Title()
        {
            return category;
        }

        string INode.Name()
        {
            return category + '.' + leafName;
        }

        INode[] INode.Children()
        {
            return EmptyArrayCache<INode>.Items;
        }

        /// <summary>
        /// The target count is 10, and levels run from 0 to 2.
        /// </summary>
        public CoreGridSelector()
        {
            ((Stopwatch<QuizContent>)this).SetTargetCount(10);
            minimum = 0;
            maximum = 2;
        }

        public override void Start()
        {
            SetValue(range != null ? range.GetLevel() : 0);
        }

        public override ITimedItem Clone()
        {
            CoreGridSelector copy = (CoreGridSelector)base.Clone();
            copy.SetParent(Parent());
            return copy;
        }

        /// <summary>
        /// Counts answers the same way as CoreNestedSelector.RecordAnswers: either success is a
        /// win, and only two failures record a loss.
        /// </summary>
        public override void RecordAnswers(bool first, bool second)
        {
            int steps = Attempts();
            ((Stopwatch<QuizContent>)this).SetAttempts(steps + 1);

            if (first)
            {
                steps = PrimaryCount();
                SetPrimaryCount(steps + 1);
            }

            if (second)
            {
                steps = base.SecondaryCount();
                SetSecondaryCount(steps + 1);
            }

            if (range != null)
            {
                if (first || second)
                {
                    range.RecordWin();
                    return;
                }

                range.RecordLoss();
            }
        }
    }
}
