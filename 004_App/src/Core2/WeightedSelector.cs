/*
 * Picks bucket indices at random while steering away from recent picks. Each pick takes weight
 * from the chosen bucket and spreads it over the others, so repeats become less likely. The
 * weights always sum to 1 and are laid out as back-to-back intervals over [0, 1). Pick draws a
 * number, finds the interval that holds it, then adjusts the weights and rebuilds the intervals
 * before returning the index.
 */
using System;
using System.Text;
using App.Strings;

namespace Core2
{
    class WeightedSelector
    {
        #region Internal Variables

        private readonly double _delta;
        private readonly Interval[] _buckets;
        private readonly double[] _weights;
        private readonly int _bucketCount;

        #endregion // Internal Variables

        #region Constructors

        /// <summary>
        /// Initializes a weighted random
        /// </summary>
        /// <param name="bucketCount">Number of buckets to use when sending out random values</param>
        public WeightedSelector(int bucketCount)
        {
            // At least two buckets are needed, because the weight taken from one bucket is shared
            // among the bucketCount - 1 others.
            if (bucketCount < 2)
            {
                throw new ArgumentOutOfRangeException(StringTable.Text378());
            }

            _bucketCount = bucketCount;
            // Each pick moves half of one equal share: with 4 buckets, the delta is 1 / 4 / 2 =
            // 0.125.
            _delta = 1.0d / bucketCount / 2.0d;
            _weights = new double[bucketCount];
            _buckets = new Interval[bucketCount];

            // Initially all buckets have equal weight.
            for (int i = 0; i < bucketCount; ++i)
            {
                _weights[i] = 1.0d / bucketCount;
            }

            SetupBuckets();
        }

        #endregion // Constructors

        #region Methods

        public int Pick()
        {
            var r = RandomUtil.GetRandom().NextDouble();

            var index = -1;

            // Figure out which bucket we're in.
            for (int i = 0; i < _bucketCount; ++i)
            {
                if (_buckets[i].Contains(r))
                {
                    index = i;
                    break;
                }
            }

            // The last interval ends at exactly 1, so any draw in [0, 1) lands in some bucket. A
            // bucket with zero weight has an empty interval and is never picked.
            Assert.AssertNotEqual<int>(index, -1, StringTable.Text379());

            // Adjust the weights of the buckets.
            AdjustBucketWeights(index);

            // Readjust the buckets to the new weights.
            SetupBuckets();

            return index;
        }

        private void SetupBuckets()
        {
            // Assumes weights sum to 1

            // Set the buckets bounds to match the weight:
            _buckets[0] = new Interval(0, _weights[0]);
            for (int i = 1; i < _bucketCount; ++i)
            {
                // Intervals are cumulative: weights 0.5, 0.25 and 0.25 give [0, 0.5), [0.5, 0.75)
                // and [0.75, 1).
                _buckets[i] = new Interval(_buckets[i - 1].End, _buckets[i - 1].End + _weights[i]);
            }
            _buckets[_bucketCount - 1].End = 1; // Make sure floating point errors aren't allowing bounds not to sum to 1.
        }

        /// <summary>
        /// With 4 equal buckets, picking bucket 1 drops it from 0.25 to 0.125 and raises each of
        /// the other three by 0.125 / 3 ≈ 0.0417. If a weight would go below zero, only what it
        /// actually had is moved: a weight of 0.05 passes 0.05 to the others and becomes 0, so the
        /// sum stays at 1.
        /// </summary>
        private void AdjustBucketWeights(int bucket)
        {
            var toRedistribute = _delta;

            // Take from the selected bucket.
            _weights[bucket] -= _delta;
            if (_weights[bucket] < 0)
            {
                toRedistribute += _weights[bucket];
                _weights[bucket] = 0;
            }

            var redistribute = toRedistribute / (_bucketCount - 1);

            // Distribute to the others.
            for (int i = 0; i < _bucketCount; ++i)
            {
                if (i != bucket)
                {
                    _weights[i] += redistribute;
                }
            }
        }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < _bucketCount; ++i)
            {
                if (i != 0)
                {
                    builder.Append(StringTable.Text380());
                }

                builder.Append(_weights[i].ToString(StringTable.Text381()));
            }
            return builder.ToString();
        }
        #endregion // Methods

        #region Internal Structs

        private struct Interval
        {
            public double Start;
            public double End;

            public Interval(double lower, double upper)
            {
                Start = lower;
                End = upper;
            }

            public bool Contains(double x)
            {
                // Intervals are half-open: the start belongs to the interval and the end belongs
                // to the next one.
                return x >= Start && x < End;
            }

            public override string ToString()
            {
                return string.Format(StringTable.Text640(), Start, End);
            }
        }

        #endregion // Internal Structs
    }

    /// <summary>
    /// Applies to methods only, at most once per method, and is not inherited by overrides. It
    /// carries no data.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false, AllowMultiple = false)]
    sealed class MethodMarkerAttribute : Attribute
    {
        #region Constructors

        /// <summary>
        /// Initializes the attribute.
        /// </summary>
        public MethodMarkerAttribute()
        {
            // Nothing.
        }

        #endregion // Constructors
    }
}
