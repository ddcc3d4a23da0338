/*
 * Shows two random difference pairs with unequal differences in one of two layouts, and the layout
 * tells which way they are ordered. The constructor flips a coin to decide whether Wide means
 * ascending or descending and which prompt goes to Hint and which to Explanation. Both branches
 * keep Hint with Wide and Explanation with Stacked, and the GetTimeLimit text always sits on the
 * ascending side. SetValue passes the level's entry of limits to Model before building the
 * question, and SetRotation adds level tracking to the base handling.
 */
namespace Exercises3
{
   using System;
   using System.Collections.Generic;
   using System.Diagnostics.CodeAnalysis;
   using App.Strings;
   using Core;
   using NumberWords;
   using Core2;

   class PairComparisonExercise : Question, ICounter
   {
      readonly Layout ascendingLayout;

      readonly Layout descendingLayout;

      readonly TimeSpan[] limits;

      List<DifferencePair> history;

      AdaptiveLevel level;

      WeightedSelector selector;

      public int HighestLevel()
      {
        return 2;
      }

      public int InitialLevel()
      {
        return 1;
      }

      public PairComparisonExercise ()
      {
         level = new AdaptiveLevel (
            HighestLevel (),
            InitialLevel ());

         ((Stopwatch<Placement>)this).SetTargetCount (16);

         if (RandomUtil.NextBool ())
         {
            Hint = GetTimeLimit ();
            Explanation = Parent ();

            ascendingLayout = Layout.Wide;
            descendingLayout = Layout.Stacked;
         }
         else
         {
            Hint = Parent ();
            Explanation = GetTimeLimit ();

            ascendingLayout = Layout.Stacked;
            descendingLayout = Layout.Wide;
         }

         selector = new WeightedSelector (
            2);

         history = new List<DifferencePair> (10);

         limits = new[]
            {
               LongLimit,
               MediumLimit,
               ShortLimit
            };
      }

      public override void Start ()
      {
         SetValue (level.GetLevel ());
      }

      public void SetValue (int p)
      {
         Model (limits [p]);

         SetModel (Model (
            new Func<Placement> (CreateQuestion)));
      }

      [SuppressMessage ("StyleCop.CSharp.ReadabilityRules", "SA1500:CurlyBracketsForMultiLineStatementsMustNotShareLine", Justification = "<Pending>")]
      public override void SetRotation (bool p)
      {
         base.SetRotation (p);

         if (p)
         {
            level.RecordWin ();
         }
         else
         {
            level.RecordLoss ();
         }
      }

      Placement CreateQuestion ()
      {
         Layout p;

         p = selector.Pick () == 0 ? Layout.Wide : Layout.Stacked;

         Placement q;

         q = new Placement ();

         q.Position =
            p;

         DifferencePair r, s;
         // Redraws until the pairs differ and their differences differ, so one difference is
         // always strictly smaller.
         do
         {
            r = DifferencePair.CreateRandom ();
            s = DifferencePair.CreateRandom ();
         } while (r.Equals (s)
                  || r.Difference == s.Difference);

         // The first shown pair has the smaller difference in ascendingLayout and the larger in
         // descendingLayout. For r = (9, 2), s = (5, 4) and Wide as ascendingLayout, the condition
         // fails and s is shown first.
         if (r.Difference < s.Difference && p == ascendingLayout || r.Difference > s.Difference && p == descendingLayout)
         {
            q.Content (
               FormatComparison (r, s));
         }
         else
         {
            q.Content (
               FormatComparison (s, r));
         }

         return q;
      }
      
      [MethodMarker]
      protected virtual string GetTimeLimit ()
      {
         return StringTable.Lq ();
      }

      [MethodMarker]
      protected virtual string Parent ()
      {
         return StringTable.LQ();
      }

      protected virtual string FormatComparison (DifferencePair p, DifferencePair q)
      {
         return string.Format(
              StringTable.Mg(),
              p.Minuend,
              p.Subtrahend,
              q.Minuend,
              q.Subtrahend);
      }
   }
}
