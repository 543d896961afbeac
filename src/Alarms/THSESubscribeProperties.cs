/*
 * Holds the settings for one subscription: an IP address, link ID, node, selector, index,
 * multicast address, port, message header options and subnet mask. The constructor stores each
 * argument as given, and the read-only properties return them unchanged. The fields are protected,
 * so only derived classes can change them after construction.
 */
using System;

namespace RENNELIX.Alarms
{
	public class THSESubscribeProperties
	{
		/// <summary>
		/// No argument is checked. Null or empty strings and any numeric value are kept as they
		/// are.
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
				return this._IPAddress;
			}
		}

		public ushort LinkID
		{
			get
			{
				return this._unLinkID;
			}
		}

		public byte Node
		{
			get
			{
				return this._uchNode;
			}
		}

		public byte Selector
		{
			get
			{
				return this._uchSelector;
			}
		}

		public uint Index
		{
			get
			{
				return this._ulIndex;
			}
		}

		public string MulticastAddress
		{
			get
			{
				return this._MulticastAddress;
			}
		}

		/// <summary>
		/// The port is a signed 16-bit value, so it lies between -32768 and 32767.
		/// </summary>
		public short Port
		{
			get
			{
				return this._nPort;
			}
		}

		public ushort MsgHdrOptions
		{
			get
			{
				return this._unMsgHdrOptions;
			}
		}

		public string SubnetMask
		{
			get
			{
				return this._SubnetMask;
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
