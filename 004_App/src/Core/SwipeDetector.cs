/*
 * Reads six Margins scalars on each Update and runs a five-state machine that reports whether the
 * values rose together (Committed) or settled close together (Held). Idle gathers samples until
 * the first ten-sample window closes. Watching then compares live values against the last window
 * averages, and their spread against 1.6 times a running spread average. Committed and Held each
 * last for exactly one Update, which snapshots the averages and moves to Released. Released goes
 * back to Watching after half a second or once the values return near the snapshot. IsCommitted
 * and IsHeld must therefore be read between Update calls, or the one-update state is missed.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using App.Strings;
using Core2;
namespace Core
{
    public class SwipeDetector
    {
        private enum DetectorState
        {
            Idle,
            Watching,
            Committed,
            Held,
            Released
        }
        /// <summary>
        /// Per-channel window data: sum and count collect active values while a window is open,
        /// average is set when the window closes, and snapshotValue is a copy of average taken when
        /// entering Released.
        /// </summary>
        private struct SampleStats
        {
            public double sum;
            public float lastValue;
            public float average;
            public float snapshotValue;
            public int count;
        }
        /// <summary>
        /// Used two ways: as the minimum rise each Z and Y channel needs for a commit, and as the
        /// largest distance from the snapshot that still counts as a match in Released.
        /// </summary>
        private const float Tolerance = 0.03f;
        /// <summary>
        /// The window counter sampleCount runs up to this value and then restarts, so averages
        /// refresh only once every ten samples.
        /// </summary>
        private const int SampleWindow = 10;
        /// <summary>
        /// Time after entering Held during which Watching will not commit.
        /// </summary>
        private static readonly TimeSpan Cooldown = TimeSpan.FromSeconds(1.0);
        private static readonly TimeSpan ReleaseTimeout = TimeSpan.FromSeconds(0.5);
        private SwipeDetector.DetectorState state;
        private SwipeDetector.SampleStats primaryZStats;
        private SwipeDetector.SampleStats secondaryZStats;
        private SwipeDetector.SampleStats primaryYStats;
        private SwipeDetector.SampleStats secondaryYStats;
        private SwipeDetector.SampleStats secondaryXStats;
        private SwipeDetector.SampleStats primaryXStats;
        /// <summary>
        /// Mean of the last values of PrimaryX minus SecondaryX kept in spreadHistory, which is
        /// built with 30 as its bound. Measure multiplies it by 1.6 to get the hold limit.
        /// </summary>
        private float averageSpread;
        private int sampleCount;
        private bool sampling;
        private DateTime releasedAt;
        private DateTime heldAt;
        private BoundedList<float> spreadHistory;
        public SwipeDetector()
        {
            this.state = SwipeDetector.DetectorState.Idle;
            // heldAt begins at DateTime.MinValue here, so the cooldown has already expired on the
            // first Update.
            this.spreadHistory = new BoundedList<float>(30);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool IsHeld()
        {
            return this.state == SwipeDetector.DetectorState.Held;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool IsCommitted()
        {
            return this.state == SwipeDetector.DetectorState.Committed;
        }
        public void Reset()
        {
            if (this.sampling)
            {
                this.sampling = false;
            }
            this.state = SwipeDetector.DetectorState.Idle;
            // Moving heldAt back by a full cooldown lets a commit happen as soon as Watching
            // resumes after Reset.
            this.heldAt = DateTime.Now - SwipeDetector.Cooldown;
            // Only sums, counts, the spread history and the window counter are cleared.
            // Closed-window averages and snapshots keep their earlier values.
            this.ResetStats();
        }
        private void ResetStats()
        {
            this.ClearStats(ref this.primaryZStats);
            this.ClearStats(ref this.secondaryZStats);
            this.ClearStats(ref this.primaryYStats);
            this.ClearStats(ref this.secondaryYStats);
            this.ClearStats(ref this.secondaryXStats);
            this.ClearStats(ref this.primaryXStats);
            this.spreadHistory.Clear();
            this.sampleCount = 0;
        }
        private void ClearStats(ref SwipeDetector.SampleStats stats)
        {
            stats.sum = 0.0;
            stats.count = 0;
        }
        /// <summary>
        /// Call this once per input frame. The Committed and Held branches never stay put: they
        /// pass to Released on the very next call.
        /// </summary>
        public void Update(Margins margins)
        {
            switch (this.state)
            {
                case SwipeDetector.DetectorState.Idle:
                    this.UpdateIdle(margins);
                    return;
                case SwipeDetector.DetectorState.Watching:
                    this.UpdateWatching(margins);
                    return;
                case SwipeDetector.DetectorState.Committed:
                    this.EnterReleased(margins, StringTable.Text040());
                    return;
                case SwipeDetector.DetectorState.Held:
                    this.EnterReleased(margins, StringTable.Text041());
                    return;
                case SwipeDetector.DetectorState.Released:
                    this.UpdateReleased(margins);
                    return;
                default:
                    return;
            }
        }
        /// <summary>
        /// sampleCount goes up before Accumulate runs, so the tenth call reaches the closing branch
        /// instead of adding its own value. Each window therefore averages at most nine samples.
        /// For example, calls 1 to 9 add values, call 10 writes the averages, resets the counter
        /// and returns true.
        /// </summary>
        private bool AddSample(Margins margins)
        {
            this.sampling = true;
            this.sampleCount++;
            this.Accumulate(margins.PrimaryZ, ref this.primaryZStats);
            this.Accumulate(margins.SecondaryZ, ref this.secondaryZStats);
            this.Accumulate(margins.PrimaryY, ref this.primaryYStats);
            this.Accumulate(margins.SecondaryY, ref this.secondaryYStats);
            this.Accumulate(margins.SecondaryX, ref this.secondaryXStats);
            this.Accumulate(margins.PrimaryX, ref this.primaryXStats);
            this.spreadHistory.Add(margins.PrimaryX.Value - margins.SecondaryX.Value);
            // Averaging is safe here because spreadHistory has just received a value.
            this.averageSpread = this.spreadHistory.Average();
            if (this.sampleCount >= SwipeDetector.SampleWindow)
            {
                this.sampleCount = 0;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Inactive scalars are skipped while a window is open. If none were active, count is
        /// forced to 1, so average becomes 0 divided by 1, which is 0, and the division never hits
        /// zero.
        /// </summary>
        private void Accumulate(Scalar scalar, ref SwipeDetector.SampleStats stats)
        {
            if (stats.lastValue == 0f)
            {
                stats.lastValue = scalar.Value;
            }
            if (this.sampleCount < SwipeDetector.SampleWindow)
            {
                if (scalar.IsActive)
                {
                    stats.sum += (double)scalar.Value;
                    stats.count++;
                }
            }
            else
            {
                if (stats.count == 0)
                {
                    stats.count = 1;
                }
                stats.average = (float)(stats.sum / (double)stats.count);
                stats.sum = 0.0;
                stats.count = 0;
            }
            stats.lastValue = scalar.Value;
        }
        private void UpdateIdle(Margins margins)
        {
            if (this.AddSample(margins))
            {
                this.state = SwipeDetector.DetectorState.Watching;
            }
        }
        /// <summary>
        /// Example: with SecondaryX 0.5, PrimaryZ 0.3 and SecondaryZ 0.4, the gaps are 0.2 and 0.1,
        /// so spread is 0.2. With averageSpread at 0.1, limit is 0.16 and the frame does not count
        /// as held.
        /// </summary>
        private void Measure(Margins margins, out float spread, out float limit)
        {
            float primaryZGap = margins.SecondaryX.Value - margins.PrimaryZ.Value;
            float secondaryZGap = margins.SecondaryX.Value - margins.SecondaryZ.Value;
            spread = Math.Max(primaryZGap, secondaryZGap);
            limit = this.averageSpread * 1.6f;
        }
        private void UpdateWatching(Margins margins)
        {
            float spread;
            float limit;
            // Measure runs before AddSample here, so the limit comes from earlier frames only and
            // leaves out the current spread.
            this.Measure(margins, out spread, out limit);
            this.AddSample(margins);
            // Rises are measured against the averages of the last closed window, which change only
            // every tenth sample.
            float secondaryXRise = margins.SecondaryX.Value - this.secondaryXStats.average;
            float primaryZRise = margins.PrimaryZ.Value - this.primaryZStats.average;
            float secondaryZRise = margins.SecondaryZ.Value - this.secondaryZStats.average;
            float primaryYRise = margins.PrimaryY.Value - this.primaryYStats.average;
            float secondaryYRise = margins.SecondaryY.Value - this.secondaryYStats.average;
            // A commit needs the cooldown to be over, SecondaryX to rise by more than 0.07, and
            // each Z and Y channel to rise by at least Tolerance. This test comes before the hold
            // test, so a commit wins when both apply.
            if (DateTime.Now - this.heldAt >= SwipeDetector.Cooldown && secondaryXRise > 0.07f && primaryZRise >= SwipeDetector.Tolerance && secondaryZRise >= SwipeDetector.Tolerance && primaryYRise >= SwipeDetector.Tolerance && secondaryYRise >= SwipeDetector.Tolerance)
            {
                this.state = SwipeDetector.DetectorState.Committed;
                // Starting a new window after the transition makes the next averages come only
                // from samples taken afterwards.
                this.ResetStats();
                return;
            }
            // Entering Held restarts the cooldown, which blocks commits for the next second.
            if (spread <= limit)
            {
                this.state = SwipeDetector.DetectorState.Held;
                this.heldAt = DateTime.Now;
                this.ResetStats();
            }
        }
        /// <summary>
        /// The snapshot is taken before AddSample, so it copies the averages Watching compared
        /// against. ResetStats left those averages intact.
        /// </summary>
        private void EnterReleased(Margins margins, string reason)
        {
            this.TakeSnapshots();
            this.AddSample(margins);
            this.state = SwipeDetector.DetectorState.Released;
            this.releasedAt = DateTime.Now;
        }
        /// <summary>
        /// PrimaryX is not snapshotted, and MatchesSnapshot does not compare it either.
        /// </summary>
        private void TakeSnapshots()
        {
            this.TakeSnapshot(ref this.primaryZStats);
            this.TakeSnapshot(ref this.secondaryZStats);
            this.TakeSnapshot(ref this.primaryYStats);
            this.TakeSnapshot(ref this.secondaryYStats);
            this.TakeSnapshot(ref this.secondaryXStats);
        }
        private void TakeSnapshot(ref SwipeDetector.SampleStats stats)
        {
            stats.snapshotValue = stats.average;
        }
        private bool MatchesSnapshot(Margins margins)
        {
            return this.IsNear(margins.PrimaryZ, this.primaryZStats.snapshotValue) && this.IsNear(margins.SecondaryZ, this.secondaryZStats.snapshotValue) && this.IsNear(margins.PrimaryY, this.primaryYStats.snapshotValue) && this.IsNear(margins.SecondaryY, this.secondaryYStats.snapshotValue) && this.IsNear(margins.SecondaryX, this.secondaryXStats.snapshotValue);
        }
        private bool IsNear(Scalar scalar, float target)
        {
            // The comparison is strict: a channel exactly Tolerance away from its snapshot does
            // not match.
            return Math.Abs(scalar.Value - target) < SwipeDetector.Tolerance;
        }
        /// <summary>
        /// Unlike Watching, AddSample runs before Measure here, so the current frame's spread
        /// already feeds the limit. While spread stays within the limit the detector remains
        /// Released whatever the elapsed time.
        /// </summary>
        private void UpdateReleased(Margins margins)
        {
            this.AddSample(margins);
            float spread;
            float limit;
            this.Measure(margins, out spread, out limit);
            if (spread <= limit)
            {
                return;
            }
            // Either half a second since entering Released, or all five compared channels lying
            // within Tolerance of their snapshots, is enough to resume Watching.
            if (DateTime.Now - this.releasedAt >= SwipeDetector.ReleaseTimeout || this.MatchesSnapshot(margins))
            {
                this.state = SwipeDetector.DetectorState.Watching;
            }
        }
    }
}
