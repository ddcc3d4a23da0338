/*
 * Maps three phases to new multiplication quiz objects. The items array lists exactly the phases
 * Resolve handles. Each call constructs a fresh instance, so a quiz starts from its own initial
 * level with no history. Any other phase throws LookupException.
 */
namespace Quiz;

/// <summary>
/// かけ算の問題の種類ごとに作問クラスを提供する
/// </summary>
internal class SessionFactory : Core2.Template
{
	/// <summary>
	/// <see cref="SessionFactory"/> クラスのインスタンスを初期化する
	/// </summary>
	public SessionFactory()
	{
		this.name = App.Strings.StringTable.SessionFactoryName();
		this.description = App.Strings.StringTable.SessionFactoryDescription();
		this.items = new Core.Phase[] { Core.Phase.Failed, Core.Phase.Exited, Core.Phase.Completed };
	}

	/// <summary>
	/// 引数で指定した種類の問題を作問するクラスを返す
	/// </summary>
	/// <param name="p">問題の種類</param>
	public override Core.ITimedItem Resolve(Core.Phase p)
	{
		switch (p)
		{
			// The case order differs from the order in items, but each listed phase has exactly
			// one case.
			case Core.Phase.Failed: { return new ProductQuiz(); }
			case Core.Phase.Exited: { return new FactorPairTask(); }
			case Core.Phase.Completed: { return new MultiplyChoiceQuiz(); }
			default: { throw new Core2.LookupException(p); }
		}
	}
}
