namespace RENNELIX.Download
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// Source or sink of a function block connection.
	/// </summary>
	public interface IDifferenceConnectionEndpoint : IDifferenceConfigurationItemBase
	{
		/// <summary>
		/// Gets if the connection endpoint acts as source or sink.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		bool IsSource();

		/// <summary>
		/// Gets the name of this connection endpoint.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Gets or sets the IDifferenceBlock belonging to the connection endpoint.
		/// </summary>
		IDifferenceBlock AssociatedFunctionBlock { get; set; }
	}
}
