/*
 * Event arguments that carry one Gesture value through GetResult and SetResult.
 */
using System;

namespace Audio
{
    internal class ResultEventArgs : EventArgs
    {
        private Gesture result;

        public Gesture GetResult()
        {
            return this.result;
        }

        public void SetResult(Gesture value)
        {
            this.result = value;
        }
    }
}
