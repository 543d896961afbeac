using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace RENNELIX.LibraryManager
{
	public partial class TDDSItemStructure : IDisposable
	{
		/// <summary>
		/// Takes over the reference to the native item structure and reads its item type, block
		/// handle and address (null when it has none).
		/// </summary>
		internal unsafe TDDSItemStructure(IBLDDSItemStructure* iblDDSItemStructure)
		{
			int itemType = 0;
			int blockHandle = 0;
			IBLBase* address = null;
			this._iblDDSItemStructure = iblDDSItemStructure;
			iblDDSItemStructure->GetItemType(&itemType);
			iblDDSItemStructure->GetBlockHandle(&blockHandle);
			iblDDSItemStructure->GetAddress(&address);
			this._ItemType = (E_DD_N_ITEM_TYPE)itemType;
			this._BlockHandle = blockHandle;
			this._Address = TDDSAddress.FromNative(address);
			if (address != null)
			{
				Module1.Release((DDSAddress*)address);
			}
		}

		/// <summary>
		/// The VFD reference is dropped before the native release so nothing reaches it afterwards.
		/// </summary>
		private void DisposeManaged()
		{
			this._fbapVFD = null;
			this.ReleaseUnmanaged();
		}

		/// <summary>
		/// Releases the native item structure once; later calls do nothing.
		/// </summary>
		private unsafe void ReleaseUnmanaged()
		{
			if (this._iblDDSItemStructure != null)
			{
				((IBLBase*)this._iblDDSItemStructure)->Release();
				this._iblDDSItemStructure = null;
			}
		}

		public TDDSAddress Address
		{
			get
			{
				return this._Address;
			}
		}

		public int BlockHandle
		{
			get
			{
				return this._BlockHandle;
			}
		}

		public E_DD_N_ITEM_TYPE ItemType
		{
			get
			{
				return this._ItemType;
			}
		}

		/// <summary>
		/// Gets the child structures, in native order, each a new wrapper the caller disposes.
		/// </summary>
		public unsafe IEnumerator<TDDSItemStructure> Childs
		{
			get
			{
				List<TDDSItemStructure> childs = new List<TDDSItemStructure>();
				uint count = 0;
				this._iblDDSItemStructure->GetChildCount(&count);
				for (uint i = 0; i < count; i++)
				{
					IBLDDSItemStructure* child = null;
					this._iblDDSItemStructure->GetChild(i, &child);
					childs.Add(new TDDSItemStructure(child));
				}
				return childs.GetEnumerator();
			}
		}

		/// <summary>
		/// Gets the parent structure as a new wrapper the caller disposes, or null at the root.
		/// </summary>
		public unsafe TDDSItemStructure Parent
		{
			get
			{
				IBLDDSItemStructure* parent = null;
				TDDSItemStructure result = null;
				this._iblDDSItemStructure->GetParent(&parent);
				if (parent != null)
				{
					result = new TDDSItemStructure(parent);
				}
				return result;
			}
		}

		/// <summary>
		/// Gets the DD item this structure stands for, wrapped by its item type: a member (named as
		/// the item), a variable type or a block.
		/// </summary>
		public unsafe TDDSItem SpecificItem
		{
			get
			{
				IBLDDSItem* item = null;
				TDDSItem result = null;
				this._iblDDSItemStructure->GetSpecificItem(&item);
				switch (this._ItemType)
				{
				case E_DD_N_ITEM_TYPE.ITEM_TYPE_N_MEMBER:
					result = new TDDSMember(null, false, TDDSItemStructure.GetItemName(item), this._BlockHandle, item);
					break;
				case E_DD_N_ITEM_TYPE.ITEM_TYPE_N_VARIABLE:
					result = new TDDSVarType(this._BlockHandle, item);
					break;
				case E_DD_N_ITEM_TYPE.ITEM_TYPE_N_BLOCK:
					result = new TDDSBlock(this._BlockHandle, item);
					break;
				default:
					if (item != null)
					{
						((IBLBase*)item)->Release();
					}
					break;
				}
				return result;
			}
		}

		/// <summary>
		/// Exposes the native pointer without adding a reference, so it is valid only until this
		/// object is disposed.
		/// </summary>
		public unsafe IBLDDSItemStructure* RawInterface
		{
			get
			{
				return this._iblDDSItemStructure;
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

		protected TDDSAddress _Address;

		protected int _BlockHandle;

		protected E_DD_N_ITEM_TYPE _ItemType;

		protected unsafe IBLDDSItemStructure* _iblDDSItemStructure;

		private List<TDDSDescriptionObserver> registeredObserversList;

		private TFBAPVFD _fbapVFD;

		/// <summary>
		/// Reads the name of a native item: first its size, then the string. Null when there is no
		/// item or it has no name.
		/// </summary>
		internal static unsafe string GetItemName(IBLDDSItem* item)
		{
			string name = null;
			uint size = 0;
			if (item != null && item->GetName(null, &size) == 0)
			{
				sbyte* buffer = stackalloc sbyte[(int)size];
				if (item->GetName(buffer, &size) == 0)
				{
					name = new string(buffer);
				}
			}
			return name;
		}
	}
}
