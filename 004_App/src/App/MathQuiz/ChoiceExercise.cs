/*
 * Builds multiple-choice word problems that combine quantities from two fixed value ranges with a
 * multiplier, at three difficulty tiers. The constructor creates the range, wording and multiplier
 * tables and a single QuizContent model. SetValue empties that model's answer list and hands off
 * to one tier builder. Each builder writes the statement through the ContentItem cast, appends the
 * correct answer first and then the distractors, and shuffles the list. The easy and normal tiers
 * give whole numbers with the unit suffix; the hard tier divides by 1000 and gives decimal choices
 * with the decimal unit suffix.
 */
using System;
using System.Linq;
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace App.MathQuiz
{
  internal class ChoiceExercise : CoreGridSelector, ICounter
  {
    /// <summary>
    /// The small range holds 150, 200 and 250, and the large range holds 500, 750, 1000 and 1500.
    /// The tier builders use First() and Last() of Values as the minimum and maximum, so each list
    /// must stay in ascending order.
    /// </summary>
    private readonly Range[] m_pyramidSteps;
    private readonly string[] m_wordings;
    private readonly string[] m_operations;

    public ChoiceExercise()
    {
      category = StringTable.MeasureCategory();
      leafName = StringTable.ChoiceTitle();
      m_pyramidSteps = new[]
      {
        new Range( StringTable.SmallRangeName(),
          StringTable.SmallRangeSuffix(),
          150, 200, 250 ),
        new Range( StringTable.LargeRangeName(),
          StringTable.LargeRangeSuffix(),
          500, 750, 1000, 1500 )
      };
      m_wordings = new[]
      {
        StringTable.Wording1(),
        StringTable.Wording2(),
        StringTable.Wording3()
      };
      // The builders index this with difference - 1, where difference is 2 to 5, so only entries 1
      // to 4 are read here.
      m_operations = new[]
      {
        StringTable.Multiplier1(),
        StringTable.Multiplier2(),
        StringTable.Multiplier3(),
        StringTable.Multiplier4(),
        StringTable.Multiplier5(),
        StringTable.Multiplier6()
      };
      range = new AdaptiveLevel( maximum, minimum );
      // This one model is reused for every question; SetValue clears its answer list rather than
      // installing a new model.
      SetModel( new QuizContent() );
    }

    /// <summary>
    /// Level 0 selects easy, 1 selects normal and 2 selects hard; any other value falls back to
    /// normal.
    /// </summary>
    public override void SetValue( int level )
    {
      // clear old choices
      ((Stopwatch<QuizContent>)this).Model().Content().Clear();
      switch ( level )
      {
      case 0:
        InitializeEasyLevel();
        break;
      case 1:
        InitializeNormalLevel();
        break;
      case 2:
        InitializeHardLevel();
        break;
      default:
        InitializeNormalLevel();
        break;
      }
    }


    private void InitializeEasyLevel()
    {
      var level = RandomUtil.RandomItem( m_pyramidSteps );

      var wording = RandomUtil.RandomItem( m_wordings );

      // Random.Next excludes its upper bound, so this gives 2 to 5.
      var difference = RandomUtil.GetRandom().Next( 2, 6 );

      var baseVolume = RandomUtil.RandomItem( level.Values );

      ((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content( string.Format( StringTable.SingleRangeStatement(),
        m_operations[difference - 1], baseVolume, level.Suffix, wording ) );

      var answer = difference * baseVolume;

      // These are the smallest and largest answers possible for the chosen range and multiplier.
      // For example, the small range with difference 3 gives min 450 and max 750; baseVolume 200
      // then gives answer 600, so choices[1] is either 450 or 750.
      var min = difference * level.Values.First();
      var max = difference * level.Values.Last();

      var choicesCount = RandomUtil.GetRandom().Next( 3, 5 );

      var choices = new int[choicesCount];

      choices[0] = answer;

      // When the answer sits on one bound, the other bound is used instead, so choices[1] never
      // repeats the correct value.
      if ( answer == min )
      {
        choices[1] = max;
      }
      else if ( answer == max )
      {
        choices[1] = min;
      }
      else
      {
        choices[1] = RandomUtil.NextBool() ? min : max;
      }

      // Each remaining distractor is the answer plus or minus 100 to 500 in steps of 100. A
      // candidate is redrawn while it is already in the array; the unfilled slots hold zero, so a
      // candidate of exactly 0 is also redrawn.
      for ( var c = 2; c < choicesCount; c++ )
      {
        int choice;
        do
        {
          choice = answer + RandomUtil.NextSign() * RandomUtil.GetRandom().Next( 1, 6 ) * 100;
        }
        while ( choices.Contains( choice ) );

        choices[c] = choice;
      }

      // Only index 0 is flagged correct, and the shuffle that follows hides its position.
      for ( var i = 0; i < choicesCount; i++ )
      {
        ((Stopwatch<QuizContent>)this).Model().Content().Add( new Answer( choices[i] + StringTable.UnitSuffix(), i == 0 ) );
      }

      RandomUtil.Shuffle( ((Stopwatch<QuizContent>)this).Model().Content() );
    }

    /// <summary>
    /// Worked example: the statement names two different ranges, and answer = baseVolume +
    /// difference * otherBaseVolume. With small base 200, large base 750 and difference 2, the
    /// answer is 1700. The bounds are min 150 + 2*500 = 1150 and max 250 + 2*1500 = 3250.
    /// </summary>
    private void InitializeNormalLevel()
    {
      var level = RandomUtil.RandomItem( m_pyramidSteps );

      // With only two ranges, this always returns the range not picked above.
      var otherLevel = RandomUtil.RandomItemExcept( m_pyramidSteps, new[] { level } );

      var wording = RandomUtil.RandomItem( m_wordings );

      // This is drawn independently, so it may equal wording.
      var otherWording = RandomUtil.RandomItem( m_wordings );

      var difference = RandomUtil.GetRandom().Next( 2, 6 );

      var baseVolume = RandomUtil.RandomItem( level.Values );

      var otherBaseVolume = RandomUtil.RandomItem( otherLevel.Values );

      ((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content( string.Format( StringTable.TwoRangeStatement(),
        level.Article, baseVolume, level.Name, wording,
        m_operations[difference - 1], otherBaseVolume, otherLevel.Suffix, otherWording ) );

      var answer = baseVolume + difference * otherBaseVolume;

      var min = level.Values.First() + difference * otherLevel.Values.First();
      var max = level.Values.Last() + difference * otherLevel.Values.Last();

      // This gives 4 or 5 choices, one more than the easy tier.
      var choicesCount = RandomUtil.GetRandom().Next( 4, 6 );

      var choices = new int[choicesCount];

      choices[0] = answer;

      if ( answer == min )
      {
        choices[1] = max;
      }
      else if ( answer == max )
      {
        choices[1] = min;
      }
      else
      {
        choices[1] = RandomUtil.NextBool() ? min : max;
      }

      for ( var c = 2; c < choicesCount; c++ )
      {
        int choice;
        do
        {
          choice = answer + RandomUtil.NextSign() * RandomUtil.GetRandom().Next( 1, 6 ) * 100;
        }
        while ( choices.Contains( choice ) );

        choices[c] = choice;
      }

      for ( var i = 0; i < choicesCount; i++ )
      {
        ((Stopwatch<QuizContent>)this).Model().Content().Add( new Answer( choices[i] + StringTable.UnitSuffix(), i == 0 ) );
      }

      RandomUtil.Shuffle( ((Stopwatch<QuizContent>)this).Model().Content() );
    }

    /// <summary>
    /// This uses the same statement and answer as the normal tier but shows all choices in
    /// thousands with one decimal place.
    /// </summary>
    private void InitializeHardLevel()
    {
      var level = RandomUtil.RandomItem( m_pyramidSteps );
      var otherLevel = RandomUtil.RandomItemExcept( m_pyramidSteps, new[] { level } );
      var wording = RandomUtil.RandomItem( m_wordings );
      var otherWording = RandomUtil.RandomItem( m_wordings );
      var difference = RandomUtil.GetRandom().Next( 2, 6 );
      var baseVolume = RandomUtil.RandomItem( level.Values );
      var otherBaseVolume = RandomUtil.RandomItem( otherLevel.Values );
      ((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content( string.Format(
        StringTable.TwoRangeStatement(),
        level.Article, baseVolume,
        level.Name, wording,
            m_operations[difference - 1],
            otherBaseVolume,
            otherLevel.Suffix, otherWording ) );

      var answer = baseVolume + difference * otherBaseVolume;

      var choicesCount = RandomUtil.GetRandom().Next( 4, 6 );

      // Decimal division keeps exact tenths, so for example 1700 becomes 1.7, and the Contains
      // check below compares values exactly.
      var answerDecimal = (decimal) answer / 1000;

      var choices = new decimal[choicesCount];

      choices[0] = answerDecimal;

      for ( var c = 1; c < choices.Length; c++ )
      {
        decimal choice;
        do
        {
          // Next(1, 5) gives 1 to 4, so the offsets are ±0.1 to ±0.4. Around 1.7 the choices fall
          // between 1.3 and 2.1. The eight possible offsets are always enough for the at most four
          // distractors.
          choice = answerDecimal + (decimal) ( RandomUtil.NextSign() * RandomUtil.GetRandom().Next( 1, 5 ) ) / 10;
        }
        while ( choices.Contains( choice ) );

        choices[c] = choice;
      }

      for ( var i = 0; i < choicesCount; i++ )
      {
        ((Stopwatch<QuizContent>)this).Model().Content().Add( new Answer( choices[i] + StringTable.DecimalUnitSuffix(), i == 0 ) );
      }
      RandomUtil.Shuffle( ((Stopwatch<QuizContent>)this).Model().Content() );
    }

    /// <summary>
    /// This holds one named value range: its display article, name, unit suffix and the candidate
    /// values.
    /// </summary>
    private struct Range
    {
      public readonly string Article;
      public readonly string Name;
      public readonly string Suffix;
      public readonly int[] Values;

      public Range( string name, string suffix, params int[] values )
      {
        // The article depends on whether the name starts with a lowercase 'a'. The name must be
        // non-empty, or the index throws.
        if ( name[0] == 'a' )
        {
          this.Article = StringTable.VowelArticle();
        }
        else
        {
          this.Article = StringTable.ConsonantArticle();
        }
        Name = name;
        Suffix = suffix;

        // The values are stored unsorted, so the order passed to the constructor decides what the
        // builders take as the bounds.
        Values = values;
      }
    }
  }
}
