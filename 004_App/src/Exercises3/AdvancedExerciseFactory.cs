/*
 * Lists three Phase values in items, and Resolve maps each to a new exercise: Failed to the pair
 * comparison, Exited to the difference table and Resumed to the timed difference exercise. Any
 * other Phase throws LookupException, so items and the switch must be changed together.
 */
namespace Exercises3
{
   using System.Diagnostics.CodeAnalysis;
   using NumberWords;
   using App.Strings;
   using Core;
   using Core2;

   class AdvancedExerciseFactory : Template
   {
      public AdvancedExerciseFactory ()
      {
         items = new[]
            {
               Phase.Failed,
               Phase.Exited,
               Phase.Resumed
            };

         name = StringTable.MF();
         description = StringTable.Mf ();
      }

      public override ITimedItem Resolve (Phase p)
      {
         switch (p)
         {
            case Phase.Failed:

               return new PairComparisonExercise ();

            case Phase.Exited:

               return new DifferenceTableExercise ();

            case Phase.Resumed:

               return new TimedDifferenceExercise ();

            default:

               throw new LookupException (p);
         }
      }
   }
}
