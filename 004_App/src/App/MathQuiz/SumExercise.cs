/*
 * A balloon-selector exercise that asks for the total of two numbers at three sizes, with numeric
 * options. Each builder regenerates through RetryWhile while its text is among the recent sums,
 * records the text, and calls FillIntOptions with the total from the last attempt. The statement's
 * operator comes from the plusSymbol of the ExpressionFormatter instance.
 */
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace App.MathQuiz
{
  internal class SumExercise : CoreBalloonSelector, ICounter
  {
    private BoundedList<string> m_recentSums;

    public SumExercise()
    {
      category = StringTable.SecondaryCategory();
      leafName = StringTable.SumTitle();
      range = new AdaptiveLevel( maximum, minimum );
      m_recentSums = new BoundedList<string>( 10 );
    }

    /// <summary>
    /// Level 0 is small, 1 is medium and 2 is large; any other value falls back to medium.
    /// </summary>
    public override void SetValue( int level )
    {
      switch ( level )
      {
      case 0:
        SetModel( CreateSmallSum() );
        break;
      case 1:
        SetModel( CreateMediumSum() );
        break;
      case 2:
        SetModel( CreateLargeSum() );
        break;
      default:
        SetModel( CreateMediumSum() );
        break;
      }
    }

    private QuizContent CreateSmallSum()
    {
      var content = new QuizContent();
      var total = 0;

      RandomUtil.RetryWhile<string>( () =>
      {
        // Both addends are 1 to 9, so the total is 2 to 18.
        var first = RandomUtil.GetRandom().Next( 1, 10 );
        var second = RandomUtil.GetRandom().Next( 1, 10 );
        total = first + second;
        ((ContentItem)content).Content( string.Format( StringTable.SumComparisonFormat(), first, second,
          ExpressionFormatter.GetInstance().plusSymbol ) );
        return ((ContentItem)content).Content();
      }, text => m_recentSums.Contains( text ), 20 );

      m_recentSums.Add( ((ContentItem)content).Content() );

      // total is rewritten on every attempt, so it matches the text kept in content. The option
      // count is 3 or 4.
      RandomUtil.FillIntOptions( RandomUtil.GetRandom().Next( 3, 5 ), content.Content(), total, 1, 30, 1, 6, null, null );

      return content;
    }

    private QuizContent CreateMediumSum()
    {
      var content = new QuizContent();
      var total = 0;

      RandomUtil.RetryWhile<string>( () =>
      {
        int first, second;
        do
        {
          // first is a two-digit number and second a single digit; the pair is redrawn until the
          // total is below 100.
          first = RandomUtil.GetRandom().Next( 10, 100 );
          second = RandomUtil.GetRandom().Next( 1, 10 );
          total = first + second;
        }
        while ( total >= 100 );
        ((ContentItem)content).Content( string.Format( StringTable.SumComparisonFormat(), first, second,
          ExpressionFormatter.GetInstance().plusSymbol ) );
        return ((ContentItem)content).Content();
      }, text => m_recentSums.Contains( text ), 20 );

      m_recentSums.Add( ((ContentItem)content).Content() );

      RandomUtil.FillIntOptions( RandomUtil.GetRandom().Next( 4, 6 ), content.Content(), total, 1, 110, 1, 6, null, null );

      return content;
    }

    private QuizContent CreateLargeSum()
    {
      var content = new QuizContent();
      var total = 0;

      RandomUtil.RetryWhile<string>( () =>
      {
        int first, second;
        do
        {
          // Both numbers are two-digit; the pair is redrawn until the total is below 100 and
          // HasCarry accepts the pair.
          first = RandomUtil.GetRandom().Next( 10, 100 );
          second = RandomUtil.GetRandom().Next( 10, 100 );
          total = first + second;
        }
        while ( total >= 100 || !RandomUtil.HasCarry( first, second ) );
        ((ContentItem)content).Content( string.Format( StringTable.SumComparisonFormat(), first, second,
          ExpressionFormatter.GetInstance().plusSymbol ) );
        return ((ContentItem)content).Content();
      }, text => m_recentSums.Contains( text ), 20 );

      m_recentSums.Add( ((ContentItem)content).Content() );

      RandomUtil.FillIntOptions( RandomUtil.GetRandom().Next( 4, 6 ), content.Content(), total, 1, 110, 1, 6, null, null );

      return content;
    }
  }
}
