/*
 * Owns a reference to native arithmetic attributes and gives it back on Dispose.
 */
using System;
using System.Runtime.InteropServices;

namespace RENNELIX.LibraryManager
{
	public partial class TDDSArithmeticAttributes : IDisposable
	{
		private void DisposeManaged()
		{
			this.ReleaseUnmanaged();
		}

		/// <summary>
		/// Releases the native arithmetic attributes once; later calls do nothing.
		/// </summary>
		private unsafe void ReleaseUnmanaged()
		{
			if (this._iblddsArithmAttr != null)
			{
				((IBLBase*)this._iblddsArithmAttr)->Release();
				this._iblddsArithmAttr = null;
			}
		}

		/// <summary>
		/// Both branches end in the same guarded release, so a second Dispose, from either path,
		/// does nothing more.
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
		/// Releases through the managed path, then tells the garbage collector not to finalize this
		/// object.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected unsafe IBLDDSArithmeticAttributes* _iblddsArithmAttr;
	}
}
