/*
 * Builds a two-choice comparison question between two different numbers from Next(10, 101), shown
 * with one of two comparison words. The constructor adds the two choices with indices 0 and 2, and
 * each question stores 0 or 2 through Duration to tie it to one of them. Start feeds the
 * AdaptiveLevel's current level into SetValue, which builds the question and sets the scale and
 * maximum for that level. SetRotation counts the attempt and reports a win or a loss back to the
 * level.
 */
namespace Exercises3
{
   using System.Diagnostics.CodeAnalysis;
   using App.Strings;
   using Core;
   using Core2;
   using Game;
   using NumberWords;

   class CompareNumbersExercise : ChoiceGroup, ICounter
   {
      const int FirstChoiceIndex = 0;

      const int SecondChoiceIndex = 2;

      protected const int StartPhase = 0;

      protected const int MiddlePhase = 1;

      protected const int EndPhase = 2;

      protected static readonly string[] ComparisonWords;

      AdaptiveLevel level;

      WeightedSelector selector;

      bool isFirst;

      ShuffledCycle<Pose> poses;

      public int HighestLevel()
      {
        return 2;
      }

      public int InitialLevel()
      {
        return 1;
      }

      static CompareNumbersExercise ()
      {
         ComparisonWords = new string [2];
         ComparisonWords [1] = StringTable.LQ ();
         ComparisonWords [0] = StringTable.Lq ();
      }

      public CompareNumbersExercise ()
      {
         level = new AdaptiveLevel (
            2,
            1);

         selector = new WeightedSelector (2);

         // A one-element array, so every question gets the same default Pose from the cycle.
         poses = new ShuffledCycle<Pose> (new Pose [1]);

         Choices ().Add (
            new Core2.Choice (
               CreatePromptText (),
               FirstChoiceIndex));

         Choices ().Add (
            new Core2.Choice (
               CreateHintText (),
               SecondChoiceIndex));

         AssignValue (3);

         // DefaultSize may be null; the target count then falls back to 20.
         var val = RandomUtil.DefaultSize;
         ((Stopwatch<TweenSettings>)this).SetTargetCount (val ?? 20);
         isFirst = true;
         SetMaximum (4f);
      }

      public override void Start ()
      {
         SetValue (level.GetLevel ());
      }

      public void SetValue (int p)
      {
         SetModel (CreateQuestion ());

         // Only calls after the first one scale by level: level 0 uses 10 with maximum 4, level 1
         // uses 7 with maximum 4, and level 2 uses 6 with maximum 3. The first question is scaled
         // by 0.5 and keeps the maximum of 4 set in the constructor.
         if (!isFirst)
         {
            if (p == 0)
            {
               ((Stopwatch<TweenSettings>)this).Model ().Scale (10f);
               SetMaximum (4f);
            }
            else if (p == 1)
            {
               ((Stopwatch<TweenSettings>)this).Model ().Scale (7f);
               SetMaximum (4f);
            }
            else
            {
               ((Stopwatch<TweenSettings>)this).Model ().Scale (6f);
               SetMaximum (3f);
            }

            return;
         }

         ((Stopwatch<TweenSettings>)this).Model ().Scale (.5f);
         isFirst = false;
      }

      [SuppressMessage ("StyleCop.CSharp.ReadabilityRules", "SA1500:CurlyBracketsForMultiLineStatementsMustNotShareLine", Justification = "<Pending>")]
      public override void SetRotation (bool p)
      {
         int q;

         q = Attempts ();
         SetAttempts (q + 1);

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

      TweenSettings CreateQuestion ()
      {
         int p;
         TweenSettings r;

         r = new TweenSettings ();

         r.Ease (
            poses.Next ());

         r.Delay (RandomUtil.GetRandom ().Next (
            0,
            3));

         p = RandomUtil.GetRandom ().Next (
            10,
            101);

         bool q;
         int t;

         // Redraws t until it differs from p, so the comparison never has equal numbers.
         do
         {
            t = RandomUtil.GetRandom ().Next (
               10,
            101);
         } while (p == t);

         q = selector.Pick () == 0;

         r.Duration (q ? 0 : 2);

         string s;

         // The word depends on both the real order and the pick. For p = 40 and t = 25, pick 0
         // gives duration 0 with LQ, and pick 1 gives duration 2 with Lq; for p = 25 and t = 40
         // the words swap.
         if (p > t)
         {
            s = q ? StringTable.LQ () : StringTable.Lq ();
         }
         else
         {
            s = q ? StringTable.Lq () : StringTable.LQ ();
         }

         r.Content (FormatComparison (p, s, t));
         
         return r;
      }

      [MethodMarker]
      protected virtual string CreatePromptText ()
      {
         return StringTable.Lt ();
      }

      [MethodMarker]
      protected virtual string CreateHintText ()
      {
         return StringTable.LU ();
      }

      [MethodMarker]
      protected virtual string FormatComparison (int p, string q, int r)
      {
         return string.Format (StringTable.MC(),p,q,r);
      }
   }
}
