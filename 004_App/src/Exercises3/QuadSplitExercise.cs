/*
 * Builds addition questions for three patterns: the third number is below, above or equal to the
 * sum of the first two, and at the hard level two sums are compared instead. The constructor takes
 * three patterns from PickPatterns and registers one ActionItem per pattern with its step text. A
 * three-way WeightedSelector then chooses the pattern of each question. Start passes the
 * AdaptiveLevel's current level to SetValue, which builds an easy, medium or hard question and
 * remembers its text among the last ten. RecordAnswers counts the attempt, credits a primary or
 * secondary success and reports a win or loss.
 */
namespace Exercises3
{
   using System;
   using System.Collections;
   using System.Collections.Generic;
   using System.Diagnostics.CodeAnalysis;
   using App.Strings;
   using Core;
   using Core2;
   using Game;
   using NumberWords;

   class QuadSplitExercise : ActionPicker, ICounter
   {
      AdaptiveLevel level;

      BoundedList<string> recent;

      readonly Pattern secondPattern;

      readonly Pattern firstPattern;
      
      readonly Pattern thirdPattern;

      WeightedSelector selector;

      public int HighestLevel()
      {
        return 2;
      }

      public int InitialLevel()
      {
        return 0;
      }

      public QuadSplitExercise ()
      {
         var p = ActionPicker.PickPatterns (3);

         // The PickPatterns order and the field names differ: element 0 becomes secondPattern and
         // element 1 firstPattern, while Items lists first, second, then third.
         secondPattern = p [0];
         firstPattern = p [1];
         thirdPattern = p [2];

         level = new AdaptiveLevel (
            HighestLevel (),
            InitialLevel ());

         ((Stopwatch<ActionContent>)this).SetTargetCount (10);

         SetItems ((IList<ActionItem>)new List<ActionItem> ());

         Items ().Add (
            new ActionItem (
               FirstStepText (),
               firstPattern));

         Items ().Add (
            new ActionItem (
               SecondStepText (),
               secondPattern));

         Items ().Add (
            new ActionItem (
               ThirdStepText (),
               thirdPattern));

         selector = new WeightedSelector (
            3);

         recent = new BoundedList<string> (
            10);
      }

      Pattern NextPattern ()
      {
         Pattern p;

         // Picks 0, 1 and 2 map to the first, second and third patterns, the same order as Items.
         int q = this.selector.Pick ();

         if (q == 0)
         {
            p = firstPattern;
         }
         else if (q == 1)
         {
            p = secondPattern;
         }
         else
         {
            p = thirdPattern;
         }

         return p;
      }

      ActionContent CreateEasyQuestion ()
      {
         ActionContent p = new ActionContent ();

         // The pattern is fixed before the retries, so RetryWhile only redraws numbers within that
         // pattern, with at most 20 tries against texts already in recent.
         p.Action (
            this.NextPattern ());

         RandomUtil.RetryWhile (
             new Func <ActionContent>(() =>
            {
             // First pattern: s + t equals q, and r is drawn below q, so the third number is
             // smaller than the sum; q = 7, s = 3, r = 5 gives (3, 4, 5).
             if (p.Content () == firstPattern)
             {
                  int q;
                  int r;
                  int s;
                  int t;

                  q = RandomUtil.GetRandom ().Next (
                     2,
                     11);

                  r = RandomUtil.GetRandom ().Next (
                     1,
                     q);

                  s = RandomUtil.GetRandom ().Next (
                     1,
                     q);

                  t = q - s;

                  p.Content (
                     FormatTriple (
                        s,
                        t,
                        r));
               }
               else if (p.Content () == secondPattern)
               {
                  int u;
                  int v;
                  int w;
                  int x;

                  // Second pattern: w + x equals u, and v is drawn above u, so the third number is
                  // larger than the sum; u = 5, v = 8, w = 2 gives (2, 3, 8).
                  u = RandomUtil.GetRandom ().Next (
                     2,
                     9);

                  v = RandomUtil.GetRandom ().Next (
                     u + 1,
                     11);

                  w = RandomUtil.GetRandom ().Next (
                     1,
                     u);

                  x = u - w;

                  p.Content (
                     FormatTriple (
                        w,
                        x,
                        v));
               }
               else
               {
                  int y;
                  int z;
                  int aa;
                  int ab;

                  // Third pattern: the third number is y itself, equal to aa + ab; y = 6, aa = 1
                  // gives (1, 5, 6).
                  y = RandomUtil.GetRandom ().Next (
                     2,
                     11);

                  z = y;

                  aa = RandomUtil.GetRandom ().Next (
                     1,
                     y);

                  ab = y - aa;

                  p.Content (
                     FormatTriple (
                        aa,
                        ab,
                        z));
               }

               return p;

            }
            ),

            new Func<ActionContent, bool>(p1=> recent.Contains (
              ((ContentItem)p1).Content ()))
            ,

            20);

         return p;
      }

      ActionContent CreateMediumQuestion ()
      {
         ActionContent p = new ActionContent ();

         p.Action (
            NextPattern ());

         RandomUtil.RetryWhile (
         
         new Func <ActionContent>(() =>
            {
               if (p.Content () == firstPattern)
               {
                  int q;
                  int r;
                  int s;
                  int t;

                  // Medium keeps the same three relations with totals up to 20. The first part is
                  // drawn from 2 up, so the other part of the split is still at least 1.
                  q = RandomUtil.GetRandom ().Next (
                     3,
                     21);

                  r = RandomUtil.GetRandom ().Next (
                     1,
                     q);

                  s = RandomUtil.GetRandom ().Next (
                     2,
                     q);

                  t = q - s;

                  p.Content (FormatTriple (s, t, r));
               }
               else if (p.Content () == secondPattern)
               {
                  int u;
                  int v;
                  int w;
                  int x;

                  u = RandomUtil.GetRandom ().Next (
                     3,
                     19);

                  v = RandomUtil.GetRandom ().Next (
                     u + 1,
                     21);

                  w = RandomUtil.GetRandom ().Next (
                     2,
                     u);

                  x = u - w;

                  p.Content (FormatTriple (w, x, v));
               }
               else
               {
                  int y;
                  int z;
                  int aa;
                  int ab;

                  y = RandomUtil.GetRandom ().Next (
                     3,
                     21);

                  z = y;

                  aa = RandomUtil.GetRandom ().Next (
                     2,
                     y);

                  ab = y - aa;

                  p.Content (
                     FormatTriple (
                        aa,
                        ab,
                        z));
               }

               return p;
            }
            ),
            
            new Func<ActionContent, bool>(p1 =>
            recent.Contains (
               ((ContentItem)p1).Content ()))
            ,
            
            20);

         return p;
      }

      ActionContent CreateHardQuestion ()
      {
         var p = new ActionContent ();

         p.Action (
            NextPattern ());

         // Hard questions are built once, without RetryWhile or a recent check, and show two
         // pairs. Under the first pattern the first pair sums to q and the second to r, which is
         // drawn below q; q = 12, s = 5, r = 7, u = 3 gives (5, 7, 3, 4).
         if (p.Content () == firstPattern)
         {
            int q;
            int r;
            int s;
            int t;

            // q starts at 4, so Next(3, q) for r and Next(2, r) for u both have room; r = 3 still
            // allows u = 2 and v = 1.
            q = RandomUtil.GetRandom ().Next (
               4,
               21);

            r = RandomUtil.GetRandom ().Next (
               3,
               q);

            s = RandomUtil.GetRandom ().Next (
               2,
               q);

            t = q - s;

            int u;
            int v;

            u = RandomUtil.GetRandom ().Next (
               2,
               r);

            v = r - u;

            p.Content (
               FormatQuad (
                  s,
                  t,
                  u,
                  v));
         }
         else if (p.Content () == secondPattern)
         {
            int w;
            int x;
            int y;
            int z;

            // Second pattern: the first pair sums to w and the second to x, which is drawn above
            // w, so the second sum is larger; w = 6, y = 2, x = 11, ab = 4 gives (2, 4, 4, 7).
            w = RandomUtil.GetRandom ().Next (
               3,
               19);

            x = RandomUtil.GetRandom ().Next (
               w + 1,
               21);

            y = RandomUtil.GetRandom ().Next (
               2,
               w);

            z = w - y;

            int ab;
            int ac;

            ab = RandomUtil.GetRandom ().Next (
               2,
               x);

            ac = x - ab;

            p.Content (
               FormatQuad (
                  y,
                  z,
                  ab,
                  ac));
         }
         else
         {
            int ad;
            int ae;
            int af;
            int ag;

            // Third pattern: both pairs split the same total ad; ad = 9, af = 4, ah = 2 gives (4,
            // 5, 2, 7).
            ad = RandomUtil.GetRandom ().Next (
               3,
               21);

            ae = ad;

            af = RandomUtil.GetRandom ().Next (
               2,
               ad);

            ag = ad - af;

            int ah;
            int ai;

            ah = RandomUtil.GetRandom ().Next (
               2,
               ae);

            ai = ae - ah;

            p.Content (
               FormatQuad (
                  af,
                  ag,
                  ah,
                  ai));
         }

         return p;
      }

       public override void Start ()
      {
         SetValue (level.GetLevel ());
      }

      public void SetValue (int p)
      {
         if (p == 0)
         {
            SetModel (CreateEasyQuestion ());
         }
         else if (p == 1)
         {
            SetModel (CreateMediumQuestion ());
         }
         else
         {
            SetModel (CreateHardQuestion ());
         }

         // The text from every level goes into recent, which holds ten entries and is consulted
         // only by the easy and medium builders.
         recent.Add (((ContentItem)((Stopwatch<ActionContent>)this).Model ()).Content ());
      }

      public override void RecordAnswers (bool p, bool q)
      {
         int r;

         r = Attempts ();
         ((Stopwatch<ActionContent>)this).SetAttempts (r + 1);

         // A primary or a secondary success each bumps its own count, and both count as a win;
         // anything else is a loss.
         if (p)
         {
            level.RecordWin ();

            r = ((TimedActivity<ActionContent>)this).PrimaryCount ();
            ((TimedActivity<ActionContent>)this).SetPrimaryCount (r + 1);
            return;
         }

         if (q)
         {
            level.RecordWin ();

            r = base.SecondaryCount ();
            SetSecondaryCount (r + 1);
            return;
         }

         level.RecordLoss ();
      }

      [MethodMarker]
      protected virtual string FormatTriple (int p, int q, int r)
      {
         return string.Format (StringTable.Md(),p, q, r);
      }

      [MethodMarker]
      protected virtual string FormatQuad (int p, int q, int r, int s)
      {
         return string.Format ( StringTable.ME(),p, q, r, s);
      }

      [MethodMarker]
      protected virtual string FirstStepText ()
      {
         return StringTable.LQ ();
      }

      [MethodMarker]
      protected virtual string SecondStepText ()
      {
         return StringTable.Lq();
      }

      [MethodMarker]
      protected virtual string ThirdStepText ()
      {
         return StringTable.LR ();
      }
   }

}
