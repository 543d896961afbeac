using System;

namespace RENNELIX.Alarms
{
	/// <summary>
	/// Immutable set of subscription settings; every value is fixed at construction and exposed
	/// read-only.
	/// </summary>
	public class THSESubscribeProperties
	{
		/// <summary>
		/// Arguments are stored as given, with no validation; null strings and a zero or negative
		/// port pass through unchanged.
		/// </summary>
		public THSESubscribeProperties(string IPAddress, ushort unLinkID, byte uchNode, byte uchSelector, uint ulIndex, string MulticastAddress, short nPort, ushort unMsgHdrOptions, string SubNetMask)
		{
			this._IPAddress = IPAddress;
			this._unLinkID = unLinkID;
			this._uchNode = uchNode;
			this._uchSelector = uchSelector;
			this._ulIndex = ulIndex;
			this._nPort = nPort;
			this._unMsgHdrOptions = unMsgHdrOptions;
			this._MulticastAddress = MulticastAddress;
			this._SubnetMask = SubNetMask;
		}

		public string IPAddress
		{
			get
			{
				string result;
				result = this._IPAddress;
				return result;
			}
		}

		public ushort LinkID
		{
			get
			{
				ushort result;
				result = this._unLinkID;
				return result;
			}
		}

		public byte Node
		{
			get
			{
				byte result;
				result = this._uchNode;
				return result;
			}
		}

		public byte Selector
		{
			get
			{
				byte result;
				result = this._uchSelector;
				return result;
			}
		}

		public uint Index
		{
			get
			{
				uint result;
				result = this._ulIndex;
				return result;
			}
		}

		public string MulticastAddress
		{
			get
			{
				string result;
				result = this._MulticastAddress;
				return result;
			}
		}

		/// <summary>
		/// Signed 16-bit, so port numbers above 32767 appear here as negative values.
		/// </summary>
		public short Port
		{
			get
			{
				short result;
				result = this._nPort;
				return result;
			}
		}

		public ushort MsgHdrOptions
		{
			get
			{
				ushort result;
				result = this._unMsgHdrOptions;
				return result;
			}
		}

		public string SubnetMask
		{
			get
			{
				string result;
				result = this._SubnetMask;
				return result;
			}
		}

		protected ushort _unLinkID;

		protected byte _uchNode;

		protected byte _uchSelector;

		protected uint _ulIndex;

		protected short _nPort;

		protected ushort _unMsgHdrOptions;

		protected string _IPAddress;

		protected string _MulticastAddress;

		protected string _SubnetMask;
	}
}
