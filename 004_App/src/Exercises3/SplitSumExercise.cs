/*
 * Shows an addition split into two or three parts and asks for the total among one correct answer
 * and several nearby distractors. Start passes the AdaptiveLevel's current level to SetValue,
 * which picks an easy, medium or hard builder, draws until the text is not among the last five
 * shown, and records it. Easy offers two distractors, while medium and hard offer four, and hard
 * splits the total into three parts. SetRotation counts the attempt and reports a win or loss to
 * the level.
 */
namespace Exercises3
{
   using System;
   using System.Diagnostics.CodeAnalysis;
   using App.Strings;
   using Core;
   using Core2;
   using NumberWords;

   class SplitSumExercise : QuizScreenBase, ICounter
   {
      const int EasyDistractorCount = 2;

      AdaptiveLevel level;

      public int HighestLevel()
      {
        return 2;
      }

      public int InitialLevel()
      {
        return 1;
      }

      BoundedList<string> recent;

      public SplitSumExercise ()
      {
         var val = RandomUtil.DefaultSize;
         ((Stopwatch<QuizContent>)this).SetTargetCount (val ?? 20);
         level = new AdaptiveLevel (
            HighestLevel (),
            InitialLevel ());
         recent = new BoundedList<string> (5);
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

         // There is no retry limit here: generation repeats until the text is not in recent.
         do
         {
            SetModel (
               q.Invoke ());
         } while (recent.Contains (
            ((ContentItem)Model ()).Content ()));

         recent.Add (
            ((ContentItem)Model ()).Content ());
      }

      public override void SetRotation (bool p)
      {
         int q;

         q = Attempts ();
         SetAttempts (q + 1);

         if (p)
         {
            q = base.Progress ();
            SetProgress (q + 1);

            level.RecordWin ();
         }
         else
         {
            level.RecordLoss ();
         }
      }

      QuizContent CreateEasyQuestion ()
      {
         QuizContent p;
         int q;
         int r;
         int s;

         p = new QuizContent ();

         // q from Next(5, 21) is the total and r is one part below it, so both parts are at least
         // 1; q = 12, r = 5 shows 5 and 7.
         q = RandomUtil.GetRandom ().Next (
            5,
            21);

         r = RandomUtil.GetRandom ().Next (
            1,
            q);

         s = q - r;

         ((ContentItem)p).Content (FormatTwoParts (r, s));

         p.Content ().Add (
            new Answer (
               q.ToString (),
               true));

         AddDistractors (q, EasyDistractorCount, p);

         RandomUtil.Shuffle (p.Content ());

         return p;
      }

      QuizContent CreateMediumQuestion ()
      {
         QuizContent p;
         int q;
         int r;
         int s;

         p = new QuizContent ();

         q = RandomUtil.GetRandom ().Next (
            5,
            21);

         r = RandomUtil.GetRandom ().Next (
            1,
            q);

         s = q - r;

         ((ContentItem)p).Content (FormatTwoParts (r, s));

         p.Content ().Add (
            new Answer (
               q.ToString (),
               true));

         AddDistractors (q, 4, p);

         RandomUtil.Shuffle (p.Content ());

         return p;
      }

      QuizContent CreateHardQuestion ()
      {
         QuizContent p;
         int q;
         int r;
         int s;

         int t;
         int u;

         p = new QuizContent ();

         // Hard draws r, the sum of the first two parts, from 3 up to below min(10, q - 2), which
         // leaves u = q - r at 3 or more; q = 15, r = 6, s = 2 gives parts 2, 4 and 9.
         q = RandomUtil.GetRandom ().Next (
            7,
            21);

         r = RandomUtil.GetRandom ().Next (
            3,
            Math.Min (
               10,
               q - 2));

         s = RandomUtil.GetRandom ().Next (
            1,
            r);

         t = r - s;
         u = q - r;

         ((ContentItem)p).Content (FormatThreeParts (s, t, u));

         p.Content ().Add (
            new Answer (
               q.ToString (),
               true));

         AddDistractors (q, 4, p);

         RandomUtil.Shuffle (p.Content ());

         return p;
      }

      /// <summary>
      /// Each distractor is p plus or minus 1 to 4 and is kept only if it is positive, at most 20,
      /// not p and not already chosen. The zeros that start in s never match, because accepted
      /// values are positive.
      /// </summary>
      static void AddDistractors (int p, int q, QuizContent r)
      {
         int[] s;
         int t;
         int u;

         s = new int [q];

         t = 0;
         u = 0;

         // Totals are at least 5, so p - 1 down to p - 4 are always valid and four distractors can
         // always be found; for p = 20 the only candidates are 16 to 19.
         while (u < q)
         {
            t = p + (RandomUtil.NextSign () * RandomUtil.GetRandom ().Next (
               1,
               5));

            if (t != p && t > 0 && t <= 20 && Array.IndexOf (
               s,
               t) == -1)
            {
               s [u] = t;

               r.Content ().Add (
                  new Answer (
                     t.ToString (),
                     false));

               u++;
            }
         }
      }

      [MethodMarker]
      protected virtual string FormatTwoParts (int p, int q)
      {
         return string.Format (StringTable.gl(),p,q);
      }

      [MethodMarker]
      protected virtual string FormatThreeParts (int p, int q, int r)
      {
         return string.Format (StringTable.gM(),p, q, r);
      }
   }
}
