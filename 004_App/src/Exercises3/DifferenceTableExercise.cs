/*
 * Asks for the difference of a pair of digits and offers five distinct differences from Next(0, 9)
 * as fixed choices. The constructor lists every pair from 0 to 9 whose difference is one of them
 * and shuffles the list. Each Start picks a choice index, walks the list to the next pair with
 * that difference and shows it. The level's entry of durations (5, 7 or 10) goes to
 * SetCorrectIndex in the constructor and again after each question, and SetRotation moves the
 * AdaptiveLevel on each answer.
 */
namespace Exercises3
{
   using System.Collections.Generic;
   using System.Diagnostics.CodeAnalysis;
   using System.Linq;
   using App.Strings;
   using Core;
   using Core2;
   using Game;
   using NumberWords;

   class DifferenceTableExercise : ChoiceQuizBase
   {
      readonly int[] durations;

      AdaptiveLevel level;

      WeightedSelector selector;

      List<DifferencePair> pairs;

      List<int> differences;

      int pairIndex;

      DifferencePair lastPair;

      public DifferenceTableExercise ()
      {
         durations = new[]
            {
               5,
               7,
               10
            };

         level = new AdaptiveLevel (
            2,
            1);

         ((Stopwatch<ChoiceAnswer>)this).SetTargetCount (
            20);

         base.SetCorrectIndex (
            durations [level.GetLevel ()]);

         selector = new WeightedSelector (
            5);

         differences = new List<int> (
            5);

         int p;
         p = 0;

         // Capacity stays 5 because at most five values are added, so the loop keeps drawing until
         // five different differences exist; choice i shows differences[i].
         while (p < differences.Capacity)
         {
            int q = RandomUtil.GetRandom ().Next (
               0,
               9);

            if (differences.Contains (q))
            {
               continue;
            }

            differences.Add (q);

            Choices ().Add (
               new Core.Choice (
                  q.ToString ()));

            p++;
         }

         pairs = new List<DifferencePair> ();

         // Each ordered pair is reached from both loop orders, so every qualifying pair is added
         // twice. For difference 3, (7, 4) is added once at r = 7, s = 4 and again at r = 4, s =
         // 7; (0, 0) is skipped.
         for (int r = 0; r < 10; r++)
         {
            for (int s = 0; s < 10; s++)
            {
               if (r == 0 && s == 0)
               {
                  continue;
               }

               if (differences.Contains (r - s))
               {
                  pairs.Add (
                     new DifferencePair (
                        r,
                        s));
               }

               if (differences.Contains (s - r))
               {
                  pairs.Add (
                     new DifferencePair (
                        s,
                        r));
               }
            }
         }

         RandomUtil.Shuffle (
            pairs);

         pairIndex = 0;

         lastPair = new DifferencePair (-1, -1);
      }

      public override void Start ()
      {
         int p;

         p = selector.Pick ();
         SetModel (CreateAnswer (p));

         base.SetCorrectIndex (
            durations [level.GetLevel ()]);
      }

      ChoiceAnswer CreateAnswer (int p)
      {
         int q, r;
         ChoiceAnswer s;

         q = differences [p];
         s = new ChoiceAnswer ();

         s.Index (p);

         r = -1;

         // The index moves on before the first check, so it steps until it reaches a pair with
         // difference q that is not the previous pair. This keeps the same pair from showing twice
         // in a row, even through its duplicate.
         while (r != q || lastPair.Equals (
            pairs [pairIndex]))
         {
            pairIndex++;

            // At the end of the list it reshuffles until the new first pair's difference differs
            // from that of the old last pair.
            if (pairIndex >= pairs.Count)
            {
               int t = pairs [pairIndex - 1].Difference;

               do
               {
                  pairIndex = 0;

                  RandomUtil.Shuffle (
                     pairs);
               } while (pairs [0].Difference == t);
            }

            r = pairs [pairIndex].Difference;
         }

         lastPair = pairs [pairIndex];

         s.Content (
            Model (
               pairs [pairIndex]));

         return s;
      }

      [SuppressMessage ("StyleCop.CSharp.ReadabilityRules", "SA1500:CurlyBracketsForMultiLineStatementsMustNotShareLine", Justification = "<Pending>")]
      public override void SetRotation (bool p)
      {
         int q;

         q = Attempts ();
         SetAttempts (q + 1);

         if (p)
         {
            q = Progress ();
            ((CountedActivity<ChoiceAnswer>)this).SetProgress (q + 1);

            level.RecordWin ();
         }
         else
         {
            level.RecordLoss ();
         }
      }
      
      [MethodMarker]
      protected virtual string Model (DifferencePair p)
      {
         return string.Format (StringTable.Me(),p.Minuend, p.Subtrahend);
      }
   }
}
