/*
 * Captures one native parameter cache entry. The constructor reads its size, parameter id, element
 * count, item type, FF type, address and head-entry flag once, while the native entry reference is
 * held until Dispose. Later changes to the native entry do not show through these properties.
 */
using System;
using System.Runtime.InteropServices;

namespace RENNELIX.LibraryManager
{
	public partial class TPCEntry : IDisposable
	{
		/// <summary>
		/// Takes over the reference to the native cache entry and reads its values and address.
		/// </summary>
		internal unsafe TPCEntry(IBLPCEntry* iblPCEntry)
		{
			// The locals start at zero, null and false, so a getter that writes nothing leaves
			// that default in place.
			uint size = 0;
			uint parameterId = 0;
			uint numberOfElements = 0;
			int itemType = 0;
			int ffType = 0;
			IBLBase* address = null;
			bool isHeadEntry = false;
			this._iblPCEntry = iblPCEntry;
			iblPCEntry->GetSize(&size);
			iblPCEntry->GetParameterId(&parameterId);
			iblPCEntry->GetNumberOfElements(&numberOfElements);
			iblPCEntry->GetItemType(&itemType);
			iblPCEntry->GetFFType(&ffType);
			iblPCEntry->GetAddress(&address);
			iblPCEntry->IsHeadEntry(&isHeadEntry);
			this._uiSize = size;
			this._uiParameterID = parameterId;
			this._uiNumberOfElements = numberOfElements;
			// The raw integer is cast without a range check, so a value outside the enum is kept
			// as is.
			this._ItemType = (E_DD_N_ITEM_TYPE)itemType;
			this._iFFType = ffType;
			// The address values are copied into a managed TDDSAddress, so the native address
			// object can be released right after. A null address gives a null Address.
			this._Address = TDDSAddress.FromNative(address);
			this._bIsHeadEntry = isHeadEntry;
			if (address != null)
			{
				Module1.Release((DDSAddress*)address);
			}
		}

		private void DisposeManaged()
		{
			this.ReleaseUnmanaged();
		}

		/// <summary>
		/// Releases the native cache entry once; later calls do nothing.
		/// </summary>
		private unsafe void ReleaseUnmanaged()
		{
			if (this._iblPCEntry != null)
			{
				((IBLBase*)this._iblPCEntry)->Release();
				this._iblPCEntry = null;
			}
		}

		public TDDSAddress Address
		{
			get
			{
				return this._Address;
			}
		}

		public int FFType
		{
			get
			{
				return this._iFFType;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsHeadEntry()
		{
			return this._bIsHeadEntry;
		}

		public E_DD_N_ITEM_TYPE ItemType
		{
			get
			{
				return this._ItemType;
			}
		}

		public uint NumberOfElements
		{
			get
			{
				return this._uiNumberOfElements;
			}
		}

		public uint ParameterID
		{
			get
			{
				return this._uiParameterID;
			}
		}

		public uint Size
		{
			get
			{
				return this._uiSize;
			}
		}


		/// <summary>
		/// Both paths end in the same guarded release, so only the first call gives back the native
		/// entry.
		/// </summary>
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

		protected unsafe IBLPCEntry* _iblPCEntry;

		protected uint _uiSize;

		protected uint _uiParameterID;

		protected uint _uiNumberOfElements;

		protected E_DD_N_ITEM_TYPE _ItemType;

		protected int _iFFType;

		protected TDDSAddress _Address;

		protected bool _bIsHeadEntry;

		protected DateTime DateTime;
	}
}
