namespace RENNELIX.Download
{
	using RENNELIX.LibraryManager;

	/// <summary>
	/// Difference of a function block.
	/// </summary>
	public interface IDifferenceBlock : IDifferenceConfigurationItemBase
	{
		/// <summary>
		/// Gets the connection block (e. g. Publisher, Subscriber, Alarm...) information.
		/// </summary>
		TBlockConnectionInfo BlockInfo { get; }
	}
}
