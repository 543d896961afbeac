using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace RENNELIX.LibraryManager
{
	public partial class TDDSItemStructure : IDisposable
	{
		/// <summary>
		/// The VFD reference is dropped before the native release so nothing reaches it afterwards.
		/// </summary>
		private void DisposeManaged()
		{
			this._fbapVFD = null;
			this.ReleaseUnmanaged();
		}

		public TDDSAddress Address
		{
			get
			{
				TDDSAddress result;
				result = this._Address;
				return result;
			}
		}

		public int BlockHandle
		{
			get
			{
				int result;
				result = this._BlockHandle;
				return result;
			}
		}

		public E_DD_N_ITEM_TYPE ItemType
		{
			get
			{
				E_DD_N_ITEM_TYPE result;
				result = this._ItemType;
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
				IBLDDSItemStructure* result;
				result = this._iblDDSItemStructure;
				return result;
			}
		}


		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool r)
		{
			if (r)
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
	}
}
