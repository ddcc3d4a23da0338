/*
 * Pairs a component with a delay given in seconds, stored as 100-nanosecond ticks: 0.5 seconds
 * becomes 5,000,000 ticks. The one-argument form means no delay.
 */
using Game;

namespace NumberWords
{
    internal class TimedEntry
    {
        public readonly IGameMenu entity;
        public readonly long delayTicks;
        public TimedEntry(double p, IGameMenu q)
        {
            this.entity = q;
            this.delayTicks = (long)(p * 10000000.0);
        }
        public TimedEntry(IGameMenu p)
        {
            this.entity = p;
            this.delayTicks = 0L;
        }
    }
}
