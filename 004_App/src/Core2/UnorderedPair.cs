/*
 * Pair of ints whose equality ignores the order of First and Second; Third plays no part in
 * equality or hashing but appears in ToString.
 */
using App.Strings;
using System;

namespace Core2
{
    internal struct UnorderedPair
    {
        public int First;
        public int Second;
        public int Third;

        public override bool Equals(object obj)
        {
            if (!(obj is UnorderedPair))
            {
                return false;
            }
            UnorderedPair other = (UnorderedPair)obj;
            return this.First == other.First && this.Second == other.Second || this.First == other.Second && this.Second == other.First;
        }
        public override int GetHashCode()
        {
            // Hashing min then max keeps the hash equal for swapped pairs, e.g. (4, 9) and (9, 4)
            // both give (527 + 4) × 17 + 9 = 9036.
            int low = Math.Min(this.First, this.Second);
            int high = Math.Max(this.First, this.Second);
            return (31 * 17 + low) * 17 + high;
        }
        public override string ToString()
        {
            return string.Format(StringTable.PairFormat(), this.First, this.Second, this.Third);
        }
    }
}
