using System;

using RENNELIX.Common;



namespace RENNELIX.CommLayerH1
{
	/// <summary>
	/// Extended interface description of a FF-H1 physical interface
	/// </summary>
	public class TPhysicalFfH1Interface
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
		/// Boot Block Version
		/// </summary>
		private uint _bootBlockVersion;

		/// <summary>
		/// Boot Block Version description text
		/// </summary>
		private string _bootBlockVersionDescription;

		/// <summary>
		/// Firmware Version
		/// </summary>
		private uint _firmwareVersion;

		/// <summary>
		/// Firmware Version description text
		/// </summary>
		private string _firmwareVersionDescription;

		/// <summary>
		/// Describes an interface of the given type and connection type with the given serial
		/// number.
		/// </summary>
		public TPhysicalFfH1Interface(EnumH1InterfaceType interfaceType, EnumH1InterfaceConnectionType connectionType, uint serialNumber)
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
			// Read-only; the boot block and firmware fields have no accessors here.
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
