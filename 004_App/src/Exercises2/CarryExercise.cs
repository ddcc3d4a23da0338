/*
 * A timed exercise that shows a two-digit addition equation with a stated result. The result is
 * exact in the wide layout and off by a small amount otherwise. SetValue ignores its level
 * argument: it applies the settings for Pacer's current level and takes the layout from the
 * Question parent. It then regenerates while the text is among the recent problems, records the
 * text and installs the problem.
 */
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace Exercises2
{
  internal class CarryExercise : TimedExerciseBase
  {
    private const Layout WideLayout = Layout.Wide;

    private BoundedList<string> m_recentProblems;

    public CarryExercise()
    {
      Category = StringTable.SecondaryCategory();
      Title4 = StringTable.CarryTitle();
      m_recentProblems = new BoundedList<string>( 10 );
      Pacer = new AdaptiveLevel( 2, 1 );
      Hint = StringTable.CarryHint();
      Explanation = StringTable.CarryExplanation();
    }

    public override void SetValue( int level )
    {
      ((Question)this).Model( TimedExerciseBase.Model( Pacer.GetLevel() ) );
      var problem = new Placement();
      // The layout decides below whether the stated result is exact or shifted.
      problem.Position = ((Question)this).Parent();

      RandomUtil.RetryWhile<string>( () =>
      {
        int first, second, result;
        if ( problem.Position == WideLayout )
        {
          do
          {
            first = RandomUtil.GetRandom().Next( 10, 100 );
            second = RandomUtil.GetRandom().Next( 10, 100 );
            result = first + second;
          }
          while ( result >= 100 || RandomUtil.HasCarry( first, second ) );
        }
        else
        {
          do
          {
            first = RandomUtil.GetRandom().Next( 10, 100 );
            second = RandomUtil.GetRandom().Next( 10, 100 );
            // The stated result differs from the true sum by 1 to 5 in either direction, so the
            // equation shown is false; for example, 23 + 41 with offset -3 shows 61.
            result = first + second + RandomUtil.NextSign() * RandomUtil.GetRandom().Next( 1, 6 );
          }
          while ( result >= 100 || RandomUtil.HasCarry( first, second ) );
        }
        ((ContentItem)problem).Content( string.Format( StringTable.CarryFormat(), first, second, result ) );
        return ((ContentItem)problem).Content();
      }, text => m_recentProblems.Contains( text ), 20 );

      m_recentProblems.Add( ((ContentItem)problem).Content() );
      SetModel( problem );
    }
  }
}
