using System;

using RENNELIX.Common;



namespace RENNELIX.CommLayerH1
{
	/// <summary>
	/// Interface description of a FF-H1 physical interface
	/// </summary>
	public class TFfH1InterfaceDescription
	{
		/// <summary>
		/// Interface type
		/// </summary>
		private EnumH1InterfaceType _interfaceType;

		/// <summary>
		/// Connection type
		/// </summary>
		private EnumH1InterfaceConnectionType _connectionType;

		/// <summary>
		/// Serial number
		/// </summary>
		private uint _serialNumber;

		/// <summary>
		/// Describes an interface of the given type and connection type with the given serial
		/// number.
		/// </summary>
		public TFfH1InterfaceDescription(EnumH1InterfaceType interfaceType, EnumH1InterfaceConnectionType connectionType, uint serialNumber)
		{
			_interfaceType = interfaceType;
			_connectionType = connectionType;
			_serialNumber = serialNumber;
		}


		#region Accessors

		/// <summary>
		/// Property Interface Type
		/// </summary>
		public EnumH1InterfaceType InterfaceType
		{
			// Read-only; the constructor assigns the fields.
			get { return _interfaceType; }
		}

		/// <summary>
		/// Property Connection Type
		/// </summary>
		public EnumH1InterfaceConnectionType ConnectionType
		{
			get { return _connectionType; }
		}

		/// <summary>
		/// Property Serial Number
		/// </summary>
		public uint SerialNumber
		{
			get { return _serialNumber; }
		}
		#endregion

	}

}
