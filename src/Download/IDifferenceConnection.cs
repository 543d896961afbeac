namespace RENNELIX.Download
{
	using System.Collections.Generic;

	/// <summary>
	/// Difference of a function block connection.
	/// </summary>
	public interface IDifferenceConnection : IDifferenceItemBase
	{
		/// <summary>
		/// Gets the connection's source.
		/// </summary>
		IDifferenceConnectionEndpoint Source { get; }

		/// <summary>
		/// Gets the connection's list of sinks.
		/// </summary>
		List<IDifferenceConnectionEndpoint> Sinks { get; }
	}
}
