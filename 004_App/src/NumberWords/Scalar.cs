/*
 * Boxes a single float in a mutable reference type so one value can be shared: tweens call
 * SetValue on the instance and every holder of it sees the change. Comparison, equality, hashing
 * and formatting follow the float. Arithmetic operators return new instances and leave both
 * operands unchanged.
 */
using System;
using System.Collections.Generic;
namespace NumberWords
{
    internal class Scalar : IComparable<Scalar>, IEquatable<Scalar>, IFormattable
    {
        private float value;
        public float Value()
        {
            return this.value;
        }
        public void SetValue(float p)
        {
            this.value = p;
        }
        public Scalar()
        {
            this.value = 0f;
        }
        public Scalar(float p)
        { 
            this.value = p;
        }
        /// <summary>
        /// The conversion allocates a new instance, so assigning a float to a Scalar variable
        /// rebinds it rather than updating a shared instance; SetValue does that.
        /// </summary>
        public static implicit operator Scalar(float p)
        {
            return new Scalar(p);
        }
        public static explicit operator float(Scalar p)
        {
            return p.value;
        }
        /// <summary>
        /// Comparison and arithmetic operators read value directly, so a null operand throws a
        /// NullReferenceException.
        /// </summary>
        public static bool operator <(Scalar p, Scalar q)
        {
            return p.value < q.value;
        }
        public static bool operator <(Scalar p, float q)
        {
            return p.value < q;
        }
        public static bool operator >(Scalar p, Scalar q)
        {
            return p.value > q.value;
        }
        public static bool operator >(Scalar p, float q)
        {
            return p.value > q;
        }
        public static bool operator ==(Scalar p, Scalar q)
        {
            // A null left side is equal only to a null right side. Otherwise the public
            // Equals(object) is used, because the IEquatable version is implemented explicitly.
            return object.ReferenceEquals(p, null) ? object.ReferenceEquals(q, null) : p.Equals(q);
        }
        public static bool operator ==(Scalar p, float q)
        {
            // The null test resolves to the Scalar inequality operator. A null Scalar compares
            // false to any float under both this operator and the float inequality below.
            return p != null && p.value == q;
        }
        public static bool operator !=(Scalar p, Scalar q)
        {
            return object.ReferenceEquals(p, null) ? !object.ReferenceEquals(q, null) : !p.Equals(q);
        }
        public static bool operator !=(Scalar p, float q)
        {
            return p != null && p.value != q;
        }
        public static Scalar operator -(Scalar p, Scalar q)
        {
            return new Scalar(p.value - q.value);
        }
        public static Scalar operator -(Scalar p, float q)
        {
            return new Scalar(p.value - q);
        }
        public static Scalar operator +(Scalar p, Scalar q)
        {
            return new Scalar(p.value + q.value);
        }
        public static Scalar operator +(Scalar p, float q)
        {
            return new Scalar(p.value + q);
        }
        public static Scalar operator *(Scalar p, Scalar q)
        {
            return new Scalar(p.value * q.value);
        }
        public static Scalar operator *(Scalar p, float q)
        {
            return new Scalar(p.value * q);
        }
        public static Scalar operator /(Scalar p, Scalar q)
        {
            return new Scalar(p.value / q.value);
        }
        public static Scalar operator /(Scalar p, float q)
        {
            return new Scalar(p.value / q);
        }
        string IFormattable.ToString(string p, IFormatProvider q)
        {
            return this.Value().ToString(p, q);
        }
        int IComparable<Scalar>.CompareTo(Scalar p)
        {
            // Comparer<float>.Default orders NaN before every other value and treats two NaNs as
            // equal. The equality members use == instead, so two distinct instances holding NaN
            // are unequal.
            return Comparer<float>.Default.Compare(this.value, p.value);
        }
        bool IEquatable<Scalar>.Equals(Scalar p)
        {
            return ReferenceEquals(this, p) || (!ReferenceEquals(p, null) && this.value == p.value);
        }
        public override bool Equals(object p)
        {
            if (ReferenceEquals(this, p))
            {
                return true;
            }
            Scalar q = p as Scalar;
            return !ReferenceEquals(q, null) && this.value == q.value;
        }
        public override int GetHashCode()
        {
            return this.value.GetHashCode();
        }
        public override string ToString()
        {
            return this.value.ToString();
        }
        public string ToFormattedString(string p)
        {
            return this.value.ToString(p);
        }
        public string ToFormattedString(IFormatProvider p)
        {
            // Only a format provider is passed, so the float's default format is used with that
            // provider's culture settings.
            return this.value.ToString(p);
        }
    }
}
