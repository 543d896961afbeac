namespace RENNELIX.Download
{
	using RENNELIX.Common;

	/// <summary>
	/// Difference of a H1 link configuration.
	/// </summary>
	public interface IDifferenceH1Link : IDifferenceConfigurationItemBase
	{
		/// <summary>
		/// Gets the CLAddressSpec of the H1 link.
		/// </summary>
		TCLAddressSpec Address { get; }
	}
}
