namespace RENNELIX.Download
{
	using System.Collections.Generic;

	/// <summary>
	/// Differences found in the loaded data, as passed by TLoadedDataDiffComplete.
	/// </summary>
	public interface ILoadedDataDifferences
	{
		/// <summary>
		/// Gets the change kind of the alarm configuration.
		/// </summary>
		ChangeKind AlarmConfigurationChange { get; }

		/// <summary>
		/// Gets all fb connections within the loaded data.
		/// </summary>
		List<IDifferenceConnection> Connections { get; }

		/// <summary>
		/// Gets a list of device or block differences within the loaded data.
		/// </summary>
		List<IDifferenceConfigurationItemBase> RootItems { get; }

		/// <summary>
		/// Gets the connections of the specified device.
		/// </summary>
		List<IDifferenceConnection> DeviceConnections(IDifferenceDevice device);

		/// <summary>
		/// Gets the connection endpoints of the specified block.
		/// </summary>
		List<IDifferenceConnectionEndpoint> FunctionBlockConnectionEndpoints(IDifferenceBlock block);
	}
}
