/*
 * Lists the Active, Completed and Failed phases, and Resolve builds a new exercise for each: split
 * sum, quad split and pair sum, in that order. A phase outside the switch throws LookupException,
 * so items and the cases must stay in step.
 */
namespace Exercises3
{
   using App.Strings;
   using Core;
   using NumberWords;
   using Core2;

   class ExerciseFactory2 : Template
   {
      public ExerciseFactory2 ()
      {
         items = new[]
            {
               Phase.Active,
               Phase.Completed,
               Phase.Failed
            };

         name = StringTable.Mc();
         description = StringTable.MD();
      }

      public override ITimedItem Resolve (Phase p)
      {
         switch (p)
         {
            case Phase.Active:

               return new SplitSumExercise ();

            case Phase.Completed:

               return new QuadSplitExercise ();

            case Phase.Failed:

               return new PairSumExercise ();

            default:

               throw new LookupException (p);
         }
      }
   }
}
