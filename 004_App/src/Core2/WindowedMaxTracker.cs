/*
 * Tracks the minimum and maximum of a stream of float samples in windows of 30. At the end of each
 * window it publishes that window's maximum in WindowMax, but only when the window's spread is
 * under the threshold.
 */
namespace Core2
{
    using System;

    public class WindowedMaxTracker
    {
        public float WindowMax;

        private readonly float threshold;
        private readonly int windowSize;
        private float minimum;
        private float maximum;
        private int sampleCount;

        public WindowedMaxTracker(float threshold)
        {
            this.threshold = threshold;
            this.windowSize = 30;
            this.ResetWindow();
        }

        public void ResetWindow()
        {
            this.minimum = float.MaxValue;
            this.maximum = float.MinValue;
            this.sampleCount = 0;
        }

        public void AddSample(float sample)
        {
            this.minimum = Math.Min(this.minimum, sample);
            this.maximum = Math.Max(this.maximum, sample);
            if (this.sampleCount == this.windowSize)
            {
                float range = this.maximum - this.minimum;
                // A threshold of zero or less accepts every window. Example with threshold 0.5:
                // min 1.0 and max 1.3 give range 0.3, so WindowMax becomes 1.3; min 1.0 and max
                // 2.0 leave it unchanged.
                if (this.threshold <= 0 || range < this.threshold)
                {
                    this.WindowMax = this.maximum;
                }

                this.ResetWindow();
            }

            this.sampleCount++;
        }
    }
}
