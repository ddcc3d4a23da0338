/*
 * Value type of three ints compared field by field in order, with a matching hash and text from
 * TripleFormat.
 */
using App.Strings;

namespace Core2
{
    internal struct Triple
    {
        public int First;
        public int Second;
        public int Third;

        public override bool Equals(object obj)
        {
            if (!(obj is Triple))
            {
                return false;
            }
            Triple other = (Triple)obj;
            return this.First == other.First && this.Second == other.Second && this.Third == other.Third;
        }
        public override int GetHashCode()
        {
            // e.g. (1, 2, 3) hashes to ((527 + 1) × 31 + 2) × 31 + 3 = 507473.
            return ((17 * 31 + this.First) * 31 + this.Second) * 31 + this.Third;
        }
        public override string ToString()
        {
            return string.Format(StringTable.TripleFormat(), this.First, this.Second, this.Third);
        }
    }
}
