/*
 * Wraps a Vector2 in a mutable reference type so several tweens and owners can share one position
 * and see each other's writes. Equality, hashing and text all follow the wrapped vector, so two
 * distinct instances at the same coordinates compare equal.
 */
using System;
using Microsoft.Xna.Framework;
namespace NumberWords
{
    internal class Point2 : IEquatable<Point2>
    {
        private Vector2 position;
        public Vector2 Position()
        {
            return this.position;
        }
        public void SetPosition(Vector2 p)
        {
            this.position = p;
        }
        public float X()
        {
            return this.position.X;
        }
        public void SetX(float p)
        {
            // Assigning through the field, not a property, changes the stored struct in place.
            // Copying Position(), changing the copy and not writing it back would have no effect.
            this.position.X = p;
        }
        public float Y()
        {
            return this.position.Y;
        }
        public void SetY(float p)
        {
            this.position.Y = p;
        }
        public static Point2 Zero()
        {
            return new Point2(0f, 0f);
        }
        public Point2()
        {
            this.position = Vector2.Zero;
        }
        public Point2(Vector2 p)
        {
            this.position = p;
        }
        public Point2(float p, float q)
        {
            this.position = new Vector2(p, q);
        }
        /// <summary>
        /// The casts to object keep these null checks from calling this operator recursively. Two
        /// nulls are equal, and one null is unequal to anything.
        /// </summary>
        public static bool operator ==(Point2 p, Point2 q)
        {
            if ((object)p != null && (object)q != null)
            {
                return p.Equals(q);
            }
            else
            {
                return (object)p == null && (object)q == null;
            }
        }
        public static bool operator !=(Point2 p, Point2 q)
        {
            return p == q ? false : true;
        }
        public override bool Equals(object p)
        {
            if ((object)this == p)
            {
                return true;
            }
            Point2 q = p as Point2;
            return (object)q != null && this.position.Equals(q.position);
        }
        /// <summary>
        /// The hash moves with the position, so a Point2 must not be moved while it is a key in a
        /// hash-based collection.
        /// </summary>
        public override int GetHashCode()
        {
            return this.position.GetHashCode();
        }
        public override string ToString()
        {
            return this.position.ToString();
        }
        public bool Equals(Point2 p)
        {
            if ((object)p != null)
            {
                return (object)this == (object)p || this.position.Equals(p.position);
            }
            return false;
        }
    }
}
