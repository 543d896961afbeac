using System;
using System.Runtime.InteropServices;

namespace RENNELIX.LibraryManager
{
	public partial class TPCBlockCache : IDisposable
	{
		/// <summary>
		/// Takes over the reference to the native block cache and keeps whether it updates itself.
		/// </summary>
		internal unsafe TPCBlockCache(IBLPCBlockCache* blockCache, bool updatingEnabled)
		{
			this._iblpcBlockCache = blockCache;
			this._updatingEnabled = updatingEnabled;
		}

		private void DisposeManaged()
		{
			this.ReleaseUnmanaged();
		}

		/// <summary>
		/// Releases the native block cache once; later calls do nothing.
		/// </summary>
		private unsafe void ReleaseUnmanaged()
		{
			if (this._iblpcBlockCache != null)
			{
				((IBLBase*)this._iblpcBlockCache)->Release();
				this._iblpcBlockCache = null;
			}
		}

		public TPCObserver Observer
		{
			get
			{
				TPCObserver result;
				result = this._tpcObserver;
				return result;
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
				bool result;
				result = this._updatingEnabled;
				return result;
			}
		}


		/// <summary>
		/// Disposes only the cache's own native state; the observer exposed by Observer is not
		/// disposed here.
		/// </summary>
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

		private TPCObserver _tpcObserver;

		private unsafe IBLPCBlockCache* _iblpcBlockCache;

		private unsafe IBLBase* _iblBase;

		private bool _updatingEnabled;
	}
}
