/*
 * A basket-selector exercise that matches subtraction expressions to one of five distinct numbers
 * shown as choices. The constructor draws the numbers, lists every pair (i, j) whose difference is
 * one of them, and shuffles that list. SetValue picks a number index through the weighted
 * selector, and GenerateOperationResult moves a cursor through the shuffled list to the next pair
 * with that difference. The cursor, the list order and the last used pair persist across
 * questions; the list is reshuffled when the cursor runs past its end.
 */
using System.Collections.Generic;
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;
using Choice = Core.Choice;

namespace Exercises2
{
  internal class PairingExercise : CoreBasketSelector
  {
    /// <summary>
    /// This is indexed by the range's level; the constructor and each SetValue pass the entry to
    /// SetCorrectIndex.
    /// </summary>
    private readonly int[] m_intencities;
    private WeightedSelector m_operations;
    private List<Pair> m_validCalculusses;
    private List<int> m_numbers;
    private int m_calculusIndex;
    private Pair m_lastCalculus;

    public PairingExercise()
    {
      category = StringTable.PrimaryCategory();
      leafName = StringTable.PairingTitle();

      m_intencities = new[]
      {
        5, 7, 10
      };

      range = new AdaptiveLevel( 2, 1 );

      base.SetCorrectIndex( m_intencities[range.GetLevel()] );

      m_operations = new WeightedSelector( 5 );

      // The capacity of 5 also sets the loop count. The numbers are distinct values from 1 to 17,
      // and each is added as a Choice in the same order, so an index into m_numbers matches the
      // choice index.
      m_numbers = new List<int>( 5 );
      for ( var i = 0; i < m_numbers.Capacity; i ++ )
      {
        int number;
        do
        {
          number = RandomUtil.GetRandom().Next( 1, 18 );
        } while ( m_numbers.Contains( number ) );

        m_numbers.Add( number );

        Choices().Add( new Choice( number.ToString() ) );
      }

      m_validCalculusses = new List<Pair>();

      for ( var i = 3; i < 20; i ++ )
      {
        for ( var j = 1; j < i; j ++ )
        {
          // A pair is added when i - j is one of the chosen numbers. For a number n this admits (n
          // + j, j) for j from 1 to 19 - n, so even 17 gets (18, 1) and (19, 2), and every number
          // has at least two pairs.
          if ( m_numbers.Contains( i - j ) )
          {
            m_validCalculusses.Add( new Pair( i, j ) );
          }

          if ( m_numbers.Contains( j - i ) )
          {
            m_validCalculusses.Add( new Pair( j, i ) );
          }
        }
      }

      RandomUtil.Shuffle( (IList<Pair>) m_validCalculusses );

      m_calculusIndex = 0;

      // This sentinel equals no stored pair, so the first question excludes nothing.
      m_lastCalculus = new Pair( -1, -1 );
    }

    public override void SetValue( int level )
    {
      var index = m_operations.Pick();

      SetModel( GenerateOperationResult( index ) );

      // Applied again after each question, so a level change from range takes effect.
      base.SetCorrectIndex( m_intencities[range.GetLevel()] );
    }

    private ChoiceAnswer GenerateOperationResult( int index )
    {
      int value = m_numbers[index];
      var answer = new ChoiceAnswer();
      answer.Index( index );
      var opposite = -1;

      do
      {
        // The cursor advances before reading, so starting from 0 the first pair examined is at
        // index 1.
        m_calculusIndex++;
        Pair curentCalculus;
        // Past the end, the list is reshuffled until its new first pair's difference differs from
        // that of the last pair walked. The cursor then restarts at index 0, and that pair is
        // examined.
        if ( m_calculusIndex >= m_validCalculusses.Count)
        {
          curentCalculus = m_validCalculusses[m_calculusIndex - 1];
          var lastMedian = curentCalculus.Difference;
          do
          {
            m_calculusIndex = 0;
            RandomUtil.Shuffle( (IList<Pair>) m_validCalculusses );
            curentCalculus = m_validCalculusses[0];
          } while ( curentCalculus.Difference == lastMedian );
        }
        curentCalculus = m_validCalculusses[m_calculusIndex];
        opposite = curentCalculus.Difference;
      } while ( ( value != opposite) || ( m_lastCalculus.Equals( m_validCalculusses[m_calculusIndex] )));

      m_lastCalculus = m_validCalculusses[m_calculusIndex];

      answer.Content( GenerateOperationResult( m_validCalculusses[m_calculusIndex] ) );
      return answer;
    }

    /// <summary>
    /// This formats First and Second as a subtraction, whose value is the pair's Difference.
    /// </summary>
    private string GenerateOperationResult( Pair calculus )
    {
      return string.Format( StringTable.SubtractionFormat(), calculus.First, calculus.Second );
    }

    private struct Pair
    {
      public int First;
      public int Second;

      public int Difference
      {
        get { return First - Second; }
      }

      public static Pair RandomPair()
      {
        var pair = default( Pair );
        pair.First = RandomUtil.GetRandom().Next( 1, 11 );
        pair.Second = RandomUtil.GetRandom().Next( 0, pair.First );
        return pair;
      }

      public Pair( int first, int second )
      {
        First = first;
        Second = second;
      }

      /// <summary>
      /// The hash combines the same two fields that Equals compares, so equal pairs hash alike.
      /// </summary>
      public override int GetHashCode()
      {
        return unchecked( ( 17 * 31 + First ) * 31 + Second );
      }

      public override bool Equals( object obj )
      {
        if ( !( obj is Pair ) )
        {
          return false;
        }
        var other = (Pair) obj;
        return First == other.First && Second == other.Second;
      }
    }
  }
}
