/*
 * Holds two ints and derives Difference as Minuend minus Subtrahend. Field-wise Equals and
 * GetHashCode let the exercises detect a repeated pair, and CreateRandom draws the Subtrahend with
 * the Minuend as its upper bound.
 */
namespace Core2
{
   struct DifferencePair
   {
      public int Minuend;

      public int Subtrahend;

      public DifferencePair (int p, int q)
      {
         Minuend = p;
         Subtrahend = q;
      }

      public int Difference
      {
         get
         {
            return Minuend - Subtrahend;
         }
      }

      public static DifferencePair CreateRandom ()
      {
         DifferencePair p;

         p = default (DifferencePair);

         p.Minuend = RandomUtil.GetRandom ().Next (
            1,
            11);

         p.Subtrahend = RandomUtil.GetRandom ().Next (
            0,
            p.Minuend);

         return p;
      }

      public override int GetHashCode ()
      {
         unchecked
         {
            int p;

            // The hash mixes both fields with 17 and 31 and may wrap inside unchecked; Minuend 5
            // and Subtrahend 2 give (17*31+5)*31+2 = 16494.
            p = 17;
            p = p * 31 + Minuend;
            p = p * 31 + Subtrahend;

            return p;
         }
      }

      public override bool Equals (object p)
      {
         if (!(p is DifferencePair))
         {
            return false;
         }

         DifferencePair q = (DifferencePair)p;

         return Minuend == q.Minuend && Subtrahend == q.Subtrahend;
      }
   }
}
