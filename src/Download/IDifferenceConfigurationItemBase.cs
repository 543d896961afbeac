namespace RENNELIX.Download
{
	/// <summary>
	/// Difference item that belongs to the configuration (device, block, link, connection endpoint).
	/// </summary>
	public interface IDifferenceConfigurationItemBase : IDifferenceItemBase
	{
		/// <summary>
		/// Gets the application ID of this configuration item.
		/// </summary>
		string ApplicationId { get; }

		/// <summary>
		/// Gets the user tag of this configuration item.
		/// </summary>
		string UserTag { get; }
	}
}
