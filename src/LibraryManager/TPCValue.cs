using System;
using System.Runtime.InteropServices;

namespace RENNELIX.LibraryManager
{
	public partial class TPCValue : IDisposable
	{
		/// <summary>
		/// Takes over the reference to the native cache value.
		/// </summary>
		internal unsafe TPCValue(IBLPCValue* iblPCValue)
		{
			this._iblPCValue = iblPCValue;
		}

		private void DisposeManaged()
		{
			this.ReleaseUnmanaged();
		}

		/// <summary>
		/// Releases the native cache value once; later calls do nothing.
		/// </summary>
		private unsafe void ReleaseUnmanaged()
		{
			if (this._iblPCValue != null)
			{
				((IBLBase*)this._iblPCValue)->Release();
				this._iblPCValue = null;
			}
		}

		/// <summary>
		/// Exposes the native pointer without adding a reference, so it must not be used after
		/// Dispose.
		/// </summary>
		public unsafe IBLPCValue* RawInterface
		{
			get
			{
				return this._iblPCValue;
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

		protected unsafe IBLPCValue* _iblPCValue;
	}
}
