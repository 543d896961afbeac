namespace RENNELIX.Download
{
	using RENNELIX.Common;
	using RENNELIX.LibraryManager;

	/// <summary>
	/// Difference of a FF device.
	/// </summary>
	public interface IDifferenceDevice : IDifferenceConfigurationItemBase
	{
		/// <summary>
		/// Gets the FF H1 address of this FF device.
		/// </summary>
		TCLAddressSpec Address { get; }

		/// <summary>
		/// Gets the device type identification of this FF device.
		/// </summary>
		TDeviceIdentification DeviceTypeIdentification { get; }
	}
}
