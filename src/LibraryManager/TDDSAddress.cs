/*
 * Represents a DD item address made of a block handle, item id, sub-index and member id, and
 * derives an address type flag set from them. ToNative and FromNative convert to and from the
 * native DDSAddress. Equals compares every field, including the derived type.
 */
using System;
using System.Runtime.InteropServices;

namespace RENNELIX.LibraryManager
{
	public class TDDSAddress
	{
		public TDDSAddress(int hBlock, uint ulItemId, int iSubIndex, uint ulMemberId)
		{
			this._hBlock = hBlock;
			this._ulItemId = ulItemId;
			this._iSubIndex = iSubIndex;
			this._ulMemberId = ulMemberId;
			// The type depends only on the constructor arguments, so it is computed once here and
			// never changes afterwards.
			this.SetAddressType();
		}

		/// <summary>
		/// Builds the library's native address object (DDSAddress) for this address, with one
		/// reference; Module1.Release frees it. Address type, item id (index), sub-index, member id
		/// (offset) and block handle (size) are stored at 8, 12, 16, 20 and 24.
		/// </summary>
		internal unsafe DDSAddress* ToNative()
		{
			DDSAddress* result = (DDSAddress*)Module1.@new((nuint)(28 * Module1.PointerScale));
			// Zero-fills the whole object first, so any slot not written below reads as zero.
			Module1.memset(result, 0, (nuint)(28 * Module1.PointerScale));
			*(int*)((nint)result + 4 * Module1.PointerScale) = 1;
			*(int*)((nint)result + 8 * Module1.PointerScale) = (int)this._ulAddressType;
			*(int*)((nint)result + 12 * Module1.PointerScale) = (int)this._ulItemId;
			*(int*)((nint)result + 16 * Module1.PointerScale) = this._iSubIndex;
			*(int*)((nint)result + 20 * Module1.PointerScale) = (int)this._ulMemberId;
			*(int*)((nint)result + 24 * Module1.PointerScale) = this._hBlock;
			return result;
		}

		/// <summary>
		/// Reads an address the stack passes (a DDSAddress behind pAddress) through Module1's
		/// getters; the address type is derived again from the values read. Null gives null.
		/// </summary>
		internal static unsafe TDDSAddress FromNative(IBLBase* pAddress)
		{
			if (pAddress == null)
			{
				return null;
			}
			DDSAddress* address = (DDSAddress*)pAddress;
			return new TDDSAddress((int)Module1.GetSize(address), Module1.GetIndex(address), Module1.GetSubIndex(address), Module1.GetOffset(address));
		}

		public int BlockHandle
		{
			get
			{
				return this._hBlock;
			}
		}

		public uint ItemId
		{
			get
			{
				return this._ulItemId;
			}
		}

		public uint MemberId
		{
			get
			{
				return this._ulMemberId;
			}
		}

		public int SubIndex
		{
			get
			{
				return this._iSubIndex;
			}
		}

		public E_DD_N_ITEM_ADDRESS_TYPE Type
		{
			get
			{
				return this._ulAddressType;
			}
		}

		/// <summary>
		/// Returns true only for another object whose runtime type is exactly TDDSAddress; null and
		/// derived types give false. Fields are checked in the order type, block handle, item id,
		/// member id, sub-index, and the first mismatch returns false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object obj)
		{
			object obj2;
			Type s;
			Type t;
			bool result;
			obj2 = null;
			s = null;
			t = null;
			t = typeof(TDDSAddress);
			if (obj != null)
			{
				s = obj.GetType();
			}
			if ((s == null || !s.Equals(t)))
			{
				result = false;
			}
			else
			{
				obj2 = obj;
				if (((TDDSAddress)obj2).Type != this.Type)
				{
					result = false;
				}
				else
				{
					if (((TDDSAddress)obj2).BlockHandle != this.BlockHandle)
					{
						result = false;
					}
					else
					{
						if (((TDDSAddress)obj2).ItemId != this.ItemId)
						{
							result = false;
						}
						else
						{
							if (((TDDSAddress)obj2).MemberId != this.MemberId)
							{
								result = false;
							}
							else
							{
								if (((TDDSAddress)obj2).SubIndex == this.SubIndex)
								{
									result = true;
								}
								else
								{
									result = false;
								}
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// ORs flags into the type: BLOCK whenever the block handle is not -1, then exactly one of
		/// ID, SI or MEMBER. For example, handle 5, sub-index 2 and member 7 give BLOCK|SI, because
		/// SI is chosen before MEMBER. Handle -1, sub-index 0 and member 0 give ID alone.
		/// </summary>
		private void SetAddressType()
		{
			if (this._hBlock != (-1))
			{
				this._ulAddressType |= E_DD_N_ITEM_ADDRESS_TYPE.ADDRESS_TYPE_BLOCK;
			}
			if ((this._iSubIndex == 0 && this._ulMemberId == 0))
			{
				this._ulAddressType |= E_DD_N_ITEM_ADDRESS_TYPE.ADDRESS_TYPE_ID;
			}
			else
			{
				// MEMBER is reached only when the sub-index is 0 and the member id is not.
				if (this._iSubIndex != 0)
				{
					this._ulAddressType |= E_DD_N_ITEM_ADDRESS_TYPE.ADDRESS_TYPE_SI;
				}
				else
				{
					if (this._ulMemberId != 0)
					{
						this._ulAddressType |= E_DD_N_ITEM_ADDRESS_TYPE.ADDRESS_TYPE_MEMBER;
					}
				}
			}
		}

		protected int _hBlock;

		protected uint _ulItemId;

		protected int _iSubIndex;

		protected uint _ulMemberId;

		protected E_DD_N_ITEM_ADDRESS_TYPE _ulAddressType;
	}
}
