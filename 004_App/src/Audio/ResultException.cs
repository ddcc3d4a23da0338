/*
 * Exception that carries one Gesture value, which can be read and set after construction.
 */
using System;

namespace Audio
{
    internal class ResultException : Exception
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
