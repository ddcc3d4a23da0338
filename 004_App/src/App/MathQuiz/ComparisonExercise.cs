/*
 * Generates comparison questions that set a two-addend sum against a single number; the player
 * answers with one of two action patterns standing for greater or less. The constructor draws two
 * patterns and registers them as items, greater first. SetValue chooses a generator by level. Each
 * generator first picks the target action through the weighted selector, then builds numbers so
 * that the sum is strictly greater or strictly less than the single number to match. Text that
 * matches one of the recent comparisons is regenerated through RetryWhile, and the final text is
 * recorded.
 */
using System;
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace App.MathQuiz
{
  internal class ComparisonExercise : CoreNestedSelector, ICounter
  {
    /// <summary>
    /// These indexes follow the order the items are added in the constructor. The generators
    /// compare against GreaterIndex to decide which inequality to build.
    /// </summary>
    private const int GreaterIndex = 0;
    private const int LessIndex = 1;

    private Pattern[] m_actions;
    private readonly BoundedList<string> m_recentComparisons;
    private readonly WeightedSelector m_selector;

    public ComparisonExercise()
    {
      category = StringTable.SecondaryCategory();
      leafName = StringTable.ComparisonTitle();
      range = new AdaptiveLevel( maximum, minimum );
      m_actions = ActionPicker.PickPatterns( 2 );
      Items().Add( new ActionItem( StringTable.GreaterActionText(), m_actions[GreaterIndex] ) );
      Items().Add( new ActionItem( StringTable.LessActionText(), m_actions[LessIndex] ) );
      m_recentComparisons = new BoundedList<string>( 10 );
      // This holds one weight per action, so Pick returns 0 or 1.
      m_selector = new WeightedSelector( 2 );
    }

    /// <summary>
    /// Level 0 is small sums, 1 is two-digit sums and 2 is wide sums; any other value falls back to
    /// two-digit.
    /// </summary>
    public override void SetValue( int level )
    {
      switch ( level )
      {
      case 0:
        SetModel( CreateSmallComparison() );
        break;
      case 1:
        SetModel( CreateTwoDigitComparison() );
        break;
      case 2:
        SetModel( CreateWideComparison() );
        break;
      default:
        SetModel( CreateTwoDigitComparison() );
        break;
      }
    }

    private ActionContent CreateSmallComparison()
    {
      var content = new ActionContent();
      content.Action( m_actions[m_selector.Pick()] );

      RandomUtil.RetryWhile<string>( () =>
      {
        int sum, other;
        // In the greater case the sum is 3 to 19 and the other number is 2 to sum - 1, so sum >
        // other. The less case swaps the roles so that sum < other.
        if ( content.Content() == m_actions[GreaterIndex] )
        {
          sum = RandomUtil.GetRandom().Next( 3, 20 );
          other = RandomUtil.GetRandom().Next( 2, sum );
        }
        else
        {
          other = RandomUtil.GetRandom().Next( 3, 20 );
          sum = RandomUtil.GetRandom().Next( 2, other );
        }
        int first, second;
        do
        {
          // The bound min(10, sum) keeps first below sum, so second is at least 1. Example: sum 12
          // and other 7 allow first from 1 to 9; 4 gives 4 + 8 against 7.
          first = RandomUtil.GetRandom().Next( 1, Math.Min( 10, sum ) );
          second = sum - first;
        }
        while ( second == 0 );
        ((ContentItem)content).Content( string.Format( StringTable.SumVersusFormat(), first, second, other ) );
        return ((ContentItem)content).Content();
      }, text => m_recentComparisons.Contains( text ), 20 );

      // The text is recorded only after the retry, so the check above sees just earlier questions.
      m_recentComparisons.Add( ((ContentItem)content).Content() );
      return content;
    }

    private ActionContent CreateTwoDigitComparison()
    {
      var content = new ActionContent();
      content.Action( m_actions[m_selector.Pick()] );

      RandomUtil.RetryWhile<string>( () =>
      {
        int sum, other;
        // The sum is redrawn while it is a multiple of ten, so its ones digit is never zero.
        do
        {
          if ( content.Content() == m_actions[GreaterIndex] )
          {
            sum = RandomUtil.GetRandom().Next( 11, 100 );
            other = RandomUtil.GetRandom().Next( 10, sum );
          }
          else
          {
            other = RandomUtil.GetRandom().Next( 11, 100 );
            sum = RandomUtil.GetRandom().Next( 10, other );
          }
        }
        while ( sum % 10 == 0 );
        var tens = sum / 10;
        int first, second;
        do
        {
          // first is a multiple of ten below sum. Next(1, tens) returns 1 when tens is 1, so sums
          // from 11 to 19 split as 10 plus the ones. Example: 47 gives first 10, 20 or 30 with
          // second 37, 27 or 17.
          first = RandomUtil.GetRandom().Next( 1, tens ) * 10;
          second = sum - first;
        }
        while ( second == 0 );
        ((ContentItem)content).Content( string.Format( StringTable.SumVersusFormat(), first, second, other ) );
        return ((ContentItem)content).Content();
      }, text => m_recentComparisons.Contains( text ), 20 );

      m_recentComparisons.Add( ((ContentItem)content).Content() );
      return content;
    }

    private ActionContent CreateWideComparison()
    {
      var content = new ActionContent();
      content.Action( m_actions[m_selector.Pick()] );

      RandomUtil.RetryWhile<string>( () =>
      {
        int first, second, sum, other;
        do
        {
          if ( content.Content() == m_actions[GreaterIndex] )
          {
            // Both numbers here come from 20 to 99, and first is drawn from 10 up to sum - 1.
            sum = RandomUtil.GetRandom().Next( 21, 100 );
            other = RandomUtil.GetRandom().Next( 20, sum );
          }
          else
          {
            other = RandomUtil.GetRandom().Next( 21, 100 );
            sum = RandomUtil.GetRandom().Next( 20, other );
          }
          first = RandomUtil.GetRandom().Next( 10, sum );
          second = sum - first;
        }
        while ( !RandomUtil.HasCarry( first, second ) );
        ((ContentItem)content).Content( string.Format( StringTable.SumVersusFormat(), first, second, other ) );
        return ((ContentItem)content).Content();
      }, text => m_recentComparisons.Contains( text ), 20 );

      m_recentComparisons.Add( ((ContentItem)content).Content() );
      return content;
    }
  }
}
