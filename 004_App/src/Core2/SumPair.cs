/*
 * Holds two ints and derives Sum from them; CreateRandom takes FirstValue from Next(1, 11) and
 * SecondValue from Next(0, FirstValue), so the second draw is bounded by the first.
 */
namespace Core2
{
   struct SumPair
   {
      public int FirstValue;

      public int SecondValue;

      public SumPair (int p, int q)
      {
         FirstValue = p;
         SecondValue = q;
      }

      public int Sum
      {
         get
         {
            return FirstValue + SecondValue;
         }
      }

      public static SumPair CreateRandom ()
      {
         SumPair p;

         p = default (SumPair);

         p.FirstValue = RandomUtil.GetRandom ().Next (
            1,
            11);

         p.SecondValue = RandomUtil.GetRandom ().Next (
            0,
            p.FirstValue);

         return p;
      }

      public override int GetHashCode ()
      {
         unchecked
         {
            int p;

            // Field order matters to the hash: (2, 5) gives (17*31+2)*31+5 = 16404, while (5, 2)
            // gives 16494.
            p = 17;
            p = p * 31 + FirstValue;
            p = p * 31 + SecondValue;

            return p;
         }
      }

      public override bool Equals (object p)
      {
         if (!(p is SumPair))
         {
            return false;
         }

         SumPair q = (SumPair)p;

         return FirstValue == q.FirstValue && SecondValue == q.SecondValue;
      }
   }
}
