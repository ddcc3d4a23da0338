/*
 * A timed exercise that shows a complete equation of two numbers and a result: an addition in the
 * wide layout or a subtraction in the stacked layout. SetValue first applies the level's settings
 * from TimedExerciseBase.Model. It then draws problems through RetryWhile until one is not among
 * the recent texts, installs it and records its text. FormatProblem is virtual, so subclasses can
 * change how the three numbers become text.
 */
using System;
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace App.MathQuiz
{
  internal class ProblemExercise : TimedExerciseBase, ICounter
  {
    private BoundedList<string> m_recentProblems;

    public ProblemExercise()
    {
      Category = StringTable.SecondaryCategory();
      Title4 = StringTable.ProblemTitle();
      Pacer = new AdaptiveLevel( Stage, Tier );
      m_recentProblems = new BoundedList<string>( 5 );
      Hint = StringTable.Text329();
      Explanation = StringTable.Text048();
    }

    public override void SetValue( int level )
    {
      ((Question)this).Model( TimedExerciseBase.Model( level ) );
      // NextProblem produces candidates and IsRecent rejects them; 20 is the attempt limit given
      // to RetryWhile.
      base.SetModel( RandomUtil.RetryWhile<Placement>( NextProblem, IsRecent, 20 ) );
      m_recentProblems.Add( ((ContentItem)((Stopwatch<Placement>)this).Model()).Content() );
    }

    private Placement CreateProblem()
    {
      var problem = new Placement();
      int first, second, result;
      if ( RandomUtil.NextBool() )
      {
        do
        {
          first = RandomUtil.GetRandom().Next( 1, 100 );
          second = RandomUtil.GetRandom().Next( 1, 100 );
          result = first + second;
        }
        while ( result > 100 || RandomUtil.HasCarry( first, second ) );
        problem.Position = Layout.Wide;
      }
      else
      {
        do
        {
          first = RandomUtil.GetRandom().Next( 2, 100 );
          // second is drawn below first, so the result is at least 1. The pair is redrawn while
          // HasLowerDigit holds.
          second = RandomUtil.GetRandom().Next( 1, first );
          result = first - second;
        }
        while ( result < 0 || RandomUtil.HasLowerDigit( first, second ) );
        problem.Position = Layout.Stacked;
      }
      ((ContentItem)problem).Content( FormatProblem( first, second, result ) );
      return problem;
    }

    [MethodMarker]
    protected virtual string FormatProblem( int first, int second, int result )
    {
      return string.Format( StringTable.ProblemStatementFormat(), first, second, result );
    }

    private Placement NextProblem()
    {
      // This passes CreateProblem as a factory to the inherited Model overload.
      return Model( new Func<Placement>( CreateProblem ) );
    }

    private bool IsRecent( Placement problem )
    {
      // A null candidate counts as recent, so it triggers another attempt.
      return problem == null || m_recentProblems.Contains( ((ContentItem)problem).Content() );
    }
  }
}
