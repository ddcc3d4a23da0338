/*
 * Maps three phases to new multiplication and division quiz objects. The items array holds exactly
 * the phases Resolve handles, and every call builds a fresh instance with its own level and
 * history. An unlisted phase throws LookupException instead of returning null.
 */
namespace Quiz;

/// <summary>
/// かけ算とわり算の問題の種類ごとに作問クラスを提供する
/// </summary>
internal class ModeFactory : Core2.Template
{
	/// <summary>
	/// <see cref="ModeFactory"/> クラスのインスタンスを初期化する
	/// </summary>
	public ModeFactory()
	{
		this.name = App.Strings.StringTable.ModeFactoryName();
		this.description = App.Strings.StringTable.ModeFactoryDescription();
		this.items = new Core.Phase[] { Core.Phase.Paused, Core.Phase.Failed, Core.Phase.Active };
	}

	/// <summary>
	/// 引数で指定した種類の問題を作問するクラスを返す
	/// </summary>
	/// <param name="p">問題の種類</param>
	public override Core.ITimedItem Resolve(Core.Phase p)
	{
		switch (p)
		{
			// Each case returns a new object, so state never carries over between Resolve calls.
			case Core.Phase.Failed: { return new Exercises3.ProductQuizWithHints(); }
			case Core.Phase.Paused: { return new MixedChoiceQuiz(); }
			case Core.Phase.Active: { return new DivisionQuiz(); }
			default: { throw new Core2.LookupException(p); }
		}
	}
}
