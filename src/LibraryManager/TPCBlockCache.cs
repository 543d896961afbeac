using System;
using System.Runtime.InteropServices;

namespace RENNELIX.LibraryManager
{
	public partial class TPCBlockCache : IDisposable
	{
		/// <summary>
		/// Takes over the reference to the native block cache and keeps whether it updates itself;
		/// creates the observer the cache reports through and registers it with the cache.
		/// </summary>
		internal unsafe TPCBlockCache(IBLPCBlockCache* iblpcBlockCache, bool updatingEnabled)
		{
			this._iblpcBlockCache = iblpcBlockCache;
			this._updatingEnabled = updatingEnabled;
			this._tpcObserver = new TPCObserver();
			this._iblBase = this._tpcObserver.GetBase();
			this._iblpcBlockCache->AddListener(this._iblBase);
		}

		private void DisposeManaged()
		{
			this.ReleaseUnmanaged();
		}

		/// <summary>
		/// Unregisters the observer and releases the native block cache once; later calls do
		/// nothing.
		/// </summary>
		private unsafe void ReleaseUnmanaged()
		{
			if (this._iblpcBlockCache != null)
			{
				this._iblpcBlockCache->RemoveListener(this._iblBase);
				this._iblBase = null;
				((IBLBase*)this._iblpcBlockCache)->Release();
				this._iblpcBlockCache = null;
			}
		}

		public TPCObserver Observer
		{
			get
			{
				return this._tpcObserver;
			}
		}

		/// <summary>
		/// Read-only here; the cache changes this flag itself.
		/// </summary>
		public bool UpdatingEnabled
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return this._updatingEnabled;
			}
		}


		/// <summary>
		/// Disposes only the cache's own native state; the observer exposed by Observer is not
		/// disposed here.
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

		private TPCObserver _tpcObserver;

		private unsafe IBLPCBlockCache* _iblpcBlockCache;

		private unsafe IBLBase* _iblBase;

		private bool _updatingEnabled;
	}
}
