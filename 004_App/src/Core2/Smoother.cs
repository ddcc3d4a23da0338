namespace Core2
{
    /// <summary>
    /// Exponential moving average of a value: the first sample after a reset is taken as it is,
    /// each later one moves Value towards it by the factor.
    /// </summary>
    public class Smoother
    {
        private readonly float factor;
        private bool hasValue;

        public Smoother(float factor)
        {
            this.factor = factor;
        }

        public float Value { get; private set; }

        public void Reset()
        {
            this.hasValue = false;
            this.Value = 0f;
        }

        public void Add(float sample)
        {
            this.Value = this.hasValue ? this.Value + (sample - this.Value) * this.factor : sample;
            this.hasValue = true;
        }
    }
}
