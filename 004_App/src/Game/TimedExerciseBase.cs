namespace Game {
    using Core;

    using Core2;
    using NumberWords;

    /// <summary>
    /// Base class for an exercise whose questions have a time limit.
    /// </summary>
    internal abstract class TimedExerciseBase : Question, IDescribedItem, ITimedItem, INode {
        /// <summary>
        /// Identifier text joined with Category to form the level key.
        /// </summary>
        protected string Title4;
        protected string Category;
        protected int Tier;
        protected int Stage;
        private INode parent;
        protected AdaptiveLevel Pacer;

        public int HighestLevel() {
            return this.Stage;
        }

        public int InitialLevel() {
            return this.Tier;
        }

        public Core.Phase Descriptor() {
            // Unlike ExerciseBase, which reports Resumed, timed exercises report Failed as their
            // descriptor.
            return Core.Phase.Failed;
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
            return this.Title4;
        }

        public virtual string Title() {
            return this.Category;
        }

        /// <summary>
        /// <para>Gets an indentifier for a level.</para>
        /// </summary>
        /// <returns>The indentifier for a level.</returns>
        string INode.Name() {
            // The key is Category, a dot, then Title4; equal pairs give equal keys.
            return Category + "." + Title4;
        }

        INode[] INode.Children() {
            // Timed exercises are leaves and always report no children.
            return EmptyArrayCache<INode>.Items;
        }

        public TimedExerciseBase() {
            ((Stopwatch<Placement>)this).SetTargetCount(16);
            this.Tier = 1;
            this.Stage = 2;
        }
        /// <summary>
        /// Generates the next question.
        /// </summary>
        public override void Start() {
            // With no Pacer every round is built at level 0.
            this.SetValue((this.Pacer != null ? this.Pacer.GetLevel() : 0));
        }
        /// <summary>
        /// Configure the specific round.
        /// </summary>
        /// <param name="level">The difficulty.</param>
        public abstract void SetValue(int level);

        /// <summary>
        /// Gets the time limit for a question at the given level.
        /// </summary>
        /// <param name="level">The level.</param>
        /// <returns>A <see cref="System.TimeSpan"/> object indicating how much time can a user spend on a question.</returns>
        protected static System.TimeSpan Model(int level) {
            // Higher levels get shorter limits; any level outside 0 to 2 gets the medium limit.
            switch (level) {
            case 0:
                return Question.LongLimit;
            case 1:
                return Question.MediumLimit;
            case 2:
                return Question.ShortLimit;
            default:
                return Question.MediumLimit;
            }
        }
        /// <summary>
        /// Makes a duplicated instance of the current instance.
        /// </summary>
        /// <returns>A duplicated instance of the current instance.</returns>
        public override ITimedItem Clone() {
            TimedExerciseBase copy = (TimedExerciseBase)base.Clone();
            // The parent link is copied to the clone explicitly after base.Clone.
            copy.SetParent(this.Parent());
            return copy;
        }
        /// <inheritdoc/>
        public override void SetRotation(bool won) {
            // Base bookkeeping runs first; the Pacer is then told of the outcome only if one is
            // set.
            base.SetRotation(won);
            if (this.Pacer != null) {
                if (won) {
                    this.Pacer.RecordWin();
                }
                else {
                    this.Pacer.RecordLoss();
                }
            }
        }
    }
}
