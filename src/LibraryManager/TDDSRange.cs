/*
 * Owns a reference to a native DD range and releases it on Dispose.
 */
using System;
using System.Runtime.InteropServices;

namespace RENNELIX.LibraryManager
{
	public partial class TDDSRange : IDisposable
	{
		private void DisposeManaged()
		{
			this.ReleaseUnmanaged();
		}

		/// <summary>
		/// Releases the native range once; later calls do nothing.
		/// </summary>
		private unsafe void ReleaseUnmanaged()
		{
			if (this._iblddsRange != null)
			{
				((IBLBase*)this._iblddsRange)->Release();
				this._iblddsRange = null;
			}
		}

		/// <summary>
		/// Both branches end in the same guarded release, so only the first call frees the native
		/// range.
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

		/// <summary>
		/// Runs the managed path, then tells the garbage collector not to finalize.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected unsafe IBLDDSRange* _iblddsRange;
	}
}
