namespace Game {
    using Core;

    using Core2;
    using NumberWords;

    /// <summary>
    /// Base class for an exercise whose questions are chosen from a group of answers.
    /// </summary>
    internal abstract class ExerciseBase : ChoiceGroup, IDescribedItem, ITimedItem, INode {
        /// <summary>
        /// Identifier text used with Category to build the level key returned by INode.Name.
        /// </summary>
        protected string Title2;
        protected string Category;
        protected int Tier;
        protected int Stage;
        /// <summary>
        /// A value indicating whether the next weight is the first one asked for.
        /// </summary>
        protected bool FirstRun;
        protected WeightedSelector Pool;
        protected ShuffledCycle<Pose> Deck;
        private INode parent;
        protected AdaptiveLevel Pacer;

        /// <summary>
        /// Reports Stage as the current value and Tier as the maximum, so a fresh exercise reads 2
        /// of 1 until a subclass changes them.
        /// </summary>
        public int HighestLevel() {
            return this.Stage;
        }

        public int InitialLevel() {
            return this.Tier;
        }

        public Core.Phase Descriptor() {
            return Core.Phase.Resumed;
        }

        public INode Parent() {
            return this.parent;
        }

        public void SetParent(INode value) {
            this.parent = value;
        }

        public string Caption() {
            return this.Category;
        }

        public string Label() {
            return this.Title2;
        }

        public virtual string Title() {
            return this.Category;
        }

        /// <summary>
        /// <para>Gets an indentifier for a level.</para>
        /// </summary>
        /// <returns>The indentifier for a level.</returns>
        string INode.Name() {
            // The key is Category and Title2 joined by a dot, so two exercises with the same pair
            // produce the same key.
            return Category + "." + Title2;
        }

        INode[] INode.Children() {
            // An exercise is a leaf node and always reports an empty child list.
            return EmptyArrayCache<INode>.Items;
        }

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ExerciseBase"/> class.
        /// </summary>
        public ExerciseBase() {
            ((Stopwatch<TweenSettings>)this).SetTargetCount(RandomUtil.DefaultSize ?? 20);
            this.Tier = 1;
            this.Stage = 2;
            // Both ComputeWeight and ComputeBonus consume this flag, so whichever runs first
            // returns 0.5 and the other falls back to its level table.
            this.FirstRun = true;
            base.AssignValue(3);
            this.Pool = new WeightedSelector(3);
            // The deck starts with a single default Pose, so Deck.Next yields that value until it
            // is replaced.
            this.Deck = new ShuffledCycle<Pose>(new Pose[1]);
        }
        #endregion

        /// <summary>
        /// Generates the next question.
        /// </summary>
        public override void Start() {
            // Without a Pacer the round is always set up at level 0.
            this.SetValue((this.Pacer != null ? this.Pacer.GetLevel() : 0));
        }
        /// <summary>
        /// Configure the specific round.
        /// </summary>
        /// <param name="level">The difficulty.</param>
        public abstract void SetValue(int level);

        /// <summary>
        /// Makes a duplicated instance of the current instance.
        /// </summary>
        /// <returns>A duplicated instance of the current instance.</returns>
        public override ITimedItem Clone() {
            // The parent link is copied onto the clone explicitly after base.Clone.
            ExerciseBase copy = (ExerciseBase)base.Clone();
            copy.SetParent(this.Parent());
            return copy;
        }

        /// <inheritdoc/>
        public override void SetRotation(bool won) {
            // The attempt count rises on every answer, won or lost, before the win count is
            // touched.
            base.SetAttempts(base.Attempts() + 1);
            if (won) {
                ((CountedActivity<TweenSettings>)this).SetProgress(((CountedActivity<TweenSettings>)this).Progress() + 1);
                if (this.Pacer != null) {
                    this.Pacer.RecordWin();
                }
                // Returning here keeps a win from also being recorded as a loss.
                return;
            }
            if (this.Pacer != null) {
                this.Pacer.RecordLoss();
            }
        }
        /// <summary>
        /// Level 2 yields 3.0; levels 0, 1 and any other level yield 4.0.
        /// </summary>
        protected static float Model(int level) {
            switch (level) {
            case 0:
                return 4.0f;
            case 1:
                return 4.0f;
            case 2:
                return 3.0f;
            default:
                return 4.0f;
            }
        }
        /// <summary>
        /// Values fall as the level rises: 6, 5, 4, with 5 for any level outside 0 to 2.
        /// </summary>
        protected static float StepCount(int level) {
            switch (level) {
            case 0:
                return 6.0f;
            case 1:
                return 5.0f;
            case 2:
                return 4.0f;
            default:
                return 5.0f;
            }
        }
        /// <summary>
        /// The first call after construction returns 0.5 whatever the level; later calls use the
        /// table, with 7 for levels outside 0 to 2.
        /// </summary>
        protected float ComputeWeight(int level) {
            if (this.FirstRun) {
                this.FirstRun = false;
                return 0.5f;
            }
            switch (level) {
            case 0:
                return 10.0f;
            case 1:
                return 7.0f;
            case 2:
                return 6.0f;
            default:
                return 7.0f;
            }
        }
        /// <summary>
        /// Shares FirstRun with ComputeWeight, so only the first of the two calls gets 0.5.
        /// </summary>
        protected float ComputeBonus(int level) {
            if (this.FirstRun) {
                this.FirstRun = false;
                return 0.5f;
            }
            switch (level) {
            case 0:
                return 12.0f;
            case 1:
                return 10.0f;
            case 2:
                return 7.0f;
            default:
                return 10.0f;
            }
        }
    }
}
