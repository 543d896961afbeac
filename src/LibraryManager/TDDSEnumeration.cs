/*
 * Describes an enumeration: whether it is a bit enumeration, its bit mask and the list of entries
 * it holds. IsInEnumeration looks a value up in that list. Disposing releases nothing, not even
 * the entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace RENNELIX.LibraryManager
{
	public class TDDSEnumeration : IDisposable
	{
		public TDDSEnumeration([MarshalAs(UnmanagedType.U1)] bool IsBitEnum, uint ulBitEnumMask, List<TDDSEnumValue> EnumValueList)
		{
			this._IsBitEnum = IsBitEnum;
			this._ulBitEnumMask = ulBitEnumMask;
			this._EnumValueList = EnumValueList;
		}

		private void DisposeManaged()
		{
			this.ReleaseUnmanaged();
		}

		private void ReleaseUnmanaged()
		{
		}

		/// <summary>
		/// Does a linear search by exact value, and the first match returns true. A null or empty
		/// list gives false. IsBitEnum and the mask play no part, so with entries 1 and 4 the value
		/// 5 gives false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsInEnumeration(uint ulValue)
		{
			bool result;
			result = false;
			if (this._EnumValueList != null)
			{
				int i;
				i = 0;
				while ((i < this._EnumValueList.Count))
				{
					if (ulValue == this._EnumValueList[i].ulValue)
					{
						result = true;
						break;
					}
					else
					{
						i++;
					}
				}
			}
			return result;
		}


		public bool IsBitEnum
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this._IsBitEnum;
			}
		}

		public uint ulBitEnumMask
		{
			get
			{
				return this._ulBitEnumMask;
			}
		}

		public List<TDDSEnumValue> EnumValueList
		{
			get
			{
				return this._EnumValueList;
			}
		}


		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.DisposeManaged();
			}
			else
			{
				this.ReleaseUnmanaged();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected bool _IsBitEnum;

		protected uint _ulBitEnumMask;

		protected List<TDDSEnumValue> _EnumValueList;
	}
}
