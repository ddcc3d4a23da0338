/*
 * Shows two addends, and the layout of the question encodes whether their sum is even or odd. A
 * coin flip in the constructor decides whether Wide stands for even or odd and which prompt goes
 * to Hint and which to Explanation. Either way, Hint stays with Wide and the SecondPromptText text
 * stays with even sums. SetValue picks the generator and time limit for the AdaptiveLevel's
 * current level and stores the new text in recent, and SetRotation reports each answer to the
 * level.
 */
namespace Exercises3
{
   using System;
   using System.Collections.Generic;
   using System.Diagnostics.CodeAnalysis;
   using App.Strings;
   using NumberWords;
   using Core;
   using Core2;

   class PairSumExercise : Question, ICounter
   {
      readonly Layout evenLayout;

      readonly Layout oddLayout;

      AdaptiveLevel level;

      List<string> recent;

      public int HighestLevel()
      {
        return 2;
      }

      public int InitialLevel()
      {
        return 1;
      }

      public PairSumExercise ()
      {
         level = new AdaptiveLevel (
            HighestLevel (),
            InitialLevel ());

         ((Stopwatch<Placement>)this).SetTargetCount (16);

         if (RandomUtil.NextBool ())
         {
            Hint = SecondPromptText ();
            Explanation = Parent ();

            evenLayout = Layout.Wide;
            oddLayout = Layout.Stacked;
         }
         else
         {
            Hint = Parent ();
            Explanation = SecondPromptText ();

            evenLayout = Layout.Stacked;
            oddLayout = Layout.Wide;
         }

         recent = new List<string> (5);
      }

      public override void Start ()
      {
         SetValue (level.GetLevel ());
      }

      public void SetValue (int p)
      {
         Func< Placement > q;

         if (p == 0)
         {
            q = CreateEasyQuestion;

            Model (LongLimit);
         }
         else if (p == 1)
         {
            q = CreateMediumQuestion;

            Model (MediumLimit);
         }
         else
         {
            q = CreateHardQuestion;

            Model (ShortLimit);
         }

         SetModel (Model (
            q));

         // Dropping the oldest entry when Count + 1 reaches the capacity of 5 keeps at most four
         // recent texts.
         if ((recent.Count + 1) == recent.Capacity)
         {
            recent.RemoveAt (0);
         }

         recent.Add (((ContentItem)((Stopwatch<Placement>)this).Model ()).Content ());
      }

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

      Placement CreateEasyQuestion ()
      {
         Placement p;

         p = new Placement ();

         // The closure refills the same Placement on every retry, and the method returns that
         // object, holding whatever the last generated attempt wrote; 20 is the bound on tries.
         RandomUtil.RetryWhile (
            new Func<Placement>(() =>
            {
               int q;
               int r;

               q = RandomUtil.GetRandom ().Next (
                  1,
                  10);

               // r comes from Next(1, 11 - q), so the sum stays within 10; q = 6 allows r from 1
               // to 4.
               r = RandomUtil.GetRandom ().Next (
                  1,
                  11 - q);

               p.Content (
                  FormatPair (
                     q,
                     r));

               // An even sum takes evenLayout; 3 + 4 = 7 gives oddLayout.
               p.Position =
                  (q + r) % 2 == 0 ? evenLayout : oddLayout;

               return p;

            }),

            new Func<Placement, bool>(p1 => recent.Contains (((ContentItem)p1).Content ())),

            20);

         return p;
      }

      Placement CreateMediumQuestion ()
      {
         Placement p;

         p = new Placement ();

         RandomUtil.RetryWhile (
            new Func<Placement>(() =>
            {
               int q;
               int r;

               q = RandomUtil.GetRandom ().Next (
                  1,
                  20);

               // Same construction as the easy level, with a sum of at most 20.
               r = RandomUtil.GetRandom ().Next (
                  1,
                  21 - q);

               p.Content (
                  FormatPair (
                     q,
                     r));

               p.Position =
                  (q + r) % 2 == 0 ? evenLayout : oddLayout;

               return p;
            }
           ),

           new Func<Placement, bool>(p1 =>

             recent.Contains (((ContentItem)p1).Content ())),

            20);

         return p;
      }

      Placement CreateHardQuestion ()
      {
         // The hard level reuses the medium range; only the shorter time limit set in SetValue
         // sets it apart.
         return CreateMediumQuestion ();
      }
      
      [MethodMarker]
      protected virtual string Parent ()
      {
         return StringTable.gD ();
      }

      [MethodMarker]
      protected virtual string SecondPromptText ()
      {
         return StringTable.gd();
      }

      [MethodMarker]
      protected virtual string FormatPair (int p, int q)
      {
         return string.Format (StringTable.lw(),p, q);
      }
   }
}
