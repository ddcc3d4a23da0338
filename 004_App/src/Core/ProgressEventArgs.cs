using System;

namespace Core
{
    /// <summary>
    /// Progress of a hold towards a click: Percent runs from 0 to 1, and Active tells whether the
    /// hold is under way.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(float percent, bool active)
        {
            this.Percent = percent;
            this.Active = active;
        }

        public float Percent { get; }

        public bool Active { get; }
    }
}
