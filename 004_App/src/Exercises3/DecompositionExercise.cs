/*
 * Shows a number written in words and offers its numeral among four or five answers; the other
 * answers are distractors built from the number's digits. Start passes the current AdaptiveLevel
 * to SetValue, which picks the range for that level: Next(1, 10), Next(10, 20) or Next(20, 100).
 * SetValue regenerates while the text matches one of the last five shown, then records the new
 * text. RecordAnswers counts the attempt and credits a primary or secondary success, and either
 * one counts as a win for the level.
 */
namespace Exercises3
{
   using System;
   using System.Collections.Generic;
   using System.Diagnostics.CodeAnalysis;
   using App.Strings;
   using Core;
   using Core2;
   using Game;
   using NumberWords;
   using Quiz;

   class DecompositionExercise : ResultScreenBase, ICounter
   {
      readonly INumericLabel numberLabel;

      AdaptiveLevel level;

      BoundedList<string> recent;

      public int HighestLevel()
      {
        return 2;
      }

      public int InitialLevel()
      {
        return 0;
      }

      public DecompositionExercise ()
      {
         ((Stopwatch<QuizContent>)this).SetTargetCount (10);
         level = new AdaptiveLevel (
            HighestLevel (),
            InitialLevel ());
         recent = new BoundedList<string> (5);
         numberLabel = CreateNumberFormatter ();
      }

      public override void Start ()
      {
         SetValue (level.GetLevel ());
      }

      public void SetValue (int p)
      {
         Func<QuizContent> q;

         if (p == 0)
         {
            q = CreateEasyQuestion;
         }
         else if (p == 1)
         {
            q = CreateMediumQuestion;
         }
         else
         {
            q = CreateHardQuestion;
         }

         // RetryWhile regenerates while IsUsed finds the text in recent, with 20 as the bound on
         // tries; the chosen text is then added to recent.
         SetModel (RandomUtil.RetryWhile (q, IsUsed, 20));
         recent.Add (((ContentItem)((Stopwatch<QuizContent>)this).Model ()).Content ());
      }

      public override void RecordAnswers (bool p, bool q)
      {
         int r;

         r = Attempts ();
         ((Stopwatch<QuizContent>)this).SetAttempts (r + 1);

         if (p)
         {
            r = PrimaryCount ();
            SetPrimaryCount (r + 1);
            level.RecordWin ();
            return;
         }

         if (q)
         {
            r = base.SecondaryCount ();
            SetSecondaryCount (r + 1);
            level.RecordWin ();
            return;
         }

         level.RecordLoss ();
      }

      QuizContent CreateEasyQuestion ()
      {
         QuizContent p;

         p = new QuizContent ();

         FillQuestion (p, 1, 10);

         return p;
      }

      QuizContent CreateMediumQuestion ()
      {
         QuizContent p;

         p = new QuizContent ();

         FillQuestion (p, 10, 20);
         
         return p;
      }

      QuizContent CreateHardQuestion ()
      {
         QuizContent p;

         p = new QuizContent ();

         FillQuestion (p, 20, 100);
         
         return p;
      }

      void FillQuestion (QuizContent p, int q, int r)
      {
         int s;
         string t;
         int[] u;
         int v;
         List<int> w;

         // The target s comes from Next(q, r); its words become the prompt through numberLabel and
         // FormatNumber.
         s = RandomUtil.GetRandom ().Next (
            q,
            r);

         t = numberLabel.Format (
            s);

         ((ContentItem)p).Content (
            FormatNumber (t));

         // The numeral of the target is the only correct answer.
         p.Content ().Add (
            new Answer (
               s.ToString (),
               true));

         u = RandomUtil.ToDigits (
            s);

         // v, drawn from Next(4, 6), is the total number of answers. w tracks every value already
         // offered, starting with s, so no answer repeats.
         v = RandomUtil.GetRandom ().Next (
            4,
            6);

         w = new List<int> (v);
         w.Add (s);

         // Round numbers above 20 get 10 + u[0], and numbers between 10 and 20 get u[1] * 10. With
         // u = [4, 0] the first case offers 14; with u = [1, 4] the second offers 40. These two
         // skip the range check used below.
         if (s > 20 && s % 10 == 0)
         {
            int x = 10 + u [0];

            w.Add (x);

            p.Content ().Add (
               new Answer (
                  x.ToString (),
                  false));
         }
         else if (s > 10 && s < 20)
         {
            int y = u [1] * 10;

            w.Add (y);

            p.Content ().Add (
               new Answer (
                  y.ToString (),
                  false));
         }

         // From 20 up, three more candidates come from the digits; with u = [4, 7] they are 17, 74
         // and 40. Each is kept only if it lies inside [q, r), is not s and is not offered yet,
         // and only until v values are reached.
         if (s >= 20)
         {
            int[] z = new[]
               {
                  10 + u [1],
                  u [1] * 10 + u [0],
                  u [0] * 10
               };

            RandomUtil.Shuffle (z);

            for (int aa = 0; aa < z.Length && w.Count != v; aa++)
            {
               if (z [aa] >= q && z [aa] < r && z [aa] != s && !w.Contains (
                  z [aa]))
               {
                  w.Add (
                     z [aa]);

                  p.Content ().Add (
                     new Answer (
                        z [aa].ToString (),
                        false));
               }
            }
         }

         // Fills the remaining slots. When the range goes past 10 and s is at least 10, each
         // candidate is u[0] * 10 plus a random digit, so with u = [4, 7] it falls in 40 to 49;
         // otherwise it is a single digit. Out-of-range or repeated values are dropped and drawn
         // again.
         while (v - p.Content ().Count > 0)
         {
            int ab;
            int ac;

            if (10 < r && s >= 10)
            {
               ab = RandomUtil.GetRandom ().Next (0, 10);
               ac = u [0] * 10 + ab;
            }
            else
            {
               ac = RandomUtil.GetRandom ().Next (0, 10);
            }

            if (ac < q || ac >= r || w.Contains (
               ac))
            {
               continue;
            }

            w.Add (
               ac);

            p.Content ().Add (
               new Answer (
                  ac.ToString (),
                  false));
         }

         // Shuffling moves the correct numeral to a random place among the answers.
         RandomUtil.Shuffle (
            p.Content ());
      }

      [MethodMarker]
      protected virtual INumericLabel CreateNumberFormatter ()
      {
         return new NumberToWords ();
      }

      [MethodMarker]
      protected virtual string FormatNumber (string p)
      {
         return string.Format (StringTable.Mb (),p);
      }
      
      bool IsUsed (QuizContent p)
      {
         return recent.Contains (((ContentItem)p).Content ());
      }
   }
}
