/*
 * Shows a digit pair and asks for its difference, choosing among three distinct differences from
 * Next(0, 9) that become choices 0 to 2. The constructor lists every pair from 0 to 10 whose
 * difference is one of them and shuffles the list. Start passes the current level to Model(int),
 * which picks the choice index, finds the next matching pair, and sets pose, delay, duration,
 * scale and maximum on the model. SetRotation counts the attempt and reports each answer to the
 * AdaptiveLevel.
 */
namespace Exercises3
{
   using System;
   using System.Linq;
   using System.Collections.Generic;
   using System.Diagnostics.CodeAnalysis;
   using App.Strings;
   using Core;
   using Core2;
   using Game;
   using NumberWords;

   class TimedDifferenceExercise : ChoiceGroup
   {
      /// <summary>
      /// intervals and scales are indexed by level 0 to 2; level 1 gives a maximum of 4 and a scale
      /// of 7.
      /// </summary>
      static readonly float[] intervals = new[]
      {
         4f,
         4f,
         3f
      };

      readonly static float[] scales = new[]
      {
         10f,
         7f,
         6f
      };

      AdaptiveLevel level;

      ShuffledCycle<Pose> poses;

      WeightedSelector delaySelector;

      WeightedSelector answerSelector;

      bool isFirst;

      int[] differences;

      List<DifferencePair> pairs;

      int pairIndex;

      DifferencePair lastPair;

      public TimedDifferenceExercise ()
      {
         ((Stopwatch<TweenSettings>)this).SetTargetCount (10);

         level = new AdaptiveLevel (
            2,
            1);

         // Uses the starting level, 1, so the maximum begins at 4.
         base.SetMaximum (
            intervals [level.GetLevel ()]);

         base.AssignValue (3);

         isFirst = true;

         poses = new ShuffledCycle<Pose>(
            new Pose [1]);

         answerSelector = new WeightedSelector (3);

         delaySelector = new WeightedSelector (3);

         differences = new int [3];

         int p;
         p = 0;

         while (p < differences.Length)
         {
            int q = RandomUtil.GetRandom ().Next (
               0,
               9);

            if (differences.Contains (q))
            {
               continue;
            }

            differences [p] = q;

            Choices ().Add (
               new Core2.Choice (
                  q.ToString (),
                  p));

            p++;
         }

         pairs = new List<DifferencePair> ();

         // Bounds are inclusive here, 0 to 10, and each qualifying pair is added from both loop
         // orders, so it appears twice. For difference 3, (10, 7) is added at r = 10, s = 7 and
         // again at r = 7, s = 10.
         for (int r = 0; r <= 10; r++)
         {
            for (int s = 0; s <= 10; s++)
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
         Model (level.GetLevel ());
      }

      public void Model (int p)
      {
         int q;

         // The picked index q is both the answer index stored through Duration and, through
         // CreateAnswer, the index of the difference the pair must have.
         q = answerSelector.Pick ();
         SetModel (CreateAnswer (q));

         ((Stopwatch<TweenSettings>)this).Model ().Ease (
            poses.Next ());

         ((Stopwatch<TweenSettings>)this).Model ().Delay (
            delaySelector.Pick ());

         ((Stopwatch<TweenSettings>)this).Model ().Duration (
            q);

         ((Stopwatch<TweenSettings>)this).Model ().Scale (
               scales [p]);

         base.SetMaximum (
            intervals [p]);

         // The first question is scaled to 0.5, overriding the level scale, but keeps the level's
         // maximum.
         if (isFirst)
         {
            isFirst = false;

            ((Stopwatch<TweenSettings>)this).Model ().Scale (
               0.5f);
         }
      }

      [SuppressMessage ("StyleCop.CSharp.ReadabilityRules", "SA1500:CurlyBracketsForMultiLineStatementsMustNotShareLine", Justification = "<Pending>")]
      public override void SetRotation (bool p)
      {
         int q;

         q = Attempts ();
         base.SetAttempts (q + 1);

         if (p)
         {
            q = ((CountedActivity<TweenSettings>)this).Progress ();
            ((CountedActivity<TweenSettings>)this).SetProgress (q + 1);

            level.RecordWin ();
         }
         else
         {
            level.RecordLoss ();
         }
      }

      TweenSettings CreateAnswer (int p)
      {
         int q;
         TweenSettings r;
         int s;
         DifferencePair t;

         q = differences [p];
         r = new TweenSettings ();

         r.Duration (p);

         s = -1;

         // Steps past the current index before checking, so the search moves to the next pair
         // whose difference is q and which differs from the previous pair.
         while (s != q || lastPair.Equals (
            pairs [pairIndex]))
         {
            pairIndex++;

            // At the end of the list it reshuffles until the first pair's difference differs from
            // that of the last pair just passed, then resumes from index 0.
            if (pairIndex >= pairs.Count)
            {
               t = pairs [pairIndex - 1];

               int q1 = t.Difference;

               do
               {
                  pairIndex = 0;

                  RandomUtil.Shuffle (
                     pairs);

                  t = pairs [0];
               }
               while (
                  t.Difference == q1);
            }

            t = pairs [pairIndex];
            s = t.Difference;
         }

         lastPair = pairs [pairIndex];

         r.Content (
            Model (
               pairs [pairIndex]));

         return r;
      }

      [MethodMarker]
      protected virtual string Model (DifferencePair p)
      {
         return string.Format (StringTable.MG(),p.Minuend, p.Subtrahend);
      }
   }
}
