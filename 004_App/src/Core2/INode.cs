namespace Core2
{
	#region Namespaces
	#endregion
	
	/// <summary>
	/// Tree node. SetParent links a node to its parent and Children returns the child nodes as an
	/// array.
	/// </summary>
	internal interface INode
	{
		#region Properties
		string Name();

		INode Parent();

		void SetParent(INode value);

		INode[] Children();
		#endregion
	}
}
